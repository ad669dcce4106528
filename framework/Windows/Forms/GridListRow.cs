using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A line of a GridList: a group header (Item null, IsHeader), an item's row, or an empty
    /// row where typing adds an item (Item null). Top and Height are in the grid's scrolled
    /// content.
    /// </summary>
    public class GridListRow
    {
        private readonly GridList gridlist;
        private readonly IGridListGroup group;
        private readonly GridListItem item;
        private readonly bool isheader;
        internal int Top;
        internal int Height;
        internal int GroupIndex;
        internal int RowIndex;
        internal string Number = string.Empty;
        internal ArrayList Links = new ArrayList();

        internal GridListRow(GridList gridList, IGridListGroup group, GridListItem item, bool isHeader)
        {
            gridlist = gridList;
            this.group = group;
            this.item = item;
            isheader = isHeader;
        }

        public GridList GridList
        {
            get { return gridlist; }
        }

        public IGridListGroup Group
        {
            get { return group; }
        }

        public GridListItem Item
        {
            get { return item; }
        }

        public bool IsHeader
        {
            get { return isheader; }
        }

        /// <summary>Repaints the row; may be called from any thread.</summary>
        public void Invalidate()
        {
            if (gridlist.IsDisposed || !gridlist.IsHandleCreated)
                return;
            if (gridlist.InvokeRequired)
                gridlist.BeginInvoke(new MethodInvoker(Invalidate));
            else
                gridlist.Invalidate(gridlist.RowBounds(this));
        }
    }

    /// <summary>Where a link of a bulleted text was drawn.</summary>
    internal sealed class GridListLinkArea
    {
        public Rectangle Bounds;
        public string ID;
        public GridListItemValue Value;
    }
}
