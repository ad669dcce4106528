// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A group of widgets on a ribbon tab, laid out left to right with its caption underneath.
    /// </summary>
    public class Chunk : Control
    {
        private readonly FlowLayoutPanel items = new FlowLayoutPanel();

        public Chunk()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            items.WrapContents = false;
            items.AutoSize = true;
            items.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            items.Location = new Point(2, 2);
            items.Layout += delegate { PerformLayout(); };
            Controls.Add(items);
            AutoSize = true;
            Margin = new Padding(0, 0, 2, 0);
        }

        public ControlCollection Items
        {
            get { return items.Controls; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int caption = TextRenderer.MeasureText(Text, Font).Width + 8;
            return new Size(System.Math.Max(items.PreferredSize.Width + 4, caption), 92);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (Parent != null) Parent.PerformLayout();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, Height - 18, Width, 18);
            TextRenderer.DrawText(e.Graphics, Text, Font, caption, SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.HidePrefix);
            e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, 4, Width - 1, Height - 4);
        }
    }
}
