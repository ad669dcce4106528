// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A vertical list of menu buttons; a separator line is drawn where the group name changes.
    /// </summary>
    public class Menu : FlowLayoutPanel
    {
        public Menu()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Margin = Padding.Empty;
        }

        public ControlCollection Items
        {
            get { return Controls; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Every item takes the width of the widest one.
            int width = 0;
            foreach (Control c in Controls)
                width = System.Math.Max(width, c.GetPreferredSize(Size.Empty).Width);
            foreach (Control c in Controls)
            {
                c.AutoSize = false;
                c.Size = new Size(width, c.GetPreferredSize(Size.Empty).Height);
            }
            base.OnLayout(levent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string group = null;
            foreach (Control c in Controls)
            {
                Button b = c as Button;
                if (b == null || !b.Visible) continue;
                if (group != null && (b.GroupName ?? string.Empty) != group)
                    e.Graphics.DrawLine(SystemPens.ControlDark, 2, b.Top - 1, Width - 3, b.Top - 1);
                group = b.GroupName ?? string.Empty;
            }
        }
    }
}
