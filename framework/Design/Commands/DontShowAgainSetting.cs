namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// The questions the user may tell the program not to ask again.
    /// </summary>
    public enum DontShowAgainSetting
    {
        DeleteQuestion,
        SaveChangesQuestion,
        ConfirmQuestionGroupDeletion,
        ConfirmQuestionDeletion
    }
}
