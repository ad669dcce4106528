/*
 * A body-text decision that reports itself as non-visual and limited to one choice, with that
 * choice's text box serving as the body. PerformLayout places and sizes the body, MinimumHeight
 * measures its rendered text, and BodyText reads the body or creates it through Choices when first
 * given text. Feedback type, choice limit and shuffling are fixed by their getters, so values
 * passed to their setters never come back out.
 */
using System;
using System.Collections.Generic;
using Zaldaren;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Drawing;
using Zaldaren.Drawing.Imaging;

using Zaldaren.Design.Publish.Player;
using Zaldaren.Chico;
using Zaldaren.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class Explanation : DecisionBase
    {
        protected override bool DrawAppearance
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Lays out the base first, then moves the body to the layout rectangle and fits it to its
        /// text unless the user placed it. The title box is raised last so it sits above the body.
        /// </summary>
        public override void PerformLayout(System.Drawing.RectangleF layoutRectangle)
        {
            base.PerformLayout(layoutRectangle);

            TextBoxControl body = this.BodyTextBox;
            if (body != null)
            {
                // Both flags are captured before the move and written back after it, so they end
                // as they were whatever the move or resize does to them. A user-set size is still
                // refitted when the location is automatic.
                bool userDefinedLocation = body.UserDefinedLocation;
                bool userDefinedSize = body.UserDefinedSize;

                if (!userDefinedLocation)
                {
                    body.Location = layoutRectangle;
                    body.ResizeToFitText();
                }

                body.UserDefinedLocation = userDefinedLocation;
                body.UserDefinedSize = userDefinedSize;
            }

            TitleBox?.BringToFront();
        }

        /// <summary>
        /// Returns the first TextBoxControl in Shapes, or null; the callers in this class treat
        /// null as meaning there is no body yet.
        /// </summary>
        public TextBoxControl BodyTextBox
        {
            get
            {
                foreach (Shape shape in Shapes)
                {
                    if (shape is TextBoxControl textBoxControl)
                        return textBoxControl;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the body text.
        /// </summary>
        public string BodyText
        {
            get
            {
                TextBoxControl body = BodyTextBox;
                if (body != null)
                    return body.Text;
                return string.Empty;
            }
            // With no body, a choice is added only when the value's plain-text form is non-empty,
            // so empty text never creates one. The body is then looked up again because the result
            // of Choices.Add is not kept.
            set
            {
                TextBoxControl body = BodyTextBox;
                if (body == null)
                {
                    if (Answer.GetPlainText(value).Length > 0)
                    {
                        this.Choices.Add();
                        body = BodyTextBox;
                    }
                }

                if (body != null)
                    body.Text = value;
            }
        }

        /// <summary>
        /// The getter is fixed at Correctness while the setter still stores to the base, so a value
        /// set here is kept but never returned.
        /// </summary>
        public override FeedbackType SupportedFeedbackTypes
        {
            get { return FeedbackType.Correctness; }
            set { base.SupportedFeedbackTypes = value; }
        }

        public override FeedbackType FeedbackType
        {
            get { return FeedbackType.Correctness; }
            set { }
        }

        public override int MaxChoices
        {
            get { return 1; }
            set { base.MaxChoices = value; }
        }

        public override bool CanShuffle
        {
            get { return false; }
            set { base.CanShuffle = value; }
        }

        /// <summary>
        /// Returns the natural height of the body's DisplayText, measured as RTF at the body's
        /// width rounded up, e.g. a width of 120.3 is measured at 121. With no body the minimum is
        /// 30.
        /// </summary>
        public override float MinimumHeight
        {
            get
            {
                using (TextDraw textDraw = new TextDraw())
                {
                    TextBoxControl body = BodyTextBox;
                    if (body != null)
                    {
                        textDraw.RTFText = body.DisplayText;

                        int minh = (textDraw.GetNaturalHeight((int)Math.Ceiling(body.Width)));
                        return minh;
                    }
                }
                return 30;
            }
        }

        /// <summary>
        /// After base handling, an added text box is made non-copyable and taken back out of
        /// Children.
        /// </summary>
        protected override void OnChildAdded(ShapeEventArgs e)
        {
            base.OnChildAdded(e);

            TextBoxControl body = e.Shape as TextBoxControl;
            if (body != null)
            {
                body.SetCanCopy(false);
                this.Children.Remove(body);
            }
        }

        /// <summary>
        /// Left empty, so the base removal handling does not run for this decision.
        /// </summary>
        protected override void OnChildRemoved(ShapeEventArgs e)
        {
        }

        public override DecisionValidationResult Validate()
        {
            // don't require a body
            return DecisionValidationResult.Ok;
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            this.ShowCorrectFeedback = true;
            this.UserMaySkip = true;
            this.Type = DecisionType.TrueFalse;
            TextBoxBase titleBox = this.TitleBox;
        }

        public Explanation(Slide slide) :
            this(slide, 0)
        { }

        public Explanation(Slide slide, int choiceCount) :
            this(slide, choiceCount, ChoiceType.Text)
        { }

        public Explanation(Slide slide, int choiceCount, ChoiceType choiceType)
            : this(slide, choiceCount, choiceType, ChoiceControlType.TextBox)
        { }

        /// <summary>
        /// Adds choiceCount choices one at a time, adding none for zero or less, then turns off the
        /// layer's size handles.
        /// </summary>
        public Explanation(Slide slide, int choiceCount, ChoiceType choiceType, ChoiceControlType choiceControlType)
            : base(slide, choiceCount, choiceType, choiceControlType)
        {
            if (choiceCount > 0)
            {
                for (int i = 0; i < choiceCount; i++)
                {
                    Choices.Add();
                    IChoice choice = Choices[i];
                }
            }

            // wo don't show in timeline
            ShowInTimeline = false;
            this.Layer.SizeHandles = Handles.None;

            
        }

        public override bool IsNonVisual
        {
            get
            {
                return true;
            }
        }

        #region ISerialization

        protected Explanation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Reapplies the no-size-handles setting after the base restores the object, and skips it
        /// when there is no layer.
        /// </summary>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);

            if (this.Layer != null)
                this.Layer.SizeHandles = Handles.None;
        }

        public override void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.SetObjectData(info, context);
        }

        #endregion
      
        /// <summary>
        /// Wraps the base interaction object with GetNeutralInteractionObject, passing the
        /// show-correct flag and the feedback type, which is Correctness here.
        /// </summary>
        public override ccInteraction GetInteractionObject(IPublishService service, ccSlide slide)
        {
            ccInteraction interactionObject = base.GetInteractionObject(service, slide);
            return GetNeutralInteractionObject(service, slide, interactionObject,  this.ShowCorrectFeedback, FeedbackType);
        }
    }
}
