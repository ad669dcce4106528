namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A project a GridList shows: its groups, in order.
    /// </summary>
    public interface IGridListProject
    {
        IGridListGroup[] GridListGroups { get; }
    }
}
