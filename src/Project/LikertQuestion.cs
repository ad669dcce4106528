/*
 * Defines the Likert scale question slide with a Likert decision. After the base initializes the
 * decision, InitDecision sets up its scale, and the layout mode picks one of two master layouts.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing;
using Zaldaren.Design.Shapes.Decisions;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class LikertQuestion : Question, ISerializable, IDeserializationCallback
    {
        public LikertQuestion(QuestionGroup questionGroup)
            : base(questionGroup)
        {
        }

        public override QuestionTypes QuestionType
        {
            get
            {
                return QuestionTypes.Likert;
            }
        }

        /// <summary>
        /// Media mode gets one fixed layout, and every other mode gets a second one.
        /// </summary>
        protected override void OnLayoutModeChanged()
        {
            base.OnLayoutModeChanged();

            if (this.LayoutMode == QuestionLayoutMode.Media)
            {
                // set the layout based on the loaded layout mode
                var id = new Guid("8A4DCDF6-08BE-415d-838E-661CB18BD046");
                this.Layout = MasterSlide.GetLayout(id);
            }
            else
            {
                var id = new Guid("13209338-6E3A-4346-B7CC-62616879D538");
                this.Layout = MasterSlide.GetLayout(id);
            }
        }

        /// <summary>
        /// Base initialization runs first. InitScale is then called only if the decision really is
        /// a Likert, so a decision of another type is left as it is.
        /// </summary>
        protected override void InitDecision()
        {
            base.InitDecision();

            Likert litem = this.Decision as Likert;
            if (litem != null)
            {
                litem.InitScale();
            }
        }

        /// <summary>
        /// Creates the default IDecision for this slide.
        /// </summary>
        protected override IDecision CreateIDecision()
        {
            Likert lk = new Likert(this);
            return lk;
        }

        public override string QuestionTypeDescription
        {
            get
            {
                return "Likert Scale Question";
            }
        }

        #region ISerialization

        /// <summary>
        /// Both serialization directions go through Question; only GetObjectData is overridden, and
        /// it just calls the base.
        /// </summary>
        protected LikertQuestion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
