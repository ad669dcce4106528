using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Runtime.InteropServices
{
    /// <summary>
    /// Measures and converts rich text without showing it, on a hidden rich text box.
    /// </summary>
    public class TextDraw : IDisposable
    {
        private readonly RichTextBox box = new RichTextBox();

        /// <summary>The text, as RTF (plain text is taken as it is).</summary>
        public string RTFText
        {
            get { return box.Rtf; }
            set
            {
                string text = value ?? string.Empty;
                if (text.StartsWith(@"{\rtf"))
                    box.Rtf = text;
                else
                    box.Text = text;
            }
        }

        public string GetPlainText()
        {
            return box.Text;
        }

        /// <summary>The height the text takes when wrapped to the width, in pixels.</summary>
        public int GetNaturalHeight(int width)
        {
            Size size = TextRenderer.MeasureText(box.Text.Length == 0 ? " " : box.Text, box.Font, new Size(Math.Max(width, 1), 0), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            return size.Height;
        }

        public void Dispose()
        {
            box.Dispose();
        }
    }
}
