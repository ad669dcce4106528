namespace Zaldaren.Chico
{
    /// <summary>
    /// Text of a stage object: fixed, or HTML in which the player expands variable references.
    /// </summary>
    public class ccTextData
    {
        private TextType type = TextType.Static;
        private string text = string.Empty;
        private string varText = string.Empty;
        private VAlignType vAlign = VAlignType.Top;

        public TextType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>The plain text shown.</summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>HTML with variable references, used when Type is Variable.</summary>
        public string VarText
        {
            get { return varText; }
            set { varText = value; }
        }

        public VAlignType VAlign
        {
            get { return vAlign; }
            set { vAlign = value; }
        }
    }
}
