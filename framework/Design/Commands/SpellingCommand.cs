using System.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Checks the spelling of the whole project.
    /// </summary>
    public class SpellingCommand : BaseCommand
    {
        public SpellingCommand()
        {
            Text = "&Spelling...";
            Tooltip = "Spelling (F7)|Check the spelling of the text in the project.";
            Shortcut = Shortcut.F7;
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            // PENDING(job 20): check every slide's text and list the mistakes with links to them.
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }
    }
}
