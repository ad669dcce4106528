using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// The picture of a hotspot question, on which the hotspot areas are drawn.
    /// </summary>
    [Serializable]
    public class HotspotPicture : Picture
    {
        /// <summary>The fill of a hotspot area (half transparent).</summary>
        public static readonly Color HotspotColor = Color.FromArgb(96, 255, 0, 0);
        public const float HotspotLineThickness = 2;
        /// <summary>The room kept between the handles and a hotspot area.</summary>
        public const float HotspotMargin = 4;

        public HotspotPicture(Slide slide, string path)
            : base(slide, path)
        {
        }

        protected HotspotPicture(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
