using System.Windows.Forms;
using AxShockwaveFlashObjects;
using Zaldaren.Design.Commands;

namespace Zaldaren.Design
{
    /// <summary>
    /// The view that plays the published project in the player while the Preview view is shown,
    /// with a button that leaves the preview to edit the slide shown; the one that played last is Current.
    /// </summary>
    public class PreviewView : Control
    {
        private readonly AxShockwaveFlash player = new AxShockwaveFlash();

        public PreviewView()
        {
            Current = this;
            player.Dock = DockStyle.Fill;
            Button edit = new Button();
            edit.Text = "Edit Slide";
            edit.Dock = DockStyle.Top;
            edit.Click += delegate { Command.GetCommand("RibbonEditSlide").Execute(); };
            Controls.Add(player);
            Controls.Add(edit);
        }

        public static PreviewView Current { get; private set; }

        /// <summary>The slide the player shows, or null when nothing plays.</summary>
        public Slide CurrentSlide { get; set; }

        /// <summary>Plays the published page from the slide.</summary>
        public void Play(string page, Slide slide)
        {
            Current = this;
            CurrentSlide = slide;
            player.Movie = page;
            player.Text = "Preview of " + page + (slide != null ? "\r\nSlide: " + slide.Title : string.Empty);
        }

        /// <summary>Stops playing and forgets the slide.</summary>
        public void Stop()
        {
            player.Movie = string.Empty;
            player.Text = string.Empty;
            CurrentSlide = null;
        }
    }
}
