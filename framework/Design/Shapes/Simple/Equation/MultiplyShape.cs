/*
 * Outlines a multiplication sign as one twelve-point polygon, which DrawingShape then fills and
 * strokes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Simple.Equation
{
    /// <summary>
    /// A multiplication sign: a cross of two bars a quarter of the shape thick.
    /// </summary>
    [Serializable]
    public class MultiplyShape : DrawingShape
    {
        public MultiplyShape(Slide slide)
            : base(slide)
        {
        }

        protected override GraphicsPath GetPath(RectangleF r)
        {
            // The bar thickness is a quarter of the shorter side; example: a 100 by 60 shape gives
            // t = 15 and d = 7.5.
            float t = Math.Min(r.Width, r.Height) / 4;
            float cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2;
            float d = t / 2;
            // The points run clockwise from the top-left arm. Each corner gives two points d in
            // from the corner, and between arms a point d from the centre marks the inner notch.
            PointF[] pts = new PointF[]
            {
                new PointF(r.Left, r.Top + d), new PointF(r.Left + d, r.Top), new PointF(cx, cy - d),
                new PointF(r.Right - d, r.Top), new PointF(r.Right, r.Top + d), new PointF(cx + d, cy),
                new PointF(r.Right, r.Bottom - d), new PointF(r.Right - d, r.Bottom), new PointF(cx, cy + d),
                new PointF(r.Left + d, r.Bottom), new PointF(r.Left, r.Bottom - d), new PointF(cx - d, cy)
            };
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(pts);
            return path;
        }

        protected MultiplyShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
