using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Publish.Player;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// Colors and effects page of the player template properties: whether the player plays its sounds.
    /// </summary>
    public class ColorsTab : PlayerTemplateTab
    {
        private readonly CheckBox checkBoxSoundEffects = new CheckBox();

        public ColorsTab()
        {
            checkBoxSoundEffects.Text = "Play sound effects";
            checkBoxSoundEffects.Location = new Point(24, 12);
            checkBoxSoundEffects.Size = new Size(240, 24);
            checkBoxSoundEffects.CheckedChanged += new EventHandler(checkBoxSoundEffects_CheckedChanged);
            Controls.Add(checkBoxSoundEffects);
        }

        protected override void OnTemplateChanged()
        {
            base.OnTemplateChanged();
            if (Template != null)
                checkBoxSoundEffects.Checked = Template.SoundEffects == SoundEffects.On;
        }

        private void checkBoxSoundEffects_CheckedChanged(object sender, EventArgs e)
        {
            if (Template != null)
                Template.SoundEffects = checkBoxSoundEffects.Checked ? SoundEffects.On : SoundEffects.Off;
        }
    }
}
