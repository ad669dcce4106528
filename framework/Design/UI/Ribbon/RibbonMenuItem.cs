using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// A command's item in a ribbon menu or in the application menu.
    /// </summary>
    public class RibbonMenuItem : RibbonButton
    {
        public RibbonMenuItem(ICommand command) : base(command)
        {
        }
    }
}
