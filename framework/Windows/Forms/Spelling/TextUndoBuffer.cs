namespace Zaldaren.Windows.Forms.Spelling
{
    /// <summary>
    /// The undo state of a TextBoxEx: DoClear forgets the steps, making the given
    /// (current) text the starting point.
    /// </summary>
    public class TextUndoBuffer
    {
        private readonly TextBoxEx owner;

        internal TextUndoBuffer(TextBoxEx owner)
        {
            this.owner = owner;
        }

        public void DoClear(string text)
        {
            owner.ClearUndo();
        }
    }
}
