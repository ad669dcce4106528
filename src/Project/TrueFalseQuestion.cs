/*
 * True/false question that pairs a TrueFalseDecision with two fixed choices. When its decision is
 * set up, it adds a correct True choice and a False choice, and neither can be deleted. Its layout
 * follows the layout mode in the same way as the other question types.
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
  public class TrueFalseQuestion : Question, ISerializable, IDeserializationCallback
  {
    public TrueFalseQuestion(QuestionGroup questionGroup)
      : base(questionGroup)
    {
    }

    public override QuestionTypes QuestionType
    {
      get { return QuestionTypes.TrueFalse; }
    }

    protected override void OnLayoutModeChanged()
    {
      base.OnLayoutModeChanged();

      if (LayoutMode == QuestionLayoutMode.Media)
      {
        Guid mediaId = new Guid("785C6DEA-0D14-4355-8482-8D2AF0079ABD");//Media Dropping List
        this.Layout = this.MasterSlide.GetLayout(mediaId);
      }
      else
      {
        Guid tfLayoutId = new Guid("66DD2F0C-7274-4e91-9CAE-6D3A58F32CFE");//True false
        this.Layout = this.MasterSlide.GetLayout(tfLayoutId);
      }
    }

    protected override void DoInit()
    {
      base.DoInit();
    }

    protected override void InitDecision()
    {
      // The indexes 0 and 1 below assume the base leaves the choice list empty; each Add appends
      // one choice.
      base.InitDecision();
      Decision.Choices.Add();
      Decision.Choices[0].Text = "True";
      (Decision.Choices[0] as IAnswer).Correct = true;
      (Decision.Choices[0] as Control).SetCanDelete(false);
      Decision.Choices.Add();
      // Only True is marked correct here.
      Decision.Choices[1].Text = "False";
      (Decision.Choices[1] as Control).SetCanDelete(false);

      ClearSelection();
    }

    public override string QuestionTypeDescription
    {
      get { return "True/False Question"; }
    }

    protected override IDecision CreateIDecision()
    {
      TrueFalseDecision decision = new TrueFalseDecision(this);

      return decision;
    }


    protected TrueFalseQuestion(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }

  }
}
