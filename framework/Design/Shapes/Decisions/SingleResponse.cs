using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Decisions
{
    /// <summary>
    /// A question answered by picking choices: radio buttons (one answer), check boxes (many)
    /// or the words of a word bank.
    /// </summary>
    [Serializable]
    public class SingleResponse : DecisionBase
    {
        public SingleResponse(Slide slide)
            : base(slide, 0, ChoiceType.Text, ChoiceControlType.RadioButton)
        {
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SupportedFeedbackTypes = FeedbackType.Correctness | FeedbackType.ChoiceLevel | FeedbackType.None;
            SupportedScoreTypes = ScoreType.Points;
        }

        protected SingleResponse(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
