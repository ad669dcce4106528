using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Drawing.Text
{
    /// <summary>
    /// Making fonts by name, and the definitions of the font names known on this machine.
    /// </summary>
    public static class Fonts
    {
        private static FontNameDefinitions definitions;

        public static FontNameDefinitions Definitions
        {
            get
            {
                if (definitions == null)
                    definitions = new FontNameDefinitions();
                return definitions;
            }
        }

        /// <summary>
        /// A font of the family at the size in points, in the first style the family has
        /// (regular first); the control font's family when the name is unknown. The caller owns it.
        /// </summary>
        public static Font CreateDefaultFont(string name, float size)
        {
            FontNameDefinition definition = Definitions.GetFontNameDefinition(name);
            FontFamily family = definition != null ? definition.Font.FontFamily : Control.DefaultFont.FontFamily;
            return new Font(family, size, FirstStyle(family), GraphicsUnit.Point);
        }

        internal static FontStyle FirstStyle(FontFamily family)
        {
            foreach (FontStyle style in new FontStyle[] { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic })
            {
                if (family.IsStyleAvailable(style))
                    return style;
            }
            return FontStyle.Regular;
        }
    }
}
