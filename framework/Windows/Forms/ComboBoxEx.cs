using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Combo box of the framework's flat look.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        public ComboBoxEx()
        {
            FlatStyle = FlatStyle.Flat;
        }
    }
}
