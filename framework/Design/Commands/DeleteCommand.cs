/*
 * Removes each selected shape of the current slide unless the shape is locked or the slide's
 * CanDelete refuses it; those shapes are simply skipped.
 */
using System.Windows.Forms;
using Zaldaren.Design.Shapes;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Deletes the selected shapes of the current slide, except locked ones and those the slide
    /// keeps.
    /// </summary>
    public class DeleteCommand : BaseCommand
    {
        public DeleteCommand()
        {
            Text = "&Delete";
            Tooltip = "Delete (Del)|Delete the selection.";
            Shortcut = Shortcut.Del;
            TransactionName = "Delete";
            Events = ProjectEvent.Projects | ProjectEvent.SelectionChanged | ProjectEvent.CurrentSlideChanged;
        }

        protected override void OnExecute(params object[] values)
        {
            Slide slide = Project.CurrentSlide;
            if (slide == null)
                return;
            foreach (Shape shape in slide.SelectedShapes)
            {
                if (!shape.Locked && slide.CanDelete(shape))
                    slide.Shapes.Remove(shape);
            }
        }

        protected override void OnUpdate()
        {
            Slide slide = HasProject ? Project.CurrentSlide : null;
            // Enabled as soon as anything is selected. Locked shapes and shapes the slide keeps
            // are filtered out only when the command runs.
            Enabled = slide != null && slide.SelectedShapes.Length > 0;
        }
    }
}
