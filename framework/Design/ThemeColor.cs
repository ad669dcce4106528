using System;
using System.Drawing;

namespace Zaldaren.Design
{
    /// <summary>
    /// A colour that is either fixed or taken from the theme (a theme colour and a shade).
    /// </summary>
    [Serializable]
    public class ThemeColor
    {
        private Color color;
        private bool fromtheme;
        private ThemeColorType type;
        private int shade;

        private ThemeColor()
        {
        }

        public static ThemeColor FromColor(Color color)
        {
            ThemeColor c = new ThemeColor();
            c.color = color;
            return c;
        }

        /// <summary>A theme colour; shade lightens (positive) or darkens (negative) it in percent.</summary>
        public static ThemeColor FromTheme(ThemeColorType type, int shade)
        {
            ThemeColor c = new ThemeColor();
            c.fromtheme = true;
            c.type = type;
            c.shade = shade;
            return c;
        }

        /// <summary>The colour to draw with.</summary>
        public Color Color
        {
            get
            {
                if (!fromtheme)
                    return color;
                Color basecolor = type == ThemeColorType.TextMajor ? Color.Black : Color.White;
                int target = shade > 0 ? 255 : 0;
                float f = Math.Min(100, Math.Abs(shade)) / 100f;
                return Color.FromArgb((int)(basecolor.R + (target - basecolor.R) * f), (int)(basecolor.G + (target - basecolor.G) * f), (int)(basecolor.B + (target - basecolor.B) * f));
            }
        }
    }

    /// <summary>The colours a theme names.</summary>
    public enum ThemeColorType
    {
        TextMajor,
        Background
    }
}
