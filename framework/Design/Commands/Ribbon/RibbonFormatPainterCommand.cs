using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Copies the format of the selected shape to the next shape clicked. The slide canvas is a
    /// stand-in (Stage) that draws only outlines, so there is no format to paint and no ribbon
    /// places the command.
    /// </summary>
    public class RibbonFormatPainterCommand : BaseCommand
    {
        public RibbonFormatPainterCommand()
        {
            Text = "Format Painter";
            Tooltip = "Format Painter|Copy the format of the selected shape to another shape.";
            TrackChanges = false;
            Events |= ProjectEvent.SelectionChanged | ProjectEvent.ViewChanged;
        }

        protected override void OnExecute(params object[] values)
        {
        }

        protected override void OnUpdate()
        {
            Enabled = FormatterContext.Shapes.Length == 1;
        }
    }
}
