using System.Collections;

namespace Zaldaren.Chico
{
    /// <summary>
    /// The player frame (the movie around the slides) and its controls.
    /// </summary>
    public class ccFrame
    {
        private string movie = string.Empty;
        private ArrayList controls = new ArrayList();

        /// <summary>File name of the frame movie.</summary>
        public string Movie
        {
            get { return movie; }
            set { movie = value; }
        }

        /// <summary>The ccFrameControl objects of the frame.</summary>
        public ArrayList Controls
        {
            get { return controls; }
        }
    }
}
