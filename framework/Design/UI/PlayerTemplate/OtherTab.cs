/*
 * Shows the loaded player template's file in a read-only box that OnTemplateChanged refreshes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// Other page of the player template properties: where the template is kept.
    /// </summary>
    public class OtherTab : PlayerTemplateTab
    {
        private readonly Label labelFile = new Label();
        private readonly TextBox textBoxFile = new TextBox();

        public OtherTab()
        {
            labelFile.Text = "Template file:";
            labelFile.Location = new Point(24, 12);
            labelFile.Size = new Size(100, 20);
            // The path is shown here but cannot be edited.
            textBoxFile.ReadOnly = true;
            textBoxFile.Location = new Point(128, 10);
            textBoxFile.Size = new Size(480, 20);
            Controls.Add(labelFile);
            Controls.Add(textBoxFile);
        }

        protected override void OnTemplateChanged()
        {
            base.OnTemplateChanged();
            // Cleared when no template is loaded, so the previous template's path is not left
            // showing.
            textBoxFile.Text = Template != null ? Template.FileName : string.Empty;
        }
    }
}
