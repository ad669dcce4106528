/*
 * Numbering formats for questions; each Description attribute shows sample text for question 3 of
 * 9, and none shows no numbering.
 */
using System.ComponentModel;

namespace Zaldaren.Quizmaker.Project
{
    public enum QuestionNumberingStyle
    {
        [Description("Question 3 of 9")]
        questionXofY,
        [Description("Question 3")]
        questionX,
        [Description("3 of 9")]
        XofY,
        [Description("3")]
        X,
        [Description("(No numbering)")]
        none     
    }
}
