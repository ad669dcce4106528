/*
 * Names nine text box roles, score label and value pairs first; yourScoreLabel is zero.
 */
namespace Zaldaren.Quizmaker.Project
{
    public enum ResultsTextBoxType
    {
        yourScoreLabel,
        yourScoreValue,
        passingScoreLabel,
        passingScoreValue,
        quizTitle,
        resultText,
        reviewText,
        emailText,
        printText        
    }
}
