using Divelements.SandRibbon;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// A command shown on the ribbon by a widget of its own (a combo box or a text entry),
    /// placed by &lt;custom&gt; in the ribbon layout XML.
    /// </summary>
    public interface IRibbonWidgetCommand
    {
        WidgetBase Widget { get; }
    }
}
