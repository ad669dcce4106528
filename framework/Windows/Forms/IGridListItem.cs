namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A row of a GridList: its values (matched to columns by data ID), its locks to the rows
    /// around it, and OnItemEvent, through which the grid reports edits and clicks.
    /// </summary>
    public interface IGridListItem
    {
        string ID { get; }

        GridListItemLinkType Link { get; set; }

        bool Visible { get; set; }

        GridListItemValues Values { get; }

        void OnItemEvent(GridListItemValue val, GridListItemEvent eventType, params object[] values);
    }
}
