/*
 * A Windows Forms dialog that lists the device settings from CubeTapeConfiguration in a
 * seven-column grid and fills each row's Value and Resp columns by reading that setting through
 * the ProtocolController. On load it gets the controller and its protocol engine, opens the
 * engine, shows the port settings, builds the list and enables Read All only when the engine
 * reports open. Each row is matched back to its setting by the Key text in column 1, which the
 * selection handler, ReadParameter and the Read/Write button all pass to GetSetting. Reads run one
 * after another on the UI thread under a wait cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using CubeTapeManager3.Dialogs;

namespace CubeTapeManager3
{
    class ListSettings : Form
    {
        /// <summary>
        /// Both protocol fields are assigned in ListParams_Load and stay null until the form has
        /// loaded.
        /// </summary>
        private ProtocolController _prot_controller;
        private ELRITRA.STXETX_Prot _prot_engine;

        /// <summary>
        /// Used by the handlers to turn a row's Key text back into its CubeTapeSetting.
        /// </summary>
        CubeTapeConfiguration _CubeTapeConfiguration;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView SettingsListView;
        private System.Windows.Forms.Button ConfigCommSettingsButton;
        private System.Windows.Forms.Label CommSettingsLabel;
        private System.Windows.Forms.Button ReadParametersButton;
        private System.Windows.Forms.Button ReadAllButton;
        private System.Windows.Forms.Button ReadWriteParameterButton;
        private System.Windows.Forms.Label VersionLabel;

        public ListSettings()
        {
            InitializeComponent();
            // InitializeComponent must run first so that Controls and the "[ProductName] Settings"
            // title exist before product-name substitution rewrites them.
            ELRITRA.Convert.UpdateProductName(Controls, null);
            this.Text = ELRITRA.Convert.ToProdName(this.Text);
            _CubeTapeConfiguration =
                CubeTapeConfiguration.GetCubeTapeConfiguration();
        }

        /// <summary>
        /// Clears both items and columns before rebuilding, so calling it again after a port change
        /// rebuilds the list without duplicates but also blanks every value read so far; other
        /// methods rely on this column order (1 Key, 3 Value, 6 Resp).
        /// </summary>
        private void FillList(ListView lv)
        {
            lv.Clear();
            lv.Columns.Clear();
            ListViewItem lvi;
            ColumnHeader colHd;

            colHd = new ColumnHeader();
            colHd.Text = "ID";
            colHd.Width = 30;
            lv.Columns.Add(colHd);

            colHd = new ColumnHeader();
            colHd.Text = "Key";
            colHd.Width = 120;
            lv.Columns.Add(colHd);

            colHd = new ColumnHeader();
            colHd.Text = "Description";
            colHd.Width = 200;
            lv.Columns.Add(colHd);

            colHd = new ColumnHeader();
            colHd.Text = "Value";
            colHd.Width = 130;
            lv.Columns.Add(colHd);

            colHd = new ColumnHeader();
            colHd.Text = "Attribute";
            colHd.Width = 120;
            lv.Columns.Add(colHd);

            colHd = new ColumnHeader();
            colHd.Text = "Limits";
            colHd.Width = 120;
            lv.Columns.Add(colHd);

            colHd = new ColumnHeader();
            colHd.Text = "Resp";
            colHd.Width = 220;
            lv.Columns.Add(colHd);


            var settingsList = CubeTapeConfiguration.GetCubeTapeConfiguration().GetSettingsList();
            foreach (CubeTapeSetting cts in settingsList)
            {
                // Value and Resp start empty and are filled later by ReadParameter; a setting with
                // length 2, min 0 and max 99 shows "len:2 min:0 max:99" under Limits, and -1 means
                // the row has no image.
                lvi = new ListViewItem(new string[] {
                    cts.ID.ToString(),
                    cts.Key,
                    cts.Description,
                    "",
                    cts.Attrib.ToString(),
                    String.Format("len:{0} min:{1} max:{2}",cts.Length, cts.MinimumValue, cts.MaximumValue),
                    "",
                }, -1);
                lv.Items.Add(lvi);
            }
        }

        #region Event Handlers


        private void ListParams_Load(object sender, EventArgs e)
        {
            VersionLabel.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            _prot_controller = ProtocolController.GetProtocolController();
            _prot_engine = _prot_controller.GetProtocolEngine();

            // The engine is opened here, before any read, because every read goes through it.
            _prot_engine.Open(true);
            CommSettingsLabel.Text = "Settings:" + _prot_engine.GetCommPortSettings(true);

            FillList(SettingsListView);
            // Only Read All depends on the port state; Read and Read/Write are driven by the
            // selection handler.
            EnableControls(_prot_engine.IsOpen());
        }

        private void ConfigCommSettingsButton_Click(object sender, EventArgs e)
        {
            _prot_engine.ConfigureCommPort();
            CommSettingsLabel.Text = "Settings:" + _prot_engine.GetCommPortSettings(true);
            EnableControls(_prot_engine.IsOpen());

            FillList(SettingsListView);
        }

        private void EnableControls(Boolean enable)
        {
            ReadAllButton.Enabled = enable;
        }

        /// <summary>
        /// Double-click goes through the Read/Write button's click rather than calling its handler
        /// directly.
        /// </summary>
        private void ParametersListView_DoubleClick(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            if (lv.SelectedItems.Count > 0)
            {
                ReadWriteParameterButton.PerformClick();
            }
        }

        private void ParametersListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            if (lv.SelectedItems.Count > 0)
            {
                ListViewItem lvi = lv.SelectedItems[0];
                string key = lvi.SubItems[1].Text;
                CubeTapeSetting cfg_setting = _CubeTapeConfiguration.GetSetting(key);
                System.Diagnostics.Trace.Assert(cfg_setting != null);
                // Read is enabled only when the first selected setting has the Readable bit;
                // masking and comparing to the flag keeps the test true even when other attribute
                // bits are also set.
                ReadParametersButton.Enabled = ((cfg_setting.Attrib & CubeTapeSetting.Attribute.Readable) == CubeTapeSetting.Attribute.Readable);
                ReadWriteParameterButton.Enabled = true;
            }
            else
            {
                ReadParametersButton.Enabled = false;
                ReadWriteParameterButton.Enabled = false;
            }
        }

        /// <summary>
        /// Each ReadParameter call must return before the next row is read, so the UI stays blocked
        /// for the whole list.
        /// </summary>
        private void ReadAllButton_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            foreach (ListViewItem lvi in SettingsListView.Items)
            {
                ReadParameter(lvi);
            }

            Cursor.Current = Cursors.Default;
        }

        private void ReadParametersButton_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            foreach (ListViewItem lvi in SettingsListView.SelectedItems)
            {
                ReadParameter(lvi);
            }
            // Clearing the selection raises SelectedIndexChanged, which disables Read and
            // Read/Write again.
            SettingsListView.SelectedItems.Clear();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// On a failed read the Value cell shows "Response Error" while Resp still shows whatever
        /// response the setting holds; a setting without the Readable bit just has its Value
        /// blanked and its Resp left unchanged.
        /// </summary>
        private void ReadParameter(ListViewItem lvi)
        {
            string key = lvi.SubItems[1].Text;
            CubeTapeSetting cfg_setting = _CubeTapeConfiguration.GetSetting(key);
            System.Diagnostics.Trace.Assert(cfg_setting != null);
            if ((cfg_setting.Attrib & CubeTapeSetting.Attribute.Readable) == CubeTapeSetting.Attribute.Readable)
            {
                bool ret = _prot_controller.ReadSetting(cfg_setting);
                if (!ret)
                {
                    lvi.SubItems[3].Text = "Response Error";
                    lvi.SubItems[6].Text = cfg_setting.Response;
                }
                else
                {
                    lvi.SubItems[3].Text = cfg_setting.GetStringValue();
                    lvi.SubItems[6].Text = cfg_setting.Response;
                }
            }
            else
            {
                lvi.SubItems[3].Text = "";
            }
        }

        private void ReadWriteParameterButton_Click(object sender, EventArgs e)
        {
            ListView lv = SettingsListView;
            // Reached by the button or by double-click; only the first selected row is used.
            if (lv.SelectedItems.Count < 1)
            {
                return;
            }
            ListViewItem lvi = lv.SelectedItems[0];
            string key = lvi.SubItems[1].Text;
            var cfg_setting = _CubeTapeConfiguration.GetSetting(key);
            System.Diagnostics.Trace.Assert(cfg_setting != null);
            {
                SettingReadWrite.Param(cfg_setting, false);
            }
        }

        /// <summary>
        /// Shows the box on a new thread, so the caller continues without waiting for the user to
        /// close it.
        /// </summary>
        private void ShowMessageBox(String text, String title)
        {
            Thread t = new Thread(() =>
            {
                MyMessageBox(text, title);
            });
            t.Start();
        }
        private void MyMessageBox(String text, String title)
        {
            MessageBox.Show(text, title);
        }
        #endregion

        /// <summary>
        /// Releases the components container, if one was created, before the base form disposes its
        /// controls.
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
        /// Lays out the form; the port label and Change button are created hidden, and the list
        /// uses Details view with full-row select so clicking any cell selects the row whose
        /// subitems the handlers read.
        /// </summary>
        private void InitializeComponent()
        {
            this.SettingsListView = new System.Windows.Forms.ListView();
            this.ConfigCommSettingsButton = new System.Windows.Forms.Button();
            this.CommSettingsLabel = new System.Windows.Forms.Label();
            this.ReadParametersButton = new System.Windows.Forms.Button();
            this.ReadAllButton = new System.Windows.Forms.Button();
            this.ReadWriteParameterButton = new System.Windows.Forms.Button();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SettingsListView
            // 
            this.SettingsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsListView.FullRowSelect = true;
            this.SettingsListView.GridLines = true;
            this.SettingsListView.Location = new System.Drawing.Point(16, 40);
            this.SettingsListView.Name = "SettingsListView";
            this.SettingsListView.Size = new System.Drawing.Size(884, 474);
            this.SettingsListView.TabIndex = 0;
            this.SettingsListView.UseCompatibleStateImageBehavior = false;
            this.SettingsListView.View = System.Windows.Forms.View.Details;
            this.SettingsListView.SelectedIndexChanged += new System.EventHandler(this.ParametersListView_SelectedIndexChanged);
            this.SettingsListView.DoubleClick += new System.EventHandler(this.ParametersListView_DoubleClick);
            // 
            // ConfigCommSettingsButton
            // 
            this.ConfigCommSettingsButton.Location = new System.Drawing.Point(266, 5);
            this.ConfigCommSettingsButton.Name = "ConfigCommSettingsButton";
            this.ConfigCommSettingsButton.Size = new System.Drawing.Size(59, 22);
            this.ConfigCommSettingsButton.TabIndex = 3;
            this.ConfigCommSettingsButton.Text = "Change";
            this.ConfigCommSettingsButton.UseVisualStyleBackColor = true;
            this.ConfigCommSettingsButton.Visible = false;
            this.ConfigCommSettingsButton.Click += new System.EventHandler(this.ConfigCommSettingsButton_Click);
            // 
            // CommSettingsLabel
            // 
            this.CommSettingsLabel.Location = new System.Drawing.Point(12, 7);
            this.CommSettingsLabel.Name = "CommSettingsLabel";
            this.CommSettingsLabel.Size = new System.Drawing.Size(257, 20);
            this.CommSettingsLabel.TabIndex = 2;
            this.CommSettingsLabel.Text = "Settings: Com1:38400,8,n,1 (CLOSED)";
            this.CommSettingsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CommSettingsLabel.Visible = false;
            // 
            // ReadParametersButton
            // 
            this.ReadParametersButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReadParametersButton.Enabled = false;
            this.ReadParametersButton.Location = new System.Drawing.Point(114, 518);
            this.ReadParametersButton.Name = "ReadParametersButton";
            this.ReadParametersButton.Size = new System.Drawing.Size(75, 23);
            this.ReadParametersButton.TabIndex = 1;
            this.ReadParametersButton.Text = "Read";
            this.ReadParametersButton.UseVisualStyleBackColor = true;
            this.ReadParametersButton.Click += new System.EventHandler(this.ReadParametersButton_Click);
            // 
            // ReadAllButton
            // 
            this.ReadAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReadAllButton.Location = new System.Drawing.Point(16, 518);
            this.ReadAllButton.Name = "ReadAllButton";
            this.ReadAllButton.Size = new System.Drawing.Size(92, 23);
            this.ReadAllButton.TabIndex = 1;
            this.ReadAllButton.Text = "Read All";
            this.ReadAllButton.UseVisualStyleBackColor = true;
            this.ReadAllButton.Click += new System.EventHandler(this.ReadAllButton_Click);
            // 
            // ReadWriteParameterButton
            // 
            this.ReadWriteParameterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReadWriteParameterButton.Enabled = false;
            this.ReadWriteParameterButton.Location = new System.Drawing.Point(224, 518);
            this.ReadWriteParameterButton.Name = "ReadWriteParameterButton";
            this.ReadWriteParameterButton.Size = new System.Drawing.Size(101, 23);
            this.ReadWriteParameterButton.TabIndex = 1;
            this.ReadWriteParameterButton.Text = "Read/Write";
            this.ReadWriteParameterButton.UseVisualStyleBackColor = true;
            this.ReadWriteParameterButton.Click += new System.EventHandler(this.ReadWriteParameterButton_Click);
            // 
            // VersionLabel
            // 
            this.VersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(839, 14);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(61, 13);
            this.VersionLabel.TabIndex = 4;
            this.VersionLabel.Text = "ver:0.0.000";
            // 
            // ListSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(912, 546);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.ConfigCommSettingsButton);
            this.Controls.Add(this.CommSettingsLabel);
            this.Controls.Add(this.ReadAllButton);
            this.Controls.Add(this.ReadWriteParameterButton);
            this.Controls.Add(this.ReadParametersButton);
            this.Controls.Add(this.SettingsListView);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListSettings";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "[ProductName] Settings";
            this.Load += new System.EventHandler(this.ListParams_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
