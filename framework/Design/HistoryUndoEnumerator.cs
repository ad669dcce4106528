/*
 * Steps through the given list in stored order from index 0, reading it in place, so changes to
 * that list show up in the walk.
 */
using System.Collections;

namespace Zaldaren.Design
{
    /// <summary>
    /// Walks the single changes of a history's undo list, latest first.
    /// </summary>
    public class HistoryUndoEnumerator : IEnumerator
    {
        private readonly ArrayList items;
        /// <summary>
        /// Starts before the first item, so Current throws until MoveNext has returned true.
        /// </summary>
        private int index = -1;

        internal HistoryUndoEnumerator(ArrayList items)
        {
            this.items = items;
        }

        public HistoryItem Current
        {
            get { return (HistoryItem)items[index]; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            // Once past the end, index keeps growing and every later call returns false until
            // Reset.
            index++;
            return index < items.Count;
        }

        public void Reset()
        {
            index = -1;
        }
    }
}
