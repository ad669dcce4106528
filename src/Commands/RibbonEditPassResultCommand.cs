/*
 * Ribbon commands that open the pass, fail or survey results slide of the loaded quiz for editing.
 * The shared base runs the subclass's DoExecute only when a quiz is loaded. Around that call it
 * saves the current question group and question, then puts them back, so jumping to a results
 * slide does not leave the selection there. Each subclass points the current group at the quiz's
 * results group and the current question at its own results question, then calls EditQuestion.
 * Visibility is split by survey mode: pass and fail show for quizzes, survey shows for surveys.
 */
using Zaldaren.Quizmaker.Shared;
using Zaldaren.Design.Commands;

namespace Zaldaren.Quizmaker.Commands
{
    public class RibbonEditResultBaseCommand : BaseCommand
    {
        public RibbonEditResultBaseCommand()
        {
            // All three results commands get TrackChanges turned off through this shared
            // constructor.
            this.TrackChanges = false;
            
        }

        protected override void OnExecute(params object[] values)
        {
            if (Quizmaker.Quiz != null)
            {
                // Captured before DoExecute replaces both values; restoring them after it returns
                // brings the selection back to where the user was.
                Project.QuestionGroup lastGroup = Quizmaker.CurrentQuestionGroup;
                Project.Question lastQuestion = Quizmaker.CurrentQuestion;

                DoExecute();

                Quizmaker.CurrentQuestionGroup = lastGroup;
                Quizmaker.CurrentQuestion = lastQuestion;
            }
        }

        protected override void OnUpdate()
        {

        }

        /// <summary>
        /// Hook for subclasses, called only from OnExecute once Quizmaker.Quiz is known to be
        /// non-null, so overrides can read it directly. The base version does nothing.
        /// </summary>
        protected virtual void DoExecute()
        {

        }
    }

    public class RibbonEditPassResultCommand : RibbonEditResultBaseCommand
    {
        internal RibbonEditPassResultCommand()
        {
            this.Text = "Pass Result";
            this.Tooltip = "Edit Pass Result|Edit the passing results slide.";
            this.QuickAccessKey = "RP";
            this.Events = ProjectEvent.Projects | ProjectEvent.Results;

            this.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.PassResult);
        }

        protected override void DoExecute()
        {
            // Both current values are switched to the results entries before EditQuestion is
            // called, and OnExecute puts the previous ones back afterward.
            Quizmaker.CurrentQuestionGroup = Quizmaker.Quiz.Quizproject.ResultsQuestionGroup;
            Quizmaker.CurrentQuestion = Quizmaker.Quiz.Quizproject.ResultsQuestionPass;

            Quizmaker.EditQuestion(false);
        }

        protected override void OnUpdate()
        {
            this.Enabled = (Quizmaker.Quiz != null);

            // Each link from the quiz down to Properties is checked for null before IsSurvey is
            // read. The command is hidden for surveys, so it never shows alongside the survey
            // result command.
            this.Visible = (Quizmaker.Quiz != null && Quizmaker.Quiz.Quizproject != null
                            && Quizmaker.Quiz.Quizproject.Properties != null && !Quizmaker.Quiz.Quizproject.Properties.IsSurvey);
        }
    }

    public class RibbonEditFailResultCommand : RibbonEditResultBaseCommand
    {
        internal RibbonEditFailResultCommand()
        {
            this.Text = "Fail Result";
            this.Tooltip = "Edit Fail Result|Edit the failing results slide.";
            this.QuickAccessKey = "RF";
            this.Events = ProjectEvent.Projects | ProjectEvent.Results;

            this.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.FailResult);
        }

        protected override void DoExecute()
        {
            Quizmaker.CurrentQuestionGroup = Quizmaker.Quiz.Quizproject.ResultsQuestionGroup;
            Quizmaker.CurrentQuestion = Quizmaker.Quiz.Quizproject.ResultsQuestionFail;
            Quizmaker.EditQuestion(false);
        }

        protected override void OnUpdate()
        {
            this.Enabled = (Quizmaker.Quiz != null);

            // Shown for non-survey quizzes, matching the pass result command.
            this.Visible = (Quizmaker.Quiz != null && !Quizmaker.Quiz.Quizproject.Properties.IsSurvey);
        }
    }

    public class RibbonEditSurveyResultCommand : RibbonEditResultBaseCommand
    {
        internal RibbonEditSurveyResultCommand()
        {
            this.Text = "Survey Result";
            this.Tooltip = "Edit Survey Result|Edit the survey results slide.";
            this.QuickAccessKey = "RS";
            this.Events = ProjectEvent.Projects | ProjectEvent.Results;

            this.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.SurveyResult);
        }

        protected override void DoExecute()
        {
            Quizmaker.CurrentQuestionGroup = Quizmaker.Quiz.Quizproject.ResultsQuestionGroup;
            Quizmaker.CurrentQuestion = Quizmaker.Quiz.Quizproject.ResultsQuestionSurvey;
            Quizmaker.EditQuestion(false);
        }

        protected override void OnUpdate()
        {
            this.Enabled = (Quizmaker.Quiz != null);

            // The opposite of the pass and fail checks: shown only when the quiz is a survey. For
            // a loaded quiz, either the pass and fail pair or this command is visible.
            this.Visible = (Quizmaker.Quiz != null && Quizmaker.Quiz.Quizproject.Properties.IsSurvey);
        }
    }
}
