/*
 * One class covers four question types: multiple choice, multiple response, and their survey forms
 * pick one and pick many. The decision starts as a SingleResponse, and IsMultipleResponse is
 * derived from whether its choices use check boxes. That flag, together with IsSurvey, drives the
 * question type, the description and the layout.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing;
using Zaldaren.Design.Shapes.Decisions;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class MultipleChoiceQuestion : Question, ISerializable, IDeserializationCallback
    {
        public MultipleChoiceQuestion(QuestionGroup questionGroup)
            : base(questionGroup)
        {

        }

        /// <summary>
        /// For example, check boxes with IsSurvey set give PickMany, while no check boxes and no
        /// survey give MultipleChoice.
        /// </summary>
        public override QuestionTypes QuestionType
        {
            get
            {
                if (IsMultipleResponse == false)
                {
                    if (IsSurvey)
                        return QuestionTypes.PickOne;

                    return QuestionTypes.MultipleChoice;
                }

                if (IsSurvey)
                    return QuestionTypes.PickMany;
                
                return QuestionTypes.MultipleResponse;
            }
        }

        /// <summary>
        /// Media mode uses one layout for both kinds. Otherwise the single-response layout ID is
        /// replaced by the multiple-response ID when check boxes are in use.
        /// </summary>
        protected override void OnLayoutModeChanged()
        {
            base.OnLayoutModeChanged();

            if (this.LayoutMode == QuestionLayoutMode.Media)
            {
                // set the layout based on the loaded layout mode
                var id = new Guid("785C6DEA-0D14-4355-8482-8D2AF0079ABD");
                this.Layout = MasterSlide.GetLayout(id);
            }
            else
            {
                var id = new Guid("66DD2F0C-7274-4e91-9CAE-6D3A58F32CFE");

                if (IsMultipleResponse)
                {
                    id = new Guid("c23a4c10-3771-40cd-a77b-33ab9c3964a2");
                }

                this.Layout = MasterSlide.GetLayout(id);
            }
        }

        public override string QuestionTypeDescription
        {
            get
            {
                if (IsMultipleResponse)
                {
                    if (IsSurvey)
                        return "Pick Many Question";

                    return "Multiple Response Question";
                }

                if (IsSurvey)
                    return "Pick One Question";

                return "Multiple Choice Question";
            }
        }

        protected override IDecision CreateIDecision()
        {
            SingleResponse sr = new SingleResponse(this);
            return sr;
        }

        /// <summary>
        /// Setting true switches to check boxes, correctness feedback and percent scoring, then
        /// names the decision. The name is read after the switch, so it comes out as Multiple
        /// Response Question, or Pick Many Question for a survey. The layout is reapplied last, and
        /// setting false changes nothing.
        /// </summary>
        public bool IsMultipleResponse
        {
            get { return Decision.ChoiceControlType == ChoiceControlType.CheckBox; }
            set
            {
                if (value)
                {
                    Decision.ChoiceControlType = ChoiceControlType.CheckBox;
                    Decision.SupportedFeedbackTypes = FeedbackType.Correctness;
                    Decision.SupportedScoreTypes = ScoreType.Percent;
                    (Decision as DecisionBase).Name = this.QuestionTypeDescription;
                    OnLayoutModeChanged();
                }
            }
        }

        #region ISerialization

        protected MultipleChoiceQuestion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.SetObjectData(info, context);
        }

        #endregion
    }
}
