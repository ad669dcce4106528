using System;
using System.Collections;
using System.Runtime.Serialization;
using Zaldaren.Design.Commands;

namespace Zaldaren.Design
{
    /// <summary>
    /// The slides of a scene, in order. Adding, removing and moving are recorded in the history.
    /// </summary>
    [Serializable]
    public class Slides : CollectionBase, ISerializable, IDeserializationCallback, IHistoryData
    {
        [NonSerialized]
        private Scene scene;

        public Slides(Scene scene)
        {
            this.scene = scene;
        }

        protected Slides(SerializationInfo info, StreamingContext context)
        {
            SetObjectData(info, context);
        }

        public Scene Scene
        {
            get { return scene; }
        }

        internal void SetScene(Scene owner)
        {
            scene = owner;
        }

        public Project Project
        {
            get { return scene == null ? null : scene.Project; }
        }

        private History History
        {
            get { return scene == null ? null : scene.History; }
        }

        public Slide this[int index]
        {
            get { return (Slide)InnerList[index]; }
        }

        public int Add(Slide slide)
        {
            return List.Add(slide);
        }

        public void Insert(int index, Slide slide)
        {
            List.Insert(index, slide);
        }

        public void Remove(Slide slide)
        {
            if (InnerList.Contains(slide))
                List.Remove(slide);
        }

        public int IndexOf(Slide slide)
        {
            return InnerList.IndexOf(slide);
        }

        public bool Contains(Slide slide)
        {
            return InnerList.Contains(slide);
        }

        public void CopyTo(Array array, int index)
        {
            InnerList.CopyTo(array, index);
        }

        public Slide[] ToArray()
        {
            return (Slide[])InnerList.ToArray(typeof(Slide));
        }

        /// <summary>Moves slide to index within this collection.</summary>
        public void Move(Slide slide, int index)
        {
            int old = InnerList.IndexOf(slide);
            if (old < 0 || old == index)
                return;
            if (History != null)
                History.Add(this, "Move", ProjectHistory.ChangeTypes.Move);
            InnerList.RemoveAt(old);
            InnerList.Insert(Math.Max(0, Math.Min(index, InnerList.Count)), slide);
            Changed(slide);
        }

        protected override void OnValidate(object value)
        {
            if (!(value is Slide))
                throw new ArgumentException("Only slides can be added.");
        }

        protected override void OnInsert(int index, object value)
        {
            Slide slide = (Slide)value;
            if (slide.Owner != null && slide.Owner != this)
                slide.Owner.Remove(slide);
            if (History != null)
                History.Add(this, "Add", ProjectHistory.ChangeTypes.Add);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((Slide)value).SetOwner(this);
            Changed((Slide)value);
        }

        protected override void OnRemove(int index, object value)
        {
            if (History != null)
                History.Add(this, "Delete", ProjectHistory.ChangeTypes.Delete);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            Slide slide = (Slide)value;
            slide.SetOwner(null);
            if (Project.CurrentSlide == slide)
                Project.CurrentSlide = null;
            Changed(slide);
        }

        protected override void OnClear()
        {
            if (History != null)
                History.Add(this, "Delete", ProjectHistory.ChangeTypes.Delete);
            foreach (Slide slide in InnerList)
                slide.SetOwner(null);
        }

        protected override void OnClearComplete()
        {
            Changed(null);
        }

        private void Changed(Slide slide)
        {
            ProjectFile file = scene == null ? null : scene.ProjectFile;
            if (file != null)
            {
                file.MakeDirty();
                file.RaiseSlideChanged(slide);
            }
            Command.Notify(ProjectEvent.Slides | ProjectEvent.ItemDeleted);
        }

        #region Serialization

        [NonSerialized]
        private Slide[] loaded;

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("slides", InnerList.ToArray(typeof(Slide)));
        }

        public virtual void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            Slide[] items = (Slide[])Runtime.Serialization.Serialization.GetValue(info, "slides", typeof(Slide[]));
            InnerList.Clear();
            loaded = items;
        }

        /// <summary>Takes in the items read by SetObjectData (a file's items are complete only now).</summary>
        public virtual void OnDeserialization(object sender)
        {
            if (loaded != null)
                InnerList.AddRange(loaded);
            loaded = null;
            foreach (Slide slide in InnerList)
                slide.SetOwner(this);
        }

        public HistoryState Save()
        {
            return HistoryState.FromISerializable(this);
        }

        public void Restore(HistoryState state)
        {
            foreach (Slide slide in InnerList)
                slide.SetOwner(null);
            SetObjectData(state.Info, new StreamingContext(StreamingContextStates.Other, state));
            OnDeserialization(this);
            Changed(null);
        }

        #endregion
    }
}
