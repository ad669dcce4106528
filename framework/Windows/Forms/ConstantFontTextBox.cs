using System.Drawing;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A rich text box for question and feedback text that shows new text in a fixed display font
    /// and colour, whatever font the surrounding form uses.
    /// </summary>
    public class ConstantFontTextBox : RichTextBoxEx
    {
        private Font displayFont;
        private Color displayForeColor = Color.Black;

        /// <summary>The font new and unformatted text is shown in.</summary>
        public Font DisplayFont
        {
            get { return displayFont != null ? displayFont : Font; }
            set
            {
                displayFont = value;
                if (value != null)
                    Font = value;
            }
        }

        /// <summary>The colour new and unformatted text is shown in.</summary>
        public Color DisplayForeColor
        {
            get { return displayForeColor; }
            set
            {
                displayForeColor = value;
                ForeColor = value;
            }
        }
    }
}
