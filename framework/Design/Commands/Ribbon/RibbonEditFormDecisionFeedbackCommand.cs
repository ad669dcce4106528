namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Opens the feedback and branching of the current slide's decision. The question editor edits
    /// feedback in its Form view and no ribbon places this command; it keeps the slides a branch
    /// may not go to.
    /// </summary>
    public class RibbonEditFormDecisionFeedbackCommand : BaseCommand
    {
        public RibbonEditFormDecisionFeedbackCommand()
        {
            Text = "Feedback";
            Tooltip = "Feedback|Edit the feedback and branching of the question.";
            Events |= ProjectEvent.CurrentSlideChanged | ProjectEvent.SlideDecisionChanged;
        }

        /// <summary>The slides the feedback may not branch to.</summary>
        protected virtual Slide[] ExcludeFromBranching
        {
            get { return new Slide[] { Design.Project.CurrentSlide }; }
        }

        protected override void OnExecute(params object[] values)
        {
        }

        protected override void OnUpdate()
        {
            Enabled = Design.Project.CurrentSlide != null && Design.Project.CurrentSlide.Decision != null;
        }
    }

    /// <summary>
    /// Opens the feedback and branching of the selected choice.
    /// </summary>
    public class RibbonEditFormDecisionChoiceFeedbackCommand : RibbonEditFormDecisionFeedbackCommand
    {
        public RibbonEditFormDecisionChoiceFeedbackCommand()
        {
            Text = "Choice Feedback";
            Tooltip = "Choice Feedback|Edit the feedback and branching of the selected choice.";
            Events |= ProjectEvent.SelectionChanged;
        }
    }
}
