using Zaldaren.Design;
using Zaldaren.Design.Commands.Ribbon;
using System.Collections;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Design.Commands;

namespace Zaldaren.Quizmaker.Commands
{
    /// <summary>
    /// The Feedback chooser command.
    /// </summary>
    public class RibbonEditFormDecisionFeedbackCommand : Zaldaren.Design.Commands.Ribbon.RibbonEditFormDecisionFeedbackCommand

    {


        /// <summary>
        /// Gets the slides to exclude from branching.
        /// </summary>
        protected override Slide[] ExcludeFromBranching
        {
            // Computed on every read, so the current slide is taken at the moment the list is
            // needed.
            get { return GetExcludeFromBranchingSlides(); }
        }

        /// <summary>
        /// Gets the exclude from branching slides.
        /// </summary>
        public static Slide[] GetExcludeFromBranchingSlides()
        {
            var slides = new ArrayList();
            // The current slide is excluded so a question cannot branch to itself.
            slides.Add(Design.Project.CurrentSlide);
            
            // Assumes the project is a QuizProject; any other project makes this null and the next
            // line throws.
            var project = Design.Commands.BaseCommand.Project as QuizProject;
            slides.Add(project.ResultsQuestionFail);
            slides.Add(project.ResultsQuestionPass);
            // All three result slides are added whatever the quiz type, so any of them may be a
            // null entry.
            slides.Add(project.ResultsQuestionSurvey);

            return (Slide[])slides.ToArray(typeof(Slide));
        }
    }

    /// <summary>
    /// The Choice chooser command.
    /// </summary>
    public class RibbonEditFormDecisionChoiceFeedbackCommand : Zaldaren.Design.Commands.Ribbon.RibbonEditFormDecisionChoiceFeedbackCommand
    {
        /// <summary>
        /// Gets the slides to exclude from branching.
        /// </summary>
        protected override Slide[] ExcludeFromBranching
        {
            get
            {
                // Shares the list with the question-level chooser so both exclude the same slides.
                return RibbonEditFormDecisionFeedbackCommand.GetExcludeFromBranchingSlides();
            }
        }

    }
}
