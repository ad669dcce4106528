using System.Drawing;

namespace Zaldaren.Design
{
    /// <summary>The fonts a theme gives text roles.</summary>
    public class ThemeFonts
    {
        /// <summary>Fonts of the default theme.</summary>
        public static readonly ThemeFonts Default = new ThemeFonts(new Font("Arial", 12f));

        private readonly Font bodyStyle;

        public ThemeFonts(Font bodyStyle)
        {
            this.bodyStyle = bodyStyle;
        }

        /// <summary>The font of body text.</summary>
        public Font BodyStyle
        {
            get { return bodyStyle; }
        }
    }
}
