/*
 * Shows a thumbnail of the question's media. OnUpdate makes it visible only when the question has
 * media and the slide's decision is not a Hotspot or a ResultsDecision. It then replaces the image
 * with a new one from BaseMediaCommand.GetImage.
 */
using Zaldaren.Design; 
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
    public class DecisionMediaThumbnailCommand : BaseMediaCommand
    {
        public DecisionMediaThumbnailCommand()
        {
            Events |= ProjectEvent.DecisionChange|ProjectEvent.TemplateChange|ProjectEvent.ProjectUpdate;
        }

        protected override void OnUpdate()
        {
            bool visible = true;

            if (Zaldaren.Design.Project.CurrentSlide != null)
            {
                Zaldaren.Design.Shapes.IDecision decision = Zaldaren.Design.Project.CurrentSlide.Decision;
                if (decision != null)
                {
                    if (decision is Zaldaren.Design.Shapes.Decisions.Hotspot || decision is ResultsDecision)
                    {
                        visible = false;
                    }
                }
            }

            this.Visible = HasMedia ? visible : false;
            // The old image is disposed on every update, so only an image this command owns may be
            // assigned here.
            if (this.Image != null)
                this.Image.Dispose();

            this.Image = BaseMediaCommand.GetImage();
        }
    }
}
