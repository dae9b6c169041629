/*
 * Fills combo boxes from a port's current values and, when the dialog ends with OK, parses their
 * texts back into that same port object.
 */
using System;
using System.Drawing;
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
        private Label PortLabel;
        private ComboBox PortComboBox;
        private Label BaudRateLabel;
        private ComboBox BaudRateComboBox;
        private Label DataBitsLabel;
        private ComboBox DataBitsComboBox;
        private Label ParityLabel;
        private ComboBox ParityComboBox;
        private Label StopBitsLabel;
        private ComboBox StopBitsComboBox;
        private Button OKButton;
        private Button Cancel_Button;

        private ConfigureCommsSettings(SerialPort port)
        {
            InitializeComponent();
            // Lists the port names found now; the current name is still shown if it isn't among
            // them, because this box lets the user type.
            PortComboBox.Items.AddRange(SerialPort.GetPortNames());
            PortComboBox.Text = port.PortName;
            BaudRateComboBox.Text = port.BaudRate.ToString();
            DataBitsComboBox.Text = port.DataBits.ToString();
            // The parity and stop bits lists hold enum names, which Enum.Parse reads back in
            // Configure.
            ParityComboBox.Items.AddRange(Enum.GetNames(typeof(Parity)));
            ParityComboBox.Text = port.Parity.ToString();
            StopBitsComboBox.Items.AddRange(new object[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() });
            StopBitsComboBox.Text = port.StopBits.ToString();
        }

        /// <summary>
        /// The port is changed in place; r is returned so the caller can tell OK from Cancel.
        /// </summary>
        public static DialogResult Configure(ref SerialPort port)
        {
            using (ConfigureCommsSettings f = new ConfigureCommsSettings(port))
            {
                DialogResult r = f.ShowDialog();
                if (r == DialogResult.OK)
                {
                    port.PortName = f.PortComboBox.Text;
                    // The assignments run in order, so a baud rate or data bits text that
                    // int.Parse rejects throws after the port name is already set.
                    port.BaudRate = int.Parse(f.BaudRateComboBox.Text);
                    port.DataBits = int.Parse(f.DataBitsComboBox.Text);
                    port.Parity = (Parity)Enum.Parse(typeof(Parity), f.ParityComboBox.Text);
                    port.StopBits = (StopBits)Enum.Parse(typeof(StopBits), f.StopBitsComboBox.Text);
                }
                return r;
            }
        }

        private void InitializeComponent()
        {
            this.PortLabel = new Label();
            this.PortComboBox = new ComboBox();
            this.BaudRateLabel = new Label();
            this.BaudRateComboBox = new ComboBox();
            this.DataBitsLabel = new Label();
            this.DataBitsComboBox = new ComboBox();
            this.ParityLabel = new Label();
            this.ParityComboBox = new ComboBox();
            this.StopBitsLabel = new Label();
            this.StopBitsComboBox = new ComboBox();
            this.OKButton = new Button();
            this.Cancel_Button = new Button();
            this.SuspendLayout();
            // 
            // PortLabel
            // 
            this.PortLabel.Location = new Point(12, 15);
            this.PortLabel.Name = "PortLabel";
            this.PortLabel.Size = new Size(80, 20);
            this.PortLabel.TabIndex = 0;
            this.PortLabel.Text = "Port:";
            // 
            // PortComboBox
            // 
            this.PortComboBox.Location = new Point(100, 12);
            this.PortComboBox.Name = "PortComboBox";
            this.PortComboBox.Size = new Size(120, 21);
            this.PortComboBox.TabIndex = 1;
            // 
            // BaudRateLabel
            // 
            this.BaudRateLabel.Location = new Point(12, 43);
            this.BaudRateLabel.Name = "BaudRateLabel";
            this.BaudRateLabel.Size = new Size(80, 20);
            this.BaudRateLabel.TabIndex = 2;
            this.BaudRateLabel.Text = "Baud Rate:";
            // 
            // BaudRateComboBox
            // 
            this.BaudRateComboBox.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            this.BaudRateComboBox.Location = new Point(100, 40);
            this.BaudRateComboBox.Name = "BaudRateComboBox";
            this.BaudRateComboBox.Size = new Size(120, 21);
            this.BaudRateComboBox.TabIndex = 3;
            // 
            // DataBitsLabel
            // 
            this.DataBitsLabel.Location = new Point(12, 71);
            this.DataBitsLabel.Name = "DataBitsLabel";
            this.DataBitsLabel.Size = new Size(80, 20);
            this.DataBitsLabel.TabIndex = 4;
            this.DataBitsLabel.Text = "Data Bits:";
            // 
            // DataBitsComboBox
            // 
            this.DataBitsComboBox.Items.AddRange(new object[] { "7", "8" });
            this.DataBitsComboBox.Location = new Point(100, 68);
            this.DataBitsComboBox.Name = "DataBitsComboBox";
            this.DataBitsComboBox.Size = new Size(120, 21);
            this.DataBitsComboBox.TabIndex = 5;
            // 
            // ParityLabel
            // 
            this.ParityLabel.Location = new Point(12, 99);
            this.ParityLabel.Name = "ParityLabel";
            this.ParityLabel.Size = new Size(80, 20);
            this.ParityLabel.TabIndex = 6;
            this.ParityLabel.Text = "Parity:";
            // 
            // ParityComboBox
            // 
            this.ParityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ParityComboBox.Location = new Point(100, 96);
            this.ParityComboBox.Name = "ParityComboBox";
            this.ParityComboBox.Size = new Size(120, 21);
            this.ParityComboBox.TabIndex = 7;
            // 
            // StopBitsLabel
            // 
            this.StopBitsLabel.Location = new Point(12, 127);
            this.StopBitsLabel.Name = "StopBitsLabel";
            this.StopBitsLabel.Size = new Size(80, 20);
            this.StopBitsLabel.TabIndex = 8;
            this.StopBitsLabel.Text = "Stop Bits:";
            // 
            // StopBitsComboBox
            // 
            this.StopBitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StopBitsComboBox.Location = new Point(100, 124);
            this.StopBitsComboBox.Name = "StopBitsComboBox";
            this.StopBitsComboBox.Size = new Size(120, 21);
            this.StopBitsComboBox.TabIndex = 9;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(64, 154);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 10;
            this.OKButton.Text = "OK";
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.DialogResult = DialogResult.Cancel;
            this.Cancel_Button.Location = new Point(145, 154);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new Size(75, 23);
            this.Cancel_Button.TabIndex = 11;
            this.Cancel_Button.Text = "Cancel";
            // 
            // ConfigureCommsSettings
            // 
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new Size(234, 189);
            this.Controls.Add(this.PortLabel);
            this.Controls.Add(this.PortComboBox);
            this.Controls.Add(this.BaudRateLabel);
            this.Controls.Add(this.BaudRateComboBox);
            this.Controls.Add(this.DataBitsLabel);
            this.Controls.Add(this.DataBitsComboBox);
            this.Controls.Add(this.ParityLabel);
            this.Controls.Add(this.ParityComboBox);
            this.Controls.Add(this.StopBitsLabel);
            this.Controls.Add(this.StopBitsComboBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.Cancel_Button);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureCommsSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Comm Settings";
            this.ResumeLayout(false);
        }
    }
}
