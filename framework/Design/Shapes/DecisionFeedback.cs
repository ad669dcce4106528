namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The correct or the incorrect feedback of a decision, where a spelling mistake in it leads.
    /// </summary>
    public class DecisionFeedback
    {
        public DecisionFeedback(DecisionBase decision, bool correct)
        {
            Decision = decision;
            Correct = correct;
        }

        public DecisionBase Decision { get; private set; }

        public bool Correct { get; private set; }
    }
}
