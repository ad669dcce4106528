using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// The popup a popup command's ribbon button opens (menus, headings, galleries).
    /// </summary>
    public class RibbonPopup : SR.Popup
    {
    }
}
