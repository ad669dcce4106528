namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The outcome of checking whether a decision is complete enough to be published.
    /// </summary>
    public enum DecisionValidationResult
    {
        Ok,
        NoChoices,
        NoCorrectChoice,
        InvalidEmailAddress
    }
}
