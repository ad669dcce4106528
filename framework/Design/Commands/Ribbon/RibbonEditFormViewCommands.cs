namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Shows the question editor's form view (the editor for the question's type).
    /// </summary>
    public class RibbonEditFormViewFormCommand : BaseCommand
    {
        public RibbonEditFormViewFormCommand()
        {
            Text = "Form\r\nView";
            Tooltip = "Form View|Edit the question in a form.";
            TrackChanges = false;
            Events |= ProjectEvent.ViewChanged;
        }

        protected override void OnExecute(params object[] values)
        {
            View = Views.FormView;
        }

        protected override void OnUpdate()
        {
            Checked = View == Views.FormView;
        }
    }

    /// <summary>
    /// Shows the question editor's slide view (the question laid out as a slide).
    /// </summary>
    public class RibbonEditFormViewLayoutCommand : BaseCommand
    {
        public RibbonEditFormViewLayoutCommand()
        {
            Text = "Slide\r\nView";
            Tooltip = "Slide View|Edit the layout of the question's slide.";
            TrackChanges = false;
            Events |= ProjectEvent.ViewChanged;
        }

        protected override void OnExecute(params object[] values)
        {
            View = Views.Slide;
        }

        protected override void OnUpdate()
        {
            Checked = View == Views.Slide;
        }
    }
}
