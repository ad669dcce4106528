/*
 * Shows a modal dialog for one sound. The dialog gives the sound's file name and length, a
 * Play/Stop toggle that follows the sound's Stopped event, and a Delete button. Show returns
 * whether Delete was pressed, and the caller does the removal. Closing unsubscribes and stops
 * playback, so no sound plays after the dialog is gone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Shapes;
using Zaldaren.Devices;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// The editor of a sound on a slide: its file and length, playing it, and deleting it.
    /// </summary>
    public class SoundEditor : BaseDialogForm
    {
        private readonly Sound sound;
        private readonly Button playButton = new Button();
        private readonly Button deleteButton = new Button();
        /// <summary>
        /// Set only by the Delete button. Show reads it after the dialog closes.
        /// </summary>
        private bool deleted;

        private SoundEditor(Sound sound)
        {
            this.sound = sound;
            Asset asset = sound.Asset;
            Text = "Edit Sound";
            Title = asset != null ? asset.FileName : "Sound";
            // Without an asset the length reads 0.0. A 3.24-second buffer reads "Length: 3.2
            // seconds".
            Content = string.Format("Length: {0:0.0} seconds", asset != null ? SoundDevice.GetDuration(asset.GetBuffer()) : 0);
            ClientSize = new Size(360, 170);
            playButton.Bounds = new Rectangle(12, informationPanel.Bottom + 16, 90, 26);
            // The label is updated right after toggling. A sound that ends by itself resets it
            // through Sound_Stopped.
            playButton.Click += delegate { if (sound.IsPlaying) sound.Stop(); else sound.Play(); UpdatePlay(); };
            deleteButton.Text = "&Delete Sound";
            deleteButton.Bounds = new Rectangle(112, playButton.Top, 110, 26);
            // Delete closes the dialog with OK, like confirming, but deleted is what Show reports.
            deleteButton.Click += delegate { deleted = true; DialogResult = DialogResult.OK; };
            // Unsubscribed in OnClosed, so the sound keeps no reference to the closed dialog.
            sound.Stopped += Sound_Stopped;
            UpdatePlay();
            Controls.Add(playButton);
            Controls.Add(deleteButton);
        }

        private void UpdatePlay()
        {
            playButton.Text = sound.IsPlaying ? "S&top" : "&Play";
        }

        private void Sound_Stopped(object sender, EventArgs e)
        {
            UpdatePlay();
        }

        protected override void OnClosed(EventArgs e)
        {
            sound.Stopped -= Sound_Stopped;
            // Stops any playback still running when the dialog closes.
            sound.Stop();
            base.OnClosed(e);
        }

        /// <summary>Shows the editor of the sound; true when the user deleted the sound.</summary>
        public static bool Show(Sound sound)
        {
            using (SoundEditor dialog = new SoundEditor(sound))
            {
                dialog.ShowDialog();
                return dialog.deleted;
            }
        }
    }
}
