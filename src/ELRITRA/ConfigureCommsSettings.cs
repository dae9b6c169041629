using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Edits a serial port's name, baud rate, data bits, parity and stop bits. OK sets them on
    /// the port; Cancel leaves it as it was.
    /// </summary>
    class ConfigureCommsSettings : Form
    {
        private System.Windows.Forms.ComboBox PortComboBox;
        private System.Windows.Forms.ComboBox BaudRateComboBox;
        private System.Windows.Forms.ComboBox DataBitsComboBox;
        private System.Windows.Forms.ComboBox ParityComboBox;
        private System.Windows.Forms.ComboBox StopBitsComboBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton_;

        private ConfigureCommsSettings(SerialPort port)
        {
            InitializeComponent();
            PortComboBox.Items.AddRange(SerialPort.GetPortNames());
            PortComboBox.Text = port.PortName;
            BaudRateComboBox.Text = port.BaudRate.ToString();
            DataBitsComboBox.Text = port.DataBits.ToString();
            ParityComboBox.Items.AddRange(Enum.GetNames(typeof(Parity)));
            ParityComboBox.Text = port.Parity.ToString();
            StopBitsComboBox.Items.AddRange(new object[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() });
            StopBitsComboBox.Text = port.StopBits.ToString();
        }

        public static DialogResult Configure(ref SerialPort port)
        {
            using (ConfigureCommsSettings f = new ConfigureCommsSettings(port))
            {
                DialogResult r = f.ShowDialog();
                if (r == DialogResult.OK)
                {
                    port.PortName = f.PortComboBox.Text;
                    port.BaudRate = int.Parse(f.BaudRateComboBox.Text);
                    port.DataBits = int.Parse(f.DataBitsComboBox.Text);
                    port.Parity = (Parity)Enum.Parse(typeof(Parity), f.ParityComboBox.Text);
                    port.StopBits = (StopBits)Enum.Parse(typeof(StopBits), f.StopBitsComboBox.Text);
                }
                return r;
            }
        }

        private void AddRow(string text, ComboBox box, int row)
        {
            Label label = new Label();
            label.Location = new System.Drawing.Point(12, 15 + row * 28);
            label.Size = new System.Drawing.Size(80, 20);
            label.Text = text;
            box.Location = new System.Drawing.Point(100, 12 + row * 28);
            box.Size = new System.Drawing.Size(120, 21);
            box.TabIndex = row;
            this.Controls.Add(label);
            this.Controls.Add(box);
        }

        private void InitializeComponent()
        {
            this.PortComboBox = new System.Windows.Forms.ComboBox();
            this.BaudRateComboBox = new System.Windows.Forms.ComboBox();
            this.DataBitsComboBox = new System.Windows.Forms.ComboBox();
            this.ParityComboBox = new System.Windows.Forms.ComboBox();
            this.StopBitsComboBox = new System.Windows.Forms.ComboBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton_ = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.PortComboBox.Name = "PortComboBox";
            this.BaudRateComboBox.Name = "BaudRateComboBox";
            this.DataBitsComboBox.Name = "DataBitsComboBox";
            this.ParityComboBox.Name = "ParityComboBox";
            this.StopBitsComboBox.Name = "StopBitsComboBox";
            this.BaudRateComboBox.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            this.DataBitsComboBox.Items.AddRange(new object[] { "7", "8" });
            this.ParityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StopBitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            AddRow("Port:", this.PortComboBox, 0);
            AddRow("Baud Rate:", this.BaudRateComboBox, 1);
            AddRow("Data Bits:", this.DataBitsComboBox, 2);
            AddRow("Parity:", this.ParityComboBox, 3);
            AddRow("Stop Bits:", this.StopBitsComboBox, 4);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(64, 154);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            // 
            // CancelButton_
            // 
            this.CancelButton_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton_.Location = new System.Drawing.Point(145, 154);
            this.CancelButton_.Name = "CancelButton_";
            this.CancelButton_.Size = new System.Drawing.Size(75, 23);
            this.CancelButton_.TabIndex = 6;
            this.CancelButton_.Text = "Cancel";
            // 
            // ConfigureCommsSettings
            // 
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton_;
            this.ClientSize = new System.Drawing.Size(234, 189);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton_);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureCommsSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Comm Settings";
            this.ResumeLayout(false);
        }
    }
}
