namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// Whether the learner submits each answer in turn or all answers at the end.
    /// </summary>
    public enum AnswerSubmission
    {
        OneAtATime,
        AllAtOnce
    }
}
