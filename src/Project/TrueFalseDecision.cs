/*
 * Single-response decision for true/false questions. It fixes the choice count at exactly two,
 * turns off shuffling so the choices stay in the order entered, and tags published interactions as
 * trueFalse.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Chico;
using Zaldaren.Design.Shapes;

namespace Zaldaren.Quizmaker.Project
{
  [Serializable]
  public class TrueFalseDecision : Zaldaren.Design.Shapes.Decisions.SingleResponse
  {
    public TrueFalseDecision(Zaldaren.Design.Slide slide) 
      : base(slide)
    {
      this.MaxChoices = 2;
      this.MinChoices = 2;
      this.SupportedFeedbackTypes = FeedbackType.NonGuided;
      // Either averaged or summed scoring is allowed, and feedback is limited to non-guided.
      this.SupportedScoreTypes = ScoreType.Averaged | ScoreType.Sum;
      this.CanShuffle = false;
    }

    public override ccInteraction GetInteractionObject(IPublishService service, ccSlide slide)
    {
      ccInteraction ccinteration = base.GetInteractionObject(service, slide);
      ccinteration.Type = InteractionType.trueFalse;
      return ccinteration;
    }

    protected TrueFalseDecision(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
