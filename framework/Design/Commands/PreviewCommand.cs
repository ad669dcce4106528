using System;
using System.IO;
using System.Windows.Forms;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Previews the project; the view before the preview is kept to go back to.
    /// </summary>
    public class PreviewCommand : BaseCommand
    {
        private static Views lastView = Views.Normal;
        private static string folder;

        public PreviewCommand()
        {
            Text = "Preview";
            Tooltip = "Preview (F12)|Preview the project.";
            Shortcut = Shortcut.F12;
            TrackChanges = false;
        }

        /// <summary>The view shown before the last preview.</summary>
        public static Views LastView
        {
            get { return lastView; }
            set { lastView = value; }
        }

        /// <summary>The slide the preview starts at; Guid.Empty for the first slide.</summary>
        protected virtual Guid StartingID
        {
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Publishes the project into a new temporary folder (dropping the one of the last preview)
        /// and plays it in the preview view from the starting slide.
        /// </summary>
        protected override void OnExecute(params object[] values)
        {
            if (View != Views.Preview)
                lastView = View;
            Guid id = StartingID;
            Slide slide = id != Guid.Empty ? ProjectFile.Current.GetSlide(id) : null;
            foreach (Scene scene in Project.Scenes)
            {
                if (slide == null && scene.Slides.Count > 0)
                    slide = scene.Slides[0];
            }
            if (folder != null && Directory.Exists(folder))
                Directory.Delete(folder, true);
            folder = Path.Combine(Path.GetTempPath(), "preview_" + Guid.NewGuid().ToString("N"));
            new PublishService(Project, folder, PublishType.Preview, PublishParts.All).Run(Project.Title);
            View = Views.Preview;
            UI.MainFormBase.Current.PreviewView.Play(Path.Combine(folder, PublishService.PlayerPage), slide);
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }
    }
}
