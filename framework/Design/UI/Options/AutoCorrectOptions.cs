using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Options
{
    /// <summary>
    /// The AutoCorrect list: pairs of a word to replace and the text to put in its place as it is typed.
    /// OK keeps the list in the settings; a row without a word to replace is dropped.
    /// </summary>
    public class AutoCorrectOptions : BaseDialogForm
    {
        private readonly DataGridView grid = new DataGridView();

        public AutoCorrectOptions()
        {
            Text = Title = "AutoCorrect Options";
            Content = "Words typed in the left column are replaced with the right column when the word ends.";
            ClientSize = new Size(440, 400);
            grid.Name = "gridAutoCorrect";
            grid.Bounds = new Rectangle(16, informationPanel.Bottom + 12, 408, 270);
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("replace", "Replace");
            grid.Columns.Add("with", "With");
            foreach (KeyValuePair<string, string> pair in Workspace.Settings.AutoCorrect)
                grid.Rows.Add(pair.Key, pair.Value);
            Controls.Add(grid);
        }

        /// <summary>Shows the list; OK keeps it.</summary>
        public static void ShowOptions()
        {
            using (AutoCorrectOptions dialog = new AutoCorrectOptions())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                Workspace.Settings.AutoCorrect.Clear();
                foreach (DataGridViewRow row in dialog.grid.Rows)
                {
                    string replace = (string)row.Cells[0].Value;
                    if (!string.IsNullOrEmpty(replace))
                        Workspace.Settings.AutoCorrect[replace] = (string)row.Cells[1].Value ?? string.Empty;
                }
            }
        }
    }
}
