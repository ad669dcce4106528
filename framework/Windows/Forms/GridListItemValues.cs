/*
 * A row's values are kept in a synchronized collection; they can be read by position or found by
 * data ID.
 */
using Zaldaren.Collections;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// The values of a grid row.
    /// </summary>
    public class GridListItemValues : SynchronizedCollectionBase
    {
        public GridListItemValues(GridListItemValue[] values)
        {
            // A null array gives an empty row. Duplicates are added as they come.
            if (values != null)
            {
                foreach (GridListItemValue value in values)
                    SyncAdd(value);
            }
        }

        public GridListItemValue this[int index]
        {
            get { return (GridListItemValue)List[index]; }
        }

        /// <summary>The value of the data ID, or null.</summary>
        public GridListItemValue this[string dataID]
        {
            get
            {
                // The search runs under SyncRoot, so the list is not enumerated while another
                // thread holds that lock.
                lock (SyncRoot)
                {
                    foreach (GridListItemValue value in List)
                    {
                        // The first value with an equal DataID wins, so a later duplicate is never
                        // returned.
                        if (value.DataID == dataID)
                            return value;
                    }
                }
                return null;
            }
        }

        public void Remove(GridListItemValue value)
        {
            SyncRemove(value);
        }
    }
}
