using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Zaldaren.Design
{
    /// <summary>
    /// The items a project or scene owns, in order: its scenes or slides. Adding, removing and
    /// moving are recorded in the history; an item added here leaves the collection it was in.
    /// </summary>
    [Serializable]
    public abstract class OwnedCollection<T> : CollectionBase, ISerializable, IDeserializationCallback, IHistoryData where T : class
    {
        [NonSerialized]
        private T[] loaded;

        protected OwnedCollection()
        {
        }

        protected OwnedCollection(SerializationInfo info, StreamingContext context)
        {
            SetObjectData(info, context);
        }

        /// <summary>The name the items are saved under.</summary>
        protected abstract string Key { get; }

        protected abstract History History { get; }

        /// <summary>The collection that holds the item now, or null.</summary>
        protected abstract OwnedCollection<T> OwnerOf(T item);

        /// <summary>Makes owner (or null) the item's collection.</summary>
        protected abstract void SetOwner(T item, OwnedCollection<T> owner);

        /// <summary>Called once the item has left: it is no longer the current one.</summary>
        protected abstract void Removed(T item);

        /// <summary>Marks the project changed and tells of the change of the item (null for all).</summary>
        protected abstract void Changed(T item);

        public T this[int index]
        {
            get { return (T)InnerList[index]; }
        }

        public int Add(T item)
        {
            return List.Add(item);
        }

        public void Insert(int index, T item)
        {
            List.Insert(index, item);
        }

        public void Remove(T item)
        {
            if (InnerList.Contains(item))
                List.Remove(item);
        }

        public int IndexOf(T item)
        {
            return InnerList.IndexOf(item);
        }

        public bool Contains(T item)
        {
            return InnerList.Contains(item);
        }

        public void CopyTo(Array array, int index)
        {
            InnerList.CopyTo(array, index);
        }

        /// <summary>Moves the item to index within this collection.</summary>
        public void Move(T item, int index)
        {
            int old = InnerList.IndexOf(item);
            if (old < 0 || old == index)
                return;
            if (History != null)
                History.Add(this, "Move", ProjectHistory.ChangeTypes.Move);
            InnerList.RemoveAt(old);
            InnerList.Insert(Math.Max(0, Math.Min(index, InnerList.Count)), item);
            Changed(item);
        }

        protected override void OnValidate(object value)
        {
            if (!(value is T))
                throw new ArgumentException("Only " + typeof(T).Name.ToLowerInvariant() + "s can be added.");
        }

        protected override void OnInsert(int index, object value)
        {
            T item = (T)value;
            OwnedCollection<T> owner = OwnerOf(item);
            if (owner != null && owner != this)
                owner.Remove(item);
            if (History != null)
                History.Add(this, "Add", ProjectHistory.ChangeTypes.Add);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            SetOwner((T)value, this);
            Changed((T)value);
        }

        protected override void OnRemove(int index, object value)
        {
            if (History != null)
                History.Add(this, "Delete", ProjectHistory.ChangeTypes.Delete);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            T item = (T)value;
            SetOwner(item, null);
            Removed(item);
            Changed(item);
        }

        protected override void OnClear()
        {
            if (History != null)
                History.Add(this, "Delete", ProjectHistory.ChangeTypes.Delete);
            foreach (T item in InnerList)
                SetOwner(item, null);
        }

        protected override void OnClearComplete()
        {
            Changed(null);
        }

        #region Serialization

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(Key, InnerList.ToArray(typeof(T)));
        }

        public virtual void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            T[] items = (T[])Runtime.Serialization.Serialization.GetValue(info, Key, typeof(T[]));
            InnerList.Clear();
            loaded = items;
        }

        /// <summary>Takes in the items read by SetObjectData (a file's items are complete only now).</summary>
        public virtual void OnDeserialization(object sender)
        {
            if (loaded != null)
                InnerList.AddRange(loaded);
            loaded = null;
            foreach (T item in InnerList)
                SetOwner(item, this);
        }

        public HistoryState Save()
        {
            return HistoryState.FromISerializable(this);
        }

        public void Restore(HistoryState state)
        {
            foreach (T item in InnerList)
                SetOwner(item, null);
            SetObjectData(state.Info, new StreamingContext(StreamingContextStates.Other, state));
            OnDeserialization(this);
            Changed(null);
        }

        #endregion
    }
}
