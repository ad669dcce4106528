using System.Collections;
using System.Windows.Forms;
using Zaldaren.Design.Commands;

namespace Zaldaren.Design.UI.Ribbon.Popups
{
    /// <summary>
    /// A popup that lists the project's scenes, each with a gallery of its slides; choosing a
    /// slide previews the project from it.
    /// </summary>
    public class PreviewSelectRibbonPopup : RibbonPopup
    {
        protected Project Project
        {
            get { return BaseCommand.Project; }
        }

        protected virtual RibbonGalleryButton CreateGalleryButton(Slide slide)
        {
            return new PreviewSlideGalleryButton(this, slide);
        }

        protected virtual Scene[] GetScenes()
        {
            return (Scene[])new ArrayList(Project.Scenes).ToArray(typeof(Scene));
        }

        protected virtual Slide[] GetSlides(Scene scene)
        {
            return scene.Slides.ToArray();
        }

        /// <summary>Previews the project from the slide.</summary>
        public void Preview(Slide slide)
        {
            Command.GetCommand("RibbonPreviewSlide").Execute(slide);
        }

        protected override void OnBeforePopup(Divelements.SandRibbon.BeforePopupEventArgs e)
        {
            base.OnBeforePopup(e);
            Items.Clear();
            if (Project == null)
            {
                e.Cancel = true;
                return;
            }
            foreach (Scene scene in GetScenes())
            {
                Items.Add(new RibbonPopupHeading(scene.Name));
                FlowLayoutPanel gallery = new FlowLayoutPanel();
                gallery.MaximumSize = new System.Drawing.Size(400, 0);
                gallery.AutoSize = true;
                foreach (Slide slide in GetSlides(scene))
                    gallery.Controls.Add(CreateGalleryButton(slide));
                Items.Add(gallery);
            }
        }
    }
}
