using System.Collections;

namespace Zaldaren.Chico
{
    /// <summary>
    /// The scored part of a slide: how the player scores it, its responses with the correct ones, its
    /// feedback, and whether the result is reported.
    /// </summary>
    public class ccInteraction
    {
        private string id = string.Empty;
        private InteractionType type = InteractionType.neutral;
        private bool isTracked = true;
        private int points;
        private int attempts = 1;
        private string correctFeedback = string.Empty;
        private string incorrectFeedback = string.Empty;
        private ArrayList responses = new ArrayList();
        private ArrayList scale = new ArrayList();

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public InteractionType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>Reported to the LMS.</summary>
        public bool IsTracked
        {
            get { return isTracked; }
            set { isTracked = value; }
        }

        public int Points
        {
            get { return points; }
            set { points = value; }
        }

        /// <summary>Tries the learner gets; -1 for unlimited.</summary>
        public int Attempts
        {
            get { return attempts; }
            set { attempts = value; }
        }

        public string CorrectFeedback
        {
            get { return correctFeedback; }
            set { correctFeedback = value; }
        }

        public string IncorrectFeedback
        {
            get { return incorrectFeedback; }
            set { incorrectFeedback = value; }
        }

        /// <summary>The feedback the learner gets (a FeedbackType name): None, by question (Correctness) or by choice (ChoiceLevel).</summary>
        public string FeedbackType { get; set; }

        /// <summary>How the answers are turned into a score (a ScoreType name), e.g. the points of the chosen responses.</summary>
        public string ScoreType { get; set; }

        /// <summary>The responses are shown in a random order.</summary>
        public bool Shuffle { get; set; }

        /// <summary>A typed answer must match an accepted one in upper and lower case.</summary>
        public bool CaseSensitive { get; set; }

        /// <summary>The most characters a typed essay may have; 0 for no essay.</summary>
        public int MaxChars { get; set; }

        /// <summary>A number is right only when it meets all the responses' comparisons, not just one.</summary>
        public bool MatchAll { get; set; }

        /// <summary>The ccResponse objects the learner chooses from, in their authored (and, for a sequence, correct) order.</summary>
        public ArrayList Responses
        {
            get { return responses; }
        }

        /// <summary>For a Likert scale, the ccResponse objects of the scale each statement is rated on, in order.</summary>
        public ArrayList Scale
        {
            get { return scale; }
        }
    }

    /// <summary>
    /// One response of an interaction: the stage object that shows it, its text, whether it is
    /// correct, its match (for matching), points and feedback.
    /// </summary>
    public class ccResponse
    {
        public string Id { get; set; }

        public string Text { get; set; }

        public bool Correct { get; set; }

        public string Match { get; set; }

        public int Points { get; set; }

        public string Feedback { get; set; }

        /// <summary>For a numeric answer, the comparison made with the learner's number (NumericAnswerValueType name).</summary>
        public string Compare { get; set; }

        /// <summary>For a numeric answer, the number compared with, and the upper one of a range.</summary>
        public string NumberA { get; set; }

        public string NumberB { get; set; }
    }
}
