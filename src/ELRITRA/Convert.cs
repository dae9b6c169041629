using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ELRITRA
{
    /// <summary>
    /// Text helpers: the "[ProductName]" placeholder in designer texts and messages, and the
    /// Description attribute of enum values.
    /// </summary>
    public static class Convert
    {
        public const string ProductName = "CubeTape";

        public static string ToProdName(this string text)
        {
            return text.Replace("[ProductName]", ProductName);
        }

        /// <summary>
        /// Replaces the placeholder in the Text of every control, nested ones too, and in its
        /// tooltip when tt is not null.
        /// </summary>
        public static void UpdateProductName(Control.ControlCollection controls, ToolTip tt)
        {
            foreach (Control ctl in controls)
            {
                ctl.Text = ToProdName(ctl.Text);
                if (tt != null)
                {
                    string tip = tt.GetToolTip(ctl);
                    if (!string.IsNullOrEmpty(tip))
                    {
                        tt.SetToolTip(ctl, ToProdName(tip));
                    }
                }
                UpdateProductName(ctl.Controls, tt);
            }
        }

        public static string ToDescriptionString(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            if (field != null)
            {
                var attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                {
                    return attributes[0].Description;
                }
            }
            return value.ToString();
        }
    }
}
