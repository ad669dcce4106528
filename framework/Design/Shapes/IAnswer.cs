namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A choice that can be right or wrong, with its own feedback and points.
    /// </summary>
    public interface IAnswer
    {
        bool Correct { get; set; }
        string FeedbackText { get; set; }
        int Points { get; set; }
    }
}
