namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// A piece of text the spelling check reads and may correct, with the range of the mistake
    /// found in it.
    /// </summary>
    public interface IBlock
    {
        /// <summary>The text to check; setting it writes a correction back.</summary>
        string TextToSpellCheck { get; set; }

        /// <summary>Text of the link that leads the user to where the block's text is edited.</summary>
        string Link { get; set; }

        /// <summary>Start and length of the mistake last found in the text.</summary>
        void GetRange(ref int start, ref int length);
    }
}
