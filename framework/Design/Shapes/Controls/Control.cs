/*
 * Models one choice of a decision as a text box that is a child of the decision, adding whether it
 * is correct, its feedback text, its points and whether it takes part in shuffling. Each setter
 * except IncludeInShuffle skips equal values, calls AddHistory before the change and MakeDirty
 * after it. GetObjectData writes the four fields under fixed keys, and SetObjectData reads them
 * back one entry at a time after the base class has had its turn.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// A choice of a decision shown as a control on the slide: its text, whether it is right,
    /// its feedback and points. The decision makes the kind of control its choices need.
    /// </summary>
    [Serializable]
    public class Control : TextBox, IChoice, IAnswer
    {
        private bool correct;
        private string feedbacktext = string.Empty;
        private int points;
        private bool includeinshuffle = true;

        /// <summary>
        /// The control is placed on the decision's slide and made a child of the decision through
        /// Parent.
        /// </summary>
        public Control(DecisionBase decision)
            : base(decision.Slide)
        {
            Parent = decision;
        }

        /// <summary>
        /// Plain choices hold no answers of their own, so this returns null and callers must allow
        /// for that.
        /// </summary>
        public virtual AnswerCollection Answers
        {
            get { return null; }
        }

        public bool Correct
        {
            get { return correct; }
            set
            {
                if (correct == value)
                    return;
                AddHistory();
                correct = value;
                MakeDirty();
            }
        }

        public string FeedbackText
        {
            get { return feedbacktext; }
            set
            {
                // A null value is stored as the empty string, so setting null while the text is
                // already empty changes nothing.
                if (value == null)
                    value = string.Empty;
                if (feedbacktext == value)
                    return;
                AddHistory();
                feedbacktext = value;
                MakeDirty();
            }
        }

        public int Points
        {
            get { return points; }
            set
            {
                if (points == value)
                    return;
                AddHistory();
                points = value;
                MakeDirty();
            }
        }

        public bool IncludeInShuffle
        {
            get { return includeinshuffle; }
            set
            {
                AddHistory();
                includeinshuffle = value;
            }
        }

        protected Control(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("correct", correct);
            info.AddValue("feedbacktext", feedbacktext);
            info.AddValue("points", points);
            info.AddValue("includeinshuffle", includeinshuffle);
        }

        /// <summary>
        /// The || chain stops at the first reader that reports it took the entry; false means no
        /// level of this class knows the entry's name.
        /// </summary>
        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            return base.SetObjectData(entry, c, context)
                || Serialization.GetBoolean(entry, c, "correct", ref correct)
                || Serialization.GetString(entry, c, "feedbacktext", ref feedbacktext)
                || Serialization.GetInt32(entry, c, "points", ref points)
                || Serialization.GetBoolean(entry, c, "includeinshuffle", ref includeinshuffle);
        }
    }
}
