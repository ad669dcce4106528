using System.Drawing;

namespace Zaldaren.Drawing.Text
{
    /// <summary>
    /// An installed font name, with a 10 point font of it in the first style it has.
    /// </summary>
    public class FontNameDefinition
    {
        private readonly string name;
        private readonly Font font;

        public FontNameDefinition(FontFamily family)
        {
            name = family.Name;
            font = new Font(family, 10F, Fonts.FirstStyle(family), GraphicsUnit.Point);
        }

        public string Name
        {
            get { return name; }
        }

        public Font Font
        {
            get { return font; }
        }
    }
}
