namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// The owner of the pages a TabDialog shows: the pages, which one is active, whether the
    /// dialog may close, and the saving of its state when it does.
    /// </summary>
    public interface ITabs
    {
        TabCollection Tabs { get; }

        int ActiveTabIndex { get; set; }

        bool CanClose { get; }

        void SaveState();
    }
}
