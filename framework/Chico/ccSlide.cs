using System.Collections;

namespace Zaldaren.Chico
{
    /// <summary>
    /// One slide of the content: its objects, its interaction and the events the player runs on it.
    /// </summary>
    public class ccSlide
    {
        private string id = string.Empty;
        private string name = string.Empty;
        private string title = string.Empty;
        private bool linkNext;
        private bool linkPrev;
        private bool shuffleInclude;
        private bool numberSlide = true;
        private bool showReview = true;
        private bool navOrder = true;
        private bool outline = true;
        private string previewString = string.Empty;
        private string publishString = string.Empty;
        private ArrayList events = new ArrayList();
        private ArrayList stageObjects = new ArrayList();
        private ccInteraction interaction;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>Title shown in the navigation pane.</summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>Locked to the next slide when the scene is shuffled.</summary>
        public bool LinkNext
        {
            get { return linkNext; }
            set { linkNext = value; }
        }

        /// <summary>Locked to the previous slide when the scene is shuffled.</summary>
        public bool LinkPrev
        {
            get { return linkPrev; }
            set { linkPrev = value; }
        }

        /// <summary>Always included when the scene draws only some of its slides.</summary>
        public bool ShuffleInclude
        {
            get { return shuffleInclude; }
            set { shuffleInclude = value; }
        }

        /// <summary>Counted in the question numbering.</summary>
        public bool NumberSlide
        {
            get { return numberSlide; }
            set { numberSlide = value; }
        }

        /// <summary>Shown when the learner reviews the quiz.</summary>
        public bool ShowReview
        {
            get { return showReview; }
            set { showReview = value; }
        }

        /// <summary>Reached by the next and previous buttons.</summary>
        public bool NavOrder
        {
            get { return navOrder; }
            set { navOrder = value; }
        }

        /// <summary>Listed in the navigation pane.</summary>
        public bool Outline
        {
            get { return outline; }
            set { outline = value; }
        }

        /// <summary>Status text shown while this slide is previewed.</summary>
        public string PreviewString
        {
            get { return previewString; }
            set { previewString = value; }
        }

        /// <summary>Status text shown while this slide is published.</summary>
        public string PublishString
        {
            get { return publishString; }
            set { publishString = value; }
        }

        /// <summary>The ccEvent objects of this slide.</summary>
        public ArrayList Events
        {
            get { return events; }
        }

        /// <summary>The ccStageObject objects on this slide.</summary>
        public ArrayList StageObjects
        {
            get { return stageObjects; }
        }

        public ccInteraction Interaction
        {
            get { return interaction; }
            set { interaction = value; }
        }
    }
}
