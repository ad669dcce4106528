using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes.Decisions;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// A choice of a matching question. Its Answers are the matches of the question, the one at
    /// the choice's own position being its correct match.
    /// </summary>
    [Serializable]
    public class MatchingControl : Control, IMatchingChoice
    {
        public MatchingControl(DecisionBase decision)
            : base(decision)
        {
        }

        public override AnswerCollection Answers
        {
            get
            {
                Matching m = Decision as Matching;
                return m != null ? m.Matches : null;
            }
        }

        public IChoice Match
        {
            get
            {
                AnswerCollection answers = Answers;
                int index = Decision != null ? Decision.Choices.IndexOf(this) : -1;
                return answers != null && index >= 0 && index < answers.Count ? answers[index] : null;
            }
        }

        protected MatchingControl(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
