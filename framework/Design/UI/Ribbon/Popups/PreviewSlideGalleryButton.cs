using System;

namespace Zaldaren.Design.UI.Ribbon.Popups
{
    /// <summary>
    /// A slide in the gallery of a PreviewSelectRibbonPopup; clicking it previews from the slide.
    /// </summary>
    public class PreviewSlideGalleryButton : RibbonGalleryButton
    {
        private readonly PreviewSelectRibbonPopup popup;
        private readonly Slide slide;

        public PreviewSlideGalleryButton(PreviewSelectRibbonPopup popup, Slide slide)
        {
            this.popup = popup;
            this.slide = slide;
            Text = slide.DisplayName;
            MinimumSize = new System.Drawing.Size(120, 22);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            popup.Preview(slide);
        }
    }
}
