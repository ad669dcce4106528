/*
 * Runs a spelling check over the project's text blocks through SpellingDialog and reports the
 * result. It shows an error when the dictionary cannot be read, a message when nothing is wrong,
 * and the dialog itself only when mistakes were found.
 */
using System.IO;
using System.Windows.Forms;
using Zaldaren.Design.UI;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;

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
            // Project.GetSpellingBlocks is passed as a delegate so the dialog gathers the blocks
            // itself. The dialog is disposed when Check returns.
            using (SpellingDialog dialog = new SpellingDialog(ZaldarenApplication.SpellChecker))
                Check(dialog, Project.GetSpellingBlocks);
        }

        /// <summary>Lists the mistakes of the blocks that blocks gathers in the dialog, or says that there are none.</summary>
        protected static void Check(SpellingDialog dialog, System.Func<BlockCollection> blocks)
        {
            // Only an IOException is caught and reported, after which the check stops with no
            // dialog. Any other exception passes to the caller.
            try
            {
                dialog.Check(blocks);
            }
            catch (IOException e)
            {
                MessageBoxEx.ShowError("The spelling dictionary could not be read: " + e.Message);
                return;
            }
            if (dialog.Mistakes.Count == 0)
                MessageBoxEx.ShowInformation("The spelling check is complete. No mistakes were found.");
            else
                dialog.ShowDialog(MainFormBase.Current);
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }
    }
}
