/*
 * Two layout modes; Normal is zero, so it is the default value.
 */
namespace Zaldaren.Quizmaker.Project
{
    public enum QuestionLayoutMode
    {
        Normal,
        Media
    }
}
