namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A numeric answer: a comparison, the one or two numbers it compares with, and the branch
    /// the player follows after its feedback.
    /// </summary>
    public interface INumericAnswer : IAnswer
    {
        NumericAnswerValueType ValueType { get; set; }
        double NumberA { get; set; }
        double NumberB { get; set; }
        Branch Branch { get; }
    }
}
