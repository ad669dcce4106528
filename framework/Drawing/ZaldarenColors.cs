using System.Drawing;

namespace Zaldaren.Drawing
{
    /// <summary>
    /// The colours the framework gives new content.
    /// </summary>
    public static class ZaldarenColors
    {
        /// <summary>Text colour of a new answer choice.</summary>
        public static Color ChoiceForeColor
        {
            get { return Color.Black; }
        }
    }
}
