/*
 * Drives the main window through commands fetched by name with Command.GetCommand and checks the
 * quiz they leave behind: a survey made from the new-quiz dialog, the save prompt on New and on
 * closing, a save and reopen of every question type, a file that is no quiz, Close, Save As, and
 * undo and redo. Dialogs and message boxes are answered by handlers set up before the command that
 * shows them, so each test arranges its answers first and then executes. Questions are compared by
 * their BinaryFormatter bytes, so a round trip or an undo must bring back every serialized value,
 * not only the visible text.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using NUnit.Framework;
using static Zaldaren.Quizmaker.Tests.Behind;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Forms;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Tests
{
    /// <summary>New quiz, open and save, undo and redo through the main window's commands.</summary>
    public class FileTests : MainFormTest
    {
        /// <summary>
        /// Every file the tests write goes into this one folder under the temporary path. Tests
        /// that need a target to be missing delete it first, because an earlier run may have left
        /// it there.
        /// </summary>
        private static readonly string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "file-tests");

        /// <summary>
        /// Read again on every use because New and Open replace the quiz object. A reference held
        /// from before a command still points at the old quiz, and the tests rely on that when they
        /// compare with SameAs.
        /// </summary>
        private static Quiz Quiz
        {
            get { return Quizmaker.Quiz; }
        }

        private static QuestionGroup FirstGroup
        {
            get { return (QuestionGroup)Quiz.Quizproject.QuestionGroups[0]; }
        }

        /// <summary>
        /// Creates the folder on every call, so any test can be the first to run. The file itself
        /// is neither created nor removed here.
        /// </summary>
        private static string Path(string name)
        {
            Directory.CreateDirectory(dir);
            return System.IO.Path.Combine(dir, name);
        }

        /// <summary>The question as the file format writes it: equal bytes, equal texts, choices and settings.</summary>
        private static byte[] Bytes(Question question)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // ToArray copies the written bytes out before the stream is disposed, so the array
                // stays valid for comparison after the using block.
                new BinaryFormatter().Serialize(stream, question);
                return stream.ToArray();
            }
        }

        [Test]
        public void NewFromTheDialogsSurveyTabMakesASurveyWithTheResultSlides()
        {
            Quiz old = Quiz;
            // The handler is registered before New runs, because New shows the dialog itself. It
            // selects index 1 in every list box on the dialog, taken here as the survey entry, and
            // then presses the accept button.
            When("TabDialog", delegate(Form dialog)
            {
                foreach (Control c in dialog.Controls)
                    if (c is ListBox)
                        ((ListBox)c).SelectedIndex = 1;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Command.GetCommand("New").Execute();

            // A survey turns feedback off by default and ends with a results group of three
            // slides. A fresh quiz starts with no history to undo.
            Assert.That(Quiz, Is.Not.SameAs(old));
            Assert.That(Quiz.Quizproject.Properties.IsSurvey, Is.True);
            Assert.That(Quiz.Quizproject.Properties.DefaultProvideFeedback, Is.False);
            QuestionGroup results = (QuestionGroup)Quiz.Quizproject.QuestionGroups[Quiz.Quizproject.QuestionGroups.Count - 1];
            Assert.That(results.IsResultsGroup && results.Questions.Count == 3, Is.True);
            Assert.That(form.Text, Does.StartWith("Untitled - "));
            Assert.That(Quiz.History.CanUndo, Is.False);
        }

        [Test]
        public void NewOnAQuizWithChangesOffersToSaveThemAndCancelKeepsTheQuiz()
        {
            Quiz old = Quiz;
            // Adding a group makes the quiz dirty, and that is what makes New ask about saving.
            Command.GetCommand("NewQuestionGroup").Execute();
            When("TabDialog", delegate(Form dialog) { ((Button)dialog.AcceptButton).PerformClick(); });
            // The returned function yields the text of the message that was shown, so the prompt
            // can be checked after the command. Cancel is the answer that must stop New.
            Func<string> asked = AnswerMessage(DialogResult.Cancel);
            Command.GetCommand("New").Execute();

            Assert.That(asked(), Does.Contain("save the changes"));
            Assert.That(Quiz, Is.SameAs(old));
            Assert.That(Quiz.IsDirty, Is.True);
        }

        [Test]
        public void ClosingTheWindowWithChangesOffersToSaveAndCancelKeepsIt()
        {
            // Reading Handle creates the window, so Close goes through the closing prompt rather
            // than acting on a window that was never created.
            Assert.That(form.Handle, Is.Not.EqualTo(IntPtr.Zero));
            Command.GetCommand("NewQuestionGroup").Execute();
            Func<string> asked = AnswerMessage(DialogResult.Cancel);
            form.Close();
            Assert.That(asked(), Does.Contain("save the changes"));
            Assert.That(form.IsDisposed, Is.False);
            Assert.That(Quiz.IsDirty, Is.True);
        }

        [Test]
        public void AQuizWithOneQuestionOfEachTypeSurvivesSaveAndOpen()
        {
            // Set outside the first group, so the file round trip also covers project properties
            // and a second group's title.
            Quiz.Quizproject.Properties.PassingScore = 65;
            Command.GetCommand("NewQuestionGroup").Execute();
            Quizmaker.CurrentQuestionGroup.Title = "Second";
            QuestionGroup group = FirstGroup;
            // Indexes 2 and 12 repeat a type with a different setting: multiple response and
            // essay. Indexes 11 and 12 are also marked as survey questions.
            Question[] questions =
            {
                new TrueFalseQuestion(group), new MultipleChoiceQuestion(group), new MultipleChoiceQuestion(group),
                new FillBlankQuestion(group), new WordBankQuestion(group), new MatchingDragDropQuestion(group),
                new MatchingDropDownQuestion(group), new SequenceDragDropQuestion(group), new SequenceDropDownQuestion(group),
                new NumericQuestion(group), new HotspotQuestion(group), new LikertQuestion(group),
                new FillBlankQuestion(group), new ExplanationQuestion(group)
            };
            ((MultipleChoiceQuestion)questions[2]).IsMultipleResponse = true;
            ((FillBlankQuestion)questions[12]).IsEssay = true;
            questions[11].IsSurvey = true;
            questions[12].IsSurvey = true;
            byte[][] before = new byte[questions.Length][];
            for (int i = 0; i < questions.Length; i++)
            {
                questions[i].QuestionText = "Question " + i;
                // Gives every question different points, for example 23 at index 13, so a question
                // read back in the wrong place changes the bytes.
                questions[i].Points = 10 + i;
                DecisionBase decision = questions[i].Decision as DecisionBase;
                // Only decisions that allow choices get one; the other types keep their defaults.
                // The bytes are taken after every edit so they match what Save writes.
                if (decision != null && decision.MaxChoices > 0)
                    decision.Choices.Add().Text = "Choice " + i;
                before[i] = Bytes(questions[i]);
            }
            string file = Path("every-type.quiz");
            // The path is passed straight to Save, so no file dialog is shown. The window title
            // then starts with the file name without its extension.
            Command.GetCommand("Save").Execute(file);
            Assert.That(form.Text, Does.StartWith("every-type - "));
            Assert.That(Quiz.IsDirty, Is.False);

            Command.GetCommand("Open").Execute(file);

            Assert.That(Quiz.FileName, Is.EqualTo(file));
            Assert.That(Quiz.Quizproject.Properties.PassingScore, Is.EqualTo(65));
            Assert.That(((QuestionGroup)Quiz.Quizproject.QuestionGroups[1]).Title, Is.EqualTo("Second"));
            Slides slides = FirstGroup.Slides;
            Assert.That(slides.Count, Is.EqualTo(questions.Length));
            for (int i = 0; i < questions.Length; i++)
            {
                Question q = (Question)slides[i];
                // A different object with equal bytes shows the quiz was read back from the file
                // rather than kept in memory.
                Assert.That(q, Is.Not.SameAs(questions[i]));
                Assert.That(q.QuestionType, Is.EqualTo(questions[i].QuestionType));
                Assert.That(q.QuestionText, Is.EqualTo("Question " + i));
                Assert.That(Bytes(q), Is.EqualTo(before[i]), q.QuestionType.ToString());
            }
            Assert.That(form.QuestionList.Items.Count, Is.EqualTo(questions.Length));
        }

        [Test]
        public void OpeningAFileThatIsNoQuizGivesTheProgramsMessageAndKeepsTheQuiz()
        {
            Quiz old = Quiz;
            string file = Path("notes.quiz");
            // Plain text under a quiz extension, so only the file's content can make Open fail.
            File.WriteAllText(file, "Not a quiz at all.");
            Func<string> told = AnswerMessage(DialogResult.OK);
            Command.GetCommand("Open").Execute(file);

            // The message must be the program's own resource text with the path filled in, and the
            // current quiz must stay in place.
            Assert.That(told(), Is.EqualTo(string.Format(Shared.Resources.GetString(Shared.Resources.SharedStrings.Msg_QuizCannotBeOpened), file)));
            Assert.That(Quiz, Is.SameAs(old));
        }

        [Test]
        public void CloseOffersToSaveAndYesSavesUnderTheNameAskedForBeforeClosing()
        {
            Command.GetCommand("NewQuestionGroup").Execute();
            string file = Path("closed.quiz");
            // Deleted first so the Exists check below passes only if this Close wrote the file.
            File.Delete(file);
            // Yes to the save prompt, then the save dialog answered with the path; both are set up
            // before Close because it shows them in that order.
            AnswerMessage(DialogResult.Yes);
            AnswerFileDialog(file, "Save");
            Command.GetCommand("Close").Execute();

            Assert.That(File.Exists(file), Is.True);
            Assert.That(ProjectFile.Current, Is.Null);
            Assert.That(form.QuestionList.Items.Count, Is.EqualTo(0));
            Assert.That(Command.GetCommand("Save").Enabled, Is.False);
        }

        [Test]
        public void SaveAsWritesANewFileThatTheQuizThenGoesOnIn()
        {
            string first = Path("first.quiz"), second = Path("second.quiz");
            // The first save gives the quiz a name, so Save As has to ask for the second one
            // through the dialog.
            Command.GetCommand("Save").Execute(first);
            File.Delete(second);
            Func<string> offered = AnswerFileDialog(second, "Save");
            Command.GetCommand("SaveAs").Execute();

            // The filter text the dialog was given is checked, not only the file it produced.
            Assert.That(offered(), Does.Contain("(*.quiztemplate)").And.Not.Contain("*.aqm"), "Save As offers the program's own formats");

            Assert.That(File.Exists(second), Is.True);
            Assert.That(Quiz.FileName, Is.EqualTo(second));
            Assert.That(form.Text, Does.StartWith("second - "));
        }

        [Test]
        public void UndoTakesBackAddingAGroupAndRedoPutsItBack()
        {
            int count = Quiz.Quizproject.QuestionGroups.Count;
            Command.GetCommand("NewQuestionGroup").Execute();
            QuestionGroup added = Quizmaker.CurrentQuestionGroup;

            Command.GetCommand("Undo").Execute();
            Assert.That(Quiz.Quizproject.QuestionGroups.Count, Is.EqualTo(count));
            Assert.That(Quiz.Quizproject.QuestionGroups.Contains(added), Is.False);
            Assert.That(Quiz.History.CanRedo, Is.True);

            Command.GetCommand("Redo").Execute();
            Assert.That(Quiz.Quizproject.QuestionGroups.Count, Is.EqualTo(count + 1));
            // Redo puts back the same group object that was added, not a copy.
            Assert.That(Quiz.Quizproject.QuestionGroups[count - 1], Is.SameAs(added));
            Assert.That(Quiz.History.CanRedo, Is.False);
        }

        [Test]
        public void UndoAndRedoOfAQuestionEditedInTheEditorRestoreTheExactValues()
        {
            MultipleChoiceQuestion q = new MultipleChoiceQuestion(FirstGroup);
            q.QuestionText = "Before";
            ((DecisionBase)q.Decision).Choices.Add().Text = "First before";
            ((Zaldaren.Design.Shapes.Controls.ButtonBase)((DecisionBase)q.Decision).Choices[0]).Correct = true;
            // Made current so that EditSlide opens this question in the editor.
            Quizmaker.CurrentQuestion = q;
            byte[] before = Bytes(q);
            form.Show();
            // Inside the editor the text box, the points and the choice text are changed, then
            // DoOK(true) closes it and records the edit.
            When("EditQuestionForm", delegate(Form editor)
            {
                Find<RichTextBox>(editor).Text = "After";
                q.Points = 42;
                ((DecisionBase)q.Decision).Choices[0].Text = "First after";
                ((EditQuestionForm)editor).DoOK(true);
            });
            Command.GetCommand("EditSlide").Execute();
            Assert.That(Answer.GetPlainText(q.QuestionText), Is.EqualTo("After"));

            ((DecisionBase)q.Decision).Choices[0].Text = "Second";
            byte[] after = Bytes(q);

            // Two undos must bring back exactly the bytes captured before the editor opened,
            // including the choice text and its Correct flag.
            Command.GetCommand("Undo").Execute();
            Command.GetCommand("Undo").Execute();
            Assert.That(q.QuestionText, Is.EqualTo("Before"));
            Assert.That(Bytes(q), Is.EqualTo(before));

            // The second redo changes the choice the first undo put back as a copy.
            Command.GetCommand("Redo").Execute();
            Command.GetCommand("Redo").Execute();
            Assert.That(q.Points, Is.EqualTo(42));
            Assert.That(((DecisionBase)q.Decision).Choices[0].Text, Is.EqualTo("Second"));
            // After both redos the bytes equal those taken after the direct edit, so the later
            // choice text is carried forward as well.
            Assert.That(Bytes(q), Is.EqualTo(after));
        }
    }
}
