/*
 * Shows an exception in a fixed-size modal dialog: its message in a label and its full text in a
 * read-only scrolling box. ShowException builds the form, shows it, disposes it and then, when
 * fatal is set, ends the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Shows an exception to the user: its message, and the details beneath it.
    /// </summary>
    class ErrorForm : Form
    {
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.TextBox DetailsTextBox;
        private System.Windows.Forms.Button OKButton;

        private ErrorForm(Exception ex)
        {
            InitializeComponent();
            // InitializeComponent must run first, since it sets the designer title that this line
            // rewrites.
            this.Text = Convert.ToProdName(this.Text);
            MessageLabel.Text = ex.Message;
            // Each bare \n becomes Environment.NewLine so the multiline box breaks lines there.
            DetailsTextBox.Text = ex.ToString().Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// With fatal set the application exits once the form is closed.
        /// </summary>
        public static void ShowException(Exception ex, bool fatal)
        {
            using (ErrorForm f = new ErrorForm(ex))
            {
                f.ShowDialog();
            }
            if (fatal)
            {
                Application.Exit();
            }
        }

        private void InitializeComponent()
        {
            this.MessageLabel = new System.Windows.Forms.Label();
            this.DetailsTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.Location = new System.Drawing.Point(12, 9);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(460, 40);
            this.MessageLabel.TabIndex = 0;
            // 
            // DetailsTextBox
            // 
            this.DetailsTextBox.Location = new System.Drawing.Point(12, 52);
            this.DetailsTextBox.Multiline = true;
            this.DetailsTextBox.Name = "DetailsTextBox";
            this.DetailsTextBox.ReadOnly = true;
            this.DetailsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.DetailsTextBox.Size = new System.Drawing.Size(460, 200);
            this.DetailsTextBox.TabIndex = 1;
            this.DetailsTextBox.WordWrap = false;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(397, 262);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            // 
            // ErrorForm
            // 
            this.AcceptButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(484, 297);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.DetailsTextBox);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "[ProductName] Manager Error";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
