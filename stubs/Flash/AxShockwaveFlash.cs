// Stands in for AxShockwaveFlashObjects.AxShockwaveFlash, the ActiveX wrapper of a Flash
// player (a renderer that cannot be had here): a plain control that shows the movie's name.
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    /// <summary>
    /// A plain control in the place of the Flash player; it plays nothing.
    /// </summary>
    public class AxShockwaveFlash : Control
    {
    }
}
