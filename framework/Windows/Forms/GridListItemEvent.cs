namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// What the grid reports to an item: a value edited, or a link in a value clicked (the
    /// hyperlink ID follows as the first extra value).
    /// </summary>
    public enum GridListItemEvent
    {
        ValueChanged,
        Clicked
    }
}
