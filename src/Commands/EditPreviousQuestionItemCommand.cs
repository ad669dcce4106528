/*
 * Moves the edit dialog to the question before the current one, first checking the current
 * decision. The private PrevSlide lookup drives the enabled state and label in OnUpdate and the
 * target in OnExecute. It filters groups the same way as the next-question command and crosses
 * into the previous scene's group when the current question is first in its own.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Commands
{
    using Resources = Zaldaren.Quizmaker.Shared.Resources;
    public class EditPreviousQuestionItemCommand : BaseCommand
    {
        public EditPreviousQuestionItemCommand()
        {
            Text = "Edit P&revious Question";
            Tooltip = "Edit Previous Question|Save changes to this question and edit the previous question in the quiz.";
            Image = Resources.GetSharedImage(Resources.SharedImages.ImageMovePrevDoc);

            Events = ProjectEvent.ViewChanged | ProjectEvent.CurrentSlideChanged;
            TrackChanges = false;
        }

        protected override void OnUpdate()
        {
            Slide prev = PrevSlide;
            Enabled = (prev != null);

            var question = prev as Question;

            // Reset on every update so a results label does not stick after moving to an ordinary
            // question.
            Text = "E&dit Previous Question";

            if (question != null)
            {
                // Compared by reference with the project's fail, pass and survey results
                // questions; a match gets a label naming that result instead.
                if (question == Quizmaker.Quiz.Quizproject.ResultsQuestionFail)
                    Text = "E&dit Fail Result";
                else if (question == Quizmaker.Quiz.Quizproject.ResultsQuestionPass)
                    Text = "E&dit Pass Result";
                else if (question == Quizmaker.Quiz.Quizproject.ResultsQuestionSurvey)
                    Text = "E&dit Survey Complete";
            }

            Visible = (View != Design.Views.List);

        }

        private static Slide PrevSlide
        {
            get
            {
                Slide slide = null;

                if (Quizmaker.CurrentQuestion != null)
                {
                    QuestionGroup g = Quizmaker.CurrentQuestion.QuestionGroup;
                    System.Collections.ArrayList questions = EditNextQuestionItemCommand.FilterGroup(g);
                    // IndexOf gives -1 when the current question is not in the filtered list, and
                    // that falls into the previous-group branch just like index 0.
                    int i = questions.IndexOf(Quizmaker.CurrentQuestion);
                    if (i > 0)
                        slide = questions[i - 1] as Slide;
                    else
                    {
                        // Example: for the first question of group index 2, the target is the last
                        // filtered question of Scenes[1]; at group index 0 there is none, so the
                        // slide is null and the command is disabled.
                        if (g.Index > 0)
                        {
                            Scene scene = Project.Scenes[g.Index - 1];
                            questions = EditNextQuestionItemCommand.FilterGroup(scene as QuestionGroup);
                            if (questions.Count > 0)
                                slide = questions[questions.Count - 1] as Slide;
                        }
                    }
                }

                return slide;
            }

        }

        protected override void OnExecute(params object[] values)
        {

            // The dialog switches only when validation passes, and the return skips the view
            // change below.
            if (Quizmaker.MainForm.EditQuestionForm.ValidateDecision())
            {
                Quizmaker.ChangeSlidesWhileInDialog(PrevSlide);
                return;
            }

            // Reached only when validation fails; from the list view the slide view is shown.
            if (View == Design.Views.List)
                View = Design.Views.Slide;


        }

    }
}
