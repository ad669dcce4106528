/*
 * Keeps a scene's slides in an OwnedCollection, which does the adding, removing and moving. This
 * class supplies the owner links, the history and the hooks that run after a change. The scene
 * link is not serialized, so after loading it stays null until SetScene restores it. Until then
 * Project and History are null.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Commands;

namespace Zaldaren.Design
{
    /// <summary>
    /// The slides of a scene, in order. Adding, removing and moving are recorded in the history.
    /// </summary>
    [Serializable]
    public class Slides : OwnedCollection<Slide>
    {
        [NonSerialized]
        private Scene scene;

        public Slides(Scene scene)
        {
            this.scene = scene;
        }

        protected Slides(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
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

        protected override History History
        {
            get { return scene == null ? null : scene.History; }
        }

        public Slide[] ToArray()
        {
            return (Slide[])InnerList.ToArray(typeof(Slide));
        }

        protected override string Key
        {
            get { return "slides"; }
        }

        protected override OwnedCollection<Slide> OwnerOf(Slide slide)
        {
            return slide.Owner;
        }

        protected override void SetOwner(Slide slide, OwnedCollection<Slide> owner)
        {
            // The owner passed in must be a Slides, or the cast throws.
            slide.SetOwner((Slides)owner);
        }

        protected override void Removed(Slide slide)
        {
            // Clears the project's current slide when it is the one removed, so a removed slide
            // does not stay current.
            if (Project.CurrentSlide == slide)
                Project.CurrentSlide = null;
        }

        protected override void Changed(Slide slide)
        {
            ProjectFile file = scene == null ? null : scene.ProjectFile;
            if (file != null)
            {
                // Marks the file as unsaved and raises its slide-changed event; this is skipped
                // when there is no scene or file, but the notification below is always sent.
                file.MakeDirty();
                file.RaiseSlideChanged(slide);
            }
            Command.Notify(ProjectEvent.Slides | ProjectEvent.ItemDeleted);
        }
    }
}
