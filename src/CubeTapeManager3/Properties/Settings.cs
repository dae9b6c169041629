/*
 * Keeps the serial port's and the log's settings per user, with a default for each, through one
 * shared synchronized instance; before each save, every value is assigned to itself so that it
 * counts as set.
 */
namespace CubeTapeManager3.Properties
{
    /// <summary>
    /// The user's saved choices: the serial port's settings and the diagnostics log.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so its settings can be read and written from more
        /// than one thread.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono writes a setting never assigned as an empty value; assigned, each is written as it reads.
        /// </summary>
        protected override void OnSettingsSaving(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
            // Reading a setting that was never assigned yields its default, so writing that value
            // back marks it as assigned and the save then stores it, for example CommPort as COM1.
            foreach (global::System.Configuration.SettingsProperty p in this.Properties)
            {
                this[p.Name] = this[p.Name];
            }
            // The base call raises SettingsSaving to any handlers, which by then see every value
            // already assigned.
            base.OnSettingsSaving(sender, e);
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("COM1")]
        public string CommPort
        {
            get { return ((string)(this["CommPort"])); }
            set { this["CommPort"] = value; }
        }

        /// <summary>
        /// Each default is text converted to the property's type: "38400" becomes the int 38400,
        /// and "False" becomes the bool false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("38400")]
        public int BaudRate
        {
            get { return ((int)(this["BaudRate"])); }
            set { this["BaudRate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int DataBits
        {
            get { return ((int)(this["DataBits"])); }
            set { this["DataBits"] = value; }
        }

        /// <summary>
        /// Parity is kept as text, defaulting to the name "None", while the other port values are
        /// kept as ints.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public string Parity
        {
            get { return ((string)(this["Parity"])); }
            set { this["Parity"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int StopBits
        {
            get { return ((int)(this["StopBits"])); }
            set { this["StopBits"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CubeTapeManager.log")]
        public string DebugLogFilename
        {
            // A bare file name, such as the default, is resolved against the current directory by
            // the file APIs that open it.
            get { return ((string)(this["DebugLogFilename"])); }
            set { this["DebugLogFilename"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DebugLogEnabled
        {
            get { return ((bool)(this["DebugLogEnabled"])); }
            set { this["DebugLogEnabled"] = value; }
        }
    }
}
