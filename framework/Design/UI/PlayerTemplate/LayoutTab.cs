/*
 * Edits a player template's name and font in a single row docked at the top of the page.
 * OnTemplateChanged copies the template's values into the controls, and the handlers write edits
 * straight back; a font change also regenerates the preview through Properties. The font list
 * holds the installed families, plus the template's own font when it is not among them, so the
 * drop-down list can always select it.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// Layout page of the player template properties: the template's name and the player's font.
    /// </summary>
    public class LayoutTab : PlayerTemplateTab
    {
        private readonly Label labelName = new Label();
        private readonly TextBox textBoxName = new TextBox();
        private readonly Label labelFont = new Label();
        private readonly ComboBox comboBoxFont = new ComboBox();
        /// <summary>
        /// Holds the row's controls so they dock together as one strip 40 pixels high.
        /// </summary>
        private readonly Panel row = new Panel();

        public LayoutTab()
        {
            labelName.Text = "Template name:";
            labelName.Location = new Point(24, 12);
            labelName.Size = new Size(100, 20);
            textBoxName.Location = new Point(128, 10);
            textBoxName.Size = new Size(240, 20);
            textBoxName.TextChanged += new EventHandler(textBoxName_TextChanged);
            labelFont.Text = "Font:";
            labelFont.Location = new Point(384, 12);
            labelFont.Size = new Size(40, 20);
            comboBoxFont.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFont.Location = new Point(428, 10);
            comboBoxFont.Size = new Size(180, 20);
            // The font collection is disposed once the family names have been copied into the
            // list.
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                    comboBoxFont.Items.Add(family.Name);
            }
            // SelectionChangeCommitted fires only for choices the user makes, so selecting the
            // template's font in OnTemplateChanged neither writes back nor regenerates the
            // preview.
            comboBoxFont.SelectionChangeCommitted += new EventHandler(comboBoxFont_SelectionChangeCommitted);
            row.Dock = DockStyle.Top;
            row.Height = 40;
            row.Controls.AddRange(new Control[] { labelName, textBoxName, labelFont, comboBoxFont });
            Controls.Add(row);
        }

        /// <summary>The row stays above the panels a program docks at the top of the page.</summary>
        protected override void OnLoad(EventArgs e)
        {
            // Docking is laid out from the back of the z-order, so the control sent to the back
            // takes the topmost place.
            row.SendToBack();
            base.OnLoad(e);
        }

        protected override void OnTemplateChanged()
        {
            base.OnTemplateChanged();
            if (Template == null)
                return;
            // Setting Text raises TextChanged, which writes the same name back to the template.
            textBoxName.Text = Template.Name;
            // A font that is not installed is added to the list, because a DropDownList combo box
            // cannot show an item it does not contain.
            if (!comboBoxFont.Items.Contains(Template.FontName))
                comboBoxFont.Items.Add(Template.FontName);
            comboBoxFont.SelectedItem = Template.FontName;
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke renames the template immediately.
            if (Template != null)
                Template.Name = textBoxName.Text;
        }

        private void comboBoxFont_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Nothing happens while no template is loaded or nothing is selected.
            if (Template != null && comboBoxFont.SelectedItem != null)
            {
                Template.FontName = (string)comboBoxFont.SelectedItem;
                if (Properties != null)
                    Properties.TemplatePreview.Generate(Template);
            }
        }
    }
}
