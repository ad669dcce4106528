using System;
using System.Drawing;
using System.Runtime.Serialization;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// The rating scale of a Likert question: its labels, shown above the statements, and
    /// whether the points of the scale are numbered.
    /// </summary>
    [Serializable]
    public class LikertScale : Shape
    {
        private AnswerCollection scaleitems = new AnswerCollection();
        private bool shownumbers;

        public LikertScale(DecisionBase decision)
            : base(decision.Slide)
        {
            Parent = decision;
            scaleitems.Decision = decision;
        }

        /// <summary>The labels of the scale, from the first point to the last.</summary>
        public AnswerCollection ScaleItems
        {
            get
            {
                // A copy put back by undo is read before it is on the slide; it finds its decision once it is.
                if (scaleitems.Decision == null)
                    scaleitems.Decision = Parent as IDecision;
                return scaleitems;
            }
        }

        public bool ShowNumbers
        {
            get { return shownumbers; }
            set
            {
                if (shownumbers == value)
                    return;
                AddHistory();
                shownumbers = value;
                MakeDirty();
            }
        }

        /// <summary>The font the labels are shown in as tooltips.</summary>
        public Font DefaultTooltipFont
        {
            get { return new Font("Arial", 11); }
        }

        /// <summary>Sizes the scale to its labels after they were changed: one column of 80 per label.</summary>
        public void UpdateScale()
        {
            SetBounds(new RectangleF(Left, Top, Math.Max(80, scaleitems.Count * 80), Height));
            MakeDirty();
        }

        protected override void Paint(Graphics g, RectangleF bounds, Zaldaren.Drawing.Imaging.PaintState state)
        {
            if (scaleitems.Count == 0)
                return;
            float w = bounds.Width / scaleitems.Count;
            using (Font font = DefaultTooltipFont)
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                for (int i = 0; i < scaleitems.Count; i++)
                {
                    string label = shownumbers ? (i + 1) + ". " + scaleitems[i].PlainText : scaleitems[i].PlainText;
                    g.DrawString(label, font, Brushes.Black, new RectangleF(bounds.Left + i * w, bounds.Top, w, bounds.Height), sf);
                }
            }
        }

        protected LikertScale(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            Answer[] items = new Answer[scaleitems.Count];
            for (int i = 0; i < items.Length; i++)
                items[i] = scaleitems[i];
            info.AddValue("scaleitems", items);
            info.AddValue("shownumbers", shownumbers);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            if (entry.Name == "scaleitems")
            {
                scaleitems.Clear();
                foreach (Answer a in (Answer[])entry.Value)
                    scaleitems.Add(a);
                return true;
            }
            return Serialization.GetBoolean(entry, c, "shownumbers", ref shownumbers);
        }

        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            scaleitems.Decision = Parent as IDecision;
        }
    }
}
