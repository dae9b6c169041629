/*
 * Validating handlers for WinForms text boxes that check IP addresses, exact lengths and integers,
 * plus two handlers that pad text to the box's MaxLength. Each check sets Cancel while testing,
 * shows a message box on failure and then clears Cancel, so focus still moves on and the check
 * only warns.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ELRITRA
{
    class Validation
    {

        //Force user to enter a valid IP address.

        public static void IP_Address_Validating(object sender, CancelEventArgs e)
        {
            TextBox TB = ((TextBox)(sender));

            // Confirm that the IP address is valid.

            string IPaddress;
            IPaddress = TB.Text;
            IPaddress.Trim();

            // ip addres shouldn't exceed 15 chars
            if (IPaddress.Length > 15)
            {
                e.Cancel = true;

            }

            string[] Splits = IPaddress.Split(".".ToCharArray());

            if (Splits.Length != 4)
            {
                e.Cancel = true;

            }

            int i;

            foreach (string st in Splits)
            {
                if (int.TryParse(st, out i) == false)
                {
                    e.Cancel = true;
                }

                // When TryParse fails i is 0, so this range test passes, but Cancel has already
                // been set above.
                if ((i > 255) | (i < 0))
                {
                    e.Cancel = true;
                }
             }//foreach

            if (e.Cancel == true)
            {
                string s;
                s = "Validation of '" + TB.Name + "' failed.\n";
                s +="Invalid IP Address Format\n";
                s += "Make sure IP address is in the form \"xxx.xxx.xxx.xxx\".\n";
                s += "For example: 192.168.0.1";

                MessageBox.Show(s, "Invalid IP Address Format",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                e.Cancel = false;
                return;
             }
        }

        public static void FixedStringLength_Validating(object sender, CancelEventArgs e)
        {

            TextBox TB = ((TextBox)(sender));

            string strData;
            strData = TB.Text;
            strData.Trim();

            // MaxLength serves as the required length here, not just an upper limit.
            if (strData.Length != TB.MaxLength)
            {
                e.Cancel = true;

            }

            if (e.Cancel == true)
            {

                string s;
                s = "Validation of '" + TB.Name + "' failed. Invalid Lenth.\n";
                s += "Make sure text is exactly " + TB.MaxLength.ToString() + " characters.\n";

                MessageBox.Show(s, "Data Entry Validation Failure",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                e.Cancel = false;
                return;

            }
        }

        public static void NumericEntry_Validating(object sender, CancelEventArgs e)
        {

            TextBox TB = ((TextBox)(sender));
            int i;
            
            // int.TryParse accepts a leading sign, so -5 passes; MaxLength is used only in the
            // message text.
            if (int.TryParse(TB.Text, out i) == false)
            {
                e.Cancel = true;
            }           
            
            if (e.Cancel == true)
            {
               
                String s;
                s = "Validation of '" + TB.Name + "' failed.\n";
                s += "Numeric Entry Required.\n";
                s += "The value must be a " + TB.MaxLength.ToString() + " digit (max) number.\n";

                MessageBox.Show(s, "Data Entry Validation Failure",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                e.Cancel = false;
                return;

            }
        }

        public static void NumberLength_Padding(object sender, CancelEventArgs e)
        {
            
            TextBox TB = ((TextBox)(sender));
            String str = TB.Text;

            // Left-pads with zeros, e.g. 42 with MaxLength 5 becomes 00042; text already at or
            // above MaxLength is left unchanged.
            while (str.Length < TB.MaxLength) {

               str = "0" + str;

            }
            TB.Text = str;
        }


        public static void StringLength_Padding(object sender, CancelEventArgs e)
        {

            TextBox TB = ((TextBox)(sender));
            String str = TB.Text;

            // Pads with NUL characters up to MaxLength, e.g. AB with MaxLength 4 becomes AB
            // followed by two NULs.
            while (str.Length < TB.MaxLength)
            {
                str = str + "\0"; // add a null character 
            }

            TB.Text = str;
        }
    }
}
