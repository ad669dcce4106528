/*
 * Defines the drag-and-drop matching question slide. CreateIDecision builds a Matching decision
 * with draggable-image choices and the drag-and-drop control type, and the layout mode chooses
 * between two master layouts.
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
    public class MatchingDragDropQuestion : Question, ISerializable, IDeserializationCallback
    {
        public const string dataIDMatchingDDAnswer = "matchingDDAnswer";

        public MatchingDragDropQuestion(QuestionGroup questionGroup)
            : base(questionGroup)
        {
        }

        public override QuestionTypes QuestionType
        {
            get
            {
                return QuestionTypes.MatchingDragDrop;
            }
        }

        /// <summary>
        /// Media mode uses a layout ID shared with the drop-down matching and multiple choice
        /// slides. Other modes use a drag-and-drop layout of their own.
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
                var id = new Guid("299C2C23-A84F-4944-80DB-48562B058E2D");
                this.Layout = MasterSlide.GetLayout(id);
            }
        }

        /// <summary>
        /// Creates the default IDecision for this slide.
        /// </summary>
        protected override IDecision CreateIDecision()
        {
            // Starts with zero choices. The MatchingDD control type is what separates it from the
            // drop-down matching decision, which uses the same choice type.
            Matching msr = new Matching(this, 0, Design.Shapes.ChoiceType.DraggableImage, ChoiceControlType.MatchingDD);
            return msr;
        }

        public override string QuestionTypeDescription
        {
            get
            {
                return "Matching Drag and Drop Question";
            }
        }

        #region ISerialization

        protected MatchingDragDropQuestion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        
        /// <summary>
        /// Only writing is overridden, and it passes straight to the base; reading is left to
        /// Question.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
