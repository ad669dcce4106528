using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// An item of a gallery in a ribbon popup.
    /// </summary>
    public class RibbonGalleryButton : SR.GalleryButton
    {
    }
}
