using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace CubeTapeManager3.Tests
{
    /// <summary>
    /// Answers the modal dialogs that the code under test opens, as a user would: a timer on the
    /// test's thread runs while the dialog's own message loop does.
    /// </summary>
    static class UI
    {
        /// <summary>
        /// Runs act on the first visible form whose Name or Text is name. A dialog that never
        /// comes leaves every modal form closed after 20 s, so the test fails instead of hanging.
        /// </summary>
        public static void When(string name, Action<Form> act)
        {
            var sw = Stopwatch.StartNew();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && (f.Name == name || f.Text == name));
                if (found != null)
                {
                    timer.Stop();
                    act(found);
                }
                else if (sw.ElapsedMilliseconds > 20000)
                {
                    timer.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        f.Close();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers a message box (found by its caption) with the given button.
        /// </summary>
        public static void Answer(string caption, DialogResult button)
        {
            When(caption, f => f.DialogResult = button);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
        }

        public static ToolStripMenuItem Menu(Form form, string name)
        {
            var items = form.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().ToList();
            for (int i = 0; i < items.Count; i++)
            {
                items.AddRange(items[i].DropDownItems.OfType<ToolStripMenuItem>());
            }
            return items.Single(item => item.Name == name);
        }

        /// <summary>
        /// Calls a private member of the program, for a job whose remaining step is a file dialog.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
            return type.GetMethod(method, flags).Invoke(target is Type ? null : target, args);
        }
    }
}
