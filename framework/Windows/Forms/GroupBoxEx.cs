using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Group box drawn with the framework's flat style.
    /// </summary>
    public class GroupBoxEx : GroupBox
    {
        public GroupBoxEx()
        {
            FlatStyle = FlatStyle.Flat;
        }
    }
}
