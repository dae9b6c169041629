/*
 * Main window of a desktop tool that finds a measuring device over a serial protocol, reads and
 * writes its settings and workflow tasks, and saves or loads those settings as XML files. Most
 * settings controls carry a Tag that names a CubeTapeSetting. InitialiseUIFromSettings and the
 * shared CubeTapeConfiguration use those tags to copy values between the form and the
 * configuration, and ProtocolController and CubeTapeConfiguration move the configuration to and
 * from the device. After Load, the three device pages are shown only while UpdateCommsSettings
 * reports a connection. The Advanced page appears only through the /restricted or /experimental
 * switches or the passcode-guarded menu. The form-to-configuration copy walks only the pages
 * currently in the tab control, so which pages are showing decides which settings are read from
 * the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CubeTapeManager3.Dialogs;
using CubeTapeManager3.Properties;
using ELRITRA;
using SealDialog = CubeTapeManager3.Dialogs.SoftwareSealDialog;

namespace CubeTapeManager3
{

    public class MainForm : Form
    {
        /// <summary>
        /// Shared protocol objects, fetched once in the constructor. _prot_engine comes from
        /// _prot_controller and is the object closed on load and on exit.
        /// </summary>
        private ProtocolController _prot_controller;
        private ELRITRA.STXETX_Prot _prot_engine;

        private IContainer components;
        private ToolTip toolTip1;
        private Panel panel1;
        private System.Windows.Forms.Timer TCPRxTimer;
        private System.Windows.Forms.Timer AutoSendTimer;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem loadConfigurationToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem saveConfigurationToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private Label VersionLabel;
        private SerialPort serialPort;
        private ToolStripMenuItem createBarcodeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private PictureBox LogoPictureBox;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem enableAdvancedOptionsToolStripMenuItem;
        private ToolStripMenuItem readsAlibiMemoryToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem factorySettingsToolStripMenuItem;
        private Label label41;
        private TabPage DeviceInformationTabPage;
        private Label label18;
        private TextBox textBox2;
        private TextBox textBox1;
        private TextBox TapeCounterTextBox;
        private TextBox RTCTextBox;
        private TextBox SerialNumTextBox;
        private TextBox FirmwareVersionTextBox;
        private TextBox ModelNumTextBox;
        private Label label7;
        private Label label1;
        private Label label16;
        private Button SynchTimeButton;
        private Label RTCLabel;
        private Label label20;
        private Label label19;
        private Label label10;
        private Label label4;
        private Label label33;
        private TabPage WorkflowsTabPage;
        private Panel WorkflowLinkLabelsPanel;
        private LinkLabel WorkflowReadFromDeviceLinkLabel;
        private LinkLabel WorkflowWriteToDeviceLinkLabel;
        private Label label24;
        private Label label13;
        private Button WorkflowInspectButton;
        private Button WorkflowEditButton;
        private Button WorkflowDeleteButton;
        private Button WorkflowMoveDownButton;
        private Button WorkflowMoveUpButton;
        private ListBox WorkflowTasksListBox;
        private Label label11;
        private Label label30;
        private TabPage ConnectTabPage;
        private GroupBox groupBox4;
        private Label label23;
        private Button ResetAll_Button;
        private Label label27;
        private Button DetectButton;
        private Button DeviceReadButton;
        private Label label9;
        private Label label5;
        private Label label2;
        private LinkLabel SettingsLinkLabel;
        private Label label8;
        private Label label6;
        private Label label3;
        private Button DeviceWriteButton;
        private TabControl ConfigureSettingsTabControl;
        private TabPage GlobalDeviceSettingsTabPage;
        private CheckBox checkBox1;
        private Label label56;
        private NumericUpDown numericUpDown5;
        private Label label57;
        private CheckBox BeepEnableCheckBox;
        private NumericUpDown numericUpDown6;
        private Label label32;
        private Label label17;
        private ComboBox CommTransComboBox;
        private Label label54;
        private ComboBox UOMComboBox;
        private Label label51;
        private Label label48;
        private Label label47;
        private NumericUpDown numericUpDown2;
        private Label label44;
        private NumericUpDown numericUpDown1;
        private Label label43;
        private Label label39;
        private Label label40;
        private CheckBox checkBox2;
        private Label label12;
        private NumericUpDown numericUpDown3;
        private Label label14;
        private TabPage AdvancedTabPage;
        private ComboBox LogoComboBox;
        private Label label55;
        private CheckBox BatchReadAll_CheckBox;
        internal Button ReadBatchMemoryButton;
        internal Button ClearBatchMemoryButton;
        internal Button ClearAlibiMemoryButton;
        internal Button WriteBatchMemoryButton;
        private Label label36;
        private GroupBox DiagnosticsGroupBox;
        private CheckBox DiagsEnabledCheckBox;
        private Label label37;
        private Label label38;
        private ComboBox MetrologyCertificationComboBox;
        private Label label28;
        private CheckBox checkBox3;
        private Label label45;
        private NumericUpDown ZeroOffsetNumericUpDown;
        private Label label49;
        private ComboBox comboBox1;
        private Label label22;
        private Label label21;
        private NumericUpDown ReplaceEvery_NumericUpDown;
        private Label label34;
        private Label label31;
        private NumericUpDown CleanEvery_NumericUpDown;
        private Label label35;
        private Label label15;
        private ToolStripMenuItem softwareSealToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;

        /// <summary>
        /// Takes the command-line switches; "/restricted" and "/experimental" are matched without
        /// regard to case, either or both may be given, and any other argument is ignored.
        /// </summary>
        public MainForm(string[] args)
        {
            IntPtr dummy;
            InitializeComponent();

            // Must follow InitializeComponent, because it walks the finished control tree and the
            // tooltips.
            ELRITRA.Convert.UpdateProductName(this.Controls, toolTip1);
            this.Text = ELRITRA.Convert.ToProdName(this.Text);
            this.Icon = Properties.Resources.AppIcon;
            _prot_controller = ProtocolController.GetProtocolController();
            _prot_engine = _prot_controller.GetProtocolEngine();

            // Runs while all five pages, Advanced included, are still in the tab control, so the
            // Advanced controls get configured before the next line removes that page. Later
            // refreshes reach only the pages that are showing.
            UpdateUIFromConfiguration();
            ConfigureSettingsTabControl.TabPages.Remove(AdvancedTabPage);
            // Switches are handled in the constructor, before Load removes the device pages. Their
            // tab inserts therefore see Connect, Global, Workflows and Device Info in place.
            foreach (string t in args)
            {

                switch (t.ToLower())
                {
                    case "/restricted":
                        dummy = ConfigureSettingsTabControl.Handle;   // this is necessary as the tabcontrol heander has not been completed yet, 
                                                                      // so you can't add extra tab pages until the handle is done
                        EnableAdvancedOptions(true);
                        break;
                    case "/experimental":
                        dummy = ConfigureSettingsTabControl.Handle;
                        EnableExperimentalOptions(true);
                        break;
                }

            }
        }

        /// <summary>
        /// Shows the assembly version in the banner and forces a disconnected start. Any open
        /// engine is closed, and UpdateCommsSettings(false) removes the device pages, so the user
        /// must press Detect first.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            VersionLabel.Text = string.Format("ver:{0}", version);

            if (_prot_engine.IsOpen())
            {
                _prot_engine.Close();
            }

            // The engine is closed at this point, so UpdateCommsSettings skips saving the port
            // settings.
            UpdateCommsSettings(false);
        }

        /// <summary>
        /// Closes the engine, then persists Settings.Default. That includes DebugLogEnabled, which
        /// the diagnostics checkbox updates through its data binding as soon as it is clicked.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            _prot_engine.Close();
            Trace.WriteLine("------------------------------ Finished ----------------------------------------");
            Settings.Default.Save();
        }


        /// <summary>
        /// Switches the form between connected and disconnected states. When connected, the model
        /// and serial number are read from the device to build a label such as "Connected:
        /// model-serial (port)". The Read and Write buttons follow the flag in both cases.
        /// </summary>
        private void UpdateCommsSettings(bool connected)
        {
            if (connected)
            {
                String model = _prot_controller.ReadDeviceModelNumber();
                String sn = _prot_controller.ReadDeviceSerialNumber();
                SettingsLinkLabel.Text = String.Format("Connected: {0}-{1} ({2})", model, sn, _prot_engine.GetCommPortName());
                // The three device pages are added and removed as a group, so checking for the
                // Global page stands for all three. Inserting at 1, 2 and 3 keeps them right after
                // Connect and ahead of Advanced if it is present.
                if ( ! ConfigureSettingsTabControl.TabPages.Contains(GlobalDeviceSettingsTabPage))
                {
                    ConfigureSettingsTabControl.TabPages.Insert(1, GlobalDeviceSettingsTabPage);
                    ConfigureSettingsTabControl.TabPages.Insert(2, WorkflowsTabPage);
                    ConfigureSettingsTabControl.TabPages.Insert(3, DeviceInformationTabPage);
                }
                softwareSealToolStripMenuItem.Enabled = true;
            }
            else
            {
                SettingsLinkLabel.Text = ELRITRA.Convert.ToProdName("Connect [ProductName] and Press 'Detect'");
                if (ConfigureSettingsTabControl.TabPages.Contains(GlobalDeviceSettingsTabPage))
                {
                    ConfigureSettingsTabControl.TabPages.Remove(GlobalDeviceSettingsTabPage);
                    ConfigureSettingsTabControl.TabPages.Remove(WorkflowsTabPage);
                    ConfigureSettingsTabControl.TabPages.Remove(DeviceInformationTabPage);
                }
                softwareSealToolStripMenuItem.Enabled = false;  // cannot be updated offline
            }
            DeviceReadButton.Enabled = connected;
            DeviceWriteButton.Enabled = connected;
            // The port settings are saved only while the engine is open, so a failed connect does
            // not overwrite them.
            if (_prot_engine.IsOpen())
            {
                _prot_engine.SaveCommPortSettings();
            }
        }


        /// <summary>
        /// Besides the Advanced page, toggles the date-and-time row and the Synch button on Device
        /// Info, which the designer starts hidden. Disabling removes the Advanced page even when
        /// /experimental added it.
        /// </summary>
        private void EnableAdvancedOptions(bool enable)
        {
            if (enable)
            {
                // Add them at the end, unless the page is there already (both switches, or a
                // switch and the menu).
                if (!ConfigureSettingsTabControl.TabPages.Contains(AdvancedTabPage))
                {
                    ConfigureSettingsTabControl.TabPages.Add(AdvancedTabPage);
                }
            }
            else
            {
                ConfigureSettingsTabControl.TabPages.Remove(AdvancedTabPage);
            }

            RTCLabel.Visible = enable;
            RTCTextBox.Visible = enable;

            SynchTimeButton.Visible = enable;
        }

        /// <summary>
        /// Toggles the workflow read/write links, the Inspect button, the Load and Save
        /// Configuration menu items, the Advanced page and the diagnostics group on that page.
        /// </summary>
        private void EnableExperimentalOptions(bool enable)
        {

            WorkflowLinkLabelsPanel.Visible = enable;
            WorkflowInspectButton.Visible = enable;
            loadConfigurationToolStripMenuItem.Enabled = enable;
            saveConfigurationToolStripMenuItem.Enabled = enable;
            if (enable)
            {

                // Inserted before the current last page rather than appended. A later disconnect
                // and reconnect re-inserts the device pages after Connect, and that moves Advanced
                // to the end. /restricted may have added it already.
                if (!ConfigureSettingsTabControl.TabPages.Contains(AdvancedTabPage))
                {
                    // Worked case: called from the constructor, the tab control holds Connect,
                    // Global, Workflows and Device Info. Count - 1 is 3, so Advanced lands before
                    // Device Info until Load removes the device pages.
                    ConfigureSettingsTabControl.TabPages.Insert(ConfigureSettingsTabControl.TabPages.Count - 1, AdvancedTabPage);
                }

            }
            else
            {
                ConfigureSettingsTabControl.TabPages.Remove(AdvancedTabPage);

            }
            DiagnosticsGroupBox.Visible = enable;
        }

        /// <summary>
        /// Binds each tagged control to its setting. A Tag such as "UnitOfMeasure" on UOMComboBox
        /// is looked up with GetSetting, and that setting configures the control and its tooltip.
        /// Only controls whose exact type is GroupBox are searched recursively; Panels and GroupBox
        /// subclasses are not entered. Controls with a null or empty Tag, such as labels and
        /// BatchReadAll_CheckBox, are skipped.
        /// </summary>
        private void InitialiseUIFromSettings(Control.ControlCollection Controls)
        {
            CubeTapeConfiguration config = CubeTapeConfiguration.GetCubeTapeConfiguration();
          
            foreach (Control ctrl in Controls)
            {
                if (ctrl.GetType() == typeof(GroupBox))
                {
                    // recursive
                    InitialiseUIFromSettings(ctrl.Controls);

                }
                else if (ctrl.Tag != null && ctrl.Tag.ToString().Length > 0)
                {
                    String tag = ctrl.Tag.ToString();
                    Trace.Assert(tag.Length > 0, String.Format("Ctl:{0} has NULL Tag", ctrl.Name));
                    // get the Setting
                    CubeTapeSetting setObj = config.GetSetting(tag);
                    // Every non-empty Tag must name a setting in the configuration; an unknown tag
                    // goes to Program.InvalidConfiguration.
                    if (setObj == null)
                    {

                            Program.InvalidConfiguration();

                    }
                    Trace.Assert(setObj.ConfigureControl(ctrl, toolTip1));

                }


            }
        }




        /// <summary>
        /// Suggests a default file name and asks before overwriting an existing file. Cancelling
        /// returns without touching the configuration.
        /// </summary>
        private void saveConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String fName = "C190PRO-Configuration.xml";
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Configuration Files(*.xml)|*.xml|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = ".xml";
            dlg.OverwritePrompt = true;
            dlg.FileName = fName;

            DialogResult result = dlg.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }
            fName = dlg.FileName;
            SaveCubeTapeConfiguration(fName);
        }

        /// <summary>
        /// Cancelling leaves the configuration unchanged. On success, LoadCubeTapeConfiguration
        /// also refreshes the form.
        /// </summary>
        private void loadConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String fName = "C190PRO-Configuration.xml";

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Configuration Files(*.xml)|*.xml|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = ".xml";
            dlg.FileName = fName;

            DialogResult result = dlg.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }
            fName = dlg.FileName;
            // Load from File

            LoadCubeTapeConfiguration(fName);

        }



        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the barcode generator modally; this form waits until it closes.
        /// </summary>
        private void CreateScanToPairBarcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BarcodeGeneratorForm barcodeForm = new BarcodeGeneratorForm();
            barcodeForm.ShowDialog();
        }

        /// <summary>
        /// Checked is flipped here by hand, not by the menu item. Enabling needs the passcode
        /// dialog to return Yes. Disabling asks nothing, removes the Advanced page and hides the
        /// date-and-time row again.
        /// </summary>
        private void enableAdvancedOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.enableAdvancedOptionsToolStripMenuItem.Checked)
            {
                if ( CubeTapeManager3.Dialogs.EnterPasscode.ValidatePassword("cubic02") == DialogResult.Yes)
                {
                    this.enableAdvancedOptionsToolStripMenuItem.Checked = true;
                    EnableAdvancedOptions(true);
                }
            }
            else
            {
                EnableAdvancedOptions(false);
                this.enableAdvancedOptionsToolStripMenuItem.Checked = false;

            }
        }
        /// <summary>
        /// Factory settings sit behind their own passcode prompt, separate from the
        /// advanced-settings one.
        /// </summary>
        private void FactorySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CubeTapeManager3.Dialogs.EnterPasscode.ValidatePassword("C190LFT") == DialogResult.Yes)
            {
                FactorySettings.Run();
            }
        }



        private void ReadAlibiMemoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlibiMemoryManager.GetAlibiMemoryManager().ReadAlibiMemory();
        }






        private void AboutButton_Click(object sender, EventArgs e)
        {
            ELRITRA.AboutBox about = new ELRITRA.AboutBox();
            about.ShowDialog();
        }


        private void LogoPictureBox_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.tapevendor.example");
        }



        /// <summary>
        /// Also handles clicks on SettingsLinkLabel. The connect result alone decides the form
        /// state, and the firmware version it returns is not used here.
        /// </summary>
        private void DetectButton_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            String fw_ver;
            bool ret = _prot_controller.ConnectToDevice(out fw_ver);
            Cursor.Current = Cursors.Default;
            UpdateCommsSettings(ret);

        }



        /// <summary>
        /// Loads the default configuration file, which also refreshes the form, and offers to write
        /// it only when the load succeeded.
        /// </summary>
        private void ResetAll_Button_Click(object sender, EventArgs e)
        {
            String fName = CubeTapeConfiguration.DefaultConfigFname;
            
            bool ret = LoadCubeTapeConfiguration(fName);
            if ( ret)
            {
                String msg = ELRITRA.Convert.ToProdName("Factory Default Setting have been loaded.\nFor the Settings to take effect they must be written to the [ProductName].\n\nDo you want to write the Factory Defaults to the [ProductName]?");
                String title = "Reset to Factory Defaults";
                DialogResult result;

                result = MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // PerformClick has no effect while DeviceWriteButton is disabled, so with no
                    // device connected the defaults stay in the form only.
                    DeviceWriteButton.PerformClick();
                }


            }

        }

        /// <summary>
        /// Reconnects before every read, so a device that has gone away switches the form to
        /// disconnected and the read is skipped. On success the configuration is read, the form
        /// refreshed and the Global tab selected.
        /// </summary>
        private void DeviceReadButton_Click(object sender, EventArgs e)
        {
            String fw_ver;
            if (!_prot_controller.ConnectToDevice(out fw_ver))
            {
                UpdateCommsSettings(false);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // Read the current Settings from the device
            CubeTapeConfiguration.ReadFromDevice();
            UpdateUIFromConfiguration();
            Cursor.Current = Cursors.Default;
            ConfigureSettingsTabControl.SelectedTab = GlobalDeviceSettingsTabPage;

        }

        /// <summary>
        /// Uses the same reconnect guard as DeviceReadButton_Click before collecting the form
        /// values and writing them to the device.
        /// </summary>
        private void DeviceWriteButton_Click(object sender, EventArgs e)
        {
            String fw_ver;
            if (!_prot_controller.ConnectToDevice(out fw_ver))
            {
                UpdateCommsSettings(false);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // Stamp the current System Time
            RTCTextBox.Text = DateTime.Now.ToString("dd MMM yy h:mm:ss tt");

            // The date-and-time box was stamped just above, so the RTC setting picked up here
            // carries the computer's current time. This works only while the Device Info page is
            // present.
            UpdateConfigurationFromUI();

            bool ret = CubeTapeConfiguration.WriteToDevice(false);
            if (ret)
            {
                string msg = ELRITRA.Convert.ToProdName("For the new settings to take effect the [ProductName] must be Restarted.");
                string title = ELRITRA.Convert.ToProdName("[ProductName] should be Restarted.");
                // Shown only when WriteToDevice reports success, telling the user to restart the
                // device.
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Cursor.Current = Cursors.Default;
        }



        private void ClearAlibiMemoryButton_Click(object sender, EventArgs e)
        {
            AlibiMemoryManager.GetAlibiMemoryManager().ClearAlibiMemory("");
        }

        private void ClearBatchMemoryButton_Click(object sender, EventArgs e)
        {
            AlibiMemoryManager.GetAlibiMemoryManager().ClearBatchMemory("");
        }

        /// <summary>
        /// Confirms when the box is ticked and unticks it if the user declines. Unticking raises
        /// CheckedChanged again with Checked false, which skips the prompt, so there is no loop.
        /// </summary>
        private void BatchReadAll_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            if (box.Checked == true)
            {
                if (!BatchData_ConfirmReadAll())
                {
                    box.Checked = false;
                }
            }

        }

        /// <summary>
        /// Read-all is confirmed again at click time even if the checkbox was already confirmed.
        /// Declining clears the box and still reads, but with readAll false.
        /// </summary>
        private void ReadBatchMemoryButton_Click(object sender, EventArgs e)
        {
            bool readAll = BatchReadAll_CheckBox.Checked;
            if (readAll)
            {
                if (!BatchData_ConfirmReadAll())
                {
                    readAll = false;
                    BatchReadAll_CheckBox.Checked = false;
                }
            }
            AlibiMemoryManager.GetAlibiMemoryManager().ReadBatchMemory(readAll);
        }

        private void WriteBatchMemoryButton_Click(object sender, EventArgs e)
        {
            AlibiMemoryManager.GetAlibiMemoryManager().WriteBatchMemory();
        }
        /// <summary>
        /// Button2 makes No the default, so pressing Enter declines the long read.
        /// </summary>
        private bool BatchData_ConfirmReadAll()
        {

            string msg = "CAUTION: This is a diagnotics function and should not be used unless instructed to so.\n\nThis function can take a number of minutes to complete and may contain non-printable data\n\nDo you really want to Read ALL Batch Data?";
            string title = "Read All Batch Data";
            return (MessageBox.Show(msg, title, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes);
        }

        /// <summary>
        /// Returns the result of config.Load. The form is refreshed only on success, so a failed
        /// load leaves the controls as they were.
        /// </summary>
        private bool LoadCubeTapeConfiguration(String fName)
        {
            CubeTapeConfiguration config = CubeTapeConfiguration.GetCubeTapeConfiguration();
            bool ret = config.Load(fName);
            if (ret)
            {
                UpdateUIFromConfiguration();
            }
            return ret;
        }
        /// <summary>
        /// Copies the form into the configuration first, so the file matches what is on screen,
        /// including unsent edits.
        /// </summary>
        private void SaveCubeTapeConfiguration(String fName)
        {
            CubeTapeConfiguration config = CubeTapeConfiguration.GetCubeTapeConfiguration();
            UpdateConfigurationFromUI();
            config.Save(fName);

        }



        /// <summary>
        /// Update the UI to reflect what is in the Configuration Object
        /// </summary>
        private void UpdateUIFromConfiguration()
        {
            // For each page in the tab control, the controls are configured from their settings
            // and then given their values. Pages that are not showing are skipped. The workflow
            // list is refreshed every time.
            CubeTapeConfiguration config = CubeTapeConfiguration.GetCubeTapeConfiguration();

            foreach (TabPage page in ConfigureSettingsTabControl.TabPages )
            {
                InitialiseUIFromSettings(page.Controls);
                config.UpdateUIFromSettings(page.Controls);
            }

            // update the Workflow-Tabpage
            config.UpdateUIfromWorkflowTasks(WorkflowTasksListBox);


        }

        /// <summary>
        /// Only the pages currently in the tab control are read, so settings whose controls sit on
        /// a hidden page keep the values already held in the configuration. Workflow tasks are
        /// always taken from the list box.
        /// </summary>
        private void UpdateConfigurationFromUI()
        {
            CubeTapeConfiguration config = CubeTapeConfiguration.GetCubeTapeConfiguration();
            foreach (TabPage page in ConfigureSettingsTabControl.TabPages)
            {
                config.UpdateSettingsFromUI(page.Controls);
            }

            // update the Workflow-Tabpage
            config.UpdateWorkflowTasksFromUI(WorkflowTasksListBox);

        }



        /// <summary>
        /// Writes only the RTC setting, not the whole configuration. The box is stamped with the
        /// computer time, the setting is filled from the box, written, and read back. The box shows
        /// the device's value only when both the write and the read-back succeed.
        /// </summary>
        private void SynchTimeButton_Click(object sender, EventArgs e)
        {
            Control c = RTCTextBox;

            Cursor.Current = Cursors.WaitCursor;
            // Stamp the current System Time
            RTCTextBox.Text = DateTime.Now.ToString("dd MMM yy h:mm:ss tt");

            // The setting key comes from the box's Tag ("RTC" in the designer), so renaming that
            // tag breaks this lookup.
            string key = c.Tag.ToString();
            Trace.Assert(key.Length > 0);
            // get the Setting
            CubeTapeSetting setObj = CubeTapeConfiguration.GetCubeTapeConfiguration().GetSetting(key);
            Trace.Assert(setObj != null, String.Format("Control:'{0}' Key:'{1}' Not Found.", c.Name, key));
            Trace.Assert(setObj.IsWritable(false));
            setObj.UpdateFromUIControl(c);
            // Write this setting to the device
            if (_prot_controller.WriteSetting(setObj))
            {
                if ( _prot_controller.ReadSetting(setObj))
                    setObj.UpdateUIControl(c);
            }
            Cursor.Current = Cursors.Default;


        }

        /// <summary>
        /// Reachable only while connected, because UpdateCommsSettings enables this menu item just
        /// in that state.
        /// </summary>
        private void softwareSealToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SealDialog.VerifySeal();
        }


        /// <summary>
        /// The components container owns the tooltip, the two timers and the serial port, so
        /// disposing it releases them with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event handler used above. Tags set here are the
        /// setting keys used by InitialiseUIFromSettings. ZeroOffsetNumericUpDown's minimum has the
        /// decimal sign bit set, giving a range of -30 to 30. DiagsEnabledCheckBox is bound to
        /// Settings.Default.DebugLogEnabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.toolTip1 = new ToolTip(this.components);
            this.SynchTimeButton = new Button();
            this.WorkflowMoveUpButton = new Button();
            this.WorkflowMoveDownButton = new Button();
            this.WorkflowDeleteButton = new Button();
            this.WorkflowEditButton = new Button();
            this.WorkflowWriteToDeviceLinkLabel = new LinkLabel();
            this.WorkflowReadFromDeviceLinkLabel = new LinkLabel();
            this.DeviceWriteButton = new Button();
            this.DeviceReadButton = new Button();
            this.DetectButton = new Button();
            this.ResetAll_Button = new Button();
            this.BatchReadAll_CheckBox = new CheckBox();
            this.panel1 = new Panel();
            this.label41 = new Label();
            this.LogoPictureBox = new PictureBox();
            this.VersionLabel = new Label();
            this.TCPRxTimer = new System.Windows.Forms.Timer(this.components);
            this.AutoSendTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.createBarcodeToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.loadConfigurationToolStripMenuItem = new ToolStripMenuItem();
            this.saveConfigurationToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.softwareSealToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.enableAdvancedOptionsToolStripMenuItem = new ToolStripMenuItem();
            this.readsAlibiMemoryToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.factorySettingsToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.serialPort = new SerialPort(this.components);
            this.DeviceInformationTabPage = new TabPage();
            this.label18 = new Label();
            this.textBox2 = new TextBox();
            this.textBox1 = new TextBox();
            this.TapeCounterTextBox = new TextBox();
            this.RTCTextBox = new TextBox();
            this.SerialNumTextBox = new TextBox();
            this.FirmwareVersionTextBox = new TextBox();
            this.ModelNumTextBox = new TextBox();
            this.label7 = new Label();
            this.label1 = new Label();
            this.label16 = new Label();
            this.RTCLabel = new Label();
            this.label20 = new Label();
            this.label19 = new Label();
            this.label10 = new Label();
            this.label4 = new Label();
            this.label33 = new Label();
            this.WorkflowsTabPage = new TabPage();
            this.WorkflowLinkLabelsPanel = new Panel();
            this.label24 = new Label();
            this.label13 = new Label();
            this.WorkflowInspectButton = new Button();
            this.WorkflowTasksListBox = new ListBox();
            this.label11 = new Label();
            this.label30 = new Label();
            this.ConnectTabPage = new TabPage();
            this.groupBox4 = new GroupBox();
            this.label23 = new Label();
            this.label27 = new Label();
            this.label9 = new Label();
            this.label5 = new Label();
            this.label2 = new Label();
            this.SettingsLinkLabel = new LinkLabel();
            this.label8 = new Label();
            this.label6 = new Label();
            this.label3 = new Label();
            this.ConfigureSettingsTabControl = new TabControl();
            this.GlobalDeviceSettingsTabPage = new TabPage();
            this.comboBox1 = new ComboBox();
            this.label22 = new Label();
            this.checkBox2 = new CheckBox();
            this.label12 = new Label();
            this.numericUpDown3 = new NumericUpDown();
            this.label14 = new Label();
            this.checkBox1 = new CheckBox();
            this.label56 = new Label();
            this.numericUpDown5 = new NumericUpDown();
            this.label57 = new Label();
            this.BeepEnableCheckBox = new CheckBox();
            this.numericUpDown6 = new NumericUpDown();
            this.label32 = new Label();
            this.label17 = new Label();
            this.CommTransComboBox = new ComboBox();
            this.label54 = new Label();
            this.UOMComboBox = new ComboBox();
            this.label51 = new Label();
            this.label48 = new Label();
            this.label47 = new Label();
            this.numericUpDown2 = new NumericUpDown();
            this.label44 = new Label();
            this.numericUpDown1 = new NumericUpDown();
            this.label43 = new Label();
            this.label39 = new Label();
            this.label40 = new Label();
            this.AdvancedTabPage = new TabPage();
            this.label21 = new Label();
            this.ReplaceEvery_NumericUpDown = new NumericUpDown();
            this.label34 = new Label();
            this.label31 = new Label();
            this.CleanEvery_NumericUpDown = new NumericUpDown();
            this.label35 = new Label();
            this.label45 = new Label();
            this.ZeroOffsetNumericUpDown = new NumericUpDown();
            this.label49 = new Label();
            this.checkBox3 = new CheckBox();
            this.MetrologyCertificationComboBox = new ComboBox();
            this.label15 = new Label();
            this.label28 = new Label();
            this.LogoComboBox = new ComboBox();
            this.label55 = new Label();
            this.ReadBatchMemoryButton = new Button();
            this.ClearBatchMemoryButton = new Button();
            this.ClearAlibiMemoryButton = new Button();
            this.WriteBatchMemoryButton = new Button();
            this.label36 = new Label();
            this.DiagnosticsGroupBox = new GroupBox();
            this.DiagsEnabledCheckBox = new CheckBox();
            this.label37 = new Label();
            this.label38 = new Label();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.DeviceInformationTabPage.SuspendLayout();
            this.WorkflowsTabPage.SuspendLayout();
            this.WorkflowLinkLabelsPanel.SuspendLayout();
            this.ConnectTabPage.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.ConfigureSettingsTabControl.SuspendLayout();
            this.GlobalDeviceSettingsTabPage.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown5)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown6)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.AdvancedTabPage.SuspendLayout();
            ((ISupportInitialize)(this.ReplaceEvery_NumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.CleanEvery_NumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.ZeroOffsetNumericUpDown)).BeginInit();
            this.DiagnosticsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SynchTimeButton
            // 
            this.SynchTimeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SynchTimeButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(23, 99, 175);
            this.SynchTimeButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(25, 145, 255);
            this.SynchTimeButton.Location = new Point(332, 169);
            this.SynchTimeButton.Name = "SynchTimeButton";
            this.SynchTimeButton.Size = new Size(56, 21);
            this.SynchTimeButton.TabIndex = 62;
            this.SynchTimeButton.Text = "Synch";
            this.toolTip1.SetToolTip(this.SynchTimeButton, "Synchronise the [ProductName] Time with this Computer'");
            this.SynchTimeButton.UseVisualStyleBackColor = true;
            this.SynchTimeButton.Visible = false;
            this.SynchTimeButton.Click += new EventHandler(this.SynchTimeButton_Click);
            // 
            // WorkflowMoveUpButton
            // 
            this.WorkflowMoveUpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.WorkflowMoveUpButton.Location = new Point(314, 174);
            this.WorkflowMoveUpButton.Name = "WorkflowMoveUpButton";
            this.WorkflowMoveUpButton.Size = new Size(74, 25);
            this.WorkflowMoveUpButton.TabIndex = 57;
            this.WorkflowMoveUpButton.Text = "Move Up";
            this.toolTip1.SetToolTip(this.WorkflowMoveUpButton, "Move the selected Task Up on the [ProductName] menu");
            this.WorkflowMoveUpButton.UseVisualStyleBackColor = true;
            this.WorkflowMoveUpButton.Click += new EventHandler(this.WorkflowMoveUpButton_Click);
            // 
            // WorkflowMoveDownButton
            // 
            this.WorkflowMoveDownButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.WorkflowMoveDownButton.Location = new Point(314, 203);
            this.WorkflowMoveDownButton.Name = "WorkflowMoveDownButton";
            this.WorkflowMoveDownButton.Size = new Size(74, 25);
            this.WorkflowMoveDownButton.TabIndex = 57;
            this.WorkflowMoveDownButton.Text = "Move Down";
            this.toolTip1.SetToolTip(this.WorkflowMoveDownButton, "Move the selected Task Down on the [ProductName] menu");
            this.WorkflowMoveDownButton.UseVisualStyleBackColor = true;
            this.WorkflowMoveDownButton.Click += new EventHandler(this.WorkflowMoveDownButton_Click);
            // 
            // WorkflowDeleteButton
            // 
            this.WorkflowDeleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.WorkflowDeleteButton.Location = new Point(314, 143);
            this.WorkflowDeleteButton.Name = "WorkflowDeleteButton";
            this.WorkflowDeleteButton.Size = new Size(74, 25);
            this.WorkflowDeleteButton.TabIndex = 57;
            this.WorkflowDeleteButton.Text = "Remove";
            this.toolTip1.SetToolTip(this.WorkflowDeleteButton, "Remove the selected Task from the [ProductName] menu");
            this.WorkflowDeleteButton.UseVisualStyleBackColor = true;
            this.WorkflowDeleteButton.Click += new EventHandler(this.WorkflowDeleteButton_Click);
            // 
            // WorkflowEditButton
            // 
            this.WorkflowEditButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.WorkflowEditButton.Location = new Point(314, 314);
            this.WorkflowEditButton.Name = "WorkflowEditButton";
            this.WorkflowEditButton.Size = new Size(74, 25);
            this.WorkflowEditButton.TabIndex = 57;
            this.WorkflowEditButton.Text = "Configure";
            this.toolTip1.SetToolTip(this.WorkflowEditButton, "Configure the selected Task");
            this.WorkflowEditButton.UseVisualStyleBackColor = true;
            this.WorkflowEditButton.Click += new EventHandler(this.WorkflowEditButton_Click);
            // 
            // WorkflowWriteToDeviceLinkLabel
            // 
            this.WorkflowWriteToDeviceLinkLabel.AutoSize = true;
            this.WorkflowWriteToDeviceLinkLabel.Location = new Point(315, 0);
            this.WorkflowWriteToDeviceLinkLabel.Name = "WorkflowWriteToDeviceLinkLabel";
            this.WorkflowWriteToDeviceLinkLabel.Size = new Size(85, 13);
            this.WorkflowWriteToDeviceLinkLabel.TabIndex = 129;
            this.WorkflowWriteToDeviceLinkLabel.TabStop = true;
            this.WorkflowWriteToDeviceLinkLabel.Text = "Write To Device";
            this.toolTip1.SetToolTip(this.WorkflowWriteToDeviceLinkLabel, "Write Data Formats to Device");
            this.WorkflowWriteToDeviceLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.WorkflowWriteToDeviceLinkLabel_LinkClicked);
            // 
            // WorkflowReadFromDeviceLinkLabel
            // 
            this.WorkflowReadFromDeviceLinkLabel.AutoSize = true;
            this.WorkflowReadFromDeviceLinkLabel.Location = new Point(221, 0);
            this.WorkflowReadFromDeviceLinkLabel.Name = "WorkflowReadFromDeviceLinkLabel";
            this.WorkflowReadFromDeviceLinkLabel.Size = new Size(96, 13);
            this.WorkflowReadFromDeviceLinkLabel.TabIndex = 130;
            this.WorkflowReadFromDeviceLinkLabel.TabStop = true;
            this.WorkflowReadFromDeviceLinkLabel.Text = "Read From Device";
            this.toolTip1.SetToolTip(this.WorkflowReadFromDeviceLinkLabel, "Read Data Formats from Device");
            this.WorkflowReadFromDeviceLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.WorkflowReadFromDeviceLinkLabel_LinkClicked);
            // 
            // DeviceWriteButton
            // 
            this.DeviceWriteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.DeviceWriteButton.Enabled = false;
            this.DeviceWriteButton.Location = new Point(314, 224);
            this.DeviceWriteButton.Name = "DeviceWriteButton";
            this.DeviceWriteButton.Size = new Size(70, 28);
            this.DeviceWriteButton.TabIndex = 42;
            this.DeviceWriteButton.Text = "Write";
            this.toolTip1.SetToolTip(this.DeviceWriteButton, "Write Settings to the [ProductName] unit");
            this.DeviceWriteButton.UseVisualStyleBackColor = true;
            this.DeviceWriteButton.Click += new EventHandler(this.DeviceWriteButton_Click);
            // 
            // DeviceReadButton
            // 
            this.DeviceReadButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.DeviceReadButton.Enabled = false;
            this.DeviceReadButton.Location = new Point(313, 138);
            this.DeviceReadButton.Name = "DeviceReadButton";
            this.DeviceReadButton.Size = new Size(70, 28);
            this.DeviceReadButton.TabIndex = 43;
            this.DeviceReadButton.Text = "Read";
            this.toolTip1.SetToolTip(this.DeviceReadButton, "Read Settings from the [ProductName] unit");
            this.DeviceReadButton.UseVisualStyleBackColor = true;
            this.DeviceReadButton.Click += new EventHandler(this.DeviceReadButton_Click);
            // 
            // DetectButton
            // 
            this.DetectButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.DetectButton.Location = new Point(316, 53);
            this.DetectButton.Name = "DetectButton";
            this.DetectButton.Size = new Size(70, 27);
            this.DetectButton.TabIndex = 59;
            this.DetectButton.Text = "Detect";
            this.toolTip1.SetToolTip(this.DetectButton, "Attempt to communicate with a [ProductName]");
            this.DetectButton.UseVisualStyleBackColor = true;
            this.DetectButton.Click += new EventHandler(this.DetectButton_Click);
            // 
            // ResetAll_Button
            // 
            this.ResetAll_Button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ResetAll_Button.Location = new Point(301, 26);
            this.ResetAll_Button.Name = "ResetAll_Button";
            this.ResetAll_Button.Size = new Size(70, 23);
            this.ResetAll_Button.TabIndex = 29;
            this.ResetAll_Button.Text = "Reset All";
            this.toolTip1.SetToolTip(this.ResetAll_Button, "Reset All [ProductName] Settings to Factory Defaults");
            this.ResetAll_Button.UseVisualStyleBackColor = true;
            this.ResetAll_Button.Click += new EventHandler(this.ResetAll_Button_Click);
            // 
            // BatchReadAll_CheckBox
            // 
            this.BatchReadAll_CheckBox.AutoSize = true;
            this.BatchReadAll_CheckBox.Location = new Point(272, 349);
            this.BatchReadAll_CheckBox.Name = "BatchReadAll_CheckBox";
            this.BatchReadAll_CheckBox.Size = new Size(66, 17);
            this.BatchReadAll_CheckBox.TabIndex = 142;
            this.BatchReadAll_CheckBox.Tag = "";
            this.BatchReadAll_CheckBox.Text = "Read All";
            this.toolTip1.SetToolTip(this.BatchReadAll_CheckBox, "Read All Batch Records. Do Not Use unless instructed to do so.");
            this.BatchReadAll_CheckBox.UseVisualStyleBackColor = true;
            this.BatchReadAll_CheckBox.CheckedChanged += new EventHandler(this.BatchReadAll_CheckBox_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(40, 40, 40);
            this.panel1.BackgroundImageLayout = ImageLayout.Zoom;
            this.panel1.Controls.Add(this.label41);
            this.panel1.Controls.Add(this.LogoPictureBox);
            this.panel1.Controls.Add(this.VersionLabel);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(429, 63);
            this.panel1.TabIndex = 27;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new Font("Segoe UI Semibold", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label41.ForeColor = Color.FromArgb(249, 200, 2);
            this.label41.Location = new Point(101, 9);
            this.label41.Name = "label41";
            this.label41.Size = new Size(321, 37);
            this.label41.TabIndex = 52;
            this.label41.Text = "[ProductName] Manager";
            // 
            // LogoPictureBox
            // 
            this.LogoPictureBox.Cursor = Cursors.Hand;
            this.LogoPictureBox.Image = Properties.Resources.AppLogo;
            this.LogoPictureBox.Location = new Point(6, -11);
            this.LogoPictureBox.Name = "LogoPictureBox";
            this.LogoPictureBox.Size = new Size(94, 85);
            this.LogoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.LogoPictureBox.TabIndex = 2;
            this.LogoPictureBox.TabStop = false;
            this.LogoPictureBox.Click += new EventHandler(this.LogoPictureBox_Click);
            // 
            // VersionLabel
            // 
            this.VersionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.VersionLabel.ForeColor = Color.White;
            this.VersionLabel.Location = new Point(282, 41);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new Size(142, 13);
            this.VersionLabel.TabIndex = 51;
            this.VersionLabel.Text = "v0.8.10.345";
            this.VersionLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TCPRxTimer
            // 
            this.TCPRxTimer.Interval = 300;
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new Size(20, 20);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(429, 24);
            this.menuStrip1.TabIndex = 30;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.createBarcodeToolStripMenuItem,
            this.toolStripSeparator2,
            this.loadConfigurationToolStripMenuItem,
            this.saveConfigurationToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // createBarcodeToolStripMenuItem
            // 
            this.createBarcodeToolStripMenuItem.Name = "createBarcodeToolStripMenuItem";
            this.createBarcodeToolStripMenuItem.Size = new Size(178, 22);
            this.createBarcodeToolStripMenuItem.Text = "ScanToPair Barcode";
            this.createBarcodeToolStripMenuItem.Click += new EventHandler(this.CreateScanToPairBarcodeToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(175, 6);
            // 
            // loadConfigurationToolStripMenuItem
            // 
            this.loadConfigurationToolStripMenuItem.Name = "loadConfigurationToolStripMenuItem";
            this.loadConfigurationToolStripMenuItem.Size = new Size(178, 22);
            this.loadConfigurationToolStripMenuItem.Text = "Load Configuration";
            this.loadConfigurationToolStripMenuItem.Click += new EventHandler(this.loadConfigurationToolStripMenuItem_Click);
            // 
            // saveConfigurationToolStripMenuItem
            // 
            this.saveConfigurationToolStripMenuItem.Name = "saveConfigurationToolStripMenuItem";
            this.saveConfigurationToolStripMenuItem.Size = new Size(178, 22);
            this.saveConfigurationToolStripMenuItem.Text = "Save Configuration";
            this.saveConfigurationToolStripMenuItem.Click += new EventHandler(this.saveConfigurationToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(175, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(178, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.softwareSealToolStripMenuItem,
            this.toolStripSeparator1,
            this.enableAdvancedOptionsToolStripMenuItem,
            this.readsAlibiMemoryToolStripMenuItem,
            this.toolStripSeparator3,
            this.factorySettingsToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new Size(72, 20);
            this.optionsToolStripMenuItem.Text = "Advanced";
            // 
            // softwareSealToolStripMenuItem
            // 
            this.softwareSealToolStripMenuItem.Enabled = false;
            this.softwareSealToolStripMenuItem.Name = "softwareSealToolStripMenuItem";
            this.softwareSealToolStripMenuItem.Size = new Size(210, 22);
            this.softwareSealToolStripMenuItem.Text = "Software Seal";
            this.softwareSealToolStripMenuItem.Click += new EventHandler(this.softwareSealToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(207, 6);
            // 
            // enableAdvancedOptionsToolStripMenuItem
            // 
            this.enableAdvancedOptionsToolStripMenuItem.Name = "enableAdvancedOptionsToolStripMenuItem";
            this.enableAdvancedOptionsToolStripMenuItem.Size = new Size(210, 22);
            this.enableAdvancedOptionsToolStripMenuItem.Text = "Enable Advanced Settings";
            this.enableAdvancedOptionsToolStripMenuItem.Click += new EventHandler(this.enableAdvancedOptionsToolStripMenuItem_Click);
            // 
            // readsAlibiMemoryToolStripMenuItem
            // 
            this.readsAlibiMemoryToolStripMenuItem.Name = "readsAlibiMemoryToolStripMenuItem";
            this.readsAlibiMemoryToolStripMenuItem.Size = new Size(210, 22);
            this.readsAlibiMemoryToolStripMenuItem.Text = "Read Alibi Memory";
            this.readsAlibiMemoryToolStripMenuItem.Click += new EventHandler(this.ReadAlibiMemoryToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(207, 6);
            // 
            // factorySettingsToolStripMenuItem
            // 
            this.factorySettingsToolStripMenuItem.Name = "factorySettingsToolStripMenuItem";
            this.factorySettingsToolStripMenuItem.Size = new Size(210, 22);
            this.factorySettingsToolStripMenuItem.Text = "Factory Settings";
            this.factorySettingsToolStripMenuItem.Click += new EventHandler(this.FactorySettingsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.AboutButton_Click);
            // 
            // DeviceInformationTabPage
            // 
            this.DeviceInformationTabPage.Controls.Add(this.label18);
            this.DeviceInformationTabPage.Controls.Add(this.textBox2);
            this.DeviceInformationTabPage.Controls.Add(this.textBox1);
            this.DeviceInformationTabPage.Controls.Add(this.TapeCounterTextBox);
            this.DeviceInformationTabPage.Controls.Add(this.RTCTextBox);
            this.DeviceInformationTabPage.Controls.Add(this.SerialNumTextBox);
            this.DeviceInformationTabPage.Controls.Add(this.FirmwareVersionTextBox);
            this.DeviceInformationTabPage.Controls.Add(this.ModelNumTextBox);
            this.DeviceInformationTabPage.Controls.Add(this.label7);
            this.DeviceInformationTabPage.Controls.Add(this.label1);
            this.DeviceInformationTabPage.Controls.Add(this.label16);
            this.DeviceInformationTabPage.Controls.Add(this.SynchTimeButton);
            this.DeviceInformationTabPage.Controls.Add(this.RTCLabel);
            this.DeviceInformationTabPage.Controls.Add(this.label20);
            this.DeviceInformationTabPage.Controls.Add(this.label19);
            this.DeviceInformationTabPage.Controls.Add(this.label10);
            this.DeviceInformationTabPage.Controls.Add(this.label4);
            this.DeviceInformationTabPage.Controls.Add(this.label33);
            this.DeviceInformationTabPage.Location = new Point(4, 22);
            this.DeviceInformationTabPage.Name = "DeviceInformationTabPage";
            this.DeviceInformationTabPage.Padding = new Padding(3);
            this.DeviceInformationTabPage.Size = new Size(404, 422);
            this.DeviceInformationTabPage.TabIndex = 3;
            this.DeviceInformationTabPage.Text = "Device Info";
            this.DeviceInformationTabPage.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = Color.FromArgb(166, 133, 1);
            this.label18.Location = new Point(80, 20);
            this.label18.Name = "label18";
            this.label18.Size = new Size(183, 24);
            this.label18.TabIndex = 124;
            this.label18.Text = "Device Information";
            this.label18.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBox2
            // 
            this.textBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox2.Enabled = false;
            this.textBox2.Location = new Point(166, 251);
            this.textBox2.MaxLength = 12;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(147, 20);
            this.textBox2.TabIndex = 65;
            this.textBox2.Tag = "ReplacedTapeAt";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.Enabled = false;
            this.textBox1.Location = new Point(166, 225);
            this.textBox1.MaxLength = 12;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(147, 20);
            this.textBox1.TabIndex = 65;
            this.textBox1.Tag = "CleanedTapeAt";
            // 
            // TapeCounterTextBox
            // 
            this.TapeCounterTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TapeCounterTextBox.Enabled = false;
            this.TapeCounterTextBox.Location = new Point(166, 199);
            this.TapeCounterTextBox.MaxLength = 12;
            this.TapeCounterTextBox.Name = "TapeCounterTextBox";
            this.TapeCounterTextBox.ReadOnly = true;
            this.TapeCounterTextBox.Size = new Size(147, 20);
            this.TapeCounterTextBox.TabIndex = 65;
            this.TapeCounterTextBox.Tag = "MeasureCounter";
            // 
            // RTCTextBox
            // 
            this.RTCTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.RTCTextBox.Location = new Point(166, 169);
            this.RTCTextBox.MaxLength = 10;
            this.RTCTextBox.Name = "RTCTextBox";
            this.RTCTextBox.ReadOnly = true;
            this.RTCTextBox.Size = new Size(147, 20);
            this.RTCTextBox.TabIndex = 60;
            this.RTCTextBox.Tag = "RTC";
            this.RTCTextBox.Visible = false;
            // 
            // SerialNumTextBox
            // 
            this.SerialNumTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.SerialNumTextBox.Enabled = false;
            this.SerialNumTextBox.Location = new Point(166, 113);
            this.SerialNumTextBox.MaxLength = 12;
            this.SerialNumTextBox.Name = "SerialNumTextBox";
            this.SerialNumTextBox.ReadOnly = true;
            this.SerialNumTextBox.Size = new Size(147, 20);
            this.SerialNumTextBox.TabIndex = 58;
            this.SerialNumTextBox.Tag = "SerialNum";
            // 
            // FirmwareVersionTextBox
            // 
            this.FirmwareVersionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.FirmwareVersionTextBox.Enabled = false;
            this.FirmwareVersionTextBox.Location = new Point(166, 139);
            this.FirmwareVersionTextBox.MaxLength = 10;
            this.FirmwareVersionTextBox.Name = "FirmwareVersionTextBox";
            this.FirmwareVersionTextBox.ReadOnly = true;
            this.FirmwareVersionTextBox.Size = new Size(147, 20);
            this.FirmwareVersionTextBox.TabIndex = 49;
            this.FirmwareVersionTextBox.Tag = "FWVersion";
            // 
            // ModelNumTextBox
            // 
            this.ModelNumTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ModelNumTextBox.Enabled = false;
            this.ModelNumTextBox.Location = new Point(166, 87);
            this.ModelNumTextBox.MaxLength = 12;
            this.ModelNumTextBox.Name = "ModelNumTextBox";
            this.ModelNumTextBox.ReadOnly = true;
            this.ModelNumTextBox.Size = new Size(147, 20);
            this.ModelNumTextBox.TabIndex = 39;
            this.ModelNumTextBox.Tag = "ModelNum";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(53, 255);
            this.label7.Name = "label7";
            this.label7.Size = new Size(82, 13);
            this.label7.TabIndex = 64;
            this.label7.Text = "Last Replaced :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(53, 229);
            this.label1.Name = "label1";
            this.label1.Size = new Size(72, 13);
            this.label1.TabIndex = 64;
            this.label1.Text = "Last Cleaned:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(53, 203);
            this.label16.Name = "label16";
            this.label16.Size = new Size(75, 13);
            this.label16.TabIndex = 64;
            this.label16.Text = "Tape Counter:";
            // 
            // RTCLabel
            // 
            this.RTCLabel.AutoSize = true;
            this.RTCLabel.Location = new Point(53, 173);
            this.RTCLabel.Name = "RTCLabel";
            this.RTCLabel.Size = new Size(80, 13);
            this.RTCLabel.TabIndex = 59;
            this.RTCLabel.Text = "Date and Time:";
            this.RTCLabel.UseMnemonic = false;
            this.RTCLabel.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(53, 117);
            this.label20.Name = "label20";
            this.label20.Size = new Size(76, 13);
            this.label20.TabIndex = 57;
            this.label20.Text = "Serial Number:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(53, 143);
            this.label19.Name = "label19";
            this.label19.Size = new Size(90, 13);
            this.label19.TabIndex = 48;
            this.label19.Text = "Firmware Version:";
            // 
            // label10
            // 
            this.label10.Location = new Point(80, 45);
            this.label10.Name = "label10";
            this.label10.Size = new Size(284, 23);
            this.label10.TabIndex = 47;
            this.label10.Text = "Current [ProductName] Device Settings.";
            // 
            // label4
            // 
            this.label4.Image = ((Image)(resources.GetObject("label4.Image")));
            this.label4.Location = new Point(20, 20);
            this.label4.Name = "label4";
            this.label4.Size = new Size(48, 48);
            this.label4.TabIndex = 41;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new Point(53, 91);
            this.label33.Name = "label33";
            this.label33.Size = new Size(79, 13);
            this.label33.TabIndex = 38;
            this.label33.Text = "Model Number:";
            // 
            // WorkflowsTabPage
            // 
            this.WorkflowsTabPage.Controls.Add(this.WorkflowLinkLabelsPanel);
            this.WorkflowsTabPage.Controls.Add(this.label24);
            this.WorkflowsTabPage.Controls.Add(this.label13);
            this.WorkflowsTabPage.Controls.Add(this.WorkflowInspectButton);
            this.WorkflowsTabPage.Controls.Add(this.WorkflowEditButton);
            this.WorkflowsTabPage.Controls.Add(this.WorkflowDeleteButton);
            this.WorkflowsTabPage.Controls.Add(this.WorkflowMoveDownButton);
            this.WorkflowsTabPage.Controls.Add(this.WorkflowMoveUpButton);
            this.WorkflowsTabPage.Controls.Add(this.WorkflowTasksListBox);
            this.WorkflowsTabPage.Controls.Add(this.label11);
            this.WorkflowsTabPage.Controls.Add(this.label30);
            this.WorkflowsTabPage.Location = new Point(4, 22);
            this.WorkflowsTabPage.Name = "WorkflowsTabPage";
            this.WorkflowsTabPage.Size = new Size(404, 422);
            this.WorkflowsTabPage.TabIndex = 11;
            this.WorkflowsTabPage.Text = "Workflows";
            this.WorkflowsTabPage.UseVisualStyleBackColor = true;
            this.WorkflowsTabPage.Enter += new EventHandler(this.WorkflowsTabPage_Enter);
            // 
            // WorkflowLinkLabelsPanel
            // 
            this.WorkflowLinkLabelsPanel.Controls.Add(this.WorkflowReadFromDeviceLinkLabel);
            this.WorkflowLinkLabelsPanel.Controls.Add(this.WorkflowWriteToDeviceLinkLabel);
            this.WorkflowLinkLabelsPanel.Location = new Point(-2, 345);
            this.WorkflowLinkLabelsPanel.Name = "WorkflowLinkLabelsPanel";
            this.WorkflowLinkLabelsPanel.Size = new Size(407, 18);
            this.WorkflowLinkLabelsPanel.TabIndex = 131;
            this.WorkflowLinkLabelsPanel.Visible = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = Color.FromArgb(166, 133, 1);
            this.label24.Location = new Point(80, 20);
            this.label24.Name = "label24";
            this.label24.Size = new Size(209, 24);
            this.label24.TabIndex = 124;
            this.label24.Text = "[ProductName] Tasks";
            this.label24.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(20, 128);
            this.label13.Name = "label13";
            this.label13.Size = new Size(110, 13);
            this.label13.TabIndex = 91;
            this.label13.Text = "[ProductName] Tasks";
            this.label13.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // WorkflowInspectButton
            // 
            this.WorkflowInspectButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.WorkflowInspectButton.Location = new Point(314, 283);
            this.WorkflowInspectButton.Name = "WorkflowInspectButton";
            this.WorkflowInspectButton.Size = new Size(74, 25);
            this.WorkflowInspectButton.TabIndex = 57;
            this.WorkflowInspectButton.Text = "Inspect";
            this.WorkflowInspectButton.UseVisualStyleBackColor = true;
            this.WorkflowInspectButton.Visible = false;
            this.WorkflowInspectButton.Click += new EventHandler(this.WorkflowInspectButton_Click);
            // 
            // WorkflowTasksListBox
            // 
            this.WorkflowTasksListBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.WorkflowTasksListBox.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.WorkflowTasksListBox.FormattingEnabled = true;
            this.WorkflowTasksListBox.ItemHeight = 16;
            this.WorkflowTasksListBox.Location = new Point(22, 143);
            this.WorkflowTasksListBox.Name = "WorkflowTasksListBox";
            this.WorkflowTasksListBox.Size = new Size(284, 196);
            this.WorkflowTasksListBox.TabIndex = 56;
            this.WorkflowTasksListBox.SelectedIndexChanged += new EventHandler(this.WorkflowTasksListBox_SelectedIndexChanged);
            this.WorkflowTasksListBox.DoubleClick += new EventHandler(this.WorkflowTasksListBox_DoubleClick);
            // 
            // label11
            // 
            this.label11.Image = ((Image)(resources.GetObject("label11.Image")));
            this.label11.Location = new Point(20, 20);
            this.label11.Name = "label11";
            this.label11.Size = new Size(48, 48);
            this.label11.TabIndex = 55;
            // 
            // label30
            // 
            this.label30.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label30.Location = new Point(74, 55);
            this.label30.Name = "label30";
            this.label30.Size = new Size(314, 59);
            this.label30.TabIndex = 50;
            this.label30.Text = resources.GetString("label30.Text");
            // 
            // ConnectTabPage
            // 
            this.ConnectTabPage.Controls.Add(this.groupBox4);
            this.ConnectTabPage.Controls.Add(this.DetectButton);
            this.ConnectTabPage.Controls.Add(this.DeviceReadButton);
            this.ConnectTabPage.Controls.Add(this.label9);
            this.ConnectTabPage.Controls.Add(this.label5);
            this.ConnectTabPage.Controls.Add(this.label2);
            this.ConnectTabPage.Controls.Add(this.SettingsLinkLabel);
            this.ConnectTabPage.Controls.Add(this.label8);
            this.ConnectTabPage.Controls.Add(this.label6);
            this.ConnectTabPage.Controls.Add(this.label3);
            this.ConnectTabPage.Controls.Add(this.DeviceWriteButton);
            this.ConnectTabPage.Location = new Point(4, 22);
            this.ConnectTabPage.Name = "ConnectTabPage";
            this.ConnectTabPage.Size = new Size(404, 422);
            this.ConnectTabPage.TabIndex = 7;
            this.ConnectTabPage.Text = "Connect";
            this.ConnectTabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.ResetAll_Button);
            this.groupBox4.Controls.Add(this.label27);
            this.groupBox4.Location = new Point(10, 330);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(384, 82);
            this.groupBox4.TabIndex = 64;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Factory Defaults";
            // 
            // label23
            // 
            this.label23.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label23.AutoSize = true;
            this.label23.Location = new Point(59, 31);
            this.label23.Name = "label23";
            this.label23.Size = new Size(242, 13);
            this.label23.TabIndex = 30;
            this.label23.Text = "Reset [ProductName] Settings to Factory Defaults";
            // 
            // label27
            // 
            this.label27.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label27.BackColor = Color.White;
            this.label27.ForeColor = Color.Maroon;
            this.label27.Location = new Point(7, 59);
            this.label27.Name = "label27";
            this.label27.Size = new Size(371, 13);
            this.label27.TabIndex = 26;
            this.label27.Text = "CAUTION: Any current changes to the [ProductName] Setup will be Lost.";
            this.label27.TextAlign = ContentAlignment.TopCenter;
            // 
            // label9
            // 
            this.label9.Image = ((Image)(resources.GetObject("label9.Image")));
            this.label9.Location = new Point(18, 42);
            this.label9.Name = "label9";
            this.label9.Size = new Size(48, 48);
            this.label9.TabIndex = 56;
            // 
            // label5
            // 
            this.label5.Image = ((Image)(resources.GetObject("label5.Image")));
            this.label5.Location = new Point(18, 128);
            this.label5.Name = "label5";
            this.label5.Size = new Size(48, 48);
            this.label5.TabIndex = 55;
            // 
            // label2
            // 
            this.label2.Image = ((Image)(resources.GetObject("label2.Image")));
            this.label2.Location = new Point(18, 214);
            this.label2.Name = "label2";
            this.label2.Size = new Size(48, 48);
            this.label2.TabIndex = 54;
            // 
            // SettingsLinkLabel
            // 
            this.SettingsLinkLabel.AutoSize = true;
            this.SettingsLinkLabel.Location = new Point(72, 74);
            this.SettingsLinkLabel.Name = "SettingsLinkLabel";
            this.SettingsLinkLabel.Size = new Size(210, 13);
            this.SettingsLinkLabel.TabIndex = 52;
            this.SettingsLinkLabel.TabStop = true;
            this.SettingsLinkLabel.Text = "Connect [ProductName] and Press 'Detect'";
            this.SettingsLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.SettingsLinkLabel.Click += new EventHandler(this.DetectButton_Click);
            // 
            // label8
            // 
            this.label8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label8.Location = new Point(72, 36);
            this.label8.Name = "label8";
            this.label8.Size = new Size(250, 44);
            this.label8.TabIndex = 46;
            this.label8.Text = "This will look for, and connect to, a [ProductName] unit";
            this.label8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label6.Location = new Point(72, 211);
            this.label6.Name = "label6";
            this.label6.Size = new Size(240, 55);
            this.label6.TabIndex = 45;
            this.label6.Text = "This will Write the current configuration settings to the connected [ProductName] unit.";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label3.Location = new Point(72, 128);
            this.label3.Name = "label3";
            this.label3.Size = new Size(241, 48);
            this.label3.TabIndex = 44;
            this.label3.Text = "This will Read the current configuration settings from the connected [ProductName] unit.";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ConfigureSettingsTabControl
            // 
            this.ConfigureSettingsTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ConfigureSettingsTabControl.Controls.Add(this.ConnectTabPage);
            this.ConfigureSettingsTabControl.Controls.Add(this.GlobalDeviceSettingsTabPage);
            this.ConfigureSettingsTabControl.Controls.Add(this.WorkflowsTabPage);
            this.ConfigureSettingsTabControl.Controls.Add(this.DeviceInformationTabPage);
            this.ConfigureSettingsTabControl.Controls.Add(this.AdvancedTabPage);
            this.ConfigureSettingsTabControl.Location = new Point(12, 93);
            this.ConfigureSettingsTabControl.Name = "ConfigureSettingsTabControl";
            this.ConfigureSettingsTabControl.SelectedIndex = 0;
            this.ConfigureSettingsTabControl.Size = new Size(412, 448);
            this.ConfigureSettingsTabControl.SizeMode = TabSizeMode.FillToRight;
            this.ConfigureSettingsTabControl.TabIndex = 1;
            this.ConfigureSettingsTabControl.Tag = "";
            // 
            // GlobalDeviceSettingsTabPage
            // 
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.comboBox1);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label22);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.checkBox2);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label12);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.numericUpDown3);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label14);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.checkBox1);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label56);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.numericUpDown5);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label57);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.BeepEnableCheckBox);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.numericUpDown6);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label32);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label17);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.CommTransComboBox);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label54);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.UOMComboBox);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label51);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label48);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label47);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.numericUpDown2);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label44);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.numericUpDown1);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label43);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label39);
            this.GlobalDeviceSettingsTabPage.Controls.Add(this.label40);
            this.GlobalDeviceSettingsTabPage.Location = new Point(4, 22);
            this.GlobalDeviceSettingsTabPage.Name = "GlobalDeviceSettingsTabPage";
            this.GlobalDeviceSettingsTabPage.Padding = new Padding(3);
            this.GlobalDeviceSettingsTabPage.Size = new Size(404, 422);
            this.GlobalDeviceSettingsTabPage.TabIndex = 10;
            this.GlobalDeviceSettingsTabPage.Text = "Global  Settings";
            this.GlobalDeviceSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(165, 86);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(139, 21);
            this.comboBox1.TabIndex = 147;
            this.comboBox1.Tag = "TapeType";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new Point(48, 89);
            this.label22.Name = "label22";
            this.label22.Size = new Size(62, 13);
            this.label22.TabIndex = 146;
            this.label22.Text = "Tape Type:";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new Point(48, 392);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(303, 17);
            this.checkBox2.TabIndex = 145;
            this.checkBox2.Tag = "BlockSmallLength";
            this.checkBox2.Text = "Do not display Measurements smaller that 'Mininum Length'";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label12.AutoSize = true;
            this.label12.Location = new Point(308, 370);
            this.label12.Name = "label12";
            this.label12.Size = new Size(29, 13);
            this.label12.TabIndex = 144;
            this.label12.Text = "(mm)";
            this.label12.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDown3.Location = new Point(165, 368);
            this.numericUpDown3.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new Size(139, 20);
            this.numericUpDown3.TabIndex = 143;
            this.numericUpDown3.Tag = "MinMeasureLength";
            this.numericUpDown3.TextAlign = HorizontalAlignment.Right;
            this.numericUpDown3.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(48, 370);
            this.label14.Name = "label14";
            this.label14.Size = new Size(87, 13);
            this.label14.TabIndex = 142;
            this.label14.Text = "Minimum Length:";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Location = new Point(48, 340);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(237, 17);
            this.checkBox1.TabIndex = 135;
            this.checkBox1.Tag = "EnableCommsLossWarning";
            this.checkBox1.Text = "Enable Warning 'Bluetooth Connection Lost' ";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label56
            // 
            this.label56.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label56.AutoSize = true;
            this.label56.Location = new Point(308, 225);
            this.label56.Name = "label56";
            this.label56.Size = new Size(29, 13);
            this.label56.TabIndex = 130;
            this.label56.Text = "(min)";
            this.label56.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDown5.Location = new Point(165, 223);
            this.numericUpDown5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown5.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new Size(139, 20);
            this.numericUpDown5.TabIndex = 129;
            this.numericUpDown5.Tag = "InactivityTimeout";
            this.numericUpDown5.TextAlign = HorizontalAlignment.Right;
            this.numericUpDown5.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new Point(48, 225);
            this.label57.Name = "label57";
            this.label57.Size = new Size(90, 13);
            this.label57.TabIndex = 128;
            this.label57.Text = "Inactivity Timeout";
            // 
            // BeepEnableCheckBox
            // 
            this.BeepEnableCheckBox.AutoSize = true;
            this.BeepEnableCheckBox.Checked = true;
            this.BeepEnableCheckBox.CheckState = CheckState.Checked;
            this.BeepEnableCheckBox.Location = new Point(48, 320);
            this.BeepEnableCheckBox.Name = "BeepEnableCheckBox";
            this.BeepEnableCheckBox.Size = new Size(148, 17);
            this.BeepEnableCheckBox.TabIndex = 127;
            this.BeepEnableCheckBox.Tag = "EnableSounder";
            this.BeepEnableCheckBox.Text = "Enable Audible Feedback";
            this.BeepEnableCheckBox.UseVisualStyleBackColor = true;
            // 
            // numericUpDown6
            // 
            this.numericUpDown6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDown6.Location = new Point(165, 141);
            this.numericUpDown6.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numericUpDown6.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDown6.Name = "numericUpDown6";
            this.numericUpDown6.Size = new Size(139, 20);
            this.numericUpDown6.TabIndex = 125;
            this.numericUpDown6.Tag = "DimWeightFactor";
            this.numericUpDown6.TextAlign = HorizontalAlignment.Right;
            this.numericUpDown6.Value = new decimal(new int[] { 5000, 0, 0, 0 });
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new Point(48, 143);
            this.label32.Name = "label32";
            this.label32.Size = new Size(92, 13);
            this.label32.TabIndex = 124;
            this.label32.Text = "DimWeight Factor";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = Color.FromArgb(166, 133, 1);
            this.label17.Location = new Point(80, 20);
            this.label17.Name = "label17";
            this.label17.Size = new Size(220, 24);
            this.label17.TabIndex = 123;
            this.label17.Text = "Global Device Settings";
            this.label17.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CommTransComboBox
            // 
            this.CommTransComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.CommTransComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CommTransComboBox.FormattingEnabled = true;
            this.CommTransComboBox.Items.AddRange(new object[] {
            "(none)  ",
            "USB (Online)",
            "USB (Batch Mode)",
            "Bluetooth SSP ",
            "Bluetooth HID - PC",
            "Bluetooth HID - iOS"});
            this.CommTransComboBox.Location = new Point(165, 249);
            this.CommTransComboBox.Name = "CommTransComboBox";
            this.CommTransComboBox.Size = new Size(139, 21);
            this.CommTransComboBox.TabIndex = 82;
            this.CommTransComboBox.Tag = "CommTrans";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new Point(48, 252);
            this.label54.Name = "label54";
            this.label54.Size = new Size(78, 13);
            this.label54.TabIndex = 81;
            this.label54.Text = "Comm Method:";
            // 
            // UOMComboBox
            // 
            this.UOMComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.UOMComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.UOMComboBox.FormattingEnabled = true;
            this.UOMComboBox.Items.AddRange(new object[] {
            "mm",
            "cm",
            "in (rounded to 0.1\")",
            "in (rounded to 0.5\")",
            "in"});
            this.UOMComboBox.Location = new Point(165, 114);
            this.UOMComboBox.Name = "UOMComboBox";
            this.UOMComboBox.Size = new Size(139, 21);
            this.UOMComboBox.TabIndex = 80;
            this.UOMComboBox.Tag = "UnitOfMeasure";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new Point(48, 117);
            this.label51.Name = "label51";
            this.label51.Size = new Size(92, 13);
            this.label51.TabIndex = 79;
            this.label51.Text = "Units Of Measure:";
            // 
            // label48
            // 
            this.label48.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label48.AutoSize = true;
            this.label48.Location = new Point(308, 193);
            this.label48.Name = "label48";
            this.label48.Size = new Size(27, 13);
            this.label48.TabIndex = 76;
            this.label48.Text = "(cm)";
            this.label48.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label47
            // 
            this.label47.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label47.AutoSize = true;
            this.label47.Location = new Point(308, 168);
            this.label47.Name = "label47";
            this.label47.Size = new Size(27, 13);
            this.label47.TabIndex = 75;
            this.label47.Text = "(cm)";
            this.label47.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDown2.Location = new Point(165, 191);
            this.numericUpDown2.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numericUpDown2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new Size(139, 20);
            this.numericUpDown2.TabIndex = 70;
            this.numericUpDown2.Tag = "PalletLength";
            this.numericUpDown2.TextAlign = HorizontalAlignment.Right;
            this.numericUpDown2.Value = new decimal(new int[] { 117, 0, 0, 0 });
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new Point(48, 193);
            this.label44.Name = "label44";
            this.label44.Size = new Size(72, 13);
            this.label44.TabIndex = 69;
            this.label44.Text = "Pallet Length:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.numericUpDown1.Location = new Point(165, 166);
            this.numericUpDown1.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(139, 20);
            this.numericUpDown1.TabIndex = 68;
            this.numericUpDown1.Tag = "PalletWidth";
            this.numericUpDown1.TextAlign = HorizontalAlignment.Right;
            this.numericUpDown1.Value = new decimal(new int[] { 117, 0, 0, 0 });
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new Point(48, 168);
            this.label43.Name = "label43";
            this.label43.Size = new Size(67, 13);
            this.label43.TabIndex = 67;
            this.label43.Text = "Pallet Width:";
            // 
            // label39
            // 
            this.label39.Location = new Point(80, 45);
            this.label39.Name = "label39";
            this.label39.Size = new Size(284, 38);
            this.label39.TabIndex = 63;
            this.label39.Text = "Configure Global Settings.\r\nThese settings apply for all [ProductName] Workflows.\r\n\r\n";
            // 
            // label40
            // 
            this.label40.Image = ((Image)(resources.GetObject("label40.Image")));
            this.label40.Location = new Point(20, 20);
            this.label40.Name = "label40";
            this.label40.Size = new Size(48, 48);
            this.label40.TabIndex = 62;
            // 
            // AdvancedTabPage
            // 
            this.AdvancedTabPage.Controls.Add(this.label21);
            this.AdvancedTabPage.Controls.Add(this.ReplaceEvery_NumericUpDown);
            this.AdvancedTabPage.Controls.Add(this.label34);
            this.AdvancedTabPage.Controls.Add(this.label31);
            this.AdvancedTabPage.Controls.Add(this.CleanEvery_NumericUpDown);
            this.AdvancedTabPage.Controls.Add(this.label35);
            this.AdvancedTabPage.Controls.Add(this.label45);
            this.AdvancedTabPage.Controls.Add(this.ZeroOffsetNumericUpDown);
            this.AdvancedTabPage.Controls.Add(this.label49);
            this.AdvancedTabPage.Controls.Add(this.checkBox3);
            this.AdvancedTabPage.Controls.Add(this.MetrologyCertificationComboBox);
            this.AdvancedTabPage.Controls.Add(this.label15);
            this.AdvancedTabPage.Controls.Add(this.label28);
            this.AdvancedTabPage.Controls.Add(this.LogoComboBox);
            this.AdvancedTabPage.Controls.Add(this.label55);
            this.AdvancedTabPage.Controls.Add(this.BatchReadAll_CheckBox);
            this.AdvancedTabPage.Controls.Add(this.ReadBatchMemoryButton);
            this.AdvancedTabPage.Controls.Add(this.ClearBatchMemoryButton);
            this.AdvancedTabPage.Controls.Add(this.ClearAlibiMemoryButton);
            this.AdvancedTabPage.Controls.Add(this.WriteBatchMemoryButton);
            this.AdvancedTabPage.Controls.Add(this.label36);
            this.AdvancedTabPage.Controls.Add(this.DiagnosticsGroupBox);
            this.AdvancedTabPage.Controls.Add(this.label37);
            this.AdvancedTabPage.Controls.Add(this.label38);
            this.AdvancedTabPage.Location = new Point(4, 22);
            this.AdvancedTabPage.Name = "AdvancedTabPage";
            this.AdvancedTabPage.Padding = new Padding(3);
            this.AdvancedTabPage.Size = new Size(404, 422);
            this.AdvancedTabPage.TabIndex = 8;
            this.AdvancedTabPage.Text = "Advanced";
            this.AdvancedTabPage.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label21.AutoSize = true;
            this.label21.Location = new Point(309, 280);
            this.label21.Name = "label21";
            this.label21.Size = new Size(45, 13);
            this.label21.TabIndex = 158;
            this.label21.Text = "(counts)";
            this.label21.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ReplaceEvery_NumericUpDown
            // 
            this.ReplaceEvery_NumericUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ReplaceEvery_NumericUpDown.Location = new Point(166, 274);
            this.ReplaceEvery_NumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.ReplaceEvery_NumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.ReplaceEvery_NumericUpDown.Name = "ReplaceEvery_NumericUpDown";
            this.ReplaceEvery_NumericUpDown.Size = new Size(139, 20);
            this.ReplaceEvery_NumericUpDown.TabIndex = 157;
            this.ReplaceEvery_NumericUpDown.Tag = "ReplaceTapeEvery";
            this.ReplaceEvery_NumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.ReplaceEvery_NumericUpDown.Value = new decimal(new int[] { 18000, 0, 0, 0 });
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new Point(49, 276);
            this.label34.Name = "label34";
            this.label34.Size = new Size(114, 13);
            this.label34.TabIndex = 156;
            this.label34.Text = "Replace Tape Every...";
            // 
            // label31
            // 
            this.label31.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label31.AutoSize = true;
            this.label31.Location = new Point(309, 252);
            this.label31.Name = "label31";
            this.label31.Size = new Size(45, 13);
            this.label31.TabIndex = 155;
            this.label31.Text = "(counts)";
            this.label31.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CleanEvery_NumericUpDown
            // 
            this.CleanEvery_NumericUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.CleanEvery_NumericUpDown.Location = new Point(166, 251);
            this.CleanEvery_NumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.CleanEvery_NumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.CleanEvery_NumericUpDown.Name = "CleanEvery_NumericUpDown";
            this.CleanEvery_NumericUpDown.Size = new Size(139, 20);
            this.CleanEvery_NumericUpDown.TabIndex = 154;
            this.CleanEvery_NumericUpDown.Tag = "CleanTapeEvery";
            this.CleanEvery_NumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.CleanEvery_NumericUpDown.Value = new decimal(new int[] { 6000, 0, 0, 0 });
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new Point(49, 253);
            this.label35.Name = "label35";
            this.label35.Size = new Size(98, 13);
            this.label35.TabIndex = 153;
            this.label35.Text = "Clean Tape Every..";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new Point(46, 156);
            this.label45.Name = "label45";
            this.label45.Size = new Size(91, 13);
            this.label45.TabIndex = 150;
            this.label45.Text = "Tape Zero Offset:";
            // 
            // ZeroOffsetNumericUpDown
            // 
            this.ZeroOffsetNumericUpDown.Location = new Point(166, 152);
            this.ZeroOffsetNumericUpDown.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.ZeroOffsetNumericUpDown.Minimum = new decimal(new int[] { 30, 0, 0, int.MinValue });
            this.ZeroOffsetNumericUpDown.Name = "ZeroOffsetNumericUpDown";
            this.ZeroOffsetNumericUpDown.Size = new Size(86, 20);
            this.ZeroOffsetNumericUpDown.TabIndex = 151;
            this.ZeroOffsetNumericUpDown.Tag = "TapeZeroOffset";
            this.ZeroOffsetNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.ZeroOffsetNumericUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new Point(258, 156);
            this.label49.Name = "label49";
            this.label49.Size = new Size(29, 13);
            this.label49.TabIndex = 152;
            this.label49.Text = "(mm)";
            this.label49.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new Point(92, 191);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Size(210, 17);
            this.checkBox3.TabIndex = 149;
            this.checkBox3.Tag = "EnableAppend";
            this.checkBox3.Text = "Allow Append when measuring Length ";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // MetrologyCertificationComboBox
            // 
            this.MetrologyCertificationComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.MetrologyCertificationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.MetrologyCertificationComboBox.FormattingEnabled = true;
            this.MetrologyCertificationComboBox.Items.AddRange(new object[] {
            "Disabled",
            "Display NMI",
            "Display NTEP 16-018PA1",
            "Display NTEP 16-093P",
            "Display NTEP XX-ZZZ",
            "Display MID"});
            this.MetrologyCertificationComboBox.Location = new Point(165, 98);
            this.MetrologyCertificationComboBox.Name = "MetrologyCertificationComboBox";
            this.MetrologyCertificationComboBox.Size = new Size(131, 21);
            this.MetrologyCertificationComboBox.TabIndex = 148;
            this.MetrologyCertificationComboBox.Tag = "MetrologyCertification";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(21, 230);
            this.label15.Name = "label15";
            this.label15.Size = new Size(131, 13);
            this.label15.TabIndex = 147;
            this.label15.Text = "Tape Maintenance Check";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new Point(46, 101);
            this.label28.Name = "label28";
            this.label28.Size = new Size(114, 13);
            this.label28.TabIndex = 147;
            this.label28.Text = "Metrology Certification:";
            // 
            // LogoComboBox
            // 
            this.LogoComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LogoComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LogoComboBox.FormattingEnabled = true;
            this.LogoComboBox.Items.AddRange(new object[] {
            "(default)",
            "CubeTape",
            "Northwind Scales",
            "Northwind Scales -Powered by CubeTape",
            "Contoso",
            "Fabrikam",
            "Fabrikam  Global Courier"});
            this.LogoComboBox.Location = new Point(165, 125);
            this.LogoComboBox.Name = "LogoComboBox";
            this.LogoComboBox.Size = new Size(131, 21);
            this.LogoComboBox.TabIndex = 144;
            this.LogoComboBox.Tag = "Logo";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new Point(46, 128);
            this.label55.Name = "label55";
            this.label55.Size = new Size(106, 13);
            this.label55.TabIndex = 143;
            this.label55.Text = "Splash Screen Logo:";
            // 
            // ReadBatchMemoryButton
            // 
            this.ReadBatchMemoryButton.Location = new Point(272, 317);
            this.ReadBatchMemoryButton.Name = "ReadBatchMemoryButton";
            this.ReadBatchMemoryButton.Size = new Size(119, 27);
            this.ReadBatchMemoryButton.TabIndex = 22;
            this.ReadBatchMemoryButton.Text = "Read Batch Memory";
            this.ReadBatchMemoryButton.Click += new EventHandler(this.ReadBatchMemoryButton_Click);
            // 
            // ClearBatchMemoryButton
            // 
            this.ClearBatchMemoryButton.Location = new Point(133, 317);
            this.ClearBatchMemoryButton.Name = "ClearBatchMemoryButton";
            this.ClearBatchMemoryButton.Size = new Size(119, 27);
            this.ClearBatchMemoryButton.TabIndex = 22;
            this.ClearBatchMemoryButton.Text = "Clear Batch Memory";
            this.ClearBatchMemoryButton.Click += new EventHandler(this.ClearBatchMemoryButton_Click);
            // 
            // ClearAlibiMemoryButton
            // 
            this.ClearAlibiMemoryButton.Location = new Point(8, 317);
            this.ClearAlibiMemoryButton.Name = "ClearAlibiMemoryButton";
            this.ClearAlibiMemoryButton.Size = new Size(119, 27);
            this.ClearAlibiMemoryButton.TabIndex = 23;
            this.ClearAlibiMemoryButton.Text = "Clear Alibi Memory";
            this.ClearAlibiMemoryButton.Click += new EventHandler(this.ClearAlibiMemoryButton_Click);
            // 
            // WriteBatchMemoryButton
            // 
            this.WriteBatchMemoryButton.Location = new Point(133, 345);
            this.WriteBatchMemoryButton.Name = "WriteBatchMemoryButton";
            this.WriteBatchMemoryButton.Size = new Size(119, 27);
            this.WriteBatchMemoryButton.TabIndex = 24;
            this.WriteBatchMemoryButton.Text = "Write Batch Memory";
            this.WriteBatchMemoryButton.Click += new EventHandler(this.WriteBatchMemoryButton_Click);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label36.ForeColor = Color.FromArgb(166, 133, 1);
            this.label36.Location = new Point(80, 21);
            this.label36.Name = "label36";
            this.label36.Size = new Size(184, 24);
            this.label36.TabIndex = 126;
            this.label36.Text = "Advanced Settings";
            this.label36.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // DiagnosticsGroupBox
            // 
            this.DiagnosticsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.DiagnosticsGroupBox.Controls.Add(this.DiagsEnabledCheckBox);
            this.DiagnosticsGroupBox.Location = new Point(9, 372);
            this.DiagnosticsGroupBox.Name = "DiagnosticsGroupBox";
            this.DiagnosticsGroupBox.Size = new Size(382, 44);
            this.DiagnosticsGroupBox.TabIndex = 54;
            this.DiagnosticsGroupBox.TabStop = false;
            this.DiagnosticsGroupBox.Text = "Diagnostics ";
            this.DiagnosticsGroupBox.Visible = false;
            // 
            // DiagsEnabledCheckBox
            // 
            this.DiagsEnabledCheckBox.AutoSize = true;
            this.DiagsEnabledCheckBox.BackColor = SystemColors.Control;
            this.DiagsEnabledCheckBox.Checked = Settings.Default.DebugLogEnabled;
            this.DiagsEnabledCheckBox.CheckState = CheckState.Checked;
            this.DiagsEnabledCheckBox.DataBindings.Add(new Binding("Checked", Settings.Default, "DebugLogEnabled", true, DataSourceUpdateMode.OnPropertyChanged));
            this.DiagsEnabledCheckBox.Location = new Point(6, 19);
            this.DiagsEnabledCheckBox.Name = "DiagsEnabledCheckBox";
            this.DiagsEnabledCheckBox.Size = new Size(208, 17);
            this.DiagsEnabledCheckBox.TabIndex = 46;
            this.DiagsEnabledCheckBox.Text = "Enable [ProductName] Manager Diags";
            this.DiagsEnabledCheckBox.UseVisualStyleBackColor = false;
            // 
            // label37
            // 
            this.label37.Location = new Point(80, 46);
            this.label37.Name = "label37";
            this.label37.Size = new Size(284, 38);
            this.label37.TabIndex = 125;
            this.label37.Text = "Configure Advanced Settings\r\nThese settings apply for all [ProductName] Workflows.\r\n\r\n";
            // 
            // label38
            // 
            this.label38.Image = ((Image)(resources.GetObject("label38.Image")));
            this.label38.Location = new Point(20, 21);
            this.label38.Name = "label38";
            this.label38.Size = new Size(48, 48);
            this.label38.TabIndex = 124;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(429, 550);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ConfigureSettingsTabControl);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(425, 486);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "[ProductName] Manager";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new EventHandler(this.MainForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.LogoPictureBox)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.DeviceInformationTabPage.ResumeLayout(false);
            this.DeviceInformationTabPage.PerformLayout();
            this.WorkflowsTabPage.ResumeLayout(false);
            this.WorkflowsTabPage.PerformLayout();
            this.WorkflowLinkLabelsPanel.ResumeLayout(false);
            this.WorkflowLinkLabelsPanel.PerformLayout();
            this.ConnectTabPage.ResumeLayout(false);
            this.ConnectTabPage.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ConfigureSettingsTabControl.ResumeLayout(false);
            this.GlobalDeviceSettingsTabPage.ResumeLayout(false);
            this.GlobalDeviceSettingsTabPage.PerformLayout();
            ((ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((ISupportInitialize)(this.numericUpDown5)).EndInit();
            ((ISupportInitialize)(this.numericUpDown6)).EndInit();
            ((ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.AdvancedTabPage.ResumeLayout(false);
            this.AdvancedTabPage.PerformLayout();
            ((ISupportInitialize)(this.ReplaceEvery_NumericUpDown)).EndInit();
            ((ISupportInitialize)(this.CleanEvery_NumericUpDown)).EndInit();
            ((ISupportInitialize)(this.ZeroOffsetNumericUpDown)).EndInit();
            this.DiagnosticsGroupBox.ResumeLayout(false);
            this.DiagnosticsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }



        /////////////////////////////////////////////////
        // Workflow Event Handlers
        /////////////////////////////////////////////////



        private void WorkflowsTabPage_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads the workflow tasks from the device into the shared configuration. The list box is
        /// not refreshed here.
        /// </summary>
        private void WorkflowReadFromDeviceLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CubeTapeConfiguration.GetCubeTapeConfiguration().WorkflowTasks_ReadFromDevice();
        }

        /// <summary>
        /// Writes the configuration's workflow tasks to the device, then shows a fixed confirmation
        /// message.
        /// </summary>
        private void WorkflowWriteToDeviceLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CubeTapeConfiguration.GetCubeTapeConfiguration().WorkflowTasks_WriteToDevice();

            System.Windows.Forms.MessageBox.Show("Workflow Tasks Saved to Device", "Write Workflow Tasks To Device", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }


        private void WorkflowTasksListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking a task edits it through the Configure button.
        /// </summary>
        private void WorkflowTasksListBox_DoubleClick(object sender, EventArgs e)
        {
            WorkflowEditButton.PerformClick();
        }

        /// <summary>
        /// Nothing happens without a selection. The task is edited by reference against the
        /// configuration's data-format list, and on OK it is stored back at the selected index so
        /// the list shows the changed object.
        /// </summary>
        private void WorkflowEditButton_Click(object sender, EventArgs e)
        {

            ListBox box = WorkflowTasksListBox;
            if (box.SelectedItem == null) return;
            WorkflowTask task = (WorkflowTask)box.SelectedItem;
            List<DataFormatDefinition> dataFormatDefinitions = CubeTapeConfiguration.GetCubeTapeConfiguration().GetDataFormatDefinitions();

            // Only an OK result replaces the list item; any other result leaves the list
            // untouched.
            if (ConfigureWorkflow.ConfigureWorkflowTask(ref task, dataFormatDefinitions) == DialogResult.OK)
            {
                // Update Task
                box.Items[box.SelectedIndex] = task;
            }

        }

        /// <summary>
        /// Opens the detail view for the selected task, passed by reference with the data-format
        /// list. The list item is not replaced afterwards.
        /// </summary>
        private void WorkflowInspectButton_Click(object sender, EventArgs e)
        {
            ListBox box = WorkflowTasksListBox;
            if (box.SelectedItem == null) return;
            WorkflowTask task = (WorkflowTask)box.SelectedItem;
            List<DataFormatDefinition> dataFormatDefinitions = CubeTapeConfiguration.GetCubeTapeConfiguration().GetDataFormatDefinitions();

            WorkflowTaskDetail.ChangeWorkflowTaskDetail(ref task, dataFormatDefinitions);

        }

        /// <summary>
        /// Asks first, with No as the default, and removes the task only from the list box. The
        /// configuration picks the change up through UpdateWorkflowTasksFromUI on the next save or
        /// device write.
        /// </summary>
        private void WorkflowDeleteButton_Click(object sender, EventArgs e)
        {
            if (WorkflowTasksListBox.SelectedIndex >= 0)
            {
                var caption = "Remove Workflow Task";
                if (System.Windows.Forms.MessageBox.Show("You are about to Remove the '" + WorkflowTasksListBox.Text + "' Task from the Device.\nOnce completed, this cannot be undone.\n" + "Do you want to Remove the Task?\n", caption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    WorkflowTasksListBox.Items.RemoveAt(WorkflowTasksListBox.SelectedIndex);
                }
            }
        }



        /// <summary>
        /// Moves the selected task one place up; MoveItem keeps it at the top if it is already
        /// first.
        /// </summary>
        private void WorkflowMoveUpButton_Click(object sender, EventArgs e)
        {
            if (WorkflowTasksListBox.SelectedIndex >= 0)
            {
                MoveItem(WorkflowTasksListBox, -1);
            }
        }

        /// <summary>
        /// Moves the selected task one place down; MoveItem keeps it at the end if it is already
        /// last.
        /// </summary>
        private void WorkflowMoveDownButton_Click(object sender, EventArgs e)
        {
            if (WorkflowTasksListBox.SelectedIndex >= 0)
            {
                MoveItem(WorkflowTasksListBox, +1);
            }
        }

        /// <summary>
        /// Moves the selected item by direction, clamped to the list. Example with 5 items and
        /// index 2 selected, direction -1: the target is 1, the item is removed from 2 and inserted
        /// at 1. At the ends the target clamps to itself: index 4 with +1 gives 5, clamped to 4.
        /// The item is removed and then reinserted at 4, which is the valid append position once
        /// the list holds 4 items. The moved item stays selected.
        /// </summary>
        private void MoveItem(ListBox lst, int direction)
        {
            // Querying currently selected item and index
            int index = lst.SelectedIndex + direction;
            if (index < 0)
                index = 0;
            if (index >= lst.Items.Count)
                index = lst.Items.Count - 1;

            object selectedItem = lst.SelectedItem;

            // Remove selection
            lst.Items.RemoveAt(lst.SelectedIndex);

            // Insert the item at requred index
            lst.Items.Insert(index, selectedItem);

            // Restore selection
            lst.SetSelected(index, true);
        }
    }
}
