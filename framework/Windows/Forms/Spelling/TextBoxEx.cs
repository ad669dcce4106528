using System.Windows.Forms;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// Single-font text box that its SpellChecker checks, with a bounded undo.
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

        /// <summary>The engine that checks the text as it is typed; null for none.</summary>
        public SpellChecker SpellChecker
        {
            // PENDING(job 20): marking mistakes as they are typed.
            get { return spellchecker; }
            set { spellchecker = value; }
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
