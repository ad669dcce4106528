namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// A misspelt word found in a block: where it is, and the way to the place it is edited.
    /// </summary>
    public class SpellingMistake
    {
        private readonly IBlock block;
        private readonly int start;
        private readonly int length;
        private readonly string word;

        public SpellingMistake(IBlock block, int start, int length)
        {
            this.block = block;
            this.start = start;
            this.length = length;
            word = block.TextToSpellCheck.Substring(start, length);
        }

        public IBlock Block
        {
            get { return block; }
        }

        public string Word
        {
            get { return word; }
        }

        /// <summary>
        /// Follows the block's link with the mistake marked as its range; true when the text was
        /// edited and must be checked again.
        /// </summary>
        public bool Follow()
        {
            StringTextBlock sb = block as StringTextBlock;
            if (sb == null)
                return false;
            SpellingLinkClickedEventArgs e = new SpellingLinkClickedEventArgs(block);
            sb.SetRange(start, length);
            sb.LinkClicked(e);
            return e.Recheck;
        }

        /// <summary>Writes word in place of the mistake; the block tells its owner, which finds the mistake as its range.</summary>
        public void Correct(string word)
        {
            StringTextBlock sb = block as StringTextBlock;
            if (sb != null)
                sb.SetRange(start, length);
            block.TextToSpellCheck = block.TextToSpellCheck.Remove(start, length).Insert(start, word);
        }
    }
}
