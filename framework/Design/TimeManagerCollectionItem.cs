using System;
using Zaldaren.Collections;

namespace Zaldaren.Design
{
    /// <summary>
    /// A collection item with a timeline and a selection: timing changes made between
    /// BeginTimeUpdate and EndTimeUpdate are taken into account once, at the outermost end.
    /// </summary>
    [Serializable]
    public abstract class TimeManagerCollectionItem : CollectionItem
    {
        [NonSerialized]
        private int timeUpdates;

        public void BeginTimeUpdate()
        {
            timeUpdates++;
        }

        public void EndTimeUpdate()
        {
            if (timeUpdates > 0 && --timeUpdates == 0)
                OnTimeChanged();
        }

        /// <summary>Called when the timing has changed (at the end of an update batch).</summary>
        protected abstract void OnTimeChanged();

        /// <summary>Unselects every selected part.</summary>
        public abstract void ClearSelection();
    }
}
