/*
 * Two finish choices; closeWindow is zero, so it is the default value.
 */
namespace Zaldaren.Quizmaker.Project
{
    public enum FinishAction
    {
        closeWindow,
        openURL
    }
}
