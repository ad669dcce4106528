/*
 * Flag set for kinds of change in the editor; each member is its own bit, so several combine with
 * bitwise OR.
 */
using Zaldaren.Design;
using System;

namespace Zaldaren.Quizmaker.Commands
{
    [Flags]
    public enum QuizEvent
    {
        None                = 0x00,
        ViewChanged         = 0x02,
        QuestionChanged     = 0x04,
        QuizChanged         = 0x08,
        HistoryChanged      = 0x10,
        GroupChanged        = 0x20
    }
}
