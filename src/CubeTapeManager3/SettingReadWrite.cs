/*
 * Shows one device setting in a modal dialog. The constructor fills the labels and the text box
 * from the setting and enables Read and Write by the setting's own flags. Read fetches the value
 * from the device through the protocol controller, and Write stores the typed text in the setting
 * and sends it.
 */
using System;
using System.Windows.Forms;

namespace CubeTapeManager3
{
    /// <summary>
    /// Reads and writes one setting on the device: its key, description, limits and value.
    /// </summary>
    class SettingReadWrite : Form
    {
        private CubeTapeSetting _setting;
        private ProtocolController _prot_controller;

        private System.Windows.Forms.Label KeyLabel;
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.Label LimitsLabel;
        private System.Windows.Forms.TextBox ValueTextBox;
        private System.Windows.Forms.Button ReadButton;
        private System.Windows.Forms.Button WriteButton;
        private System.Windows.Forms.Button CloseButton;

        private SettingReadWrite(CubeTapeSetting setting, bool ignore_protection)
        {
            InitializeComponent();
            _setting = setting;
            _prot_controller = ProtocolController.GetProtocolController();

            KeyLabel.Text = setting.Key;
            DescriptionLabel.Text = setting.Description;
            // For example, an attribute A with length 4 and bounds 0 and 100 shows as "A len:4
            // min:0 max:100".
            LimitsLabel.Text = String.Format("{0} len:{1} min:{2} max:{3}", setting.Attrib, setting.Length, setting.MinimumValue, setting.MaximumValue);
            ValueTextBox.Text = setting.GetStringValue();
            ReadButton.Enabled = setting.IsReadable();
            WriteButton.Enabled = setting.IsWritable(ignore_protection);
        }

        public static void Param(CubeTapeSetting setting, bool ignore_protection)
        {
            // The using disposes the form after ShowDialog returns, because a modal form is
            // hidden, not disposed, when it closes.
            using (SettingReadWrite f = new SettingReadWrite(setting, ignore_protection))
            {
                f.ShowDialog();
            }
        }

        private void ReadButton_Click(object sender, EventArgs e)
        {
            // On a failed read, the box shows "Response Error" in place of the setting's value.
            ValueTextBox.Text = _prot_controller.ReadSetting(_setting) ? _setting.GetStringValue() : "Response Error";
        }

        private void WriteButton_Click(object sender, EventArgs e)
        {
            // The value is set on the setting before WriteSetting is called, and it is not undone
            // when the write fails.
            _setting.SetValue(ValueTextBox.Text);
            if (!_prot_controller.WriteSetting(_setting))
            {
                MessageBox.Show("Could Not Write Setting:'" + _setting.Key + "' to Device.", "Write Setting Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void InitializeComponent()
        {
            this.KeyLabel = new System.Windows.Forms.Label();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.LimitsLabel = new System.Windows.Forms.Label();
            this.ValueTextBox = new System.Windows.Forms.TextBox();
            this.ReadButton = new System.Windows.Forms.Button();
            this.WriteButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // KeyLabel
            // 
            this.KeyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.KeyLabel.Location = new System.Drawing.Point(12, 12);
            this.KeyLabel.Name = "KeyLabel";
            this.KeyLabel.Size = new System.Drawing.Size(360, 18);
            this.KeyLabel.TabIndex = 0;
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Location = new System.Drawing.Point(12, 32);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(360, 30);
            this.DescriptionLabel.TabIndex = 1;
            // 
            // LimitsLabel
            // 
            this.LimitsLabel.Location = new System.Drawing.Point(12, 64);
            this.LimitsLabel.Name = "LimitsLabel";
            this.LimitsLabel.Size = new System.Drawing.Size(360, 18);
            this.LimitsLabel.TabIndex = 2;
            // 
            // ValueTextBox
            // 
            this.ValueTextBox.Location = new System.Drawing.Point(12, 88);
            this.ValueTextBox.Name = "ValueTextBox";
            this.ValueTextBox.Size = new System.Drawing.Size(360, 20);
            this.ValueTextBox.TabIndex = 3;
            // 
            // ReadButton
            // 
            this.ReadButton.Location = new System.Drawing.Point(12, 118);
            this.ReadButton.Name = "ReadButton";
            this.ReadButton.Size = new System.Drawing.Size(75, 23);
            this.ReadButton.TabIndex = 4;
            this.ReadButton.Text = "Read";
            this.ReadButton.Click += new System.EventHandler(this.ReadButton_Click);
            // 
            // WriteButton
            // 
            this.WriteButton.Location = new System.Drawing.Point(93, 118);
            this.WriteButton.Name = "WriteButton";
            this.WriteButton.Size = new System.Drawing.Size(75, 23);
            this.WriteButton.TabIndex = 5;
            this.WriteButton.Text = "Write";
            this.WriteButton.Click += new System.EventHandler(this.WriteButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(297, 118);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 6;
            this.CloseButton.Text = "Close";
            // 
            // SettingReadWrite
            // 
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(384, 153);
            this.Controls.Add(this.KeyLabel);
            this.Controls.Add(this.DescriptionLabel);
            this.Controls.Add(this.LimitsLabel);
            this.Controls.Add(this.ValueTextBox);
            this.Controls.Add(this.ReadButton);
            this.Controls.Add(this.WriteButton);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingReadWrite";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Read/Write Setting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
