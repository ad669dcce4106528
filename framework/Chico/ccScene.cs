using System.Collections;

namespace Zaldaren.Chico
{
    /// <summary>
    /// A group of slides in the content, which the player may shuffle and draw from.
    /// </summary>
    public class ccScene
    {
        private string name = string.Empty;
        private ArrayList slides = new ArrayList();
        private bool shuffleSlides;
        private int shuffleCount;

        public ccScene()
        {
        }

        public ccScene(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>The ccSlide objects of this scene.</summary>
        public ArrayList Slides
        {
            get { return slides; }
        }

        public bool ShuffleSlides
        {
            get { return shuffleSlides; }
            set { shuffleSlides = value; }
        }

        /// <summary>Number of slides drawn when the scene is shuffled.</summary>
        public int ShuffleCount
        {
            get { return shuffleCount; }
            set { shuffleCount = value; }
        }
    }
}
