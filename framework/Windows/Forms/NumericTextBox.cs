using System.Globalization;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Text box that accepts only digits, one leading minus sign and one decimal separator.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool ok = char.IsControl(c) || char.IsDigit(c)
                || (c == '-' && SelectionStart == 0 && Text.IndexOf('-') < 0)
                || (sep.Length == 1 && c == sep[0] && Text.IndexOf(c) < 0);
            if (!ok)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
