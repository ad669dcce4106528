/*
 * Draws a polygon through stored points, stretched to fit the shape's bounds. The points stay in
 * their own units. The constructor and GetPath both take the largest X and Y, each at least 1, as
 * the extent that maps onto the width and height of the bounds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Simple
{
    /// <summary>
    /// A figure through the given points, scaled to the shape's bounds.
    /// </summary>
    [Serializable]
    public class FreeformShape : DrawingShape
    {
        private PointF[] points;

        public FreeformShape(Slide slide, PointF[] points)
            : base(slide)
        {
            // The caller's array is copied, so later changes to it do not move the figure.
            this.points = (PointF[])points.Clone();
            float r = 1, b = 1;
            foreach (PointF p in points)
            {
                r = Math.Max(r, p.X);
                b = Math.Max(b, p.Y);
            }
            // The shape starts as large as the points' extent; example: points reaching (50, 20)
            // give a 50 by 20 shape.
            SetBounds(new RectangleF(Left, Top, r, b));
        }

        protected override GraphicsPath GetPath(RectangleF bounds)
        {
            // Starting at 1 avoids dividing by zero when every point lies at or below 0.
            float r = 1, b = 1;
            foreach (PointF p in points)
            {
                r = Math.Max(r, p.X);
                b = Math.Max(b, p.Y);
            }
            PointF[] pts = new PointF[points.Length];
            for (int i = 0; i < pts.Length; i++)
                pts[i] = new PointF(bounds.Left + points[i].X / r * bounds.Width, bounds.Top + points[i].Y / b * bounds.Height);
            GraphicsPath path = new GraphicsPath();
            // Fewer than two points leave the path empty, so nothing is drawn.
            if (pts.Length > 1)
                path.AddPolygon(pts);
            return path;
        }

        protected FreeformShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("points", points);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            if (entry.Name != "points")
                return false;
            points = (PointF[])entry.Value;
            return true;
        }
    }
}
