/*
 * A borderless tool window that is placed by its caller and hides itself when it is deactivated or
 * when Escape is pressed. UpdatePadding reserves room at the top for a 20-pixel title band and,
 * with a FixedSingle border, one pixel on each side. Docked children therefore never cover what
 * OnPaint draws there. PopupBorderStyle and ShowTitle both recompute that padding and repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Borderless window that drops down, optionally with its Text as a title,
    /// and closes itself when it loses the focus.
    /// </summary>
    public class Popup : Form
    {
        private const int TitleHeight = 20;
        private PopupBorderStyle popupborderstyle = PopupBorderStyle.FixedSingle;
        private bool showtitle = true;

        public Popup()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            // KeyPreview lets the form see Escape even while a child control has the focus.
            KeyPreview = true;
            BackColor = Color.FromArgb(249, 249, 249);
            Font = new Font("Tahoma", 8.25F);
            // Without ResizeRedraw, the border and title band would be drawn only in the newly
            // exposed areas after a resize.
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdatePadding();
        }

        public PopupBorderStyle PopupBorderStyle
        {
            get { return popupborderstyle; }
            set { popupborderstyle = value; UpdatePadding(); Invalidate(); }
        }

        /// <summary>True draws the Text as a title band at the top.</summary>
        public bool ShowTitle
        {
            get { return showtitle; }
            set { showtitle = value; UpdatePadding(); Invalidate(); }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (popupborderstyle == PopupBorderStyle.SystemBorder)
                    cp.Style |= 0x00800000; // WS_BORDER
                return cp;
            }
        }

        private void UpdatePadding()
        {
            // Only FixedSingle draws its own frame, so only it needs a pixel of padding.
            int border = popupborderstyle == PopupBorderStyle.FixedSingle ? 1 : 0;
            // Top is always recomputed; the other sides are only raised to at least the border
            // width, never lowered. For example, FixedSingle with a title on zero padding gives
            // Left 1, Top 21, Right 1, Bottom 1.
            Padding = new Padding(Padding.Left < border ? border : Padding.Left, border + (showtitle ? TitleHeight : 0), Math.Max(Padding.Right, border), Math.Max(Padding.Bottom, border));
        }

        /// <summary>Hides the popup.</summary>
        public void ClosePopup()
        {
            // Hide keeps the form and its controls, so the same popup can be shown again.
            Hide();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Clicking anywhere outside the popup deactivates it and so hides it.
            ClosePopup();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                ClosePopup();
                // The key is marked handled after hiding, and the base handler still runs.
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (showtitle)
            {
                // The band lies in the top padding that UpdatePadding reserved.
                Rectangle title = new Rectangle(0, 0, ClientSize.Width, TitleHeight);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(221, 231, 238)))
                    e.Graphics.FillRectangle(brush, title);
                using (Font bold = new Font(Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, Text, bold, Rectangle.Inflate(title, -6, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
            if (popupborderstyle == PopupBorderStyle.FixedSingle)
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
