using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// A command whose ribbon button opens a popup instead of running the command.
    /// </summary>
    public interface IRibbonPopupCommand
    {
        RibbonPopup Popup { get; }
    }
}
