using System;
using System.Collections;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Commands
{
    using Resources = Zaldaren.Quizmaker.Shared.Resources;
    public class EditNextQuestionItemCommand : BaseCommand
    {
        public EditNextQuestionItemCommand()
        {
            Text = "Edi&t Next Question";
            Tooltip = "Edit Next Question|Save changes to this question and edit the next question in the quiz.";
            Image = Resources.GetSharedImage(Resources.SharedImages.ImageMoveNextDoc);
            Events = ProjectEvent.ViewChanged | ProjectEvent.CurrentSlideChanged;

            TrackChanges = false;
        }

        /// <summary>
        /// Returns the group's questions minus the result slides that do not apply: pass and fail
        /// are dropped in a survey, the survey-complete slide otherwise.
        /// </summary>
        internal static ArrayList FilterGroup(QuestionGroup g)
        {
            ArrayList questions = new ArrayList();

            Question results1 = Quizmaker.Quiz.Quizproject.ResultsQuestionPass;
            Question results2 = Quizmaker.Quiz.Quizproject.ResultsQuestionFail;
            Question results3 = Quizmaker.Quiz.Quizproject.ResultsQuestionSurvey;

            foreach (Question q in g.Questions)
            {
                if (Quizmaker.Quiz.Quizproject.Properties.IsSurvey)
                {
                    if (!(q == results1 || q == results2))
                        questions.Add(q);
                }
                else
                {
                    if (!(q == results3))
                        questions.Add(q);
                }
            }

            return questions;
        }

        protected override void OnUpdate()
        {
            Slide next = NextSlide;
            // The command is disabled when there is no next slide, so OnExecute never passes null
            // while enabled.
            Enabled = (next != null);

            var question = next as Question;

            // The label is reset each update, then replaced when the target is one of the result
            // slides.
            Text = "Edit &Next Question";

            if (question != null)
            {
                if (question == Quizmaker.Quiz.Quizproject.ResultsQuestionFail)
                    Text = "Edi&t Fail Result";
                else if (question == Quizmaker.Quiz.Quizproject.ResultsQuestionPass)
                    Text = "Edi&t Pass Result";
                else if (question == Quizmaker.Quiz.Quizproject.ResultsQuestionSurvey)
                    Text = "Edi&t Survey Complete";
            }

            Visible = (View != Design.Views.List);
        }

        private static Slide NextSlide
        {
            get
            {
                Slide slide = null;
                if (Quizmaker.CurrentQuestion != null)
                {
                    int i = Quizmaker.CurrentQuestion.Index;
                    QuestionGroup g = Quizmaker.CurrentQuestion.QuestionGroup;
                    ArrayList questions = FilterGroup(g);
                    // The current question's Index is used as a position in the filtered list, so
                    // this assumes dropped result slides never sit before it in the group.
                    if (i < questions.Count - 1)
                        slide = questions[i + 1] as Slide;
                    else
                    {
                        // At the end of a group, step to the first filtered question of the
                        // following scene; the last scene yields null.
                        if (g.Index < Project.Scenes.Count - 1)
                        {
                            Scene scene = Project.Scenes[g.Index + 1];
                            // If that scene is not a QuestionGroup, the cast gives null and
                            // FilterGroup is called with null.
                            questions = FilterGroup(scene as QuestionGroup);
                            if (questions.Count > 0)
                                slide = questions[0] as Slide;
                        }
                    }
                }

                return slide;
            }

        }

        protected override void OnExecute(params object[] values)
        {

            // Only moves when the current decision validates; otherwise the list view is left so
            // the invalid slide is visible.
            if (Quizmaker.MainForm.EditQuestionForm.ValidateDecision())
            {
                Quizmaker.ChangeSlidesWhileInDialog(NextSlide);
            }
            else
            {
                if (View == Design.Views.List)
                    View = Design.Views.Slide;
            }

        }
    }
}
