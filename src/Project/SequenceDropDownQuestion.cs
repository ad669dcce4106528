/*
 * Question type for ordering items with drop-down lists, reported as ranking for surveys and as
 * sequence otherwise. A change of layout mode swaps in a layout fetched from the master slide by
 * id. The decision is a Sequence set up for drop-down choices driven by a sequencer control. Both
 * serialization overrides only defer to the base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;

namespace Zaldaren.Quizmaker.Project
{
  [Serializable]
  public class SequenceDropDownQuestion : Question, ISerializable, IDeserializationCallback
  {
    public SequenceDropDownQuestion(QuestionGroup questionGroup)
      : base(questionGroup)
    {
    }

    public override QuestionTypes QuestionType
    {
      get
      {
        if (IsSurvey)
          return QuestionTypes.RankingDropDown;
        else
          return QuestionTypes.SequenceDropDown;
      }
    }

    protected override void OnLayoutModeChanged()
    {
      // The base reacts to the mode change before the layout is overwritten here.
      base.OnLayoutModeChanged();

      if (LayoutMode == QuestionLayoutMode.Media)
      {
        Guid mediaId = new Guid("785C6DEA-0D14-4355-8482-8D2AF0079ABD");//Media Dropping List
        this.Layout = this.MasterSlide.GetLayout(mediaId);
      }
      else
      {
        // Non-media layouts use an id that differs from the one the drag-and-drop questions use.
        Guid ddlayoutId = new Guid("F4E7E53F-5075-4f03-90B2-F6376BF477E2");//Drop Down

        this.Layout = this.MasterSlide.GetLayout(ddlayoutId);
      }
    }

    protected override IDecision CreateIDecision()
    {
      // Passes drop-down as the choice type and sequencer as the control type, which the
      // drag-and-drop question leaves to the Sequence defaults.
      Design.Shapes.Decisions.Sequence sequence = new Design.Shapes.Decisions.Sequence(this, 0, ChoiceType.DropDown, ChoiceControlType.Sequencer);
      return sequence;
    }

    public override string QuestionTypeDescription
    {
      get 
      {
        if (IsSurvey)
          return "Ranking Drop-down Question";
        else
          return "Sequence Drop-down Question";
      }
    }

    protected SequenceDropDownQuestion(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }

    public override void SetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.SetObjectData(info, context);
    }
  }
}
