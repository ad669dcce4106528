using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design
{
    /// <summary>
    /// The Slide view canvas. A plain stand-in for the slide renderer: it shows the slide's
    /// area and the outline of each shape, scaled to fit.
    /// </summary>
    public class Stage : LayeredImage
    {
        private Slide slide;

        public Stage()
        {
            BackColor = SystemColors.AppWorkspace;
        }

        /// <summary>The slide shown.</summary>
        public Slide Slide
        {
            get { return slide; }
            set
            {
                slide = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (slide == null)
                return;
            Size size = slide.Size;
            float scale = Math.Min((ClientSize.Width - 8f) / size.Width, (ClientSize.Height - 8f) / size.Height);
            if (scale <= 0)
                return;
            RectangleF page = new RectangleF((ClientSize.Width - size.Width * scale) / 2, (ClientSize.Height - size.Height * scale) / 2, size.Width * scale, size.Height * scale);
            e.Graphics.FillRectangle(Brushes.White, page);
            foreach (Shape shape in slide.Shapes)
            {
                RectangleF r = shape.Location;
                e.Graphics.DrawRectangle(shape.Selected ? Pens.Blue : Pens.Gray, page.X + r.X * scale, page.Y + r.Y * scale, r.Width * scale, r.Height * scale);
            }
        }
    }
}
