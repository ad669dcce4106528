/*
 * A label that can paint its text twice, once shifted by one pixel in the shadow colour and once
 * on top in the normal colour. It can also be bound to a command that supplies its text and runs
 * on click. When no shadow colour is set, or an image is shown, painting is left to the standard
 * label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Label that may draw its text over a shadow and run a command when clicked.
    /// </summary>
    public class LabelEx : Label
    {
        private Color shadowcolor = Color.Empty;
        private ICommand command;

        /// <summary>Colour of a one-pixel text shadow; Empty draws none.</summary>
        public Color ShadowColor
        {
            get { return shadowcolor; }
            set { shadowcolor = value; Invalidate(); }
        }

        /// <summary>Command executed on click; its text becomes the label's text.</summary>
        public ICommand Command
        {
            get { return command; }
            set
            {
                command = value;
                // A null command leaves the current text unchanged.
                if (command != null)
                    Text = command.Text;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A disabled label runs nothing, even when a click arrives.
            if (command != null && Enabled)
                command.Execute();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With an image the standard painting is used, because the shadow path draws text
            // only.
            if (shadowcolor.IsEmpty || Image != null)
            {
                base.OnPaint(e);
                return;
            }
            // The label's ContentAlignment is translated into TextRenderer flags so that the
            // shadowed text keeps the same placement.
            TextFormatFlags flags = TextFormatFlags.WordBreak | ContentFlags(TextAlign);
            if (!UseMnemonic)
                flags |= TextFormatFlags.NoPrefix;
            Rectangle r = ClientRectangle;
            // The shadow is drawn one pixel right and down, then the rectangle is moved back so
            // the main text covers it.
            r.Offset(1, 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, shadowcolor, flags);
            r.Offset(-1, -1);
            // A disabled label draws its text in GrayText, but the shadow stays in its own colour.
            TextRenderer.DrawText(e.Graphics, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }

        /// <summary>
        /// Each ContentAlignment value is a single bit, so masking with the three values of a row
        /// or column tests membership. Top and Left need no flag because they are TextRenderer's
        /// defaults; for example, BottomRight gives Bottom | Right.
        /// </summary>
        private static TextFormatFlags ContentFlags(ContentAlignment align)
        {
            TextFormatFlags f = TextFormatFlags.Default;
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                f |= TextFormatFlags.VerticalCenter;
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                f |= TextFormatFlags.Bottom;
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                f |= TextFormatFlags.HorizontalCenter;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                f |= TextFormatFlags.Right;
            return f;
        }
    }
}
