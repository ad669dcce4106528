/*
 * Defines the numeric question slide, shown as a how-many question for surveys. Its decision is a
 * FillInBlank set to number choices, numeric text controls and the numeric layout, and it is
 * seeded with eight blank responses. The slide reuses the non-essay fill-in-the-blank master
 * layouts.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing;
using Zaldaren.Design.Shapes.Decisions;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class NumericQuestion : Question, ISerializable
    {
        public NumericQuestion(QuestionGroup questionGroup)
            : base(questionGroup)
        {
        }

        public override QuestionTypes QuestionType
        {
            get
            {
                return QuestionTypes.Numeric;
            }
        }

        protected override void OnLayoutModeChanged()
        {
            base.OnLayoutModeChanged();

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

        /// <summary>
        /// Survey questions are described as How Many, and all others as Numeric.
        /// </summary>
        public override string QuestionTypeDescription
        {
            get
            {
                if (IsSurvey)
                    return "How Many Question";

                return "Numeric Question";
            }
        }

        /// <summary>
        /// Creates the default IDecision for this slide.
        /// </summary>
        protected override IDecision CreateIDecision()
        {
            // Zero choices are passed to the constructor, and eight are added only after the
            // layout is set to Numeric.
            FillInBlank fib = new FillInBlank(this, 0, ChoiceType.Number, ChoiceControlType.TextNumber);
            fib.Layout = FillInBlank.FillInBlankLayout.Numeric;
            // default number of responses.
            for (int i = 0; i < 8; i++)
                fib.Choices.Add();

            return fib;
        }

        #region ISerialization

        /// <summary>
        /// Unlike the other question classes here, this constructor also calls SetObjectData on the
        /// same data after the base constructor has run.
        /// </summary>
        protected NumericQuestion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SetObjectData(info, context);
        }
        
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
