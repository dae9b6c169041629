/*
 * Shows a masked passcode prompt and compares the typed text with the expected passcode, returning
 * the outcome as a DialogResult. The title's [ProductName] placeholder is replaced through
 * ELRITRA.Convert.ToProdName after InitializeComponent has set it.
 */
using System;
using System.Windows.Forms;

namespace CubeTapeManager3.Dialogs
{
    /// <summary>
    /// Asks for the passcode that guards an option.
    /// </summary>
    public class EnterPasscode : Form
    {
        private System.Windows.Forms.Label PromptLabel;
        private System.Windows.Forms.TextBox PasscodeTextBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button Cancel_Button;

        private EnterPasscode()
        {
            InitializeComponent();
            this.Text = ELRITRA.Convert.ToProdName(this.Text);
        }

        /// <summary>
        /// Yes only when the typed text equals passcode; No for any other text, Cancel when the
        /// user cancels.
        /// </summary>
        public static DialogResult ValidatePassword(string passcode)
        {
            using (EnterPasscode f = new EnterPasscode())
            {
                // Any close other than OK, including the window's close box, counts as Cancel.
                if (f.ShowDialog() != DialogResult.OK)
                {
                    return DialogResult.Cancel;
                }
                // The comparison is ordinal and case-sensitive, so an empty entry matches only an
                // empty passcode.
                return (f.PasscodeTextBox.Text == passcode) ? DialogResult.Yes : DialogResult.No;
            }
        }

        private void InitializeComponent()
        {
            this.PromptLabel = new System.Windows.Forms.Label();
            this.PasscodeTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PromptLabel
            // 
            this.PromptLabel.Location = new System.Drawing.Point(12, 12);
            this.PromptLabel.Name = "PromptLabel";
            this.PromptLabel.Size = new System.Drawing.Size(230, 20);
            this.PromptLabel.TabIndex = 0;
            this.PromptLabel.Text = "Enter the Passcode:";
            // 
            // PasscodeTextBox
            // 
            this.PasscodeTextBox.Location = new System.Drawing.Point(12, 35);
            this.PasscodeTextBox.Name = "PasscodeTextBox";
            this.PasscodeTextBox.Size = new System.Drawing.Size(230, 20);
            this.PasscodeTextBox.TabIndex = 1;
            this.PasscodeTextBox.UseSystemPasswordChar = true;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(86, 65);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(167, 65);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
            this.Cancel_Button.TabIndex = 3;
            this.Cancel_Button.Text = "Cancel";
            // 
            // EnterPasscode
            // 
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new System.Drawing.Size(254, 100);
            this.Controls.Add(this.PromptLabel);
            this.Controls.Add(this.PasscodeTextBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.Cancel_Button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterPasscode";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "[ProductName] Passcode";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
