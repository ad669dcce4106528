/*
 * Drives the editor's commands against the main form's new quiz and checks the results. It covers
 * the default results slides, duplicating a slide, and undo of changes made inside the question
 * editor and by the player template manager. Commands are fetched by name and executed as the
 * ribbon would. Any dialog a command opens is handled by a delegate registered with Behind.When
 * before the command runs. Edit wraps that pattern for the question editor, so each test only
 * supplies the steps to run in it.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;
using static Zaldaren.Quizmaker.Tests.Behind;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Quizmaker.Forms;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Windows.Forms;
using Command = Zaldaren.Design.Commands.Command;
using DecisionBase = Zaldaren.Design.Shapes.DecisionBase;
using NumericAnswerControl = Zaldaren.Design.Shapes.Controls.NumericAnswerControl;

namespace Zaldaren.Quizmaker.Tests
{
    public class QuizTests : MainFormTest
    {
        [Test]
        public void NewQuizHoldsTheResultsGroupWithPassFailAndSurveySlides()
        {
            Quiz quiz = Quizmaker.Quiz;

            // The loop keeps the last group marked as the results group; the assertion below fails
            // if there is none.
            QuestionGroup results = null;
            foreach (QuestionGroup group in quiz.Quizproject.QuestionGroups)
                if (group.IsResultsGroup)
                    results = group;

            Assert.That(results, Is.Not.Null);
            // Exactly three result slides are expected, in the order pass, fail, survey, each
            // recognised by the ResultQuestionType of its ResultsDecision.
            Assert.That(results.Questions.Count, Is.EqualTo(3));
            ResultQuestionType[] types = { ResultQuestionType.pass, ResultQuestionType.fail, ResultQuestionType.survey };
            for (int i = 0; i < 3; i++)
                Assert.That(((ResultsDecision)results.Questions[i].Decision).ResultQuestionType, Is.EqualTo(types[i]));
        }

        /// <summary>
        /// The first question group of the current quiz. Questions constructed on it in these tests
        /// are added to it, which is why duplicating one leaves a count of 2.
        /// </summary>
        private static QuestionGroup FirstGroup
        {
            get { return (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]; }
        }

        /// <summary>Opens the current question in the editor, runs the steps there and closes it with OK.</summary>
        private void Edit(Action<EditQuestionForm> steps)
        {
            // A failure inside the steps is kept rather than let out of the handler. The editor is
            // then always closed with OK, the command returns, and the failure is thrown here
            // afterwards.
            Exception error = null;
            Behind.When("EditQuestionForm", delegate(Form f)
            {
                EditQuestionForm editor = (EditQuestionForm)f;
                try
                {
                    steps(editor);
                }
                catch (Exception e)
                {
                    error = e;
                }
                editor.DoOK(false);
            });
            // The handler must already be registered when this runs, because the editor opens from
            // within the command.
            Command.GetCommand("EditSlide").Execute();
            if (error != null)
                throw error;
        }

        [Test]
        public void DuplicatingANumericQuestionCopiesItWithItsAnswers()
        {
            // Choice 0 of a new numeric question gets the Between type and a first number of 2.5,
            // values a copy must carry over.
            NumericQuestion q = new NumericQuestion(FirstGroup);
            NumericAnswerControl answer = (NumericAnswerControl)q.Decision.Choices[0];
            answer.ValueType = NumericAnswerValueType.Between;
            answer.NumberA = 2.5;
            Quizmaker.CurrentQuestion = q;
            form.View = Views.Edit;

            // DuplicateSlide acts on the current question set above, in the edit view, and puts
            // the copy after it at index 1.
            Command.GetCommand("DuplicateSlide").Execute();

            Assert.That(FirstGroup.Questions.Count, Is.EqualTo(2));
            Question copy = (Question)FirstGroup.Questions[1];
            // The copy must be a distinct object, not the same question added twice.
            Assert.That(copy, Is.Not.SameAs(q));
            NumericAnswerControl copied = (NumericAnswerControl)copy.Decision.Choices[0];
            Assert.That(copied.ValueType, Is.EqualTo(NumericAnswerValueType.Between));
            Assert.That(copied.NumberA, Is.EqualTo(2.5));
        }

        [Test]
        public void UndoInTheEditorTakesBackUserMaySkip()
        {
            MultipleChoiceQuestion q = new MultipleChoiceQuestion(FirstGroup);
            q.IsSurvey = true;
            Quizmaker.CurrentQuestion = q;
            // The captured flags start opposite to what is asserted, so the test fails if the
            // editor's steps never run.
            bool chosen = false, undone = true;
            Edit(delegate(EditQuestionForm editor)
            {
                Command.GetCommand("RibbonUserMaySkipCombo").Execute(true);
                chosen = ((DecisionBase)q.Decision).UserMaySkip;
                // Undo inside the editor must take back the UserMaySkip change made through the
                // ribbon combo.
                Command.GetCommand("Undo").Execute();
                undone = ((DecisionBase)q.Decision).UserMaySkip;
            });
            Assert.That(chosen, Is.True);
            Assert.That(undone, Is.False);
        }

        [Test]
        public void UndoInTheEditorTakesBackAMatchTypedInTheGrid()
        {
            MatchingDropDownQuestion q = new MatchingDropDownQuestion(FirstGroup);
            Matching matching = (Matching)q.Decision;
            // Choices are added until there are at least two, so the grid has rows. Match 0 gets a
            // known text to undo back to.
            while (matching.Choices.Count < 2)
                matching.Choices.Add();
            matching.Matches[0].Text = "Paris";
            Quizmaker.CurrentQuestion = q;
            string typed = null, undone = null;
            Edit(delegate(EditQuestionForm editor)
            {
                // Row 0 of the editor's grid holds match 0. Its label value is set and
                // ValueChanged raised, as the grid does after a user's edit; that event is what
                // passes the text to the decision.
                IGridListItem row = Find<GridList>(editor.EditControl).Group.GridListItems[0];
                GridListItemValue label = row.Values["decisionLabelText"];
                label.Value = "Lyon";
                row.OnItemEvent(label, GridListItemEvent.ValueChanged);
                typed = ((Matching)q.Decision).Matches[0].Text;
                Command.GetCommand("Undo").Execute();
                undone = ((Matching)q.Decision).Matches[0].Text;
            });
            Assert.That(typed, Is.EqualTo("Lyon"));
            Assert.That(undone, Is.EqualTo("Paris"));
        }

        [Test]
        public void UndoingAPassingScoreChangeLeavesThePlayerTemplateToItsOwnUndo()
        {
            // The template is captured before the manager runs. The last assertion can then show
            // that undo restores settings on this same object rather than swapping in another
            // template.
            QMPlayerTemplate template = (QMPlayerTemplate)Quizmaker.Quiz.Quizproject.PlayerTemplate;
            Behind.When("TabDialog", delegate(Form dialog)
            {
                template.DisplayNavPanel = false;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Command.GetCommand("PlayerTemplateManager").Execute();
            // The passing score is set straight on the properties, after the template change.
            Quizmaker.Quiz.Quizproject.Properties.PassingScore = 50;

            // Two undos: the assertions below expect the score back at the new quiz's 80 and the
            // navigation panel shown again.
            Command.GetCommand("Undo").Execute();
            Command.GetCommand("Undo").Execute();

            Assert.That(Quizmaker.Quiz.Quizproject.Properties.PassingScore, Is.EqualTo(80));
            Assert.That(Quizmaker.Quiz.Quizproject.PlayerTemplate, Is.SameAs(template));
            Assert.That(template.DisplayNavPanel, Is.True);
        }
    }
}
