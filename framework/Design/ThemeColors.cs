using System.Drawing;

namespace Zaldaren.Design
{
    /// <summary>The colours a theme gives text roles.</summary>
    public class ThemeColors
    {
        /// <summary>Colours of the default theme.</summary>
        public static readonly ThemeColors Default = new ThemeColors(Color.FromArgb(0, 0, 255));

        private readonly Color hyperlink;

        public ThemeColors(Color hyperlink)
        {
            this.hyperlink = hyperlink;
        }

        public Color Hyperlink
        {
            get { return hyperlink; }
        }
    }
}
