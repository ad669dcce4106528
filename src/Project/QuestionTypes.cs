/*
 * Names twenty-two question kinds, numbered in declaration order from TrueFalse at zero, so
 * inserting or moving a member shifts the numeric value of every member after it.
 */
namespace Zaldaren.Quizmaker.Project
{
    public enum QuestionTypes
    {
        TrueFalse,
        MultipleChoice,
        MultipleResponse,
        FillBlank,
        WordBank,
        MatchingDragDrop,
        MatchingDropDown,
        SequenceDragDrop,
        SequenceDropDown,
        Numeric,
        Hotspot,
        Likert,
        PickOne,
        PickMany,
        WhichWord,
        ShortAnswer,
        Essay,
        RankingDragDrop,
        RankingDropDown,
        HowMany,
        Explanation,
        Results
    }
}
