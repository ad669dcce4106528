/*
 * Builds a survey question whose statements are rated on a shared scale shape. The constructor
 * creates a LikertScale child and keeps only its Guid. The LikertScale property looks the shape up
 * again in Shapes on each call, so the scale is reached through that Guid alone. InitScale fills
 * the scale with five default labels. Layout puts the scale in a strip on top with the statements
 * below it, and publishing copies each scale label into the interaction's Scale list.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes.Controls;

namespace Zaldaren.Design.Shapes.Decisions
{
    /// <summary>
    /// A survey question where each choice is a statement rated on a common scale.
    /// </summary>
    [Serializable]
    public class Likert : DecisionBase
    {
        /// <summary>
        /// InitScale adds these in this order, so the scale reads from the first label to the last.
        /// </summary>
        private static readonly string[] defaultlabels = { "Strongly Disagree", "Disagree", "Neutral", "Agree", "Strongly Agree" };
        private Guid scaleguid = Guid.Empty;

        public Likert(Slide slide)
            : base(slide, 0, ChoiceType.Text, ChoiceControlType.Likert)
        {
            // The scale is created with this decision as its parent and starts 40 units tall at
            // the decision's top-left corner; only its Guid is kept.
            LikertScale scale = new LikertScale(this);
            scaleguid = scale.Guid;
            scale.SetBounds(new RectangleF(Left, Top, Width, 40));
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            Type = DecisionType.Survey;
            SupportedFeedbackTypes = FeedbackType.None | FeedbackType.Correctness;
            SupportedScoreTypes = ScoreType.Points;
        }

        /// <summary>The scale the statements are rated on.</summary>
        public LikertScale LikertScale
        {
            // Null before a scale exists, when Shapes is null, or when the Guid no longer finds a
            // LikertScale, so every caller must check.
            get { return scaleguid == Guid.Empty || Shapes == null ? null : Shapes.Find(scaleguid) as LikertScale; }
        }

        /// <summary>Gives the scale the five labels from Strongly Disagree to Strongly Agree.</summary>
        public void InitScale()
        {
            LikertScale scale = LikertScale;
            if (scale == null)
                return;
            // Clearing first makes repeated calls replace the labels instead of adding a second
            // set.
            scale.ScaleItems.Clear();
            foreach (string label in defaultlabels)
                scale.ScaleItems.Add(new Answer(this, label));
            // Runs after the labels change so the scale can rebuild from them.
            scale.UpdateScale();
        }

        /// <summary>The statements go in rows below the scale.</summary>
        protected override RectangleF GetChoicesRectangle(RectangleF layoutRectangle)
        {
            LikertScale scale = LikertScale;
            // Example: a 200-high layout with a 40-high scale gives the statements a rectangle 40
            // lower and 160 high; Math.Max keeps the height at least 1 when the scale is taller
            // than the layout.
            float h = scale != null ? scale.Height : 0;
            return new RectangleF(layoutRectangle.Left, layoutRectangle.Top + h, layoutRectangle.Width, Math.Max(1, layoutRectangle.Height - h));
        }

        /// <summary>Puts the scale on top, as wide as the decision.</summary>
        public override void PerformLayout(RectangleF layoutRectangle)
        {
            // The base layout runs first; the scale then keeps its own height and takes only the
            // new left, top and width.
            base.PerformLayout(layoutRectangle);
            LikertScale scale = LikertScale;
            if (scale != null)
                scale.SetBounds(new RectangleF(layoutRectangle.Left, layoutRectangle.Top, layoutRectangle.Width, scale.Height));
        }

        /// <summary>The interaction also holds the scale, label by label.</summary>
        public override Zaldaren.Chico.ccInteraction GetInteractionObject(Zaldaren.Design.Publish.Player.IPublishService service, Zaldaren.Chico.ccSlide slide)
        {
            Zaldaren.Chico.ccInteraction interaction = base.GetInteractionObject(service, slide);
            LikertScale scale = LikertScale;
            if (scale != null)
            {
                foreach (IChoice item in scale.ScaleItems)
                {
                    // One response per scale item, in scale order, holding only its plain text.
                    Zaldaren.Chico.ccResponse label = new Zaldaren.Chico.ccResponse();
                    label.Text = item.PlainText;
                    interaction.Scale.Add(label);
                }
            }
            return interaction;
        }

        protected Likert(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Only the Guid is stored; after loading, LikertScale finds the shape from it.
            info.AddValue("scaleguid", scaleguid);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            // An entry that the base class did not take and that is not the scale Guid is reported
            // as unhandled.
            if (entry.Name != "scaleguid")
                return false;
            scaleguid = (Guid)entry.Value;
            return true;
        }
    }
}
