using System;

namespace Zaldaren.Design
{
    /// <summary>
    /// A link on a run of a text box's text, given by its position and length.
    /// </summary>
    [Serializable]
    public class TextHyperlink : HyperlinkBase
    {
        private readonly int position;
        private readonly int length;

        public TextHyperlink(int id, string text, int position, int length)
            : base(id)
        {
            this.position = position;
            this.length = length;
        }

        public int Position
        {
            get { return position; }
        }

        public int Length
        {
            get { return length; }
        }
    }
}
