namespace Zaldaren.Design
{
    /// <summary>
    /// An object whose state the undo history can take (Save) and put back (Restore).
    /// </summary>
    public interface IHistoryData
    {
        HistoryState Save();

        void Restore(HistoryState state);
    }
}
