/*
 * Declares the members every question's interactive part shares. These cover its text, its choices
 * and how they are shown, and how many may be picked. They also cover points, attempts, the
 * feedback and scoring kinds in use beside those supported, and shuffling. The texts and branches
 * for correct and incorrect answers and a Validate check complete the set.
 */
namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The interactive part of a question slide: its text, choices, scoring and feedback.
    /// </summary>
    public interface IDecision
    {
        string Text { get; set; }
        DecisionType Type { get; set; }
        ChoiceCollection Choices { get; }
        ChoiceControlType ChoiceControlType { get; set; }
        int MinChoices { get; set; }
        int MaxChoices { get; set; }
        int Points { get; set; }
        DecisionAttempts Attempts { get; set; }
        FeedbackType FeedbackType { get; set; }
        FeedbackType SupportedFeedbackTypes { get; set; }
        ScoreType ScoreType { get; set; }
        ScoreType SupportedScoreTypes { get; set; }
        bool Shuffle { get; set; }
        bool CanShuffle { get; set; }
        bool ShowCorrectFeedback { get; set; }
        bool ShowIncorrectFeedback { get; set; }
        string CorrectFeedbackText { get; set; }
        string IncorrectFeedbackText { get; set; }
        Branch CorrectFeedbackBranch { get; }
        Branch IncorrectFeedbackBranch { get; }
        DecisionValidationResult Validate();
    }
}
