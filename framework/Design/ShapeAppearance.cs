/*
 * Keeps a shape's drawing settings as four setting objects plus a line type, with defaults of a
 * transparent fill, a black outline of width 1 and a transparent shadow with zero blur and
 * distance. The four objects can only be read, so callers change a setting through the object's
 * own properties. Reset puts in new objects, so a reference taken before Reset no longer changes
 * this appearance. Every class here is marked Serializable, so the whole appearance can be
 * serialized together.
 */
using System;
using System.Drawing;

namespace Zaldaren.Design
{
    /// <summary>
    /// How a shape is drawn: its fill, outline and shadow.
    /// </summary>
    [Serializable]
    public class ShapeAppearance
    {
        /// <summary>
        /// These four objects are replaced only by Reset; everything else edits them in place.
        /// </summary>
        private SolidFill solidfill = new SolidFill();
        private SolidLine solidline = new SolidLine();
        private LineStyle linestyle = new LineStyle();
        private Shadow shadow = new Shadow();
        private LineType linetype = LineType.Solid;

        public SolidFill SolidFill
        {
            get { return solidfill; }
        }

        public SolidLine SolidLine
        {
            get { return solidline; }
        }

        public LineStyle LineStyle
        {
            get { return linestyle; }
        }

        public Shadow Shadow
        {
            get { return shadow; }
        }

        /// <summary>
        /// Unlike the four objects above, the line type is a plain value and has a setter.
        /// </summary>
        public LineType LineType
        {
            get { return linetype; }
            set { linetype = value; }
        }

        /// <summary>Puts every setting back to its default.</summary>
        public void Reset()
        {
            // Fresh instances bring back each class's field defaults rather than clearing values
            // one by one.
            solidfill = new SolidFill();
            solidline = new SolidLine();
            linestyle = new LineStyle();
            shadow = new Shadow();
            linetype = LineType.Solid;
        }
    }

    /// <summary>A fill of one colour (transparent by default).</summary>
    [Serializable]
    public class SolidFill
    {
        /// <summary>
        /// Transparent, so a new shape draws no fill until a colour is set.
        /// </summary>
        private ThemeColor color = ThemeColor.FromColor(System.Drawing.Color.Transparent);

        public ThemeColor Color
        {
            get { return color; }
            set { color = value; }
        }
    }

    /// <summary>An outline of one colour (black by default).</summary>
    [Serializable]
    public class SolidLine
    {
        private ThemeColor color = ThemeColor.FromColor(System.Drawing.Color.Black);

        public ThemeColor Color
        {
            get { return color; }
            set { color = value; }
        }
    }

    /// <summary>The width of an outline.</summary>
    [Serializable]
    public class LineStyle
    {
        private float linewidth = 1;

        public float LineWidth
        {
            get { return linewidth; }
            set { linewidth = value; }
        }
    }

    /// <summary>A drop shadow: its colour, blur and distance (0: no shadow).</summary>
    [Serializable]
    public class Shadow
    {
        /// <summary>
        /// Blur and distance start at zero because floats default to zero.
        /// </summary>
        private ThemeColor color = ThemeColor.FromColor(System.Drawing.Color.Transparent);
        private float blur;
        private float distance;

        public ThemeColor Color
        {
            get { return color; }
            set { color = value; }
        }

        public float Blur
        {
            get { return blur; }
            set { blur = value; }
        }

        public float Distance
        {
            get { return distance; }
            set { distance = value; }
        }
    }
}
