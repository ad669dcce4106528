using System.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Previews the project; the view before the preview is kept to go back to.
    /// </summary>
    public class PreviewCommand : BaseCommand
    {
        private static Views lastView = Views.Normal;

        public PreviewCommand()
        {
            Text = "Preview";
            Tooltip = "Preview (F12)|Preview the project.";
            Shortcut = Shortcut.F12;
            TrackChanges = false;
        }

        /// <summary>The view shown before the last preview.</summary>
        public static Views LastView
        {
            get { return lastView; }
            set { lastView = value; }
        }

        protected override void OnExecute(params object[] values)
        {
            if (View != Views.Preview)
                lastView = View;
            // PENDING(job 21): publish the project to a temporary folder and show it in the player.
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }
    }
}
