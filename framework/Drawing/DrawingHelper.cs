using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Drawing
{
    /// <summary>
    /// Drawing of the framework's common decorations.
    /// </summary>
    public static class DrawingHelper
    {
        /// <summary>
        /// Draws the rule of a group header: an etched line from the end of the label's text to
        /// the right edge of its parent, at the label's middle.
        /// </summary>
        public static void DrawGroupHeader(Graphics g, Control label)
        {
            if (label == null || !label.Visible)
                return;
            Size text = TextRenderer.MeasureText(g, label.Text, label.Font);
            int x = label.Left + text.Width + 4;
            int y = label.Top + label.Height / 2;
            int right = label.Parent != null ? label.Parent.ClientSize.Width - 8 : label.Right;
            if (right <= x)
                return;
            using (Pen dark = new Pen(Color.FromArgb(197, 200, 209)))
                g.DrawLine(dark, x, y, right, y);
            g.DrawLine(Pens.White, x, y + 1, right, y + 1);
        }
    }
}
