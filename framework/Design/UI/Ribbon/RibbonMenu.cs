using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// A menu of RibbonMenuItems in a ribbon popup.
    /// </summary>
    public class RibbonMenu : SR.Menu
    {
    }
}
