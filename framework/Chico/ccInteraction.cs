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

        /// <summary>The ccResponse objects the learner chooses from, in their authored (and, for a sequence, correct) order.</summary>
        public ArrayList Responses
        {
            get { return responses; }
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
    }
}
