/*
 * Holds one open project together with its assets, undo history, path and unsaved-changes flag,
 * and one static instance marks the file the program works on. Create, LoadFromFile and SaveToFile
 * replace or write the project and then tell the commands through Command.Notify. The constructor
 * hooks the history's events, so undo and redo mark the file dirty, restore a saved context and
 * refresh the commands. Close clears Current before disposing, so nothing still points at a
 * released project.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Zaldaren.Design.Commands;

namespace Zaldaren.Design
{
    /// <summary>
    /// A project on disk: the project, its media assets, its undo history, its file name and
    /// whether it has unsaved changes. SaveToFile and LoadFromFile write and read it with the
    /// BinaryFormatter.
    /// </summary>
    public abstract class ProjectFile : IDisposable
    {
        /// <summary>
        /// Shared by every instance; set it only through Current so the current scene and slide are
        /// reset and the commands are told.
        /// </summary>
        private static ProjectFile current;
        /// <summary>
        /// Static, so it reports the last load by any instance, not just this one.
        /// </summary>
        private static OpenResult lastOpenResult = OpenResult.Ok;

        private readonly Guid productId;
        private readonly ProjectHistory history = new ProjectHistory();
        private Project project;
        private Assets assets = new Assets();
        private string fileName = string.Empty;
        private bool isDirty;

        public event SlideEventHandler SlideChanged;
        public event SceneEventHandler SceneChanged;
        public event EventHandler DirtyChanged;

        /// <summary>
        /// The product id is written into every saved file and checked on load, so a file saved
        /// under another id is refused.
        /// </summary>
        protected ProjectFile(Guid productId)
        {
            this.productId = productId;
            history.QueryContext += new HistoryEventHandler(History_QueryContext);
            history.Activate += new HistoryEventHandler(History_Activate);
            history.Change += new EventHandler(History_Change);
        }

        /// <summary>The project file the program works on.</summary>
        public static ProjectFile Current
        {
            get { return current; }
            set
            {
                // Assigning the same file again does nothing, so the commands are not told twice.
                if (current == value)
                    return;
                current = value;
                // Refers to the static members of the Project class, not this file's project,
                // since this setter is static.
                Project.CurrentScene = null;
                Project.CurrentSlide = null;
                Command.Notify(ProjectEvent.Projects);
            }
        }

        /// <summary>How the last LoadFromFile ended.</summary>
        public static OpenResult LastOpenResult
        {
            get { return lastOpenResult; }
        }

        public virtual History History
        {
            get { return history; }
        }

        public Project Project
        {
            get { return project; }
        }

        public Assets Assets
        {
            get { return assets; }
        }

        /// <summary>Path of the file; empty until the project is saved or loaded.</summary>
        public virtual string FileName
        {
            get { return fileName; }
        }

        public bool IsNew
        {
            get { return string.IsNullOrEmpty(fileName); }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                // DirtyChanged fires only on a real change, never on a repeated assignment.
                if (isDirty == value)
                    return;
                isDirty = value;
                if (DirtyChanged != null)
                    DirtyChanged(this, EventArgs.Empty);
            }
        }

        public void MakeDirty()
        {
            MakeDirty(false);
        }

        /// <summary>Marks the file changed; notify tells the commands even if it was changed already.</summary>
        public void MakeDirty(bool notify)
        {
            // Example: if the file was clean, the commands are told whatever notify is; if it was
            // already dirty, they are told only when notify is true.
            bool was = isDirty;
            IsDirty = true;
            if (notify || !was)
                Command.Notify(ProjectEvent.ProjectChanged);
        }

        protected abstract Project CreateProjectInstance();

        protected virtual HistoryContext CreateHistoryContextInstance()
        {
            return new HistoryContext();
        }

        /// <summary>Makes a new project with one empty scene.</summary>
        public virtual bool Create()
        {
            // While the new project is built, the history is suspended and then cleared, so the
            // undo list starts empty.
            history.Suspend();
            try
            {
                project = CreateProjectInstance();
                project.Scenes.New();
                assets = new Assets();
                // The fields are set directly, so DirtyChanged is not raised and no command is
                // told here.
                fileName = string.Empty;
                isDirty = false;
            }
            finally
            {
                history.Resume();
            }
            history.Clear();
            return true;
        }

        /// <summary>Finds a slide of the project by its Guid.</summary>
        public Slide GetSlide(Guid guid)
        {
            // Searches every scene's slides in order and returns the first match, or null when
            // nothing matches or no project is loaded.
            if (project == null)
                return null;
            foreach (Scene scene in project.Scenes)
            {
                foreach (Slide slide in scene.Slides)
                {
                    if (slide.Guid == guid)
                        return slide;
                }
            }
            return null;
        }

        #region Files

        /// <summary>What a file holds.</summary>
        [Serializable]
        private sealed class FileData
        {
            public Guid ProductId;
            public Project Project;
            public Assets Assets;
        }

        public bool SaveToFile(string path)
        {
            try
            {
                FileData data = new FileData();
                data.ProductId = productId;
                data.Project = project;
                data.Assets = assets;
                // The data goes to "<path>.tmp" first, so if serialization fails the existing file
                // at path is left as it was.
                string temp = path + ".tmp";
                using (FileStream stream = new FileStream(temp, FileMode.Create, FileAccess.Write))
                {
                    new BinaryFormatter().Serialize(stream, data);
                }
                if (File.Exists(path))
                    File.Delete(path);
                File.Move(temp, path);
            }
            catch (Exception e)
            {
                // On failure, fileName and the dirty flag keep their old values and the caller
                // gets false.
                MessageBox.Show(string.Format("The file {0} could not be saved.\n{1}", path, e.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Only a completed save takes the new path and clears the dirty flag.
            fileName = path;
            IsDirty = false;
            Command.Notify(ProjectEvent.ProjectChanged);
            return true;
        }

        public bool LoadFromFile(string path)
        {
            return LoadFromFile(path, false);
        }

        /// <summary>
        /// Reads the project from the file. With silent, a failure shows no message (the caller
        /// reports it); LastOpenResult tells how it ended.
        /// </summary>
        public bool LoadFromFile(string path, bool silent)
        {
            FileData data;
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    data = new BinaryFormatter().Deserialize(stream) as FileData;
                }
                // Anything other than a FileData with this product id and a project goes to the
                // same failure path as an I/O error.
                if (data == null || data.ProductId != productId || data.Project == null)
                    throw new InvalidDataException("The file is not a project of this program.");
            }
            catch (Exception e)
            {
                lastOpenResult = OpenResult.Failed;
                if (!silent)
                    MessageBox.Show(string.Format("The file {0} could not be opened.\n{1}", path, e.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The old project is released unless it is the same object that was just read.
            if (project != null && project != data.Project)
                project.Dispose();
            project = data.Project;
            project.SetProjectFile(this);
            // A file saved without assets still gets an empty collection, so Assets is never null
            // after a load.
            assets = data.Assets != null ? data.Assets : new Assets();
            fileName = path;
            // Set directly, so DirtyChanged is not raised by a load.
            isDirty = false;
            history.Clear();
            lastOpenResult = OpenResult.Ok;
            Command.Notify(ProjectEvent.ProjectLoaded);
            return true;
        }

        /// <summary>Closes the file: it is no longer current and its project is released.</summary>
        public void Close()
        {
            // Going through the Current setter resets the current scene and slide and tells the
            // commands before the project is disposed.
            if (current == this)
                Current = null;
            Dispose();
        }

        #endregion

        #region Events

        internal void RaiseSlideChanged(Slide slide)
        {
            OnSlideChanged(new SlideEventArgs(slide));
        }

        internal void RaiseSceneChanged(Scene scene)
        {
            OnSceneChanged(new SceneEventArgs(scene));
        }

        protected virtual void OnSlideChanged(SlideEventArgs e)
        {
            if (SlideChanged != null)
                SlideChanged(this, e);
        }

        protected virtual void OnSceneChanged(SceneEventArgs e)
        {
            if (SceneChanged != null)
                SceneChanged(this, e);
        }

        private void History_QueryContext(object sender, HistoryEventArgs e)
        {
            // Another handler may have set a context already; only when none is set does this
            // supply a fresh one.
            if (e.Context == null)
                e.Context = CreateHistoryContextInstance();
        }

        private void History_Activate(object sender, HistoryEventArgs e)
        {
            // After an undo or redo, the saved context is restored, and notify true refreshes the
            // commands even when the file was already dirty.
            if (e.Context != null)
                e.Context.Restore();
            MakeDirty(true);
        }

        private void History_Change(object sender, EventArgs e)
        {
            Command.NotifyHistoryChanged();
        }

        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the project is released; the history and assets are left alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && project != null)
            {
                project.Dispose();
            }
        }
    }
}
