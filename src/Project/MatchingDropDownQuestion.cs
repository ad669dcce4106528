/*
 * Defines the drop-down matching question slide: a Matching decision with draggable-image choices
 * shown through the drop-down control type, and two master layouts picked by the layout mode.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class MatchingDropDownQuestion : Question, ISerializable, IDeserializationCallback
    {
        public MatchingDropDownQuestion(QuestionGroup questionGroup)
            : base(questionGroup)
        {
        }

        public override QuestionTypes QuestionType
        {
            get
            {
                return QuestionTypes.MatchingDropDown;
            }
        }

        /// <summary>
        /// The media layout ID is the same one that the drag-and-drop matching and multiple choice
        /// slides use. The non-media ID is specific to drop-down matching.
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
                var id = new Guid("1A4EA78A-6B6E-4a29-A4B5-A604753F9DD5");
                this.Layout = MasterSlide.GetLayout(id);
            }
        }

        /// <summary>
        /// Creates the default IDecision for this slide.
        /// </summary>
        protected override IDecision CreateIDecision()
        {
            // Created with zero choices. Only the control type differs from the drag-and-drop
            // matching decision, so the two kinds share choice handling and differ only in how
            // answers are presented.
            Matching msr = new Matching(this, 0, Design.Shapes.ChoiceType.DraggableImage, ChoiceControlType.MatchingDropDown);
            return msr;
        }

        public override string QuestionTypeDescription
        {
            get
            {
                return "Matching Drop-down Question";
            }
        }
        
        #region ISerialization
        
        /// <summary>
        /// The serialization constructor, GetObjectData and SetObjectData all pass straight to
        /// Question, so no drop-down-specific state is stored.
        /// </summary>
        protected MatchingDropDownQuestion(SerializationInfo info, StreamingContext context)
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
