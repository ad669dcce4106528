/*
 * Lists every PlayerTemplateStrings value next to the loaded template's text for it, in a grid
 * rebuilt by OnTemplateChanged. Each row's Tag keeps its key, so an edit in the Text column is
 * written back with SetTemplateString when the cell edit ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Publish.Player;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// Text labels page of the player template properties: every text of the player, to translate or
    /// reword.
    /// </summary>
    public class TextLabelsTab : PlayerTemplateTab
    {
        private readonly DataGridView grid = new DataGridView();

        public TextLabelsTab()
        {
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("label", "Label");
            grid.Columns.Add("text", "Text");
            // The Label column shows the key's name and cannot be edited, so finished edits come
            // only from the Text column.
            grid.Columns[0].ReadOnly = true;
            grid.CellEndEdit += new DataGridViewCellEventHandler(grid_CellEndEdit);
            Controls.Add(grid);
            Size = new Size(456, 400);
        }

        protected override void OnTemplateChanged()
        {
            base.OnTemplateChanged();
            // Rows are cleared first, so a null template leaves an empty grid.
            grid.Rows.Clear();
            if (Template == null)
                return;
            foreach (PlayerTemplateStrings key in Enum.GetValues(typeof(PlayerTemplateStrings)))
            {
                int row = grid.Rows.Add(key.ToString(), Template.GetTemplateString(key));
                // The key is kept in Tag because the Label cell holds only its name as text.
                grid.Rows[row].Tag = key;
            }
        }

        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Edits that end with a negative row index are skipped.
            if (Template == null || e.RowIndex < 0)
                return;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            // Convert.ToString turns the null value of an emptied cell into an empty string.
            Template.SetTemplateString((PlayerTemplateStrings)row.Tag, Convert.ToString(row.Cells[1].Value));
        }
    }
}
