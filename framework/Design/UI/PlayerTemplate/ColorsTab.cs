/*
 * Edits a player template's colours and sound setting. The constructor makes one label and one
 * button for each entry of Template.ColorNames, and each button's Tag holds its index, so a click
 * knows which colour to set. OnTemplateChanged loads the current template into the check box and
 * the buttons. Edits go straight to the template, and a colour change also regenerates the
 * template preview.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Publish.Player;
using Template = Zaldaren.Design.Publish.Player.PlayerTemplate;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// Colors and effects page of the player template properties: the player's colours, each on a
    /// button that opens the colour dialog, and whether the player plays its sounds.
    /// </summary>
    public class ColorsTab : PlayerTemplateTab
    {
        private readonly CheckBox checkBoxSoundEffects = new CheckBox();
        /// <summary>
        /// Sized from ColorNames, so button i always edits colour i.
        /// </summary>
        private readonly Button[] colorButtons = new Button[Template.ColorNames.Length];

        public ColorsTab()
        {
            checkBoxSoundEffects.Name = "checkBoxSoundEffects";
            checkBoxSoundEffects.Text = "Play sound effects";
            checkBoxSoundEffects.Location = new Point(24, 12);
            checkBoxSoundEffects.Size = new Size(240, 24);
            checkBoxSoundEffects.CheckedChanged += new EventHandler(checkBoxSoundEffects_CheckedChanged);
            Controls.Add(checkBoxSoundEffects);
            for (int i = 0; i < colorButtons.Length; i++)
            {
                Label label = new Label();
                label.Text = Template.ColorNames[i] + " color:";
                label.SetBounds(24, 52 + 32 * i, 120, 20);
                colorButtons[i] = new Button();
                colorButtons[i].Name = "buttonColor" + Template.ColorNames[i];
                // The index is boxed in Tag here and unboxed in colorButton_Click.
                colorButtons[i].Tag = i;
                colorButtons[i].FlatStyle = FlatStyle.Flat;
                colorButtons[i].SetBounds(148, 48 + 32 * i, 64, 24);
                colorButtons[i].Click += new EventHandler(colorButton_Click);
                Controls.Add(label);
                Controls.Add(colorButtons[i]);
            }
        }

        protected override void OnTemplateChanged()
        {
            base.OnTemplateChanged();
            if (Template == null)
                return;
            // Setting Checked here can raise CheckedChanged, which writes the same value back to
            // the template.
            checkBoxSoundEffects.Checked = Template.SoundEffects == SoundEffects.On;
            for (int i = 0; i < colorButtons.Length; i++)
                colorButtons[i].BackColor = Template.GetColor(i);
        }

        private void checkBoxSoundEffects_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while no template is loaded.
            if (Template != null)
                Template.SoundEffects = checkBoxSoundEffects.Checked ? SoundEffects.On : SoundEffects.Off;
        }

        private void colorButton_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = button.BackColor;
                // With no template loaded, the dialog is never shown.
                if (Template == null || dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The template is updated first, so the preview below is generated with the new
                // colour.
                Template.SetColor((int)button.Tag, dialog.Color);
                button.BackColor = dialog.Color;
                // When Properties is null, the template and the button change but no preview is
                // generated.
                if (Properties != null)
                    Properties.TemplatePreview.Generate(Template);
            }
        }
    }
}
