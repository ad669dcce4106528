namespace Zaldaren.Chico
{
    /// <summary>
    /// How the player works out and reports the result: the passing percentage, the status words sent
    /// on pass and fail, and the result slides.
    /// </summary>
    public class ccResultInfo
    {
        private int passPercent;
        private string passStatus = "passed";
        private string failStatus = "failed";
        private string passSlideId = string.Empty;
        private string failSlideId = string.Empty;

        public int PassPercent
        {
            get { return passPercent; }
            set { passPercent = value; }
        }

        public string PassStatus
        {
            get { return passStatus; }
            set { passStatus = value; }
        }

        public string FailStatus
        {
            get { return failStatus; }
            set { failStatus = value; }
        }

        public string PassSlideId
        {
            get { return passSlideId; }
            set { passSlideId = value; }
        }

        public string FailSlideId
        {
            get { return failSlideId; }
            set { failSlideId = value; }
        }

        /// <summary>The review after a pass shows the learner's responses.</summary>
        public bool ShowReviewResponsesWhenPassed { get; set; }

        /// <summary>The review after a fail shows the learner's responses.</summary>
        public bool ShowReviewResponsesWhenFailed { get; set; }
    }
}
