/*
 * Paints figures for subclasses, each of which supplies only its outline through GetPath. Paint
 * fills and strokes that outline from the shape's Appearance. It draws in a fixed order, shadow
 * first, then fill, then outline, so each later layer covers the earlier ones.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A drawn figure, filled and outlined with its appearance; the kinds of figure give its
    /// outline.
    /// </summary>
    [Serializable]
    public abstract class DrawingShape : Shape
    {
        protected DrawingShape(Slide slide)
            : base(slide)
        {
        }

        /// <summary>The figure's outline inside the given bounds.</summary>
        protected abstract GraphicsPath GetPath(RectangleF bounds);

        protected override void Paint(Graphics g, RectangleF bounds, Zaldaren.Drawing.Imaging.PaintState state)
        {
            ShapeAppearance a = Appearance;
            using (GraphicsPath path = GetPath(bounds))
            {
                // The shadow is skipped when its offset is zero or its colour is fully
                // transparent.
                if (a.Shadow.Distance > 0 && a.Shadow.Color.Color.A > 0)
                {
                    using (GraphicsPath shadow = (GraphicsPath)path.Clone())
                    using (Matrix m = new Matrix())
                    using (Brush b = new SolidBrush(a.Shadow.Color.Color))
                    {
                        // The copy moves the same distance right and down; example: a distance of
                        // 3 shifts every point by (3, 3).
                        m.Translate(a.Shadow.Distance, a.Shadow.Distance);
                        shadow.Transform(m);
                        g.FillPath(b, shadow);
                    }
                }
                // A fully transparent fill draws nothing and leaves only the outline.
                if (a.SolidFill.Color.Color.A > 0)
                {
                    using (Brush b = new SolidBrush(a.SolidFill.Color.Color))
                        g.FillPath(b, path);
                }
                using (Pen p = new Pen(a.SolidLine.Color.Color, a.LineStyle.LineWidth))
                {
                    // Dash, Dot and DashDot map to the matching GDI+ styles; any other line type
                    // draws solid.
                    p.DashStyle = a.LineType == LineType.Dash ? DashStyle.Dash : a.LineType == LineType.Dot ? DashStyle.Dot : a.LineType == LineType.DashDot ? DashStyle.DashDot : DashStyle.Solid;
                    g.DrawPath(p, path);
                }
            }
        }

        protected DrawingShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
