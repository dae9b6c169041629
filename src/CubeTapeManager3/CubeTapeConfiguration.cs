using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using ELRITRA;

namespace CubeTapeManager3
{
    [DataContractAttribute(Name="Configuration")]
    class CubeTapeConfiguration
    {
        [DataMember(Name = "IgnoreProtection")]
        public bool IgnoreProtection = false;
        [DataMember()]
        public string Description = null;
        [DataMember(Name = "Settings")]
        List<CubeTapeSetting> _settings;
        [DataMember(Name = "WorkflowTasks")]
        List<WorkflowTask> _workflow_tasks_list;
        [DataMember(Name = "DataFormatDefintions")]
        List<DataFormatDefinition> _data_format_definition_list;

        public static readonly String DefaultConfigFname = ELRITRA.Convert.ToProdName("[ProductName]Defaults.cfg");
        private static CubeTapeConfiguration _singleton = null;

        private CubeTapeConfiguration() 
        {
        }

        public static CubeTapeConfiguration GetCubeTapeConfiguration()
        {
            if(_singleton == null) 
            {
                _singleton = new CubeTapeConfiguration();
                // A successful Load replaces _singleton, so the instance created on the line above
                // is only a carrier for the call; on failure it is replaced below.
                if (_singleton.Load(DefaultConfigFname) == false) 
                { // oops
                    // will use a hardcoded default settings list
                    String initialMessage = "Read Default Configuration Failed";

                    MessageBox.Show(ELRITRA.Convert.ToProdName(String.Format("Could Not Load the [ProductName] Factory Default Configuration.\n" +
                        "The file '{0}' appears to be missing or corrupt.\n" +
                        "Minimal settings will be used, some features may not be accessible.\n", DefaultConfigFname)),
                        initialMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // A fresh instance is created and the three default lists are built on it, so
                    // the Get*List accessors never see null.
                    _singleton = new CubeTapeConfiguration(); // and build the defaults the hard way
                    _singleton.BuildDefaultSettingsList();
                    _singleton.BuildDefaultWorkflowTasks();
                    _singleton.BuildDefaultDataFormats();
                }
            }
            return _singleton;
        }

        public bool Load(string fname)
        {
            // The file is looked up first under the shared documents folder in a product
            // subfolder, then by the bare name. A relative name then resolves against the current
            // working directory, and an absolute name is used as given.
            String path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments);
            path += ELRITRA.Convert.ToProdName(@"\[ProductName]\");
            path += fname;
            if(!File.Exists(path)) 
            {
                path = fname; // could not find it there, try current directory
            }
            // A successful Load replaces the static _singleton, not this instance, so any earlier
            // reference held by a caller then points at a stale object. A failed Load keeps the
            // configuration in use.
            CubeTapeConfiguration loaded;
            bool result = Helper.DeSerialize<CubeTapeConfiguration>(path, out loaded);
            if (result)
            {
                _singleton = loaded;
            }
            // No message is shown here for the factory default file, because
            // GetCubeTapeConfiguration shows its own warning for that case and would otherwise
            // show two dialogs.
            if (result == false && fname != DefaultConfigFname)
            { // oops
                String initialMessage = "Read Configuration File Failed";

                MessageBox.Show(ELRITRA.Convert.ToProdName(String.Format("Could Not load the [ProductName] Configuration.\n" +
                    "The file '{0}' appears to be of an invalid format.\n", fname)).ToProdName(),
                    initialMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return result;
        }

        public bool Save(String fileName)
        {
            // The timestamp uses the current culture's date format, so the text differs between
            // machines.
            Description = "Created on :" + DateTime.Now.ToString();
            // _singleton is serialized, not this instance. Description is set on this, so the
            // timestamp is only saved when this is the singleton, which it is when reached through
            // GetCubeTapeConfiguration.
            return Helper.Serialize<CubeTapeConfiguration>(fileName, _singleton);
        }

        public static bool ReadFromDevice()
        {
            CubeTapeConfiguration cfg = CubeTapeConfiguration.GetCubeTapeConfiguration();

            // The progress dialog is given a maximum of 100. The later ProgressUpdate calls pass
            // setting IDs, task indices and fixed values such as 60, 70 and 99 against that scale.
            ProgressStatus.ProgressShow("Reading Configuration.", "Connecting...", 100, true);

            // A step that fails or is stopped by the user ends the read, and false is returned.
            bool result = cfg.Settings_ReadFromDevice()
                && cfg.WorkflowTasks_ReadFromDevice()
                && cfg.DataFormatDefinitions_ReadFromDevice();

            ProgressStatus.ProgressClose();
            return result;
        }

        public static bool WriteToDevice(bool ignore_protection = false)
        {
            CubeTapeConfiguration cfg = CubeTapeConfiguration.GetCubeTapeConfiguration();

            ProgressStatus.ProgressShow("Writing Configuration.", "Connecting...", 100, true);
            // A step that fails or is cancelled by the user ends the write, and false is returned.
            // The state info must come after the settings, because it overwrites DefaultApp and
            // possibly BTProfile on the device after the bulk write.
            bool result = cfg.Settings_WriteToDevice(ignore_protection)
                && cfg.WorkflowTasks_WriteToDevice()
                && cfg.DataFormatDefinitions_WriteToDevice()
                && cfg.WriteStateInfoToDevice();
            ProgressStatus.ProgressClose();
            return result;
        }

        /// <summary>
        /// Get the Settings List.  For most applications, you should not need to use this.  Instead, you can use the GetSetting() function to read a setting's value.
        /// </summary>
        public List<CubeTapeSetting> GetSettingsList()
        {
            if (_settings == null)
            {
                // This is the lazy fallback when no file supplied settings, for example a
                // configuration deserialized without a Settings element.
                BuildDefaultSettingsList();
            }
            Trace.Assert(_settings != null);
            return _settings;
        }
        /// <summary>
        /// Gets the Cube Tape Setting which corresponds to the key you specify
        /// </summary>
        /// <param name="key">a string (Key Name) matching the setting to return</param>
        /// <returns>the setting object itself</returns>
        public CubeTapeSetting GetSetting(String key)
        {
            CubeTapeSetting setting = GetSettingsList().Find(delegate(CubeTapeSetting item) { return item.Key == key; });
            if (setting == null)
            {
                // This only logs. Callers get null back and must check it; several callers in this
                // class dereference it directly.
                Trace.WriteLine(String.Format("Setting:'{0}' Not Found - SHOULD NOT HAPPEN.", key));
            }
            return setting;
        }
        /// <summary>
        /// Gets the Integer Value of the Cube Tape's setting that you specify
        /// </summary>
        /// <param name="key">a string of the setting name to query</param>
        /// <returns>an integer representing the value of this setting as it would be seen on the device</returns>
        public int GetSettingsIntValue(String key)
        {
            CubeTapeSetting setting = GetSettingsList().Find(delegate(CubeTapeSetting item) { return item.Key == key; });
            // Find returns null for an unknown key. The assert only reports this, so the following
            // GetIntValue would then throw NullReferenceException.
            Trace.Assert(setting != null, String.Format("Setting:'{0}' Not Found - SHOULD NOT HAPPEN.", key));
            return setting.GetIntValue();
        }
        /// <summary>
        /// For a given form, update all the UI Controls with their current corresponding setting. This is called when you want to populate a GUI screen
        /// with the current values of each setting. First the settings should be read from the machine. Then this function should be called.The value
        /// text should be displayed to the user, not the value as the program sees it inside the cti file.
        /// </summary>
        /// <param name="Controls">a Form.Controls collection (all the controls on a form)</param>
        public void UpdateUIFromSettings(Control.ControlCollection Controls)
        {
            foreach (Control ctrl in Controls)
            {
                // Only an exact GroupBox type is descended into. Panels, tab pages and GroupBox
                // subclasses are treated as ordinary controls, so settings controls nested inside
                // them are never reached.
                if (ctrl.GetType() == typeof(System.Windows.Forms.GroupBox))
                {
                    UpdateUIFromSettings(ctrl.Controls); // recursively process all the controls in the Groupbox
                }
                else if (ctrl.Tag != null && ctrl.Tag.ToString().Length > 0) // this is a settings control, update it
                {
                    // The control's Tag holds the setting key, and any non-empty Tag marks the
                    // control as bound to a setting.
                    String key = ctrl.Tag.ToString();
                    CubeTapeSetting setting = GetSetting(key);
                    Trace.Assert(setting != null, String.Format("Control:'{0}' Key:'{1}' Not Found.", ctrl.Name, key));
                    setting.UpdateUIControl(ctrl);
                }
            }
        }
        /// <summary>
        /// For a given form, update a CubeTape setting with the value the GUI control it represents. This is called after a user has been making UI changes on the
        /// screen and they want to save those values to of CubeTape device, or a file. The controls are populated by (for example) using the UpdateUIFromSettings() function
        /// <see cref="UpdateUIFromSettings"/> after the device has been read first.
        /// </summary>
        /// <param name="Controls">a Form.Controls collection (all the controls on a form)</param>
        public void UpdateSettingsFromUI(Control.ControlCollection Controls)
        {
            foreach (Control ctrl in Controls)
            {
                if (ctrl.GetType() == typeof(System.Windows.Forms.GroupBox))
                {
                    UpdateSettingsFromUI(ctrl.Controls); // recursively process all the controls in the Groupbox
                }
                else if (ctrl.Tag != null && ctrl.Tag.ToString().Length > 0 && ctrl.Enabled) // this is a settings control, update it
                {
                    String key = ctrl.Tag.ToString();
                    CubeTapeSetting setting = GetSetting(key);
                    // When the key is unknown, setting is null here and this call throws before
                    // the assert below can report it.
                    setting.UpdateFromUIControl(ctrl);
                    Trace.Assert(setting != null, String.Format("Control:'{0}' Key:'{1}' Not Found.", ctrl.Name, key));
                }
            }
        }

        private List<CubeTapeSetting> BuildDefaultSettingsList()
        {
           
            _settings = new List<CubeTapeSetting>();
            // Each entry's ID is the number used on the device for that setting and also drives
            // the progress bar position. IDs run from 1 to 37 in list order, and the list order is
            // the order of the device reads and writes.
            _settings.Add(new CubeTapeSetting(1, "FWVersion", "Firmware Version", CubeTapeSetting.Attribute.BOOL | CubeTapeSetting.Attribute.INT8 | CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Readable, 8));
            _settings.Add(new CubeTapeSetting(2, "SerialNum", "Device Serial Number", CubeTapeSetting.Attribute.BOOL | CubeTapeSetting.Attribute.INT8 | CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Protected, 12));
            _settings.Add(new CubeTapeSetting(3, "ModelNum", "Device Model Number", CubeTapeSetting.Attribute.BOOL | CubeTapeSetting.Attribute.INT8 | CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Protected, 8));
            // Choice entries are "label:value" strings, and the device value is the number after
            // the colon. The list order is display order and does not follow the values; for
            // example "inch" is 4 and sits after "½ inch" at 6.
            _settings.Add(new CubeTapeSetting(4, "UnitOfMeasure", "Units of Measure", CubeTapeSetting.Attribute.INT8, new string[] { "mm:1", "cm:2", " ½ cm:3", "0.1 inch:5" ,"¼ inch:7", "½ inch:6", "inch:4", "in (Round Up):8" }, 5));
            // The numeric overload appears to take minimum, maximum and default in that order. For
            // example TapeZeroOffset allows -20 to 20 with a default of 2.
            _settings.Add(new CubeTapeSetting(5, "PalletWidth", "Default Pallet Width (in cm). 0=disabled", CubeTapeSetting.Attribute.INT16, 0, (200), 0));
            _settings.Add(new CubeTapeSetting(6, "PalletLength", "Default Pallet Length (in cm)", CubeTapeSetting.Attribute.INT16, 0, (200), 0));
            _settings.Add(new CubeTapeSetting(7, "TapeZeroOffset", "Tape Zero Offset", CubeTapeSetting.Attribute.SINT8,(-20), 20, 2));
            _settings.Add(new CubeTapeSetting(8, "BaseOffset", "Tape Base Offset", CubeTapeSetting.Attribute.INT8 | CubeTapeSetting.Attribute.Protected, 60, 170, 0));
            _settings.Add(new CubeTapeSetting(9, "SensorPWM", "Sensor Drive Voltage Value", CubeTapeSetting.Attribute.INT8 | CubeTapeSetting.Attribute.Protected, 1, 255, 220));
            _settings.Add(new CubeTapeSetting(10, "InactivityTimeout", "Automatically Powerdown after this Period of Inactivity (in Min)", CubeTapeSetting.Attribute.INT8,(1), 240, 10));
            // Counters marked Readable carry a -1 argument, so they are read from the device and
            // left unwritten unless protection is ignored.
            _settings.Add(new CubeTapeSetting(11, "MeasureCounter", "Number of times MEASURE was pressed (since manufacture)", CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Readable, -1));
            _settings.Add(new CubeTapeSetting(12, "MeasRecCounter", "Number of Stored (and not yet uploaded) Measurement Records", CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Readable, -1));
            _settings.Add(new CubeTapeSetting(13, "CommTrans", "Communication Transport", CubeTapeSetting.Attribute.INT8, new string[] { "(none):0", "USB:1", "BT-SPP:2", "BT-HID:3" }, 1));
            _settings.Add(new CubeTapeSetting(14, "BTProfile", "Bluetooth Profile", CubeTapeSetting.Attribute.INT8, new string[] { "(none):0", "(don't use):1", "BT-SPP:2" , "BT-HID:3" }, 1));
            _settings.Add(new CubeTapeSetting(15, "EnableSounder", "Enable/Disable Beeper", CubeTapeSetting.Attribute.BOOL, -1));
            _settings.Add(new CubeTapeSetting(16, "MetrologyCertification", "Select Metrology Certification Screen on startup", CubeTapeSetting.Attribute.INT8, new string[] { "(disabled):0", "Display NMI:1", "Display NTEP:2", "Display MI-008:4" , "Display MC:5"}, 1));
            _settings.Add(new CubeTapeSetting(17, "DimWeightFactor", "Dimensional Weight Factor (Domestic)", CubeTapeSetting.Attribute.INT16, (10), 9999, 5000));
            _settings.Add(new CubeTapeSetting(18, "RTC", "Real Time Clock", CubeTapeSetting.Attribute.INT8, 6));
            _settings.Add(new CubeTapeSetting(19, "BTMACAddress", "Bluetooth MAC Address", CubeTapeSetting.Attribute.Array | CubeTapeSetting.Attribute.Readable, 6));
            _settings.Add(new CubeTapeSetting(20, "DefaultApp", "Default WorkflowTask to Start In", CubeTapeSetting.Attribute.INT8, (-1), 20, 0));
            _settings.Add(new CubeTapeSetting(21, "Logo", "The Logo to display on the Splash Screen", CubeTapeSetting.Attribute.INT8, new string[] { "(none):0", "CubeTape:1", "Northvale:2", "Quillmark:3" , "Tessaly:4", "Orvenda:5"   }, 1));
            _settings.Add(new CubeTapeSetting(22, "HasAnRTC", "Enable RTC", CubeTapeSetting.Attribute.BOOL, 0, 1, 0));
            // The alibi indices are device-maintained Readable values and are never edited here.
            _settings.Add(new CubeTapeSetting(23, "AlibiOldest", "Oldest Alibi Record Index", CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Readable, -1));
            _settings.Add(new CubeTapeSetting(24, "AlibiNewest", "Newest Alibi Record Index", CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Readable, -1));

            
            _settings.Add(new CubeTapeSetting(25, "CleanedTapeAt", "Number of 'Measure' Counts when Tape was Last Cleaned", CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Readable, -1));
            _settings.Add(new CubeTapeSetting(26, "ReplacedTapeAt", "Number of 'Measure' Counts when Tape was Last Replaced", CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Readable, -1));
            _settings.Add(new CubeTapeSetting(27, "CleanTapeEvery", "Interval at which Tape needs to be Cleaned (in counts)", CubeTapeSetting.Attribute.INT16, (0), (65535), 6000));
            _settings.Add(new CubeTapeSetting(28, "ReplaceTapeEvery", "Interval at which Tape needs to be Replaced (in counts)", CubeTapeSetting.Attribute.INT16, (0), (65535), 36000));

            _settings.Add(new CubeTapeSetting(29, "ExportDimWeightFactor", "Dimensional Weight Factor (Export)", CubeTapeSetting.Attribute.INT16, (10), 9999, 134));
            _settings.Add(new CubeTapeSetting(30, "EnableCommsLossWarning", "Enable Warning when Bluetooth Connection is Lost", CubeTapeSetting.Attribute.BOOL, 0, 1, 1));
            
            _settings.Add(new CubeTapeSetting(31, "TapeType", "The Type of BoT Tape that is fitted", CubeTapeSetting.Attribute.INT8, new string[] { "Universal BoT Tape:1", "BoT cm:2", "BoT Inches:3" }, 1));

            _settings.Add(new CubeTapeSetting(32, "MinMeasureLength", "If Measurement is smaller than this value Operator will be asked to confirm the entry. (0 = Disable Check)", CubeTapeSetting.Attribute.INT16, (0), 2000, 50));
          
            _settings.Add(new CubeTapeSetting(33, "BlockSmallLength", "When checked, displays '--' instead of measurement when the length is below the Minimum Length", CubeTapeSetting.Attribute.BOOL, 0, 1, 0));           
            _settings.Add(new CubeTapeSetting(34, "Language", "Language for BT HID", CubeTapeSetting.Attribute.INT8, new string[] { "Danish:1", "English:2", "French:3", "German:4", "Greek:5", "Spanish:6" }, 5));
            _settings.Add(new CubeTapeSetting(35, "EnableAppend", "Enable/Disable Append", CubeTapeSetting.Attribute.BOOL, -1));
            _settings.Add(new CubeTapeSetting(36, "SealBroken", "Automatically set of UOM is changed. Manually clear by authorised user", CubeTapeSetting.Attribute.BOOL | CubeTapeSetting.Attribute.Readable, 0, 1, 1));
            _settings.Add(new CubeTapeSetting(37, "ImageChksum", "Image Checksum. Image CRC + UOM", CubeTapeSetting.Attribute.INT16 | CubeTapeSetting.Attribute.Readable, -1));
            


            return _settings;
        }

        public bool Settings_ReadFromDevice()
        {
            ProtocolController prot = ProtocolController.GetProtocolController();
            Cursor.Current = Cursors.WaitCursor;

            // Any failed read asks the user. Answering No skips that setting and continues, and
            // its value keeps whatever it held before the read.
            foreach (CubeTapeSetting setting in GetSettingsList()) // read every setting one by one from CubeTape
            {
                ProgressStatus.ProgressUpdate(setting.ID, "", "Reading " + setting.Key);
                if (!prot.ReadSetting(setting))
                {
                    // The progress window is hidden so it does not cover the modal question, then
                    // shown again if reading continues.
                    ProgressStatus.ProgressHide();
                    Trace.WriteLine(String.Format("Read Setting :({0})'{1}' Failed. Resp:'{2}'", setting.ID, setting.Key, setting.Response));
                    String initialMessage = "Read Setting Failed";

                    if (DialogResult.Yes == MessageBox.Show(String.Format("Could Not Read ({0})'{1}' from Device.\n", setting.ID, setting.Key) +
                                "Do you want Stop Reading?\n" +
                                String.Format("\nError Detail\n Response:'{0}'", setting.Response),
                                initialMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                    ProgressStatus.ProgressShow();
                }
            }
            Cursor.Current = Cursors.Default;
            return true;
        }

        public bool Settings_WriteToDevice(bool ignore_protection = false)
        {
            ProtocolController prot = ProtocolController.GetProtocolController();
            Cursor.Current = Cursors.WaitCursor;

            foreach (CubeTapeSetting setting in GetSettingsList())
            {
                // write every setting one by one to CubeTape
                if (setting.IsWritable(IgnoreProtection || ignore_protection))
                {
                    if (!WriteSetting(setting))
                    {
                        Cursor.Current = Cursors.Default;
                        return false;
                    }
                }

            }
            Cursor.Current = Cursors.Default;
            return true;
        }

        private bool WriteSetting(CubeTapeSetting setting)
        {
            ProtocolController prot = ProtocolController.GetProtocolController();
            ProgressStatus.ProgressUpdate(setting.ID, "", "Writing " + setting.Key);

            

            // This retries with no limit for as long as the user keeps choosing Retry. Only Cancel
            // leaves the loop.
            while (prot.WriteSetting(setting) == false) 
            { // failed
                ProgressStatus.ProgressHide();
                Trace.WriteLine(String.Format("Write Setting :'{0}' Failed. Resp:'{1}'", setting.Key, setting.Response));
                String initialMessage = "Write Setting Failed";

                if (DialogResult.Cancel == MessageBox.Show("Could Not Write Setting:'" + setting.Key + "' to Device.\n\n" +
                    "Press 'Retry' to try again, or 'Cancel' to Stop.\n",
                    initialMessage, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning))
                {
                    Cursor.Current = Cursors.Default;
                    return false;
                }
                ProgressStatus.ProgressShow(); // now waiting for user to try again
            }
            return true; // setting written ok

        }

        bool WriteStateInfoToDevice()
        {
            bool result = true;

            // update the state information
            ProgressStatus.ProgressUpdate(99, "Finishing..", "Writing App State");

            // set the default to current
            String key = "DefaultApp";
            // DefaultApp is forced to 0 on every device write, replacing whatever value was
            // written with the settings moments earlier.
            int value = 0;
            CubeTapeSetting setting = GetSetting(key);
            setting.SetValue(value);
            result = WriteSetting(setting);
            if(!result) {return false;} // some error

            // is the dongle connected with spp and we are set for spp, then protocol = 0x00
            int comms_transport = GetSetting("CommTrans").GetIntValue();
            int bt_profile = GetSetting("BTProfile").GetIntValue();
            // This compares the numeric values of two independent choice lists, which share 0, 2
            // and 3. For example CommTrans USB (1) against BTProfile "(don't use)" (1) counts as
            // equal and leaves BTProfile alone, while any mismatch resets BTProfile to 0 on the
            // device.
            if (comms_transport != bt_profile)
            { // then set the comms mode to 0
                setting = GetSetting("BTProfile");
                setting.SetValue(0);
                // If the DefaultApp write succeeded and no mismatch exists, the result stays true
                // from that earlier write.
                result = WriteSetting(setting);
            }

            return result;
        }

        #region WorkflowTasks
        #region MenuTitles
        /// <summary>
        /// Get the List of Workflow Tasks.  For most applications, you should not need to use this.  Instead, you should use the UpdateWorkflowTasksFromUI and use UpdateUIfromWorkflowTasks functions to interact with the values.
        /// </summary>
        public List<WorkflowTask> GetWorkflowTasksList()
        {
            if (_workflow_tasks_list == null)
            {
                BuildDefaultWorkflowTasks();
            }
            Trace.Assert(_workflow_tasks_list != null);
            return _workflow_tasks_list;
        }

        public WorkflowTask GetWorkflowTask(int task_id)
        {
            WorkflowTask mt = GetWorkflowTasksList().Find(delegate(WorkflowTask item) { return item.ID == task_id; });
            Trace.Assert(mt != null);
            return mt;
        }

        public void UpdateUIfromWorkflowTasks(ListBox lb)
        {
            List<WorkflowTask> wt_list = GetWorkflowTasksList();
            lb.Items.Clear();
            foreach (WorkflowTask wt in wt_list)
            {
                lb.Items.Add(wt);
            }
            lb.DisplayMember = "DisplayName";
            lb.ValueMember = "ID";
        }

        public void UpdateUIfromWorkflowTasks(ComboBox cbo)
        {
            List<WorkflowTask> wt_list = GetWorkflowTasksList();
            cbo.Items.Clear();
            foreach (WorkflowTask wt in wt_list)
            {
                cbo.Items.Add(wt);
            }
            cbo.DisplayMember = "DisplayName";
            cbo.ValueMember = "ID";
        }

        /// <summary>
        /// Update the Workflow Tasks with the GUI. This is usually called after the user makes changes to the GUI, so they can be updated. Our goal is to have the list of menu headers match precisely the GUI presented on device.
        /// </summary>
        /// <param name="lb">a ListBox of WorkflowTask objects</param>
        public List<WorkflowTask> UpdateWorkflowTasksFromUI(ListBox lb)
        {
            // When the box is empty the assert fails but execution continues, clearing the stored
            // list and leaving it empty.
            Trace.Assert(lb.Items.Count > 0);
            Trace.Assert(_workflow_tasks_list != null);
            // The list is cleared in place rather than replaced, so references handed out earlier
            // by GetWorkflowTasksList see the new content.
            _workflow_tasks_list.Clear();
            // build list of items in UI
            for (byte i = 0; i < lb.Items.Count; i++)
            {
                WorkflowTask wt = (WorkflowTask)lb.Items[i];
                Trace.Assert(wt.ID > 0);
                // IDs are renumbered from 1 in on-screen order, so reordering items in the box
                // changes which device slot each task is written to. The byte counter limits this
                // to 255 items; more would wrap and loop forever.
                wt.ID = (byte)(i + 1);           
                _workflow_tasks_list.Add(wt);
            }
            return _workflow_tasks_list;
        }

        public List<WorkflowTask> UpdateWorkflowTasksFromUI(ComboBox cbo)
        {
            Trace.Assert(cbo.Items.Count > 0);
            Trace.Assert(_workflow_tasks_list != null);
            _workflow_tasks_list.Clear();
            // build list of items in UI
            for (byte i = 0; i < cbo.Items.Count; i++)
            {
                WorkflowTask wt = (WorkflowTask)cbo.Items[i];
                Trace.Assert(wt.ID > 0);
                wt.ID = (byte)(i + 1);
                _workflow_tasks_list.Add(wt);
            }
            return _workflow_tasks_list;
        }

        /// <summary>
        /// An empty list is the default, so a fresh configuration writes a menu with zero tasks.
        /// </summary>
        public List<WorkflowTask> BuildDefaultWorkflowTasks()
        {
            _workflow_tasks_list = new List<WorkflowTask>();
            return _workflow_tasks_list;
        }


        public bool WorkflowTasks_ReadFromDevice()
        {
            // Get a reference to the protocol singleton
            ProtocolController prot = ProtocolController.GetProtocolController();
            List<WorkflowTask> wt_list  = GetWorkflowTasksList();
            
            ProgressStatus.ProgressUpdate(60, "Reading Workflow Tasks", " ");
            Cursor.Current = Cursors.WaitCursor;
            wt_list.Clear(); // clear
            // Slots 1 to 10 are read, stopping at the first slot whose template is None. A gap
            // therefore hides every later task.
            for (byte i = 1; i <= WorkflowTask.MaxWorkflowTasks; i++) // read up to max# workflow tasks
            {
                WorkflowTask wt = new WorkflowTask(i);
                // The protocol result is not checked. A failed read is indistinguishable from an
                // empty slot only if it leaves TemplateID at None.
                prot.ReadWorkflowTask(ref wt);

                if (wt.TemplateID == WorkflowTemplate.TemplateID.None) // if templated indicated as not defined, exit the loop
                {
                    break;
                }
                ProgressStatus.ProgressUpdate(i, "", "Reading " + wt.Name);
                wt_list.Add(wt); // and add good task to the list
            }
            Cursor.Current = Cursors.Default;
            return true;
        }

        public bool WorkflowTasks_WriteToDevice()
        {
            // Get a reference to the protocol singleton
            ProtocolController prot = ProtocolController.GetProtocolController();


            ProgressStatus.ProgressUpdate(70, "Writing Workflow Tasks", " ");
            Cursor.Current = Cursors.WaitCursor;

            List<WorkflowTask> wt_list = GetWorkflowTasksList();
            // first write the menu title set (this sets the device for n workflow tasks
            bool result = prot.WriteWorkflowMenu(wt_list);
            // then write each workflow task
            foreach (WorkflowTask task in wt_list)
            {
                
                WorkflowTask wt = task;
                Trace.Assert(wt.TemplateID != WorkflowTemplate.TemplateID.None); // should never get here
                ProgressStatus.ProgressUpdate(wt.ID, "", "Writing " + wt.Name);
                // A failed write is reported once every task has been tried.
                result &= prot.WriteWorkflowTask(ref wt);

            }

            Cursor.Current = Cursors.Default;
                        
            return result;
        }
        #endregion
        #endregion
        #region DataFormatDefinitions
        public List<DataFormatDefinition> GetDataFormatDefinitions()
        {
            if (_data_format_definition_list == null)
            {
                BuildDefaultDataFormats();
            }
            Trace.Assert(_data_format_definition_list != null);
            return _data_format_definition_list;
        }

        /// <summary>
        /// The lookup is by the stored ID. Unlike workflow tasks, UpdateDFDFromUI does not
        /// renumber, so IDs keep the values they were read or loaded with.
        /// </summary>
        public DataFormatDefinition GetDataFormatDefinition(byte dfd_id)
        {
            DataFormatDefinition dfd = GetDataFormatDefinitions().Find(delegate(DataFormatDefinition item) { return item.ID == dfd_id; });
            Trace.Assert(dfd != null);
            return dfd;
        }

        public void UpdateUIfromDFD(ListBox lb)
        {
            List<DataFormatDefinition> dfd_list = GetDataFormatDefinitions();
            lb.Items.Clear();
            foreach (DataFormatDefinition dfd in dfd_list)
            {
                lb.Items.Add(dfd);
            }
            lb.DisplayMember = "DisplayName";
            lb.ValueMember = "Format";
        }

        public void UpdateUIfromDFD(ComboBox cbo)
        {
            List<DataFormatDefinition> dfd_list = GetDataFormatDefinitions();
            cbo.Items.Clear();
            foreach (DataFormatDefinition dfd in dfd_list)
            {
                cbo.Items.Add(dfd);
            }
            cbo.DisplayMember = "DisplayName";
            cbo.ValueMember = "Format";
        }

        public List<DataFormatDefinition> UpdateDFDFromUI(ListBox lb)
        {
            Trace.Assert(lb.Items.Count > 0);
            List<DataFormatDefinition> dfd_list = GetDataFormatDefinitions();
            // This clears in place, and the same list object is returned, so earlier holders see
            // the UI contents.
            dfd_list.Clear();
            foreach(DataFormatDefinition dfd in lb.Items) 
            {
                Trace.Assert(dfd.Format.Count > 0);
                dfd_list.Add(dfd);
            }
            return dfd_list;
        }

        public List<DataFormatDefinition> UpdateDFDFromUI(ComboBox cbo)
        {
            Trace.Assert(cbo.Items.Count > 0);
            List<DataFormatDefinition> dfd_list = GetDataFormatDefinitions();
            dfd_list.Clear();
            foreach(DataFormatDefinition dfd in cbo.Items) 
            {
                Trace.Assert(dfd.Format.Count > 0);
                dfd_list.Add(dfd);
            }
            return dfd_list;
        }

        public bool DataFormatDefinitions_ReadFromDevice()
        {
            // Get a reference to the protocol singleton
            ProtocolController prot = ProtocolController.GetProtocolController();
            List<DataFormatDefinition> dfd_list = GetDataFormatDefinitions();
            
            Cursor.Current = Cursors.WaitCursor;
            ProgressStatus.ProgressUpdate(60, "Reading Data Formats", " ");
            dfd_list.Clear();
            // Slots 1 to 20 are read, and the first definition with an empty Format ends the scan.
            for (byte i = 1; i <= DataFormatDefinition.MaxFormatDefinitions; i++) // read up to 20 data format definitions until we find one that doesn't exist
            {

                DataFormatDefinition dfd = new DataFormatDefinition(i);
                prot.ReadDataFormatDefinition(ref dfd);
                if (dfd.Format.Count == 0)
                { // asked for a dfd that had no data. we are done
                    break;
                }
                ProgressStatus.ProgressUpdate(i, "", "Reading Data Format " + dfd.ID);
                dfd_list.Add(dfd);
            }
            Cursor.Current = Cursors.Default;
            return true;
        }

        public bool DataFormatDefinitions_WriteToDevice()
        {
            bool response = true;
            // Get a reference to the protocol singleton
            ProtocolController prot = ProtocolController.GetProtocolController();
            List<DataFormatDefinition> dfd_list = GetDataFormatDefinitions();
            Cursor.Current = Cursors.WaitCursor;
            ProgressStatus.ProgressUpdate(60, "Writing Data Formats", " ");
            foreach (DataFormatDefinition dfd in dfd_list)
            {
                Trace.Assert(dfd.Format.Count > 0); // should never have a zero length dfd
                ProgressStatus.ProgressUpdate(dfd.ID, "", "Writing DataFormat " + dfd.Name);
                // Any failed write makes the result false. An empty list returns true.
                response &=  prot.WriteDataFormatDefinition(dfd);
            }
            Cursor.Current = Cursors.Default;
            return response;
        }

        private List<DataFormatDefinition> BuildDefaultDataFormats()
        {
            // Data formats default to empty, and writing an empty list sends nothing and reports
            // success.
            _data_format_definition_list = new List<DataFormatDefinition>();
            return _data_format_definition_list;
        }
        #endregion
    }
}
