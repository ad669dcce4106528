using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
    /// <summary>
    /// The include slide in count command.
    /// </summary>
    public class RibbonIncludeSlideInCountCommand : BaseCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonIncludeSlideInCountCommand"/> class.
        /// </summary>
        public RibbonIncludeSlideInCountCommand() :
            base()
        {
            Text = "Include in question count";
            Events = ProjectEvent.SelectionChanged | ProjectEvent.CurrentSlideChanged;
            QuickAccessKey = "QC";
            Tooltip = "Include in question count|Include this slide in the question count.";
            Image = Resources.StockResources.GetSharedImage(Resources.StockImages.ImageIncludeQuestionInCount);
        }

        /// <summary>
        /// Called when an update is requested.
        /// </summary>
        protected override void OnUpdate()
        {
            // With no question selected, Checked keeps its previous value.
            Question q = Design.Project.CurrentSlide as Question;
            if (q != null)
            {
                Checked = q.IncludeInQuestionCount;
            }

        }

        /// <summary>
        /// Called when this <see cref="Zaldaren.Design.Commands.BaseCommand"/> is executed.
        /// </summary>
        /// <param name="values">A <see cref="System.Object"/> array containing arguments to be used in the execution of this command.</param>
        protected override void OnExecute(params object[] values)
        {
        }

        /// <summary>
        /// The value is written when the check state changes, not in OnExecute, which does nothing.
        /// </summary>
        protected override void OnCheckChanged(System.EventArgs e)
        {
            Question q = Design.Project.CurrentSlide as Question;
            if (q != null)
            {
                // Also runs when OnUpdate sets Checked to the stored value, writing the same value
                // back.
                q.IncludeInQuestionCount = Checked;
            }

        }

    }


    /// <summary>
    /// The show slide in review command.
    /// </summary>
    public class RibbonShowSlideInReviewCommand : BaseCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonShowSlideInReviewCommand"/> class.
        /// </summary>
        public RibbonShowSlideInReviewCommand() :
            base()
        {
            Text = "Show in quiz review";
            Events = ProjectEvent.SelectionChanged | ProjectEvent.CurrentSlideChanged;
            QuickAccessKey = "QR";
            Tooltip = "Show in quiz review|Show this slide when reviewing a completed quiz.";
            Image = Resources.StockResources.GetSharedImage(Resources.StockImages.ImageShowInReview);
        }

        /// <summary>
        /// Called when an update is requested.
        /// </summary>
        protected override void OnUpdate()
        {
            // As with question count, Checked is left unchanged when the current slide is not a
            // question.
            Question q = Design.Project.CurrentSlide  as Question;
            if (q != null)
            {
                Checked = q.ShowInQuizReview;
            }

        }

        /// <summary>
        /// Called when this <see cref="Zaldaren.Design.Commands.BaseCommand"/> is executed.
        /// </summary>
        /// <param name="values">A <see cref="System.Object"/> array containing arguments to be used in the execution of this command.</param>
        protected override void OnExecute(params object[] values)
        {
        }

        protected override void OnCheckChanged(System.EventArgs e)
        {
            Question q = Design.Project.CurrentSlide as Question;
            if (q != null)
            {
                // Writes the review flag straight to the current question whenever the check state
                // changes.
                q.ShowInQuizReview = Checked;
            }

        }

    }

}
