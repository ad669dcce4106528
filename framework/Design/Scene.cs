using System;
using System.Runtime.Serialization;
using Zaldaren.Chico;
using Zaldaren.Collections;
using Zaldaren.Design.Publish.Player;

namespace Zaldaren.Design
{
    /// <summary>
    /// A group of slides played in order (or shuffled) within a project.
    /// </summary>
    [Serializable]
    public class Scene : CollectionItem, ISerializable, IDeserializationCallback, IHistoryData
    {
        private Guid guid = Guid.NewGuid();
        private string name = string.Empty;
        private Slides slides;
        [NonSerialized]
        private Scenes scenes;

        public Scene()
        {
            slides = CreateSlidesInstance();
        }

        protected Scene(SerializationInfo info, StreamingContext context)
        {
            SetObjectData(info, context);
            if (slides == null)
                slides = CreateSlidesInstance();
        }

        protected virtual Slides CreateSlidesInstance()
        {
            return new Slides(this);
        }

        public Slides Slides
        {
            get { return slides; }
        }

        /// <summary>The collection holding this scene, or null.</summary>
        public Scenes Scenes
        {
            get { return scenes; }
        }

        internal void SetOwner(Scenes owner)
        {
            scenes = owner;
        }

        public Project Project
        {
            get { return scenes == null ? null : scenes.Project; }
        }

        public ProjectFile ProjectFile
        {
            get { return Project == null ? null : Project.ProjectFile; }
        }

        internal History History
        {
            get { return ProjectFile == null ? null : ProjectFile.History; }
        }

        /// <summary>Position in the project; setting it moves the scene there.</summary>
        public override int Index
        {
            get { return scenes == null ? -1 : scenes.IndexOf(this); }
            set
            {
                if (scenes != null)
                    scenes.Move(this, value);
            }
        }

        public string Name
        {
            get { return string.IsNullOrEmpty(name) ? DefaultName : name; }
            set
            {
                if (name == value)
                    return;
                if (History != null)
                    History.Add(this, "Rename");
                name = value;
                if (ProjectFile != null)
                {
                    ProjectFile.MakeDirty();
                    ProjectFile.RaiseSceneChanged(this);
                }
            }
        }

        protected virtual string DefaultName
        {
            get { return string.Format("Scene {0}", Index + 1); }
        }

        /// <summary>The slide the player starts the scene with; null for the first.</summary>
        public virtual IPublishSlide GetStartSlide
        {
            get { return slides.Count > 0 ? slides[0] as IPublishSlide : null; }
        }

        /// <summary>Number of slides a shuffled scene plays; negative for all.</summary>
        public virtual int RandomizeSlideCount
        {
            get { return -1; }
        }

        public virtual bool IsRandomized
        {
            get { return false; }
        }

        /// <summary>The slides to publish; state is the publish state (unused by the base).</summary>
        public virtual Slide[] GetSlides(int state)
        {
            return slides.ToArray();
        }

        /// <summary>The scene's description for the player, with its slides.</summary>
        public virtual ccScene GetSceneObject(IPublishService service)
        {
            ccScene scene = new ccScene(Name);
            foreach (Slide slide in GetSlides(0))
                scene.Slides.Add(slide.GetSlideObject(service));
            return scene;
        }

        #region Serialization

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("guid", guid);
            info.AddValue("name", name);
            info.AddValue("slides", slides);
        }

        public virtual void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            IFormatterConverter c = new FormatterConverter();
            foreach (SerializationEntry entry in info)
                SetObjectData(entry, c, context);
        }

        /// <summary>Reads one entry; returns true when the name was one of this class's.</summary>
        protected virtual bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            switch (entry.Name)
            {
                case "guid":
                    guid = (Guid)entry.Value;
                    return true;
                case "name":
                    name = (string)entry.Value;
                    return true;
                case "slides":
                    slides = (Slides)entry.Value;
                    return true;
            }
            return false;
        }

        public virtual void OnDeserialization(object sender)
        {
            slides.SetScene(this);
        }

        public HistoryState Save()
        {
            return HistoryState.FromISerializable(this);
        }

        public void Restore(HistoryState state)
        {
            SetObjectData(state.Info, new StreamingContext(StreamingContextStates.Other, state));
            slides.SetScene(this);
            slides.OnDeserialization(this);
            if (ProjectFile != null)
                ProjectFile.RaiseSceneChanged(this);
        }

        #endregion
    }
}
