/*
 * Drives the whole program through its main window and dialogs. Each test opens MainForm with
 * command-line switches, clicks controls by name through UI, and hands UI.When or UI.Answer the
 * windows each step is expected to open. It then checks the controls, the configuration or the
 * device itself through ProtocolController. Tests that need a device run inside a StandInDevice
 * block, and OpenConnected clicks Detect so the device pages appear. Configuration, protocol
 * controller and memory manager come from static getters and Settings.Default is static, so Open
 * reloads the default configuration before each form is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CubeTapeManager3.Properties;
using Xunit;

namespace CubeTapeManager3.Tests
{
    /// <summary>
    /// One test a job of the program, through its own window and classes, against the stand-in
    /// device on a pseudo-terminal.
    /// </summary>
    public class JobTests
    {
        private static MainForm Open(params string[] args)
        {
            // Reloading the default file puts the configuration back to factory values whatever an
            // earlier test changed; the Assert stops the test if Load reports failure.
            Assert.True(CubeTapeConfiguration.GetCubeTapeConfiguration().Load(CubeTapeConfiguration.DefaultConfigFname));
            var form = new MainForm(args);
            form.Show();
            // Lets the shown form handle its pending startup messages before a test touches its
            // controls.
            Application.DoEvents();
            return form;
        }

        private static MainForm OpenConnected(params string[] args)
        {
            MainForm form = Open(args);
            // No handler is set for a failure window, so this expects the device to be found;
            // DetectWithoutADeviceSaysSo covers the other case.
            UI.Click(form, "DetectButton");
            return form;
        }

        private static string[] Pages(Form form)
        {
            // The tab page names in their order, which tell which pages detecting or a passcode
            // added or removed.
            return UI.Find<TabControl>(form, "ConfigureSettingsTabControl").TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
        }

        private static void ShowPage(Form form, string page)
        {
            TabControl tabs = UI.Find<TabControl>(form, "ConfigureSettingsTabControl");
            tabs.SelectedTab = tabs.TabPages[page];
            Application.DoEvents();
        }

        private static CubeTapeSetting ReadFromDevice(string key)
        {
            CubeTapeSetting setting = CubeTapeConfiguration.GetCubeTapeConfiguration().GetSetting(key);
            // Emptying the value first means the test can only pass on what the device returns,
            // not on what was already held.
            setting.SetValue("");
            Assert.True(ProtocolController.GetProtocolController().ReadSetting(setting));
            return setting;
        }

        private static void Write(MainForm form)
        {
            bool restart = false;
            // The write ends with a restart prompt; closing it from the handler and recording that
            // it appeared shows the write ran to its end.
            UI.When("CubeTape should be Restarted.", f => { restart = true; f.Close(); });
            // Switches to the connect page before clicking the write button.
            ShowPage(form, "ConnectTabPage");
            UI.Click(form, "DeviceWriteButton");
            Assert.True(restart);
        }

        [Fact]
        public void StartOpensOnTheConnectPageWithTheFactoryDefaults()
        {
            using (MainForm form = Open("/restricted"))
            {
                Assert.Equal("CubeTape Manager", form.Text);
                Assert.Equal(new[] { "ConnectTabPage", "AdvancedTabPage" }, Pages(form));
                // The description comes from the default configuration file Open loaded.
                Assert.StartsWith("Created on", CubeTapeConfiguration.GetCubeTapeConfiguration().Description);
            }
        }

        [Fact]
        public void DetectConnectsAndAddsTheDevicePages()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                // The link text joins model CT100 and serial CT2400012345, the values the Device
                // class holds as settings 3 and 2, with the port COM1.
                Assert.Equal("Connected: CT100-CT2400012345 (COM1)", UI.Find<LinkLabel>(form, "SettingsLinkLabel").Text);
                Assert.Equal(new[] { "ConnectTabPage", "GlobalDeviceSettingsTabPage", "WorkflowsTabPage", "DeviceInformationTabPage" }, Pages(form));
                Assert.True(UI.Find<Button>(form, "DeviceReadButton").Enabled);
                Assert.True(UI.Menu(form, "softwareSealToolStripMenuItem").Enabled);
            }
        }

        /// <summary>
        /// With no StandInDevice the detection has to fail, say so in a Detect Failed window and
        /// add no pages.
        /// </summary>
        [Fact]
        public void DetectWithoutADeviceSaysSo()
        {
            using (MainForm form = Open())
            {
                bool told = false;
                UI.When("Detect Failed", f => { told = true; f.Close(); });
                UI.Click(form, "DetectButton");
                Assert.True(told);
                Assert.Equal(new[] { "ConnectTabPage" }, Pages(form));
            }
        }

        [Fact]
        public void ReadFillsThePagesFromTheDevice()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                UI.Click(form, "DeviceReadButton");
                // 1.02.07 is the firmware version the Device class seeds as setting 1.
                Assert.Equal("1.02.07", UI.Find<TextBox>(form, "FirmwareVersionTextBox").Text);
                Assert.NotEmpty(UI.Find<ListBox>(form, "WorkflowTasksListBox").Items);
                Assert.NotEmpty(CubeTapeConfiguration.GetCubeTapeConfiguration().GetDataFormatDefinitions());
                // The read leaves the global settings page selected.
                Assert.Equal("GlobalDeviceSettingsTabPage", UI.Find<TabControl>(form, "ConfigureSettingsTabControl").SelectedTab.Name);
            }
        }

        [Fact]
        public void WriteSendsThePagesAndThisClockToTheDevice()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                UI.Click(form, "DeviceReadButton");
                // The read-back of DimWeightFactor after the write shows this control is the one
                // tied to that setting.
                UI.Find<NumericUpDown>(form, "numericUpDown6").Value = 6543;
                Write(form);
                Assert.Equal(6543, ReadFromDevice("DimWeightFactor").GetIntValue());
                // Only the first nine characters, the "dd MMM yy" date, are compared, so seconds
                // spent in the write do not matter.
                Assert.Equal(DateTime.Now.ToString("dd MMM yy"), ReadFromDevice("RTC").GetRTCStringValue().Substring(0, 9));
            }
        }

        [Fact]
        public void ResetAllLoadsTheFactoryDefaults()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                NumericUpDown dimWeight = UI.Find<NumericUpDown>(form, "numericUpDown6");
                dimWeight.Value = 1234;
                bool offered = false;
                // The prompt is answered No, yet the field is expected back at the factory 5000.
                UI.When("Reset to Factory Defaults", f => { offered = true; f.DialogResult = DialogResult.No; });
                UI.Click(form, "ResetAll_Button");
                Assert.True(offered);
                Assert.Equal(5000, dimWeight.Value);
            }
        }

        [Fact]
        public void ConfigurationSavesToAFileAndLoadsBack()
        {
            string fname = Path.GetTempFileName();
            using (MainForm form = Open("/experimental"))
            {
                NumericUpDown zeroOffset = UI.Find<NumericUpDown>(form, "ZeroOffsetNumericUpDown");
                zeroOffset.Value = -3;
                // UI.Call runs the form's method by name. Changing the value to 5 between save and
                // load proves the -3 comes from the file and not from the control keeping its
                // value.
                UI.Call(form, "SaveCubeTapeConfiguration", fname);
                zeroOffset.Value = 5;
                Assert.True((bool)UI.Call(form, "LoadCubeTapeConfiguration", fname));
                Assert.Equal(-3, zeroOffset.Value);
            }
            // The temporary file is removed only after the form has been disposed.
            File.Delete(fname);
        }

        [Fact]
        public void SynchPutsThisClockIntoTheDevice()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected("/restricted"))
            {
                CubeTapeSetting rtc = CubeTapeConfiguration.GetCubeTapeConfiguration().GetSetting("RTC");
                // Setting the device clock far in the past first makes the synch visible. The
                // Device class turns a written RTC into an offset from this machine's clock, so
                // the device clock keeps running from the written time.
                rtc.SetValue("01 Jan 20 1:00:00 AM");
                Assert.True(ProtocolController.GetProtocolController().WriteSetting(rtc));
                ShowPage(form, "DeviceInformationTabPage");
                UI.Click(form, "SynchTimeButton");
                DateTime shown = DateTime.ParseExact(UI.Find<TextBox>(form, "RTCTextBox").Text, "dd MMM yy h:mm:ss tt", null);
                // The shown time may be at most 5 seconds ahead of now and at most 60 seconds
                // behind it.
                Assert.InRange((DateTime.Now - shown).TotalSeconds, -5, 60);
                // Reading the RTC back must give exactly the text the page shows.
                Assert.Equal(UI.Find<TextBox>(form, "RTCTextBox").Text, ReadFromDevice("RTC").GetRTCStringValue());
            }
        }

        [Fact]
        public void WorkflowTaskAndItsDataFormatAreConfiguredAndWritten()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                UI.Click(form, "DeviceReadButton");
                ShowPage(form, "WorkflowsTabPage");
                ListBox tasks = UI.Find<ListBox>(form, "WorkflowTasksListBox");
                string second = ((WorkflowTask)tasks.Items[1]).Name;
                // Moving the second task up swaps the first two, and the saved name tells which
                // task moved.
                tasks.SelectedIndex = 1;
                UI.Click(form, "WorkflowMoveUpButton");
                Assert.Equal(second, ((WorkflowTask)tasks.Items[0]).Name);

                // The other task: a step value changed under "Show More" stays; the operator ID
                // field added last is taken out again by the check box, and only it.
                tasks.SelectedIndex = 1;
                WorkflowTask task = (WorkflowTask)tasks.Items[1];
                int record = task.Customisations.FindIndex(c => c.Key == WorkflowStep.Step.RecordComplete);
                // The RecordComplete step's value carries the data format id in its ProgramIDMask
                // bits; OR-ing RecordBatchMask gives the value the detail dialog will set.
                byte formatId = (byte)(task.Customisations[record].Value & WorkflowStep.ProgramIDMask);
                ushort batchMode = (ushort)(task.Customisations[record].Value | WorkflowStep.RecordBatchMask);
                string example = null;
                // The handlers nest in the order the windows open. Configure Workflow opens first;
                // inside it Show More opens the task detail and Configure Format opens the data
                // format editor. Each handler is registered before the click that opens its
                // window.
                UI.When("ConfigureWorkflow", cw =>
                {
                    UI.When("WorkflowTaskDetail", wd =>
                    {
                        UI.Find<ListView>(wd, "StepsListView").Items[record].Selected = true;
                        UI.Find<TextBox>(wd, "ValueTextBox").Text = string.Format("0x{0:X4}", batchMode);
                        UI.Click(wd, "SetButton");
                        UI.Click(wd, "OKButton");
                    });
                    UI.Click(cw, "ShowMoreButton");
                    UI.When("EditDataFormat", ed =>
                    {
                        ComboBox fields = UI.Find<ComboBox>(ed, "DataFieldComboBox");
                        // Two fields are appended, then the custom text #1; the example label
                        // previews a record in that layout.
                        fields.SelectedIndex = 11;
                        UI.Click(ed, "AddFieldButton");
                        fields.SelectedIndex = 6;
                        UI.Click(ed, "AddFieldButton");
                        UI.Find<TextBox>(ed, "CustomTextBox").Text = "#1";
                        UI.Click(ed, "AddTextButton");
                        example = UI.Find<Label>(ed, "ExampleLabel").Text;
                        UI.Click(ed, "OKButton");
                    });
                    UI.Click(cw, "ConfigureFormatButton");
                    UI.Find<CheckBox>(cw, "OperatorIDCheckBox").Checked = false;
                    UI.Click(cw, "OKButton");
                });
                UI.Click(form, "WorkflowEditButton");
                // The preview ends with an operator sample, a weight sample and the custom text,
                // in the order they were added.
                Assert.EndsWith("Op12312.35 kg#1", example);

                // After writing and reading again, the task order, the batch step value and the
                // format must all come back from the device.
                Write(form);
                UI.Click(form, "DeviceReadButton");
                Assert.Equal(second, ((WorkflowTask)tasks.Items[0]).Name);
                Assert.Equal(batchMode, ((WorkflowTask)tasks.Items[1]).Customisations[record].Value);
                List<Field> format = CubeTapeConfiguration.GetCubeTapeConfiguration().GetDataFormatDefinition(formatId).Format;
                Assert.DoesNotContain(Field.OperatorID, format);
                // Custom text is stored as SeparatorCustom, one Field per character and
                // SeparatorCustomEnd, so the weight sits just before these five entries.
                Assert.Equal(new[] { Field.Weight, Field.SeparatorCustom, (Field)'#', (Field)'1', Field.SeparatorCustomEnd }, format.Skip(format.Count - 5).ToArray());
            }
        }

        [Fact]
        public void InspectEditsAStepValueThatReachesTheDevice()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected("/experimental"))
            {
                UI.Click(form, "DeviceReadButton");
                ShowPage(form, "WorkflowsTabPage");
                ListBox tasks = UI.Find<ListBox>(form, "WorkflowTasksListBox");
                tasks.SelectedIndex = 0;
                // Step 0 is set to 0x0002 in the detail dialog. The value is checked in the list
                // at once, then again after a write and a fresh read, so it has to survive the
                // trip to the device.
                UI.When("WorkflowTaskDetail", f =>
                {
                    UI.Find<ListView>(f, "StepsListView").Items[0].Selected = true;
                    UI.Find<TextBox>(f, "ValueTextBox").Text = "0x0002";
                    UI.Click(f, "SetButton");
                    UI.Click(f, "OKButton");
                });
                UI.Click(form, "WorkflowInspectButton");
                Assert.Equal(2, ((WorkflowTask)tasks.Items[0]).Customisations[0].Value);

                Write(form);
                UI.Click(form, "DeviceReadButton");
                Assert.Equal(2, ((WorkflowTask)tasks.Items[0]).Customisations[0].Value);
            }
        }

        [Fact]
        public void BatchMemoryReadsToAFileClearsAndWritesBack()
        {
            string first = Path.GetTempFileName(), second = Path.GetTempFileName();
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                AlibiMemoryManager memory = AlibiMemoryManager.GetAlibiMemoryManager();
                UI.Answer("Read Batch Memory", DialogResult.OK);
                UI.Call(memory, "SaveBatchMemoryToFile", first, false);
                string[] lines = File.ReadAllLines(first);
                // There is one line per record and no header; the Device class starts with batch
                // records 1 to 3.
                Assert.Equal(3, lines.Length);

                // A file that can't be opened leaves the device's records alone.
                string record;
                Assert.ThrowsAny<Exception>(() => UI.Call(memory, "WriteBatchMemoryToDevice", first + ".missing"));
                Assert.True(ProtocolController.GetProtocolController().ReadMeasureRecord(1, out record));
                // Besides record 1 still reading, no Writing Batch Memory progress window may be
                // left open after the throw.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Writing Batch Memory.");

                UI.Answer("Clear Batch Memory", DialogResult.Yes);
                // The confirmation window is answered Yes, and after the clear record 1 no longer
                // reads.
                Assert.True(memory.ClearBatchMemory(""));
                Assert.False(ProtocolController.GetProtocolController().ReadMeasureRecord(1, out record));

                bool written = false;
                UI.When("Write Batch Memory", f => { written = true; f.Close(); });
                UI.Call(memory, "WriteBatchMemoryToDevice", first);
                Assert.True(written);
                // The Device class keeps MeasRecCounter equal to its record count, so 3 shows that
                // every line arrived.
                Assert.Equal(3, ReadFromDevice("MeasRecCounter").GetIntValue());

                UI.Answer("Read Batch Memory", DialogResult.OK);
                UI.Call(memory, "SaveBatchMemoryToFile", second, false);
                // A second read must reproduce the first file line for line, so the file layout
                // carries the records both ways.
                Assert.Equal(lines, File.ReadAllLines(second));

                // A record the device refuses (it holds 1 to 599) stops the write, which says so.
                File.WriteAllLines(second, new[] { lines[0], "600" + lines[0].Substring(lines[0].IndexOf(',')) });
                bool failed = false;
                UI.When("Write Batch Memory Failed", f => { failed = true; f.Close(); });
                UI.Call(memory, "WriteBatchMemoryToDevice", second);
                Assert.True(failed);
            }
            File.Delete(first);
            File.Delete(second);
        }

        [Fact]
        public void ASettingTheDeviceDoesNotAnswerStopsTheReadAndTheWrite()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                UI.Click(form, "DeviceReadButton");
                CubeTapeConfiguration config = CubeTapeConfiguration.GetCubeTapeConfiguration();
                // An id the device does not hold gets no reply from the Device class, so the very
                // first setting read fails.
                config.GetSettingsList().Insert(0, new CubeTapeSetting(99, "NotOnTheDevice"));
                config.GetWorkflowTasksList()[0].Name = "Renamed";

                UI.Answer("Read Setting Failed", DialogResult.Yes);
                Assert.False(CubeTapeConfiguration.ReadFromDevice());
                // The renamed task is left as it was, so nothing after the failed setting was read
                // into the configuration.
                Assert.Equal("Renamed", config.GetWorkflowTasksList()[0].Name);

                UI.Answer("Write Setting Failed", DialogResult.Cancel);
                Assert.False(CubeTapeConfiguration.WriteToDevice());
                var onDevice = new WorkflowTask(1);
                Assert.True(ProtocolController.GetProtocolController().ReadWorkflowTask(ref onDevice));
                // The write also stops at that setting: the task on the device keeps its seeded
                // name, not Renamed.
                Assert.Equal("Measure", onDevice.Name);
            }
        }

        [Fact]
        public void AlibiMemoryReadsToAFileAndClears()
        {
            string fname = Path.GetTempFileName();
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                AlibiMemoryManager memory = AlibiMemoryManager.GetAlibiMemoryManager();
                UI.Call(memory, "SaveAlibiMemoryToFile", fname);
                string[] lines = File.ReadAllLines(fname);
                Assert.Equal(AlibiRecord.RecordHeader(), lines[0]);
                // Five lines: the header, then the system entry and one measurement entry for each
                // of the three records the Device class logs at start.
                Assert.Equal(5, lines.Length);
                // Exactly one line starts with #0 and is a System entry.
                Assert.Single(lines, l => l.StartsWith("#0,") && l.Contains(",System,"));

                UI.Answer("Clear Alibi Memory", DialogResult.Yes);
                Assert.True(memory.ClearAlibiMemory(""));
                UI.Call(memory, "SaveAlibiMemoryToFile", fname);
                // After the clear only the header is left.
                Assert.Single(File.ReadAllLines(fname));
            }
            File.Delete(fname);
        }

        [Fact]
        public void AdvancedOptionsNeedTheirPasscode()
        {
            using (MainForm form = Open())
            {
                ToolStripMenuItem menu = UI.Menu(form, "enableAdvancedOptionsToolStripMenuItem");
                // Both passcodes go through the same menu item; only the second may add the
                // advanced page and check the item.
                foreach (string passcode in new[] { "cubic01", "cubic02" })
                {
                    UI.When("EnterPasscode", f =>
                    {
                        UI.Find<TextBox>(f, "PasscodeTextBox").Text = passcode;
                        UI.Click(f, "OKButton");
                    });
                    menu.PerformClick();
                    Assert.Equal(passcode == "cubic02", Pages(form).Contains("AdvancedTabPage"));
                    Assert.Equal(passcode == "cubic02", menu.Checked);
                }
            }
        }

        [Fact]
        public void FactorySettingsListReadsAllAndWritesOneSetting()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                string firmware = null;
                UI.When("EnterPasscode", p =>
                {
                    // The settings list opens from the passcode dialog's OK, so its handler is
                    // registered inside, before that click.
                    UI.Find<TextBox>(p, "PasscodeTextBox").Text = "C190LFT";
                    UI.When("ListSettings", list =>
                    {
                        ListView rows = UI.Find<ListView>(list, "SettingsListView");
                        UI.Click(list, "ReadAllButton");
                        // After Read All, row 0 column 3 must hold the firmware version.
                        firmware = rows.Items[0].SubItems[3].Text;
                        // Single fails the test unless exactly one row is named InactivityTimeout.
                        rows.Items.Cast<ListViewItem>().Single(r => r.SubItems[1].Text == "InactivityTimeout").Selected = true;
                        UI.When("SettingReadWrite", rw =>
                        {
                            UI.Find<TextBox>(rw, "ValueTextBox").Text = "42";
                            UI.Click(rw, "WriteButton");
                            rw.Close();
                        });
                        UI.Click(list, "ReadWriteParameterButton");
                        list.Close();
                    });
                    UI.Click(p, "OKButton");
                });
                UI.Menu(form, "factorySettingsToolStripMenuItem").PerformClick();
                Assert.Equal("1.02.07", firmware);
                // The new value is read from the device itself, not from the dialog.
                Assert.Equal(42, ReadFromDevice("InactivityTimeout").GetIntValue());
            }
        }

        [Fact]
        public void SoftwareSealShowsTheDevicesSealAndChecksum()
        {
            using (new StandInDevice())
            using (MainForm form = OpenConnected())
            {
                string seal = null, checksum = null;
                UI.When("SoftwareSealDialog", f =>
                {
                    seal = UI.Find<Label>(f, "SealLabel").Text;
                    checksum = UI.Find<Label>(f, "ChecksumLabel").Text;
                    f.Close();
                });
                UI.Menu(form, "softwareSealToolStripMenuItem").PerformClick();
                // Intact and 0x5A3C match the SealBroken value 0 and the ImageChksum 0x5A3C that
                // the Device class holds.
                Assert.Equal("Software Seal: Intact", seal);
                Assert.Equal("Checksum: 0x5A3C", checksum);
            }
        }

        [Fact]
        public void ScanToPairDrawsTheAddressAsCode128()
        {
            using (var form = new BarcodeGeneratorForm())
            {
                form.Show();
                TextBox address = UI.Find<TextBox>(form, "AddressTextBox");
                PictureBox picture = UI.Find<PictureBox>(form, "BarcodePictureBox");

                bool refused = false;
                UI.When("Data Entry Validation Failure", f => { refused = true; f.Close(); });
                // Ten characters are refused and no image is drawn; the twelve below are accepted.
                address.Text = "0011223344";
                UI.Click(form, "GenerateButton");
                Assert.True(refused);
                Assert.Null(picture.Image);

                address.Text = "0011223344AA";
                UI.Click(form, "GenerateButton");
                picture.Refresh();
                var drawn = new Bitmap(picture.Width, picture.Height);
                using (Graphics g = Graphics.FromImage(drawn))
                {
                    // The picture is copied from the screen rather than from its Image, so what is
                    // checked is what was actually drawn.
                    g.CopyFromScreen(picture.PointToScreen(Point.Empty), Point.Empty, picture.Size);
                }
                // ZXing must decode the capture as Code 128 carrying the same address text.
                var read = new ZXing.BarcodeReader().Decode(drawn);
                Assert.Equal(ZXing.BarcodeFormat.CODE_128, read.BarcodeFormat);
                Assert.Equal("0011223344AA", read.Text);
            }
        }

        [Fact]
        public void AboutNamesTheProductAndVersion()
        {
            using (MainForm form = Open())
            {
                string text = null;
                // The texts of all controls are joined with | so that a single Contains can find
                // the product and version in any of them.
                UI.When("AboutBox", f => { text = string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text)); f.Close(); });
                UI.Menu(form, "aboutToolStripMenuItem").PerformClick();
                Assert.Contains("CubeTape Manager", text);
                Assert.Contains("Version 3.0.0.0", text);
            }
        }

        [Fact]
        public void ExitSavesTheDiagnosticsChoiceWhichLogsAtTheNextStart()
        {
            // Reset returns every user setting to its default, so the log file name and the
            // unticked diagnostics box are known at the start.
            Settings.Default.Reset();
            string log = Settings.Default.DebugLogFilename;
            MainForm form = Open("/experimental");
            ShowPage(form, "AdvancedTabPage");
            UI.Find<CheckBox>(form, "DiagsEnabledCheckBox").Checked = true;
            // The box is bound to Settings.Default, so ticking it sets DebugLogEnabled at once.
            Assert.True(Settings.Default.DebugLogEnabled, "bound");
            UI.Menu(form, "exitToolStripMenuItem").PerformClick();
            // Exit must close and dispose the form, which is why the form is not in a using block.
            Assert.True(form.IsDisposed, "closed");

            // Reload drops the values held in memory and reads the saved ones, so true here shows
            // that Exit saved them.
            Settings.Default.Reload();
            Assert.True(Settings.Default.DebugLogEnabled, "saved");
            // Running AppInit again stands for the next start; with logging on, Trace output must
            // reach the log file.
            Program.AppInit(new string[0]);
            System.Diagnostics.Trace.WriteLine("logged at the next start");
            Assert.Contains("logged at the next start", File.ReadAllText(log));

            // Logging is switched off and saved before the log is deleted, so later tests start
            // with it off.
            Settings.Default.DebugLogEnabled = false;
            Settings.Default.Save();
            Program.AppInit(new string[0]);
            File.Delete(log);
        }

        [Fact]
        public void AnUnhandledErrorIsShownInTheErrorForm()
        {
            string shown = null;
            UI.When("ErrorForm", f => { shown = UI.Find<Label>(f, "MessageLabel").Text; f.Close(); });
            // The handler is called by name with a null sender, and its exception's message must
            // reach the ErrorForm's label.
            UI.Call(typeof(Program), "AppGlobalExceptionHandler", null, new ThreadExceptionEventArgs(new InvalidOperationException("broken handler")));
            Assert.Equal("broken handler", shown);
        }
    }
}
