using System;
using System.Windows.Forms;

namespace CubeTapeManager3
{
    /// <summary>
    /// One modeless progress window for long device reads and writes. The work runs on the UI
    /// thread, so every update repaints the window itself.
    /// </summary>
    static class ProgressStatus
    {
        private static Form _form;
        private static Label _message;
        private static ProgressBar _bar;

        public static void ProgressShow(string title, string message, int maximum, bool top_most)
        {
            ProgressClose();
            _form = new Form();
            _message = new Label();
            _bar = new ProgressBar();

            _message.Location = new System.Drawing.Point(12, 12);
            _message.Size = new System.Drawing.Size(296, 20);
            _message.Text = message;
            _bar.Location = new System.Drawing.Point(12, 38);
            _bar.Size = new System.Drawing.Size(296, 20);
            _bar.Maximum = maximum;

            _form.ClientSize = new System.Drawing.Size(320, 70);
            _form.Controls.Add(_message);
            _form.Controls.Add(_bar);
            _form.FormBorderStyle = FormBorderStyle.FixedDialog;
            _form.ControlBox = false;
            _form.ShowInTaskbar = false;
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.TopMost = top_most;
            _form.Text = title;
            _form.Show();
            _form.Refresh();
        }

        /// <summary>
        /// Shows the window again after ProgressHide.
        /// </summary>
        public static void ProgressShow()
        {
            if (_form == null) return;
            _form.Show();
            _form.Refresh();
        }

        /// <summary>
        /// An empty title keeps the current one. A value past the maximum fills the bar.
        /// </summary>
        public static void ProgressUpdate(int value, string title, string message)
        {
            if (_form == null) return;
            if (title != "") _form.Text = title;
            _message.Text = message;
            _bar.Value = Math.Max(_bar.Minimum, Math.Min(value, _bar.Maximum));
            _form.Refresh();
        }

        public static void ProgressHide()
        {
            if (_form == null) return;
            _form.Hide();
        }

        public static void ProgressClose()
        {
            if (_form == null) return;
            _form.Close();
            _form.Dispose();
            _form = null;
        }
    }
}
