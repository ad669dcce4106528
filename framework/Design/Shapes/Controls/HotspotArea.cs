/*
 * Defines clickable regions of a hotspot picture as controls that start out correct and are drawn
 * in the hotspot colour. The base class does the painting: it shrinks the bounds by half the line
 * width, asks the subclass for an outline through GetPath, then fills and strokes that outline.
 * The oval and the rectangle fit their outline to whatever bounds they get, while the polygon
 * keeps its points as fractions of its bounding box so it stretches when the shape is resized.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// An area of a hotspot picture that counts as a right click.
    /// </summary>
    [Serializable]
    public abstract class HotspotArea : Control
    {
        protected HotspotArea(DecisionBase decision)
            : base(decision)
        {
            // The line uses the same colour forced to full opacity, so the outline stays visible
            // while the fill keeps whatever alpha HotspotColor has.
            Appearance.SolidFill.Color = ThemeColor.FromColor(HotspotPicture.HotspotColor);
            Appearance.SolidLine.Color = ThemeColor.FromColor(Color.FromArgb(255, HotspotPicture.HotspotColor));
            Appearance.LineStyle.LineWidth = HotspotPicture.HotspotLineThickness;
            // Every area starts marked correct, since a click inside it is the right answer.
            Correct = true;
        }

        public override Size DefaultSize
        {
            get { return new Size(50, 50); }
        }

        /// <summary>The outline of the area inside the given bounds.</summary>
        protected abstract GraphicsPath GetPath(RectangleF bounds);

        protected override void Paint(Graphics g, RectangleF bounds, Zaldaren.Drawing.Imaging.PaintState state)
        {
            float lw = Appearance.LineStyle.LineWidth;
            // The stroke is centred on the path, so insetting by half the line width keeps it
            // inside the bounds; with bounds of 50 by 50 and a width of 2, the path fits a 48 by
            // 48 rectangle inset by 1.
            RectangleF inner = RectangleF.Inflate(bounds, -lw / 2, -lw / 2);
            // The path, brush and pen are disposed after drawing, so GetPath must return a new
            // path on each call.
            using (GraphicsPath path = GetPath(inner))
            using (Brush b = new SolidBrush(Appearance.SolidFill.Color.Color))
            using (Pen p = new Pen(Appearance.SolidLine.Color.Color, lw))
            {
                g.FillPath(b, path);
                g.DrawPath(p, path);
            }
        }

        protected HotspotArea(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>An oval hotspot area.</summary>
    [Serializable]
    public class HotspotOval : HotspotArea
    {
        public HotspotOval(DecisionBase decision)
            : base(decision)
        {
        }

        protected override GraphicsPath GetPath(RectangleF bounds)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(bounds);
            return path;
        }

        protected HotspotOval(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>A rectangular hotspot area.</summary>
    [Serializable]
    public class HotspotRectangle : HotspotArea
    {
        public HotspotRectangle(DecisionBase decision)
            : base(decision)
        {
        }

        protected override GraphicsPath GetPath(RectangleF bounds)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(bounds);
            return path;
        }

        protected HotspotRectangle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>A free-form hotspot area through the given points (in slide coordinates).</summary>
    [Serializable]
    public class HotspotPolygon : HotspotArea
    {
        private PointF[] points;

        public HotspotPolygon(DecisionBase decision, PointF[] points)
            : base(decision)
        {
            // Starts from extreme values so that the first point sets every edge of the bounding
            // box.
            float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
            foreach (PointF p in points)
            {
                l = Math.Min(l, p.X);
                t = Math.Min(t, p.Y);
                r = Math.Max(r, p.X);
                b = Math.Max(b, p.Y);
            }
            // The points are kept relative to the bounds, as fractions, so the shape scales.
            this.points = new PointF[points.Length];
            // For the points (10,20), (30,20) and (20,60), the box is 10..30 by 20..60 and the
            // stored fractions are (0,0), (1,0) and (0.5,1). A zero-width or zero-height box
            // stores 0 on that axis instead of dividing by zero.
            for (int i = 0; i < points.Length; i++)
                this.points[i] = new PointF(r > l ? (points[i].X - l) / (r - l) : 0, b > t ? (points[i].Y - t) / (b - t) : 0);
            // With no points the edges keep their starting extremes, so Location stays as the base
            // class set it.
            if (points.Length > 0)
                Location = RectangleF.FromLTRB(l, t, r, b);
        }

        protected override GraphicsPath GetPath(RectangleF bounds)
        {
            GraphicsPath path = new GraphicsPath();
            PointF[] pts = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                pts[i] = new PointF(bounds.Left + points[i].X * bounds.Width, bounds.Top + points[i].Y * bounds.Height);
            // Fewer than three points give an empty path, so nothing is drawn.
            if (pts.Length > 2)
                path.AddPolygon(pts);
            return path;
        }

        protected HotspotPolygon(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("polygon", points);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            if (entry.Name != "polygon")
                return false;
            points = (PointF[])entry.Value;
            return true;
        }
    }
}
