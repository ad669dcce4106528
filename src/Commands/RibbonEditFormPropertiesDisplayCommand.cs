/*
 * Splits the properties-display ribbon chunk by question type. The graded chunk is hidden for
 * explanation questions. The blank chunk is shown only for an explanation question in the slide
 * view while the question dialog is open.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonChunkEditFormPropertiesDisplayGraded : Zaldaren.Design.Commands.Ribbon.RibbonChunkEditFormPropertiesDisplayGraded
    {
        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (Design.Project.CurrentSlide is ExplanationQuestion)
            {
                // This only hides the chunk; for other slides the visibility set by the base
                // update stands.
                Visible = false;
            }
        }
    }


    public class RibbonChunkEditFormPropertiesDisplayBlank : RibbonChunkEditFormPropertiesDisplay
    {
        public RibbonChunkEditFormPropertiesDisplayBlank()
            : base()
        {
            Events |= Design.Commands.ProjectEvent.ViewChanged | Design.Commands.ProjectEvent.CurrentSlideChanged;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Replaces whatever visibility the base update set.
            Visible = (Design.Project.CurrentSlide is ExplanationQuestion &&
                View == Design.Views.Slide &&
                Quizmaker.Quiz.InDialogMode);
        }

    }

}
