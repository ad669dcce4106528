namespace Zaldaren.Chico
{
    /// <summary>
    /// The scored part of a slide: how the player scores it and whether the result is reported.
    /// </summary>
    public class ccInteraction
    {
        private string id = string.Empty;
        private InteractionType type = InteractionType.neutral;
        private bool isTracked = true;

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
    }
}
