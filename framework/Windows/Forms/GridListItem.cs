namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// The grid's record of an item it shows: the item, its group, its place in the group, the
    /// row showing it and the grid.
    /// </summary>
    public class GridListItem
    {
        private readonly GridList gridlist;
        private readonly IGridListItem item;
        private IGridListGroup group;
        private int indexingroup;
        private GridListRow row;

        internal GridListItem(GridList gridList, IGridListItem item)
        {
            gridlist = gridList;
            this.item = item;
        }

        public GridList GridList
        {
            get { return gridlist; }
        }

        public IGridListItem Item
        {
            get { return item; }
        }

        public IGridListGroup Group
        {
            get { return group; }
            internal set { group = value; }
        }

        public int IndexInGroup
        {
            get { return indexingroup; }
            internal set { indexingroup = value; }
        }

        /// <summary>The row that shows the item; null while it is not shown.</summary>
        public GridListRow Row
        {
            get { return row; }
            internal set { row = value; }
        }
    }
}
