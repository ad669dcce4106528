using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// What the ribbon's formatting and editing commands work on: the rich text editor that has
    /// the focus, else the shapes selected on the current slide; and the control that undo and
    /// redo go to while it has the focus.
    /// </summary>
    public static class FormatterContext
    {
        /// <summary>The focused rich text editor; editors set it on Enter and clear it on Leave.</summary>
        public static IRtfEditor RtfEditor { get; set; }

        /// <summary>The control that handles undo and redo itself, or null for the history.</summary>
        public static object UndoRedoBinding { get; set; }

        /// <summary>The shapes selected on the current slide.</summary>
        public static Shape[] Shapes
        {
            get
            {
                Slide slide = Project.CurrentSlide;
                return slide != null ? slide.SelectedShapes : new Shape[0];
            }
        }
    }
}
