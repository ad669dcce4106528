using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Simple.Lines
{
    /// <summary>
    /// A straight line from the top left to the bottom right of its bounds.
    /// </summary>
    [Serializable]
    public class LineShape : DrawingShape
    {
        public LineShape(Slide slide)
            : base(slide)
        {
        }

        protected override GraphicsPath GetPath(RectangleF bounds)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddLine(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
            return path;
        }

        protected LineShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
