/*
 * Key-press filters for WinForms text boxes: each method looks at the typed character, and the
 * first also at the box's current text, and returns true when the key should be rejected.
 */
using System;
using System.Windows.Forms;

namespace fendeVel.Infrastructure.Com
{
    public class KeyPressHelper
    {
        /// <summary>
        /// 控制textbox只能输入数字并含小数点----返回TRUE代表不能输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static bool NumberDotTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, backspace (char 8), '.' and '-' get past this check. The rules below
            // look at the whole current Text, not at the caret position or selection, and the
            // casts need sender to be a TextBox. Example: with text "0", typing '5' is rejected
            // and typing '.' gives "0."; '-' is accepted only into an empty box.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8 && e.KeyChar != '.' && e.KeyChar != '-')
            {
                return true;
            }
            if (e.KeyChar == '-' && (sender as TextBox).Text != "")
            {
                return true;
            }
            if (e.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') != -1)
            {
                return true;
            }
            if (e.KeyChar == '.' && ((TextBox)sender).Text == "")
            {
                return true;
            }
            if (e.KeyChar != '.' && e.KeyChar != 8 && ((TextBox)sender).Text == "0")
            {
                return true;
            }
            if (((TextBox)sender).Text == "-" && e.KeyChar == '.')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 控制textbox只能输入数字和字母----返回TRUE代表不能输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static bool OnlyInputNumberAndLetter_KeyPress(object sender, KeyPressEventArgs e)
        {
            //退格、ENTER健
            if (e.KeyChar != 8 && !Char.IsLetterOrDigit(e.KeyChar) && e.KeyChar != '\r')
            {
                // Char.IsLetterOrDigit is Unicode-aware, so letters from any script, CJK
                // characters included, pass along with backspace and Enter ('\r').
                return true;
            }
            return false;
        }
    }
}
