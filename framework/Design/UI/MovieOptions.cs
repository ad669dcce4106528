using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// The options dialog of a movie (video or Flash) shape on a slide.
    /// </summary>
    public class MovieOptions : BaseDialogForm
    {
        private readonly Shape movie;

        public MovieOptions(Shape movie)
        {
            this.movie = movie;
            Text = "Movie Options";
            ClientSize = new Size(400, 240);
            // PENDING(job 10): the movie's playback settings (start, loop, controls) on this dialog.
        }

        public Shape Movie
        {
            get { return movie; }
        }

        /// <summary>Shows the options of the movie; true when the user chose OK.</summary>
        public static bool Show(Shape movie)
        {
            using (MovieOptions dialog = new MovieOptions(movie))
                return dialog.ShowDialog() == DialogResult.OK;
        }
    }
}
