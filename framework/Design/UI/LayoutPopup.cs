using System.Windows.Forms;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// The popup panel that offers the slide layouts to choose from.
    /// </summary>
    public class LayoutPopup : UserControl
    {
        public LayoutPopup()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }
    }
}
