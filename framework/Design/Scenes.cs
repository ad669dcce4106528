using System;
using System.Collections;
using System.Runtime.Serialization;
using Zaldaren.Design.Commands;

namespace Zaldaren.Design
{
    /// <summary>
    /// The scenes of a project, in order. Adding, removing and moving are recorded in the history.
    /// </summary>
    [Serializable]
    public class Scenes : CollectionBase, ISerializable, IDeserializationCallback, IHistoryData
    {
        [NonSerialized]
        private Project project;

        public Scenes(Project project)
        {
            this.project = project;
        }

        protected Scenes(SerializationInfo info, StreamingContext context)
        {
            SetObjectData(info, context);
        }

        public Project Project
        {
            get { return project; }
            set { project = value; }
        }

        private History History
        {
            get { return project == null || project.ProjectFile == null ? null : project.ProjectFile.History; }
        }

        public Scene this[int index]
        {
            get { return (Scene)InnerList[index]; }
        }

        /// <summary>Creates a scene and adds it at the end.</summary>
        public virtual Scene New()
        {
            Scene scene = CreateSceneInstance();
            Add(scene);
            return scene;
        }

        protected virtual Scene CreateSceneInstance()
        {
            return new Scene();
        }

        public int Add(Scene scene)
        {
            return List.Add(scene);
        }

        public void Insert(int index, Scene scene)
        {
            List.Insert(index, scene);
        }

        public void Remove(Scene scene)
        {
            if (InnerList.Contains(scene))
                List.Remove(scene);
        }

        public int IndexOf(Scene scene)
        {
            return InnerList.IndexOf(scene);
        }

        public bool Contains(Scene scene)
        {
            return InnerList.Contains(scene);
        }

        public void CopyTo(Array array, int index)
        {
            InnerList.CopyTo(array, index);
        }

        /// <summary>Moves scene to index.</summary>
        public void Move(Scene scene, int index)
        {
            int old = InnerList.IndexOf(scene);
            if (old < 0 || old == index)
                return;
            if (History != null)
                History.Add(this, "Move", ProjectHistory.ChangeTypes.Move);
            InnerList.RemoveAt(old);
            InnerList.Insert(Math.Max(0, Math.Min(index, InnerList.Count)), scene);
            Changed(scene);
        }

        protected override void OnValidate(object value)
        {
            if (!(value is Scene))
                throw new ArgumentException("Only scenes can be added.");
        }

        protected override void OnInsert(int index, object value)
        {
            Scene scene = (Scene)value;
            if (scene.Scenes != null && scene.Scenes != this)
                scene.Scenes.Remove(scene);
            if (History != null)
                History.Add(this, "Add", ProjectHistory.ChangeTypes.Add);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((Scene)value).SetOwner(this);
            Changed((Scene)value);
        }

        protected override void OnRemove(int index, object value)
        {
            if (History != null)
                History.Add(this, "Delete", ProjectHistory.ChangeTypes.Delete);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            Scene scene = (Scene)value;
            scene.SetOwner(null);
            if (Project.CurrentScene == scene)
                Project.CurrentScene = null;
            Changed(scene);
        }

        protected override void OnClear()
        {
            if (History != null)
                History.Add(this, "Delete", ProjectHistory.ChangeTypes.Delete);
            foreach (Scene scene in InnerList)
                scene.SetOwner(null);
        }

        protected override void OnClearComplete()
        {
            Changed(null);
        }

        private void Changed(Scene scene)
        {
            if (project != null && project.ProjectFile != null)
            {
                project.ProjectFile.MakeDirty();
                project.ProjectFile.RaiseSceneChanged(scene);
            }
            Command.Notify(ProjectEvent.Scenes | ProjectEvent.ItemDeleted);
        }

        #region Serialization

        [NonSerialized]
        private Scene[] loaded;

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("scenes", InnerList.ToArray(typeof(Scene)));
        }

        public virtual void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            Scene[] items = (Scene[])Runtime.Serialization.Serialization.GetValue(info, "scenes", typeof(Scene[]));
            InnerList.Clear();
            loaded = items;
        }

        /// <summary>Takes in the items read by SetObjectData (a file's items are complete only now).</summary>
        public virtual void OnDeserialization(object sender)
        {
            if (loaded != null)
                InnerList.AddRange(loaded);
            loaded = null;
            foreach (Scene scene in InnerList)
                scene.SetOwner(this);
        }

        public HistoryState Save()
        {
            return HistoryState.FromISerializable(this);
        }

        public void Restore(HistoryState state)
        {
            foreach (Scene scene in InnerList)
                scene.SetOwner(null);
            SetObjectData(state.Info, new StreamingContext(StreamingContextStates.Other, state));
            OnDeserialization(this);
            Changed(null);
        }

        #endregion
    }
}
