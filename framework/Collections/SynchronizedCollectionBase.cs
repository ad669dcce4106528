using System.Collections;

namespace Zaldaren.Collections
{
    /// <summary>
    /// Base of collections that several threads read (such as a grid's values while thumbnails
    /// arrive): changes and enumeration lock the collection's SyncRoot.
    /// </summary>
    public abstract class SynchronizedCollectionBase : CollectionBase
    {
        protected object SyncRoot
        {
            get { return ((ICollection)this).SyncRoot; }
        }

        protected int SyncAdd(object value)
        {
            lock (SyncRoot)
                return List.Add(value);
        }

        protected void SyncRemove(object value)
        {
            lock (SyncRoot)
                List.Remove(value);
        }
    }
}
