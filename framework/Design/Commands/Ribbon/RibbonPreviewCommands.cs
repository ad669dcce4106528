using System;
using Zaldaren.Design.UI.Ribbon.Popups;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// The ribbon's Preview button: previews the project from the slide StartingID names.
    /// </summary>
    public class RibbonPreviewCommand : PreviewCommand
    {
        public RibbonPreviewCommand()
        {
            Text = "Preview";
        }
    }

    /// <summary>
    /// Previews from the current slide, or from the slide given as the first value.
    /// </summary>
    public class RibbonPreviewSlideCommand : RibbonPreviewCommand
    {
        private Slide slide;

        public RibbonPreviewSlideCommand()
        {
            Text = "Preview Slide";
            Tooltip = "Preview Slide|Preview the project from this slide.";
            Events |= ProjectEvent.CurrentSlideChanged;
        }

        protected override Guid StartingID
        {
            get { return slide != null ? slide.Guid : base.StartingID; }
        }

        protected override void OnExecute(params object[] values)
        {
            slide = values != null && values.Length > 0 && values[0] is Slide ? (Slide)values[0] : Design.Project.CurrentSlide;
            base.OnExecute(values);
        }

        protected override void OnUpdate()
        {
            Enabled = Design.Project.CurrentSlide != null;
        }
    }

    /// <summary>
    /// Previews the current scene from its first slide.
    /// </summary>
    public class RibbonPreviewSceneCommand : RibbonPreviewCommand
    {
        public RibbonPreviewSceneCommand()
        {
            Text = "Preview Scene";
            Tooltip = "Preview Scene|Preview the current scene.";
            Events |= ProjectEvent.CurrentSlideChanged | ProjectEvent.Scenes;
        }

        protected override Guid StartingID
        {
            get
            {
                Scene scene = Design.Project.CurrentScene;
                return scene != null && scene.Slides.Count > 0 ? scene.Slides[0].Guid : base.StartingID;
            }
        }

        protected override void OnUpdate()
        {
            Enabled = Design.Project.CurrentScene != null;
        }
    }

    /// <summary>
    /// The Preview button whose popup lists the slides to preview from.
    /// </summary>
    public class RibbonPreviewSelectSlideCommand : BaseCommand, IRibbonPopupCommand
    {
        private PreviewSelectRibbonPopup popup;

        public RibbonPreviewSelectSlideCommand()
        {
            Text = "Preview\r\nSlide";
            Tooltip = "Preview Slide|Choose a slide to preview from.";
            TrackChanges = false;
        }

        public UI.Ribbon.RibbonPopup Popup
        {
            get
            {
                if (popup == null)
                    popup = CreatePopupInstance();
                return popup;
            }
        }

        protected virtual PreviewSelectRibbonPopup CreatePopupInstance()
        {
            return new PreviewSelectRibbonPopup();
        }

        protected override void OnExecute(params object[] values)
        {
            // The popup offers the slides; the button itself runs nothing.
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && popup != null)
                popup.Dispose();
            base.Dispose(disposing);
        }
    }
}
