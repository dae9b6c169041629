/*
 * Reads two device settings through the shared ProtocolController and shows them in a modal
 * dialog. Both settings are looked up by name in the shared configuration and read in turn. Their
 * values are shown only when both reads succeed; otherwise a message that the device did not
 * answer takes their place.
 */
using System;
using System.Windows.Forms;

namespace CubeTapeManager3.Dialogs
{
    /// <summary>
    /// Options > Software Seal: whether the device's seal is intact, with its image checksum.
    /// </summary>
    public class SoftwareSealDialog : Form
    {
        private System.Windows.Forms.Label SealLabel;
        private System.Windows.Forms.Label ChecksumLabel;
        private System.Windows.Forms.Button OKButton;

        private SoftwareSealDialog()
        {
            InitializeComponent();
            this.Text = ELRITRA.Convert.ToProdName(this.Text);
        }

        /// <summary>
        /// Reads SealBroken and ImageChksum from the device and shows them.
        /// </summary>
        public static void VerifySeal()
        {
            ProtocolController prot = ProtocolController.GetProtocolController();
            CubeTapeConfiguration config = CubeTapeConfiguration.GetCubeTapeConfiguration();
            CubeTapeSetting seal = config.GetSetting("SealBroken");
            CubeTapeSetting checksum = config.GetSetting("ImageChksum");

            using (SoftwareSealDialog f = new SoftwareSealDialog())
            {
                // && short-circuits, so when the seal read fails the checksum is not requested.
                if (prot.ReadSetting(seal) && prot.ReadSetting(checksum))
                {
                    f.SealLabel.Text = seal.GetBoolValue() ? "Software Seal: BROKEN" : "Software Seal: Intact";
                    // X4 gives at least four upper-case hex digits; for example, 4660 shows as
                    // 0x1234.
                    f.ChecksumLabel.Text = string.Format("Checksum: 0x{0:X4}", checksum.GetIntValue());
                }
                else
                {
                    f.SealLabel.Text = ELRITRA.Convert.ToProdName("The [ProductName] did not answer.");
                    f.ChecksumLabel.Text = "";
                }
                f.ShowDialog();
            }
        }

        /// <summary>
        /// SealLabel and ChecksumLabel get no Text here; VerifySeal fills both before ShowDialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.SealLabel = new System.Windows.Forms.Label();
            this.ChecksumLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SealLabel
            // 
            this.SealLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.SealLabel.Location = new System.Drawing.Point(12, 12);
            this.SealLabel.Name = "SealLabel";
            this.SealLabel.Size = new System.Drawing.Size(260, 22);
            this.SealLabel.TabIndex = 0;
            // 
            // ChecksumLabel
            // 
            this.ChecksumLabel.Location = new System.Drawing.Point(12, 40);
            this.ChecksumLabel.Name = "ChecksumLabel";
            this.ChecksumLabel.Size = new System.Drawing.Size(260, 20);
            this.ChecksumLabel.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(197, 70);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            // 
            // SoftwareSealDialog
            // 
            this.AcceptButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(284, 105);
            this.Controls.Add(this.SealLabel);
            this.Controls.Add(this.ChecksumLabel);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SoftwareSealDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "[ProductName] Software Seal";
            this.ResumeLayout(false);
        }
    }
}
