/*
 * Draws the header band of a dialog: a bold one-line title and a wrapped explanation below it, on
 * a white background that may fade into the application's header theme colour. Setting Title or
 * Content repaints the band.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// White band at the top of a dialog: a bold title with a line of explanation below it.
    /// </summary>
    public class InformationPanel : PanelEx
    {
        private string title = string.Empty;
        private string content = string.Empty;

        public InformationPanel()
        {
            BackColor = Color.White;
            Dock = DockStyle.Top;
            // 66 pixels fits the title row at y 10 to 28 and leaves 32 pixels of content from y 30
            // (66 - 34).
            Height = 66;
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? string.Empty; Invalidate(); }
        }

        public string Content
        {
            get { return content; }
            set { content = value ?? string.Empty; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The gradient is skipped when the theme colour equals the background, and when the
            // panel has no area, because a gradient brush cannot be built on an empty rectangle.
            if (ZaldarenApplication.HeaderThemeColor != BackColor && Width > 0 && Height > 0)
            {
                // An angle of 0 runs the gradient from left to right, from BackColor into the
                // theme colour.
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, BackColor, ZaldarenApplication.HeaderThemeColor, 0F))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            using (Font bold = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, title, bold, new Rectangle(16, 10, Width - 32, 18), ForeColor, TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            // The content is indented 12 pixels more than the title and wraps inside the remaining
            // height.
            TextRenderer.DrawText(e.Graphics, content, Font, new Rectangle(28, 30, Width - 44, Height - 34), ForeColor, TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak);
            // The bottom pixel row separates the band from the dialog below.
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }
    }
}
