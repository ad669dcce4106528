/*
 * Defines a question slide, described as a blank slide, whose decision is an Explanation holding
 * one body text box. CreateIDecision builds that decision and places the body at the Body
 * placeholder, and BodyText and BodyTextBox reach into it. The shape-removal and deletion rules
 * keep the slide's shapes and the decision's choices in step, and the slide is left out of the
 * question count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class ExplanationQuestion : Question, ISerializable, IDeserializationCallback
    {
        public ExplanationQuestion(QuestionGroup questionGroup)
            : base(questionGroup)
        {
            IncludeInQuestionCount = false;
        }

        public override QuestionTypes QuestionType
        {
            get
            {
                return QuestionTypes.Explanation;
            }
        }

        /// <summary>
        /// Only the title placeholder gets a resource string specific to this slide; every other
        /// placeholder type falls back to Placeholder.GetDefaultText.
        /// </summary>
        public override string GetDefaultPlaceholderText(PlaceholderType placeHolderType)
        {
            switch (placeHolderType)
            {
                case PlaceholderType.Title:
                    return Shared.Resources.GetString("blank_placeholdertitletext");
            }

            return Placeholder.GetDefaultText(this, placeHolderType);
        }

        public override string NavPaneText
        {
            get
            {
                return base.navpanetext;
            }
            // History is recorded and the slide marked dirty only when the text actually changes,
            // and AddHistory runs before the new value is assigned.
            set
            {
                if (base.navpanetext != value)
                {
                    AddHistory();
                    base.navpanetext = value;
                    MakeDirty();
                }
            }
        }

        /// <summary>
        /// When a text box leaves the slide it is also removed from the decision's choices,
        /// provided a decision exists.
        /// </summary>
        protected override void OnShapeRemoved(ShapeEventArgs e)
        {
            base.OnShapeRemoved(e);

            if (e.Shape is TextBoxControl textBox)
            {
                if (Decision!=null)
                    Decision.Choices.Remove(textBox);
            }
        }

        /// <summary>
        /// Overrides a refusal from the base for one shape: the decision's title box stays
        /// deletable whenever the decision is a DecisionBase.
        /// </summary>
        public override bool CanDelete(Design.Shape shape)
        {
            bool canDelete = base.CanDelete(shape);

            if (!canDelete)
            {
                if (this.Decision is DecisionBase decissionBase)
                {
                    if (decissionBase.TitleBox == shape)
                        return true;
                }
            }

            return canDelete;
        }

        /// <summary>
        /// Picks one of two fixed master layouts, one for media mode and one for every other mode.
        /// </summary>
        protected override void OnLayoutModeChanged()
        {
            base.OnLayoutModeChanged();

            if (this.LayoutMode == QuestionLayoutMode.Media)
            {
                // set the layout based on the loaded layout mode
                var id = new Guid("0346DC2B-4B54-46dd-A3C4-CD6A61848454");
                this.Layout = MasterSlide.GetLayout(id);
            }
            else
            {
                var id = new Guid("a791f120-2474-41e8-a358-c051db62dbd0");
                this.Layout = MasterSlide.GetLayout(id);
            }
        }

        /// <summary>
        /// Delegates to the Explanation decision. With any other decision the getter returns empty
        /// text and the setter does nothing.
        /// </summary>
        public string BodyText
        {
            get
            {
                if (Decision is Explanation explantion)
                    return explantion.BodyText;
                return string.Empty;
            }
            set
            {
                if (Decision is Explanation explantion)
                {
                    explantion.BodyText = value;
                }
            }
        }

        /// <summary>
        /// Reads the first choice rather than scanning the shapes, and yields null when that choice
        /// is not a TextBox.
        /// </summary>
        public TextBox BodyTextBox
        {
            get
            {
                return Decision.Choices[0] as TextBox;
            }
        }

        /// <summary>
        /// Creates the Explanation with no choices, then adds the single body choice. The body is
        /// moved to the Body placeholder's location only when both the text box and the placeholder
        /// exist.
        /// </summary>
        protected override IDecision CreateIDecision()
        {
            Explanation explanation = new Explanation(this);
            TextBoxControl body = explanation.Choices.Add() as TextBoxControl;
            if (body != null)
            {
                Placeholder placeholder = GetPlaceholder(PlaceholderType.Body);
                if (placeholder != null)
                    body.Location = placeholder.Location;
            }
            return explanation;
        }

        public override string QuestionTypeDescription
        {
            get
            {
                return "Blank Slide";
            }
        }

        #region ISerialization

        protected ExplanationQuestion(SerializationInfo info, StreamingContext context)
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
