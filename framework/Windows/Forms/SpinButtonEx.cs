/*
 * A number editor built on a framework button with a borderless TextBox inside, and an arrow strip
 * on the right. The float value is the master copy: ShowValue writes it into the box as formatted
 * text, and ParseText reads typed text back. ParseText runs on Leave, on Validated, on Enter and
 * before every step. Every assignment through Value is clamped to Minimum and Maximum and rounded
 * to DecimalPlaces. Between BeginInit and EndInit that clamping is suspended, so a designer can
 * set Value before the range; EndInit then applies the range once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Number entry drawn as a framework button: the number is typed into its box, or stepped
    /// by Increment with the arrows at its right (or the Up and Down keys and the mouse wheel).
    /// The text may carry a PostFix (such as "%"), and shows blank while Indeterminate.
    /// </summary>
    public class SpinButtonEx : ZaldarenButton, ISupportInitialize
    {
        /// <summary>
        /// Width of the arrow strip, shared by box layout, mouse hit testing and drawing.
        /// </summary>
        private const int ArrowWidth = 14;
        private readonly TextBox box = new TextBox();
        private float value;
        private float minimum;
        private float maximum = 100;
        private float increment = 1;
        private int decimalplaces;
        private bool alwaysshowdecimals = true;
        private bool indeterminate;
        private string postfix = string.Empty;
        /// <summary>
        /// True between BeginInit and EndInit; values are then stored as given.
        /// </summary>
        private bool initializing;

        public event EventHandler ValueChanged;

        public SpinButtonEx()
        {
            box.BorderStyle = BorderStyle.None;
            box.TextAlign = HorizontalAlignment.Left;
            box.KeyDown += new KeyEventHandler(box_KeyDown);
            box.Leave += delegate { ParseText(); };
            // Validated too: OK on a ribbon leaves the focus in the box (the editor validates its children).
            box.Validated += delegate { ParseText(); };
            // Each wheel event steps once by the sign of its delta, whatever the delta's size.
            box.MouseWheel += delegate(object sender, MouseEventArgs e) { Step(Math.Sign(e.Delta)); };
            Controls.Add(box);
            LayoutBox();
            ShowValue();
        }

        /// <summary>The number; it is kept between Minimum and Maximum and rounded to DecimalPlaces.</summary>
        public float Value
        {
            get { return value; }
            set
            {
                float v = initializing ? value : Clamp(value);
                // Leaving the Indeterminate state counts as a change. For example, setting Value
                // to 5 while it is 5 and indeterminate still raises ValueChanged.
                bool changed = v != this.value || indeterminate;
                this.value = v;
                indeterminate = false;
                ShowValue();
                if (changed && ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        public float Minimum
        {
            get { return minimum; }
            // A new range silently clamps the stored value; ValueChanged is not raised here.
            set { minimum = value; if (!initializing) this.value = Clamp(this.value); ShowValue(); }
        }

        public float Maximum
        {
            get { return maximum; }
            set { maximum = value; if (!initializing) this.value = Clamp(this.value); ShowValue(); }
        }

        /// <summary>Step of one arrow click.</summary>
        public float Increment
        {
            get { return increment; }
            set { increment = value; }
        }

        public int DecimalPlaces
        {
            get { return decimalplaces; }
            // The count is limited to 0 through 10. The stored value is not re-rounded here; only
            // the text changes.
            set { decimalplaces = Math.Max(0, Math.Min(10, value)); ShowValue(); }
        }

        /// <summary>False drops trailing zero decimals from the text (1.50 shows 1.5).</summary>
        public bool AlwaysShowDecimals
        {
            get { return alwaysshowdecimals; }
            set { alwaysshowdecimals = value; ShowValue(); }
        }

        /// <summary>True shows no number, for a value that differs among several items.</summary>
        public bool Indeterminate
        {
            get { return indeterminate; }
            set { indeterminate = value; ShowValue(); }
        }

        /// <summary>Text shown after the number.</summary>
        public string PostFix
        {
            get { return postfix; }
            set { postfix = value ?? string.Empty; ShowValue(); }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            // Applies the range that the designer set after Value.
            value = Clamp(value);
            ShowValue();
        }

        private float Clamp(float v)
        {
            // Example with range 0 to 100 and one decimal: 123.45 becomes 100, and 12.34 becomes
            // 12.3.
            v = Math.Max(minimum, Math.Min(maximum, v));
            return (float)Math.Round(v, decimalplaces);
        }

        private void ShowValue()
        {
            if (indeterminate)
            {
                box.Text = string.Empty;
                return;
            }
            // "F" plus the count, in the current culture. For example, two decimals turn 1.5 into
            // "1.50", or "1,50" where a comma is the separator.
            string text = value.ToString("F" + decimalplaces.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
            // "1.50" becomes "1.5", and "2.00" becomes "2." and then "2". With zero decimals
            // nothing is trimmed, so "100" keeps its zeros.
            if (!alwaysshowdecimals && decimalplaces > 0)
            {
                string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                text = text.TrimEnd('0');
                if (text.EndsWith(sep))
                    text = text.Substring(0, text.Length - sep.Length);
            }
            box.Text = text + postfix;
        }

        private void ParseText()
        {
            string text = box.Text.Trim();
            // The postfix is stripped before parsing, so "25%" is read as 25.
            if (postfix.Length > 0 && text.EndsWith(postfix))
                text = text.Substring(0, text.Length - postfix.Length);
            float v;
            // The parsed number goes through Value and is clamped and rounded. Unparsable text is
            // replaced by the current value.
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out v))
                Value = v;
            else
                ShowValue();
        }

        private void Step(int direction)
        {
            if (direction == 0 || !Enabled)
                return;
            // Typed text is taken first, so a step starts from it: typing 7 and pressing Up with
            // Increment 1 gives 8.
            ParseText();
            Value = value + direction * increment;
        }

        private void box_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Step(e.KeyCode == Keys.Up ? 1 : -1);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                ParseText();
                box.SelectAll();
                // SuppressKeyPress keeps Enter from reaching the box as a character. The selection
                // lets the next typing replace the whole number.
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        private void LayoutBox()
        {
            int h = box.PreferredHeight;
            // The box sits 3 pixels from the left and is centred vertically. Its width leaves the
            // arrow strip plus 5 pixels: at Width 80 the box is 61 wide. Math.Max keeps both
            // values positive on a tiny control.
            box.Bounds = new Rectangle(3, Math.Max(1, (Height - h) / 2), Math.Max(1, Width - ArrowWidth - 5), h);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutBox();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            box.Font = Font;
            LayoutBox();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // The box always stays white; BackColor paints only the arrow face in DoDraw.
            box.BackColor = Color.White;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            box.Enabled = Enabled;
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // A left press in the arrow strip steps up in the upper half and down in the lower
            // half; at Height 22, Y below 11 steps up.
            if (mevent.Button == MouseButtons.Left && mevent.X >= Width - ArrowWidth)
                Step(mevent.Y < Height / 2 ? 1 : -1);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Step(Math.Sign(e.Delta));
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus is forwarded to the box, so typing goes into it and replaces the whole number.
            box.Focus();
            box.SelectAll();
        }

        protected override void DoDraw(Graphics g)
        {
            Rectangle r = ClientRectangle;
            g.FillRectangle(Enabled ? Brushes.White : SystemBrushes.Control, r);
            // A darker frame marks a hovered or focused control.
            using (Pen pen = new Pen(IsMouseInControl || ContainsFocus ? Color.FromArgb(102, 128, 172) : Color.FromArgb(160, 166, 178)))
            {
                g.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
                // A vertical line separates the box from the arrow strip.
                g.DrawLine(pen, r.Width - ArrowWidth - 1, 0, r.Width - ArrowWidth - 1, r.Height);
            }
            using (SolidBrush face = new SolidBrush(BackColor))
                g.FillRectangle(face, r.Width - ArrowWidth, 1, ArrowWidth - 1, r.Height - 2);
            Brush arrow = Enabled ? Brushes.Black : SystemBrushes.GrayText;
            int cx = r.Width - ArrowWidth / 2 - 1;
            // The arrows sit around a quarter and three quarters of the height. At Height 24 that
            // is 6 and 18; the up triangle has its base at y 8 and its apex at y 4.
            int top = r.Height / 4, bottom = r.Height * 3 / 4;
            g.FillPolygon(arrow, new Point[] { new Point(cx - 3, top + 2), new Point(cx + 4, top + 2), new Point(cx, top - 2) });
            g.FillPolygon(arrow, new Point[] { new Point(cx - 3, bottom - 2), new Point(cx + 4, bottom - 2), new Point(cx, bottom + 2) });
        }
    }
}
