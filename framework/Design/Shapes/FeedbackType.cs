using System;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The feedback a decision gives; decisions report the ones they support as a set of flags.
    /// </summary>
    [Flags]
    public enum FeedbackType
    {
        None = 0,
        Correctness = 1,
        QuestionLevel = 2,
        ChoiceLevel = 4,
        NonGuided = 8,
        AfterAttempts = 16,
        Survey = 32,
        Immediate = 128,
        Exam = 256,
        End = 512
    }
}
