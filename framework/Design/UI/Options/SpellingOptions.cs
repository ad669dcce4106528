/*
 * Shows two spelling check boxes in a modal dialog, filled from Workspace.Settings when the dialog
 * is built. ShowOptions writes them back only when the dialog closes with OK, so cancelling leaves
 * the settings as they were.
 */
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Options
{
    /// <summary>
    /// The spelling options: which words the spelling check passes. OK keeps them in the settings.
    /// </summary>
    public class SpellingOptions : BaseDialogForm
    {
        private readonly CheckBox ignoreUppercase = new CheckBox();
        private readonly CheckBox ignoreNumbers = new CheckBox();

        public SpellingOptions()
        {
            Text = Title = "Spelling Options";
            Content = "Choose the words the spelling check passes.";
            ClientSize = new Size(400, 200);
            ignoreUppercase.Name = "checkBoxIgnoreUppercase";
            ignoreUppercase.Text = "Ignore words in &UPPERCASE";
            // Both boxes start from the saved settings, so reopening the dialog shows the last
            // kept choice.
            ignoreUppercase.Checked = Workspace.Settings.IgnoreUppercase;
            // Placed below the base form's informationPanel, with the two boxes 26 pixels apart.
            ignoreUppercase.Bounds = new Rectangle(16, informationPanel.Bottom + 12, 360, 22);
            ignoreNumbers.Name = "checkBoxIgnoreNumbers";
            ignoreNumbers.Text = "Ignore words that contain &numbers";
            ignoreNumbers.Checked = Workspace.Settings.IgnoreNumbers;
            ignoreNumbers.Bounds = new Rectangle(16, informationPanel.Bottom + 38, 360, 22);
            Controls.Add(ignoreUppercase);
            Controls.Add(ignoreNumbers);
        }

        /// <summary>Shows the options; OK keeps them.</summary>
        public static void ShowOptions()
        {
            // The check box values are read inside the using block, before the dialog is disposed.
            using (SpellingOptions dialog = new SpellingOptions())
            {
                // Any result other than OK, including closing the window, discards the changes.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                Workspace.Settings.IgnoreUppercase = dialog.ignoreUppercase.Checked;
                Workspace.Settings.IgnoreNumbers = dialog.ignoreNumbers.Checked;
            }
        }
    }
}
