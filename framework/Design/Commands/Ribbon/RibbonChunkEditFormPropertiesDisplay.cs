using Zaldaren.Design.Shapes;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// The question editor's Display chunk: shown in the form and slide views while the current
    /// slide has a decision.
    /// </summary>
    public class RibbonChunkEditFormPropertiesDisplay : RibbonChunkCommand
    {
        public RibbonChunkEditFormPropertiesDisplay()
        {
            Text = "Display";
            Events |= ProjectEvent.ViewChanged | ProjectEvent.CurrentSlideChanged | ProjectEvent.SlideDecisionChanged;
        }

        protected static IDecision Decision
        {
            get { return Design.Project.CurrentSlide != null ? Design.Project.CurrentSlide.Decision : null; }
        }

        protected override void OnUpdate()
        {
            Visible = Decision != null && (View == Views.FormView || View == Views.Slide);
        }
    }

    /// <summary>The Display chunk of a graded question.</summary>
    public class RibbonChunkEditFormPropertiesDisplayGraded : RibbonChunkEditFormPropertiesDisplay
    {
        protected override void OnUpdate()
        {
            base.OnUpdate();
            Visible = Visible && Decision.Type != DecisionType.Survey;
        }
    }

    /// <summary>The Display chunk of a survey question.</summary>
    public class RibbonChunkEditFormPropertiesDisplaySurvey : RibbonChunkEditFormPropertiesDisplay
    {
        protected override void OnUpdate()
        {
            base.OnUpdate();
            Visible = Visible && Decision.Type == DecisionType.Survey;
        }
    }

    /// <summary>The Attempts chunk of a graded question.</summary>
    public class RibbonChunkEditFormPropertiesAttempts : RibbonChunkEditFormPropertiesDisplayGraded
    {
        public RibbonChunkEditFormPropertiesAttempts()
        {
            Text = "Attempts";
        }
    }
}
