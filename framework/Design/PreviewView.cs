using System.Windows.Forms;

namespace Zaldaren.Design
{
    /// <summary>
    /// The view that plays the published project in the player while the Preview view is shown;
    /// the one made last is Current.
    /// </summary>
    public class PreviewView : Control
    {
        public PreviewView()
        {
            Current = this;
        }

        public static PreviewView Current { get; private set; }

        /// <summary>The slide the player shows, or null when nothing plays.</summary>
        public Slide CurrentSlide { get; set; }

        /// <summary>Stops playing.</summary>
        public void Stop()
        {
            // PENDING(job 21): the player is a stand-in that plays nothing; stopping forgets the slide.
            CurrentSlide = null;
        }
    }
}
