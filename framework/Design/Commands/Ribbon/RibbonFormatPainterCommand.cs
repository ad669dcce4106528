using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Copies the format of the selected shape to the next shape clicked.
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
            // PENDING(job 8): the slide view is a stand-in canvas that cannot paint formats yet.
        }

        protected override void OnUpdate()
        {
            Enabled = FormatterContext.Shapes.Length == 1;
        }
    }
}
