/*
 * Question type for ordering items by dragging them. It reports itself as a ranking question when
 * it is a survey and as a sequence question otherwise. Its layout is chosen from the master slide
 * according to the layout mode, and its decision is a Sequence built with default settings.
 * Serialization adds nothing beyond the base question.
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
  public class SequenceDragDropQuestion : Question, ISerializable, IDeserializationCallback
  {
    public SequenceDragDropQuestion(QuestionGroup questionGroup)
      : base(questionGroup)
    {
    }

    public override QuestionTypes QuestionType
    {
      get
      {
        if (IsSurvey)
          return QuestionTypes.RankingDragDrop;
        else
          return QuestionTypes.SequenceDragDrop;
      }
    }

    protected override void OnLayoutModeChanged()
    {
      // Base handling runs first. The layout is then replaced by one looked up by a fixed id, and
      // media mode takes precedence.
      base.OnLayoutModeChanged();

      if (LayoutMode == QuestionLayoutMode.Media)
      {
        Guid mediaId = new Guid("785C6DEA-0D14-4355-8482-8D2AF0079ABD");//Media Dropping List
        this.Layout = this.MasterSlide.GetLayout(mediaId);
      }
      else
      {
        Guid ddlayoutId = new Guid("56523224-163B-460d-AD9B-9ACD6E565A31");//Drag and Drop
        this.Layout = this.MasterSlide.GetLayout(ddlayoutId);
      }
    }

    protected override IDecision CreateIDecision()
    {
      // Unlike the drop-down variant, this constructor is given only the question.
      Design.Shapes.Decisions.Sequence sequence = new Design.Shapes.Decisions.Sequence(this);
      return sequence;
    }

    public override string QuestionTypeDescription
    {
      get
      {
        if (IsSurvey)
          return "Ranking Drag and Drop Question";
        else
          return "Sequence Drag and Drop Question";
      }
    }

    protected SequenceDragDropQuestion(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }
  }
}
