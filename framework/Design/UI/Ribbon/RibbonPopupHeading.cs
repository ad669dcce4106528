using System.Drawing;
using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// A bold caption over a group of items in a ribbon popup.
    /// </summary>
    public class RibbonPopupHeading : SR.WidgetBase
    {
        public RibbonPopupHeading(string text)
        {
            Text = text;
            Font = new Font(SystemFonts.MenuFont, FontStyle.Bold);
            BackColor = SystemColors.Control;
            Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        }
    }
}
