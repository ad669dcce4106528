namespace Zaldaren.Chico
{
    /// <summary>
    /// A control of the player frame (a button, a label, a pane), known to actions by its name.
    /// </summary>
    public class ccFrameControl
    {
        private string name;
        private bool enabled = true;
        private string text = string.Empty;

        public ccFrameControl(string name)
        {
            this.name = name;
        }

        public ccFrameControl(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>Caption; may hold variable references such as &amp;_CurNavIndex;.</summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }

    /// <summary>
    /// The time limit clock.
    /// </summary>
    public class ccTimelimit : ccFrameControl
    {
        private int duration;

        public ccTimelimit() : base("timelimit")
        {
        }

        /// <summary>Time allowed, in milliseconds.</summary>
        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        /// <summary>The clock is shown while the time runs; the limit holds either way.</summary>
        public bool ShowTime { get; set; }
    }

    /// <summary>
    /// Shows the point value of the current question.
    /// </summary>
    public class ccQuestionPoints : ccFrameControl
    {
        public ccQuestionPoints() : base("question_points")
        {
        }
    }

    /// <summary>
    /// Shows the learner's score so far.
    /// </summary>
    public class ccCumulativeScore : ccFrameControl
    {
        public ccCumulativeScore() : base("cum_score")
        {
        }
    }

    /// <summary>
    /// Button on the result slide that starts the review of the quiz.
    /// </summary>
    public class ccReviewQuiz : ccFrameControl
    {
        public ccReviewQuiz() : base("review_quiz")
        {
        }
    }

    /// <summary>
    /// Label shown while the quiz is reviewed.
    /// </summary>
    public class ccReviewText : ccFrameControl
    {
        public ccReviewText() : base("review_text")
        {
        }
    }

    /// <summary>
    /// Button that e-mails the results to the pass or fail address.
    /// </summary>
    public class ccEmailResults : ccFrameControl
    {
        private string passAddress = string.Empty;
        private string failAddress = string.Empty;

        public ccEmailResults() : base("email_results")
        {
        }

        public string PassAddress
        {
            get { return passAddress; }
            set { passAddress = value; }
        }

        public string FailAddress
        {
            get { return failAddress; }
            set { failAddress = value; }
        }
    }

    /// <summary>
    /// The navigation pane listing the questions, with its icon, point value and points awarded columns.
    /// </summary>
    public class ccNavPane : ccFrameControl
    {
        private ccFrameControl pointsAwarded = new ccFrameControl("points_awarded");
        private ccFrameControl questionPoints = new ccFrameControl("question_points");
        private ccFrameControl icons = new ccFrameControl("icons");
        private string blankSlideText = string.Empty;

        public ccNavPane() : base("navpane")
        {
        }

        public ccFrameControl PointsAwarded
        {
            get { return pointsAwarded; }
        }

        public ccFrameControl QuestionPoints
        {
            get { return questionPoints; }
        }

        public ccFrameControl Icons
        {
            get { return icons; }
        }

        /// <summary>Title listed for a slide that has none.</summary>
        public string BlankSlideText
        {
            get { return blankSlideText; }
            set { blankSlideText = value; }
        }
    }

    /// <summary>
    /// Plain question number ("Question 3 of 10"), shown instead of the navigation pane.
    /// </summary>
    public class ccQuestionNumber : ccFrameControl
    {
        public ccQuestionNumber(bool enabled, string text) : base("question_number", text)
        {
            Enabled = enabled;
        }
    }
}
