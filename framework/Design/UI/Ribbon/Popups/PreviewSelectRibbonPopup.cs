using System.Collections;
using System.Windows.Forms;
using Zaldaren.Design.Commands;

namespace Zaldaren.Design.UI.Ribbon.Popups
{
    /// <summary>
    /// A popup that lists the project's scenes, each with its slides one below the other; choosing a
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

        /// <summary>Makes the slide current (which enables previewing from it) and previews the project from it.</summary>
        public void Preview(Slide slide)
        {
            Design.Project.CurrentSlide = slide;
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
                gallery.FlowDirection = FlowDirection.TopDown;
                gallery.WrapContents = false;
                gallery.AutoSize = true;
                foreach (Slide slide in GetSlides(scene))
                    gallery.Controls.Add(CreateGalleryButton(slide));
                Items.Add(gallery);
            }
        }
    }
}
