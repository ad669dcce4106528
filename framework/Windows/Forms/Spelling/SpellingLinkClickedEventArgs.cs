using System;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// Raised when the user follows the link of a block with a mistake; the handler sets
    /// Recheck when the text was edited and must be checked again.
    /// </summary>
    public class SpellingLinkClickedEventArgs : EventArgs
    {
        private readonly IBlock block;
        private bool recheck;

        public SpellingLinkClickedEventArgs(IBlock block)
        {
            this.block = block;
        }

        /// <summary>The block whose link was followed.</summary>
        public IBlock Block
        {
            get { return block; }
        }

        public bool Recheck
        {
            get { return recheck; }
            set { recheck = value; }
        }
    }

    public delegate void SpellingLinkClickedEventHandler(object sender, SpellingLinkClickedEventArgs e);
}
