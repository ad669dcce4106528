using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Commands;

namespace Zaldaren.Design
{
    /// <summary>
    /// The scenes of a project, in order. Adding, removing and moving are recorded in the history.
    /// </summary>
    [Serializable]
    public class Scenes : OwnedCollection<Scene>
    {
        [NonSerialized]
        private Project project;

        public Scenes(Project project)
        {
            this.project = project;
        }

        protected Scenes(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public Project Project
        {
            get { return project; }
            set { project = value; }
        }

        protected override History History
        {
            get { return project == null || project.ProjectFile == null ? null : project.ProjectFile.History; }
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

        protected override string Key
        {
            get { return "scenes"; }
        }

        protected override OwnedCollection<Scene> OwnerOf(Scene scene)
        {
            return scene.Scenes;
        }

        protected override void SetOwner(Scene scene, OwnedCollection<Scene> owner)
        {
            scene.SetOwner((Scenes)owner);
        }

        protected override void Removed(Scene scene)
        {
            if (Project.CurrentScene == scene)
                Project.CurrentScene = null;
        }

        protected override void Changed(Scene scene)
        {
            if (project != null && project.ProjectFile != null)
            {
                project.ProjectFile.MakeDirty();
                project.ProjectFile.RaiseSceneChanged(scene);
            }
            Command.Notify(ProjectEvent.Scenes | ProjectEvent.ItemDeleted);
        }
    }
}
