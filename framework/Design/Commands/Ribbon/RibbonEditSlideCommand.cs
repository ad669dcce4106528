/*
 * Stops the running preview, if there is one, and switches to the view held in
 * PreviewCommand.LastView; the command adds ViewChanged to its events, and its button is enabled
 * only while the preview view is shown.
 */
namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Leaves the preview for the view shown before it.
    /// </summary>
    public class RibbonEditSlideCommand : BaseCommand
    {
        public RibbonEditSlideCommand()
        {
            Text = "Edit\r\nSlide";
            Tooltip = "Edit Slide|Stop the preview and edit the slide it shows.";
            TrackChanges = false;
            Events |= ProjectEvent.ViewChanged;
        }

        /// <summary>The preview being shown, or null.</summary>
        protected static PreviewView PreviewView
        {
            get { return PreviewView.Current; }
        }

        protected override void OnExecute(params object[] values)
        {
            // PreviewView reads PreviewView.Current on each access, and the view below is switched
            // back even when it is null.
            if (PreviewView != null)
                PreviewView.Stop();
            View = PreviewCommand.LastView;
        }

        protected override void OnUpdate()
        {
            Enabled = View == Views.Preview;
        }
    }
}
