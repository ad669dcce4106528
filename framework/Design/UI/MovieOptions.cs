using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// The options dialog of a movie (video or Flash) shape on a slide: how it starts, whether it
    /// loops, whether the player shows its controls. OK keeps them.
    /// </summary>
    public class MovieOptions : BaseDialogForm
    {
        private readonly Shape movie;
        private readonly CheckBox autoStart = new CheckBox();
        private readonly CheckBox loop = new CheckBox();
        private readonly CheckBox showControls = new CheckBox();

        public MovieOptions(Shape movie)
        {
            this.movie = movie;
            Text = Title = "Movie Options";
            Asset asset = movie.Asset;
            Content = asset != null ? asset.FileName : string.Empty;
            ClientSize = new Size(400, 240);
            Video video = movie as Video;
            Add(autoStart, 0, "&Start automatically (otherwise when clicked)", video == null || video.AutoStart);
            Add(loop, 1, "&Loop until stopped", video != null && video.Loop);
            Add(showControls, 2, "Show movie &controls", video == null || video.ShowControls);
        }

        private void Add(CheckBox box, int row, string text, bool value)
        {
            box.Text = text;
            box.Checked = value;
            box.Bounds = new Rectangle(16, informationPanel.Bottom + 12 + 26 * row, 360, 22);
            Controls.Add(box);
        }

        public Shape Movie
        {
            get { return movie; }
        }

        /// <summary>Puts the settings on the movie.</summary>
        public void Apply()
        {
            Video video = movie as Video;
            if (video == null)
                return;
            video.AutoStart = autoStart.Checked;
            video.Loop = loop.Checked;
            video.ShowControls = showControls.Checked;
        }

        /// <summary>Shows the options of the movie; true when the user chose OK.</summary>
        public static bool Show(Shape movie)
        {
            using (MovieOptions dialog = new MovieOptions(movie))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                dialog.Apply();
                return true;
            }
        }
    }
}
