namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// Whether a decision is scored (Quiz), only collects answers (Survey), is a plain content
    /// slide (TrueFalse: always complete) or takes no part at all (None).
    /// </summary>
    public enum DecisionType
    {
        Quiz,
        Survey,
        TrueFalse,
        None
    }
}
