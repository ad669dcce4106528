/*
 * A rich text box whose display font and colour become both the control's defaults and, while it
 * is empty, the format of the text typed next.
 */
using System.Drawing;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Rich text box for short formatted texts (feedback, messages): new text takes DisplayFont
    /// and DisplayForeColor.
    /// </summary>
    public class PlainRichTextBox : RichTextBoxEx
    {
        private Font displayfont;
        private Color displayforecolor = Color.Black;

        public Font DisplayFont
        {
            // Falls back to the control's Font while no display font has been set.
            get { return displayfont ?? Font; }
            set
            {
                displayfont = value;
                if (value != null)
                {
                    Font = value;
                    // The selection format is set only on an empty box, so text that is already
                    // formatted keeps its own fonts.
                    if (TextLength == 0)
                        SelectionFont = value;
                }
            }
        }

        public Color DisplayForeColor
        {
            get { return displayforecolor; }
            set
            {
                displayforecolor = value;
                ForeColor = value;
                // As with the font, existing text keeps its colours; only an empty box takes the
                // new colour for new input.
                if (TextLength == 0)
                    SelectionColor = value;
            }
        }
    }
}
