/*
 * Serves three question types with one FillInBlank decision: essay, short answer and fill in the
 * blank. The decision's essay layout and the question's survey flag pick the type and the
 * description, and together with the layout mode they pick one of four master layouts. IsEssay
 * switches the decision to essay and reapplies the layout.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing;
using Zaldaren.Design.Shapes.Decisions;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class FillBlankQuestion : Question, ISerializable, IDeserializationCallback
    {
        public FillBlankQuestion(QuestionGroup questionGroup)
            : base(questionGroup)
        {
        }

        /// <summary>
        /// Essay is checked before survey, so a survey question in essay layout still reports
        /// Essay.
        /// </summary>
        public override QuestionTypes QuestionType
        {
            get
            {
                if(IsEssay)
                    return QuestionTypes.Essay;

                if(IsSurvey)
                    return QuestionTypes.ShortAnswer;

                return QuestionTypes.FillBlank;
            }
        }

        /// <summary>
        /// Essay and layout mode together choose the master layout: media and non-media each have
        /// an essay layout ID and a non-essay one.
        /// </summary>
        protected override void OnLayoutModeChanged()
        {
            base.OnLayoutModeChanged();

            if (IsEssay)
            {
                if (this.LayoutMode == QuestionLayoutMode.Media)
                {
                    // set the layout based on the loaded layout mode
                    var id = new Guid("8f7948b6-7626-4460-8298-cc5f7ab2377e");
                    this.Layout = MasterSlide.GetLayout(id);
                }
                else
                {
                    var id = new Guid("2efff4ed-ef4f-479a-a934-802ee05d0df9");
                    this.Layout = MasterSlide.GetLayout(id);
                }
            }
            else
            {
                if (this.LayoutMode == QuestionLayoutMode.Media)
                {
                    // set the layout based on the loaded layout mode
                    var id = new Guid("3F7C4423-37C6-4c1f-B885-40C164821F77");
                    this.Layout = MasterSlide.GetLayout(id);
                }
                else
                {
                    var id = new Guid("0488A3BC-7D59-45b7-9587-2DCE154932E9");
                    this.Layout = MasterSlide.GetLayout(id);
                }
            }
        }

        /// <summary>
        /// Creates the default IDecision for this slide.
        /// </summary>
        protected override IDecision CreateIDecision()
        {
            FillInBlank fibd = new FillInBlank(this);
            return fibd;
        }

        /// <summary>
        /// Uses the same order as QuestionType: essay first, then survey.
        /// </summary>
        public override string QuestionTypeDescription
        {
            get
            {
                if (IsEssay)
                    return "Essay Question";

                if (IsSurvey)
                    return "Short Answer Question";

                return "Fill in the Blank Question";
            }
        }

        /// <summary>
        /// Requires the decision to be a FillInBlank, because the cast result is used without a
        /// null check.
        /// </summary>
        public int MaxEssayChars
        {
            get { return (this.Decision as FillInBlank).MaxEssayChars; }
            set { (this.Decision as FillInBlank).MaxEssayChars = value; }
        }

        #region IsEssay
        /// <summary>
        /// Reads the decision's layout. Setting true switches it to the essay layout and reruns
        /// OnLayoutModeChanged so the master layout matches, while setting false does nothing.
        /// </summary>
        public bool IsEssay
        {
            get { return (this.Decision as FillInBlank).Layout == FillInBlank.FillInBlankLayout.Essay; }
            set
            {
                if (value)
                {
                    (this.Decision as FillInBlank).Layout = FillInBlank.FillInBlankLayout.Essay;
              
                    OnLayoutModeChanged();
                }
            }
        }
        #endregion

        #region ISerialization

        protected FillBlankQuestion(SerializationInfo info, StreamingContext context)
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
