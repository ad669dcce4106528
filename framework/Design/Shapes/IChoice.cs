namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// One choice of a decision: its rich text, the decision it belongs to and, for matching
    /// choices, the answers it is paired with.
    /// </summary>
    public interface IChoice
    {
        string Text { get; set; }
        string PlainText { get; }
        bool IncludeInShuffle { get; set; }
        IDecision Decision { get; }
        AnswerCollection Answers { get; }
    }
}
