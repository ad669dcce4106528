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

        /// <summary>The ccColor objects of the player's colour scheme.</summary>
        public ArrayList Colors { get; } = new ArrayList();

        /// <summary>The player offers to resume where the learner left off.</summary>
        public bool Resume { get; set; }

        /// <summary>Resume from the LMS only, not from the player's own cookie.</summary>
        public bool IgnoreResumeCookie { get; set; }

        /// <summary>The learner must scroll through a long question before answering.</summary>
        public bool ForceDecisionScroll { get; set; }

        /// <summary>With all-at-once submission, the learner may finish with questions unanswered.</summary>
        public bool AllowFinishWithoutAnsweringAll { get; set; }

        public bool SoundEffects { get; set; }

        public bool UseLikertTooltips { get; set; }

        /// <summary>Delay before a Likert tooltip shows, in milliseconds.</summary>
        public int ShowLikertTooltipsAfter { get; set; }
    }
}
