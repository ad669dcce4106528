using System;
using System.Collections;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A list of grid items, such as the selection or the items to move.
    /// </summary>
    [Serializable]
    public class GridListItemCollection : CollectionBase
    {
        public IGridListItem this[int index]
        {
            get { return (IGridListItem)List[index]; }
        }

        public int Add(IGridListItem item)
        {
            return List.Add(item);
        }
    }
}
