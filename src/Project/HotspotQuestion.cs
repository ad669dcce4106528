/*
 * Defines the hotspot question slide, whose decision is a Hotspot created by CreateIDecision. Its
 * master layout is one fixed layout, chosen the same way in media and non-media modes.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing;
using Zaldaren.Design.Shapes.Decisions;

namespace Zaldaren.Quizmaker.Project
{
    [Serializable]
    public class HotspotQuestion : Question, ISerializable, IDeserializationCallback
    {
        public HotspotQuestion(QuestionGroup questionGroup)
            : base(questionGroup)
        {
        }

        public override QuestionTypes QuestionType
        {
            get
            {
                return QuestionTypes.Hotspot;
            }
        }

        /// <summary>
        /// Creates the default IDecision for this slide.
        /// </summary>
        protected override IDecision CreateIDecision()
        {
            // The Hotspot is built from this slide alone; no choices are added here.
            Hotspot hs = new Hotspot(this);
            return hs;
        }
        /// <summary>
        /// Ignores the layout mode and sets one fixed layout after the base handling. The same ID
        /// is used for ExplanationQuestion's non-media layout.
        /// </summary>
        protected override void OnLayoutModeChanged()
        {
            base.OnLayoutModeChanged();

            // set the layout based on the loaded layout mode
            var id = new Guid("a791f120-2474-41e8-a358-c051db62dbd0");
            this.Layout = MasterSlide.GetLayout(id);
        }

        public override void ResetDecision()
        {
            base.ResetDecision();

            Hotspot hs = this.Decision as Hotspot;
        }

        public override string QuestionTypeDescription
        {
            get
            {
                return "Hotspot Question";
            }
        }

        #region ISerialization

        /// <summary>
        /// Serialization only defers to Question; no hotspot-specific data is written or read here.
        /// </summary>
        protected HotspotQuestion(SerializationInfo info, StreamingContext context)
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
