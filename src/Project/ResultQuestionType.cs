/*
 * Three result kinds; pass is zero, so it is the default.
 */
namespace Zaldaren.Quizmaker.Project
{
    public enum ResultQuestionType
    {
        pass,
        fail,
        survey
    }
}
