/*
 * Turns a typed Bluetooth address into a Code 128 barcode sized to the picture box. Generate runs
 * the text box's Validating handler through ValidateChildren, then draws only when the text is
 * exactly MaxLength characters long.
 */
using System;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

namespace CubeTapeManager3
{
    /// <summary>
    /// File > ScanToPair Barcode: shows the Bluetooth address the device is to pair with as a
    /// Code 128 barcode, for the device to scan.
    /// </summary>
    class BarcodeGeneratorForm : Form
    {
        private System.Windows.Forms.Label AddressLabel;
        private System.Windows.Forms.TextBox AddressTextBox;
        private System.Windows.Forms.Button GenerateButton;
        private System.Windows.Forms.PictureBox BarcodePictureBox;
        private System.Windows.Forms.Button CloseButton;

        public BarcodeGeneratorForm()
        {
            InitializeComponent();
        }

        private void GenerateButton_Click(object sender, EventArgs e)
        {
            // The length check shows its own message; nothing is drawn for a wrong length.
            ValidateChildren();
            // MaxLength is 12, so only a full 12-character entry, upper-cased by CharacterCasing,
            // reaches the writer.
            if (AddressTextBox.Text.Length != AddressTextBox.MaxLength)
            {
                return;
            }
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.CODE_128;
            // The image takes the picture box's 340 x 120 size, so it fills the box.
            writer.Options = new EncodingOptions { Width = BarcodePictureBox.Width, Height = BarcodePictureBox.Height, Margin = 10 };
            // Mono's libgdiplus draws no 24bpp bitmap, which ZXing returns, into a window; a
            // 32bpp copy is drawn.
            BarcodePictureBox.Image = new System.Drawing.Bitmap(writer.Write(AddressTextBox.Text));
        }

        /// <summary>
        /// GenerateButton and CloseButton have CausesValidation false, so focus can move to them
        /// without the length check blocking it; Generate runs the check itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.AddressLabel = new System.Windows.Forms.Label();
            this.AddressTextBox = new System.Windows.Forms.TextBox();
            this.GenerateButton = new System.Windows.Forms.Button();
            this.BarcodePictureBox = new System.Windows.Forms.PictureBox();
            this.CloseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.BarcodePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // AddressLabel
            // 
            this.AddressLabel.Location = new System.Drawing.Point(12, 15);
            this.AddressLabel.Name = "AddressLabel";
            this.AddressLabel.Size = new System.Drawing.Size(130, 20);
            this.AddressLabel.TabIndex = 0;
            this.AddressLabel.Text = "Bluetooth Address (12 hex):";
            // 
            // AddressTextBox
            // 
            this.AddressTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.AddressTextBox.Location = new System.Drawing.Point(148, 12);
            this.AddressTextBox.MaxLength = 12;
            this.AddressTextBox.Name = "AddressTextBox";
            this.AddressTextBox.Size = new System.Drawing.Size(120, 20);
            this.AddressTextBox.TabIndex = 1;
            this.AddressTextBox.Validating += new System.ComponentModel.CancelEventHandler(ELRITRA.Validation.FixedStringLength_Validating);
            // 
            // GenerateButton
            // 
            this.GenerateButton.CausesValidation = false;
            this.GenerateButton.Location = new System.Drawing.Point(277, 10);
            this.GenerateButton.Name = "GenerateButton";
            this.GenerateButton.Size = new System.Drawing.Size(75, 23);
            this.GenerateButton.TabIndex = 2;
            this.GenerateButton.Text = "Generate";
            this.GenerateButton.Click += new System.EventHandler(this.GenerateButton_Click);
            // 
            // BarcodePictureBox
            // 
            this.BarcodePictureBox.BackColor = System.Drawing.Color.White;
            this.BarcodePictureBox.Location = new System.Drawing.Point(12, 44);
            this.BarcodePictureBox.Name = "BarcodePictureBox";
            this.BarcodePictureBox.Size = new System.Drawing.Size(340, 120);
            this.BarcodePictureBox.TabIndex = 3;
            this.BarcodePictureBox.TabStop = false;
            // 
            // CloseButton
            // 
            this.CloseButton.CausesValidation = false;
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(277, 174);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 4;
            this.CloseButton.Text = "Close";
            // 
            // BarcodeGeneratorForm
            // 
            this.AcceptButton = this.GenerateButton;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(364, 209);
            this.Controls.Add(this.AddressLabel);
            this.Controls.Add(this.AddressTextBox);
            this.Controls.Add(this.GenerateButton);
            this.Controls.Add(this.BarcodePictureBox);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BarcodeGeneratorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ScanToPair Barcode";
            this.ResumeLayout(false);
            this.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BarcodePictureBox)).EndInit();
        }
    }
}
