using System.Drawing;

namespace Zaldaren.Drawing.Imaging
{
    /// <summary>
    /// Geometry helpers for pictures.
    /// </summary>
    public static class ImagingHelper
    {
        /// <summary>The centre point of the rectangle.</summary>
        public static PointF CenterPt(Rectangle r)
        {
            return new PointF(r.Left + r.Width / 2F, r.Top + r.Height / 2F);
        }
    }
}
