using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Zaldaren.Design;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// Single-font text box that its SpellChecker checks, with AutoCorrect and a bounded undo.
    /// </summary>
    public class TextBoxEx : RichTextBox
    {
        private SpellChecker spellchecker;
        private int undolength = 100;
        private TextUndoBuffer undoredo;

        public TextBoxEx()
        {
            DetectUrls = false;
            AutoWordSelection = false;
        }

        /// <summary>The engine that checks the text as it is typed; null for none, and then no AutoCorrect.</summary>
        public SpellChecker SpellChecker
        {
            get { return spellchecker; }
            set
            {
                spellchecker = value;
                Invalidate();
            }
        }

        private const int WM_PAINT = 0x000F;

        /// <summary>Repaints the whole box, so the marks of words since corrected go.</summary>
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (spellchecker != null)
                Invalidate();
        }

        /// <summary>A space or punctuation typed after a word of the AutoCorrect list puts the word's replacement in its place.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (spellchecker != null && (char.IsWhiteSpace(e.KeyChar) || char.IsPunctuation(e.KeyChar) && e.KeyChar != '\''))
            {
                Match typed = Regex.Match(Text.Substring(0, SelectionStart), @"[\p{L}\d']+$");
                string with;
                if (typed.Success && Workspace.Settings.AutoCorrect.TryGetValue(typed.Value, out with))
                {
                    Select(typed.Index, typed.Length);
                    SelectedText = with;
                }
            }
            base.OnKeyPress(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && spellchecker != null && TextLength > 0)
                MarkMistakes();
        }

        /// <summary>Draws a red wavy line under each misspelt word, over the painted text.</summary>
        private void MarkMistakes()
        {
            try
            {
                using (Graphics g = CreateGraphics())
                {
                    string text = Text;
                    foreach (int[] r in spellchecker.FindMistakes(text))
                    {
                        Point a = GetPositionFromCharIndex(r[0]);
                        Point b = GetPositionFromCharIndex(r[0] + r[1] - 1);
                        int right = b.X + TextRenderer.MeasureText(g, text.Substring(r[0] + r[1] - 1, 1), Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                        int y = a.Y + Font.Height - 1;
                        for (int x = a.X; x + 2 <= right; x += 2)
                            g.DrawLine(Pens.Red, x, y + ((x - a.X) / 2 % 2), x + 2, y + 1 - ((x - a.X) / 2 % 2));
                    }
                }
            }
            catch (IOException)
            {
                // Without its dictionary the box marks nothing; the spelling check tells why.
                spellchecker = null;
            }
        }

        /// <summary>Number of undo steps kept.</summary>
        public int UndoLength
        {
            get { return undolength; }
            set { undolength = value; }
        }

        public TextUndoBuffer UndoRedo
        {
            get
            {
                if (undoredo == null)
                    undoredo = new TextUndoBuffer(this);
                return undoredo;
            }
        }
    }
}
