/*
 * Models a shape that holds RTF text together with its layout: alignment, wrapping, autofit, a
 * default font and a table of hyperlinks. Alignment, font size and font style each pair a value
 * with a has-flag, so the getter falls back to a default until a value is set once. Drawing,
 * measuring and publishing all work on PlainText, which is DisplayText stripped by
 * Answer.GetPlainText, while Text keeps the RTF. GetObjectData writes every field, flags included,
 * and SetObjectData reads enums and objects back through a switch and strings and booleans through
 * helper readers.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Zaldaren.Drawing;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// A shape that shows rich text: its RTF, alignment, default font and how it fits its text.
    /// </summary>
    [Serializable]
    public class TextBoxBase : Shape
    {
        /// <summary>
        /// Never null through the setter, which stores null as the empty string.
        /// </summary>
        private string text = string.Empty;
        private Autofit autofit = Autofit.None;
        private bool wraptext = true;
        private bool hasvalign;
        private bool hashalign;
        private VerticalAlign valign;
        private HorizontalAlign halign;
        private VerticalAlign defvalign = VerticalAlign.Middle;
        private HorizontalAlign defhalign = HorizontalAlign.Left;
        private bool hasfontsize;
        private float fontsize;
        private bool hasfontstyle;
        private FontStyle fontstyle;
        private HyperlinkTable hyperlinks = new HyperlinkTable();

        public TextBoxBase(Slide slide)
            : base(slide)
        {
        }

        /// <summary>The text as RTF.</summary>
        public virtual string Text
        {
            get { return text; }
            set
            {
                if (value == null)
                    value = string.Empty;
                // Only a real change calls AddHistory and MakeDirty, so assigning the same RTF
                // leaves the history alone.
                if (text != value)
                {
                    AddHistory();
                    text = value;
                    MakeDirty();
                }
            }
        }

        /// <summary>The RTF that is shown, which may differ from Text while publishing.</summary>
        public virtual string DisplayText
        {
            get { return Text; }
        }

        public string PlainText
        {
            get { return GetPlainTextCore(); }
        }

        /// <summary>
        /// Subclasses can override this to change what PlainText, drawing and measuring use; by
        /// default the displayed RTF is stripped to plain text.
        /// </summary>
        protected virtual string GetPlainTextCore()
        {
            return Answer.GetPlainText(DisplayText);
        }

        public Autofit Autofit
        {
            get { return autofit; }
            set { autofit = value; }
        }

        public bool WrapText
        {
            get { return wraptext; }
            set { wraptext = value; }
        }

        public HyperlinkTable Hyperlinks
        {
            get { return hyperlinks; }
        }

        public VerticalAlign VerticalAlign
        {
            // The fallback goes through the virtual DefaultVerticalAlign, so a subclass default
            // also applies while no value is set.
            get { return hasvalign ? valign : DefaultVerticalAlign; }
            // Setting any value, even one equal to the default, sets the flag, and from then on
            // changes to DefaultVerticalAlign no longer show here.
            set
            {
                valign = value;
                hasvalign = true;
            }
        }

        public HorizontalAlign HorizontalAlign
        {
            get { return hashalign ? halign : DefaultHorizontalAlign; }
            set
            {
                halign = value;
                hashalign = true;
            }
        }

        public virtual VerticalAlign DefaultVerticalAlign
        {
            get { return defvalign; }
            set { defvalign = value; }
        }

        public virtual HorizontalAlign DefaultHorizontalAlign
        {
            get { return defhalign; }
            set { defhalign = value; }
        }

        public override float DefaultFontSize
        {
            // Falls back to 12 points until a size has been set.
            get { return hasfontsize ? fontsize : 12; }
            set
            {
                fontsize = value;
                hasfontsize = true;
            }
        }

        public virtual FontStyle DefaultFontStyle
        {
            get { return hasfontstyle ? fontstyle : FontStyle.Regular; }
            set
            {
                fontstyle = value;
                hasfontstyle = true;
            }
        }

        public override Font DefaultFont
        {
            // A new Font is made on every read, so callers own it and should dispose it, as
            // ResizeToFitText and Paint do.
            get { return new Font("Arial", DefaultFontSize, DefaultFontStyle); }
        }

        /// <summary>
        /// Sizes the box to its text in the default font: the height to the wrapped text, and
        /// the width too when the text does not wrap. Whether the size was set by hand is kept.
        /// </summary>
        public void ResizeToFitText()
        {
            string plain = PlainText;
            // Empty text is measured as one space, so the box gets the height of one line rather
            // than zero.
            if (plain.Length == 0)
                plain = " ";
            SizeF size;
            // The 1 by 1 bitmap only supplies a Graphics to measure with; nothing is drawn on it.
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = DefaultFont)
            {
                // When the text wraps, lines are cut at the current width, with a floor of 1 so
                // that a box narrower than one unit can still be measured.
                size = wraptext ? g.MeasureString(plain, font, Math.Max(1, (int)Width)) : g.MeasureString(plain, font);
            }
            // Each measured size is rounded up and padded by 10, so a measured height of 37.2
            // becomes 38 + 10 = 48. A wrapping box keeps its width and changes only in height.
            float w = wraptext ? Width : (float)Math.Ceiling(size.Width) + 10;
            SetBounds(new RectangleF(Left, Top, w, (float)Math.Ceiling(size.Height) + 10));
        }

        protected override void Paint(Graphics g, RectangleF bounds, Zaldaren.Drawing.Imaging.PaintState state)
        {
            base.Paint(g, bounds, state);
            using (Font font = DefaultFont)
            using (StringFormat sf = new StringFormat())
            {
                // Center maps to Center and Right to Far, and any other value draws from the near
                // side; Middle and Bottom map the same way vertically.
                sf.Alignment = HorizontalAlign == HorizontalAlign.Center ? StringAlignment.Center : HorizontalAlign == HorizontalAlign.Right ? StringAlignment.Far : StringAlignment.Near;
                sf.LineAlignment = VerticalAlign == VerticalAlign.Middle ? StringAlignment.Center : VerticalAlign == VerticalAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
                if (!wraptext)
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                // Only the plain text is drawn, in black and in the default font, so RTF
                // formatting does not show here.
                g.DrawString(PlainText, font, Brushes.Black, bounds, sf);
            }
        }

        /// <summary>The player's data of the box also holds its text.</summary>
        protected override Zaldaren.Chico.ccObjData CreateObjectDataInstance(Zaldaren.Chico.ccStageObject stageobj, Zaldaren.Design.Publish.Player.IPublishService service, string fileName)
        {
            Zaldaren.Chico.ccObjData od = base.CreateObjectDataInstance(stageobj, service, fileName);
            // The same text is handed to the publish service through AddTextToEmbed.
            od.TextData.Text = PlainText;
            service.AddTextToEmbed(od.TextData.Text);
            return od;
        }

        #region Serialization

        protected TextBoxBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("text", text);
            info.AddValue("autofit", autofit);
            info.AddValue("wraptext", wraptext);
            info.AddValue("hasvalign", hasvalign);
            info.AddValue("valign", valign);
            info.AddValue("hashalign", hashalign);
            info.AddValue("halign", halign);
            info.AddValue("defvalign", defvalign);
            info.AddValue("defhalign", defhalign);
            info.AddValue("hasfontsize", hasfontsize);
            info.AddValue("fontsize", fontsize);
            info.AddValue("hasfontstyle", hasfontstyle);
            info.AddValue("fontstyle", fontstyle);
            info.AddValue("hyperlinks", hyperlinks);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            switch (entry.Name)
            {
                case "autofit": autofit = (Autofit)entry.Value; return true;
                case "valign": valign = (VerticalAlign)entry.Value; return true;
                case "halign": halign = (HorizontalAlign)entry.Value; return true;
                case "defvalign": defvalign = (VerticalAlign)entry.Value; return true;
                case "defhalign": defhalign = (HorizontalAlign)entry.Value; return true;
                case "fontsize": fontsize = c.ToSingle(entry.Value); return true;
                case "fontstyle": fontstyle = (FontStyle)entry.Value; return true;
                case "hyperlinks": hyperlinks = (HyperlinkTable)entry.Value; return true;
            }
            // Entries the switch does not match are tried against each helper in turn, and the
            // first one that reports a match ends the chain.
            return Serialization.GetString(entry, c, "text", ref text)
                || Serialization.GetBoolean(entry, c, "wraptext", ref wraptext)
                || Serialization.GetBoolean(entry, c, "hasvalign", ref hasvalign)
                || Serialization.GetBoolean(entry, c, "hashalign", ref hashalign)
                || Serialization.GetBoolean(entry, c, "hasfontsize", ref hasfontsize)
                || Serialization.GetBoolean(entry, c, "hasfontstyle", ref hasfontstyle);
        }

        #endregion
    }
}
