namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// The spelling engine that text boxes and the spelling check share.
    /// PENDING(job 20): the checking itself (dictionary, suggestions, marking of mistakes).
    /// </summary>
    public class SpellChecker
    {
    }
}
