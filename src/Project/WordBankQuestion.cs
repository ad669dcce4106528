/*
 * Word bank question, reported as a which-word question for surveys and as a word bank otherwise.
 * Its decision is a single-response decision shown with the word bank control type. Outside media
 * mode it uses the same drag-and-drop layout id as the sequence drag-and-drop question.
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
  public class WordBankQuestion : Question, ISerializable, IDeserializationCallback
  {
    public WordBankQuestion(QuestionGroup questionGroup)
      : base(questionGroup)
    {
    }

    public override QuestionTypes QuestionType
    {
      get 
      {
        if (IsSurvey)
          return QuestionTypes.WhichWord;
        else
          return QuestionTypes.WordBank;
      }
    }

    protected override void OnLayoutModeChanged()
    {
      // The base handles the mode change first, and the layout assigned here is applied after it.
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

    public override string QuestionTypeDescription
    {
      get
      {
        if (IsSurvey)
          return "Which Word Question";
        else
          return "Word Bank Question";
      }
    }

    protected override IDecision CreateIDecision()
    {

      Design.Shapes.Decisions.SingleResponse sr = new Design.Shapes.Decisions.SingleResponse(this);
      // Only the control type differs from a plain single response; the choice counts are not set
      // here.
      sr.ChoiceControlType = ChoiceControlType.WordBank;

      return sr;
    }

    protected WordBankQuestion(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }
  }
}
