using System;

namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// A block over a plain string. OnChanged tells the owner that a correction was written into
    /// TextToSpellCheck; OnLinkClicked that the user followed the block's link.
    /// </summary>
    public class StringTextBlock : IBlock
    {
        private string text;
        private string link = string.Empty;
        private int rangestart;
        private int rangelength;

        public event SpellingLinkClickedEventHandler OnLinkClicked;

        public event EventHandler OnChanged;

        public StringTextBlock(string text)
        {
            this.text = text ?? string.Empty;
        }

        public string TextToSpellCheck
        {
            get { return text; }
            set
            {
                value = value ?? string.Empty;
                if (text != value)
                {
                    text = value;
                    if (OnChanged != null)
                        OnChanged(this, EventArgs.Empty);
                }
            }
        }

        public string Link
        {
            get { return link; }
            set { link = value ?? string.Empty; }
        }

        public void GetRange(ref int start, ref int length)
        {
            start = rangestart;
            length = rangelength;
        }

        /// <summary>The spelling check marks the mistake whose link is followed.</summary>
        internal void SetRange(int start, int length)
        {
            rangestart = start;
            rangelength = length;
        }

        internal void LinkClicked(SpellingLinkClickedEventArgs e)
        {
            if (OnLinkClicked != null)
                OnLinkClicked(this, e);
        }
    }
}
