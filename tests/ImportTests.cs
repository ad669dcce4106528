/*
 * Drives the Import command end to end on the main form. Each test writes a source file into a
 * temporary folder and queues answers for the open dialog, any message box and the
 * question-picking form. It then executes RibbonImportQuestions and checks the first question
 * group of the current quiz. The answers are queued before Execute because the command shows those
 * dialogs itself while it runs. One test calls the converter directly with a registry value in
 * place, then restores both the registry and the current project file in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using static Zaldaren.Quizmaker.Tests.Behind;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Project.Conversion;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Tests
{
    /// <summary>Importing questions from another .quiz or an old .aqm file through the Import command.</summary>
    public class ImportTests : MainFormTest
    {
        /// <summary>
        /// Shared folder under the temp path for every source file the tests write.
        /// </summary>
        private static readonly string dir = Path.Combine(Path.GetTempPath(), "import-tests");

        /// <summary>
        /// Picks file in the open dialog, then checks the questions whose text is in check (all if none)
        /// and presses OK; returns a getter of what the open dialog's lists showed.
        /// </summary>
        private static Func<string> Pick(string file, params string[] check)
        {
            // The getter is read only after the command has run, once the open dialog has been
            // shown and answered with file.
            Func<string> shown = AnswerFileDialog(file, "Open");
            When("ImportQuestions", delegate(Form import)
            {
                // With no texts given, every question is checked through the form's own Check All
                // button, reached by reflection because the field is private; the loop below then
                // matches nothing, since check is empty.
                if (check.Length == 0)
                    ((Button)import.GetType().GetField("buttonCheckAll", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(import)).PerformClick();
                // The form's private quiz is the loaded source, and setting Include on its
                // questions marks them for import. Matching is on plain text, and texts that match
                // no question are ignored.
                Quiz source = (Quiz)import.GetType().GetField("quiz", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(import);
                foreach (QuestionGroup g in source.Quizproject.QuestionGroups)
                    foreach (Question q in g.Questions)
                        if (check.Contains(Answer.GetPlainText(q.QuestionText)))
                            q.Include = true;
                import.DialogResult = DialogResult.OK;
            });
            return shown;
        }

        /// <summary>
        /// Plain texts of the current quiz's first group in list order; the tests compare whole
        /// arrays, so both order and count are checked.
        /// </summary>
        private static string[] Texts()
        {
            return ((QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]).Questions.Cast<Question>()
                .Select(q => Answer.GetPlainText(q.QuestionText)).ToArray();
        }

        private static string Fresh(string name)
        {
            // CreateDirectory does nothing when the folder exists and File.Delete does nothing
            // when the file is missing, so Fresh can run any number of times and never leaves an
            // earlier run's file behind.
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name);
            File.Delete(file);
            return file;
        }

        /// <summary>A hand-made .aqm file: the settings line, ten setting lines, one multiple-choice and one true/false question.</summary>
        private static string WriteAqm(string name)
        {
            string aqm = Fresh(name);
            // Fifty-five fields joined by tildes form the first line, null entries written as
            // empty strings; only fields 0, 2 and 16 get values, and the conversion test reads 80
            // back as the passing score.
            string[] header = new string[55];
            header[0] = "Old quiz"; header[2] = "10"; header[16] = "80";
            // Question lines are tab-separated; in the first, the answers Red~Green pair with
            // no~yes, and the conversion test expects Green alone to be correct.
            File.WriteAllLines(aqm, new[] {
                string.Join("~", header.Select(s => s ?? "")),
                "<info><version>2</version></info>",
                "<a/>", "<a/>", "<a/>", "<a/>", "<a/>", "<a/>", "<a/>", "<a/>", "<a/>", "<a/>",
                "\t\t\tMultiple Choice\tPick a colour\tRed~Green\tno~yes\t\t\t0\t0\t\t5\t0\t\t\t\t\t",
                "\t\t\tTrue/False\tThe sky is blue\tTrue~False\t0\t\t\t0\t0\t\t5\t0\t\t\t\t\t" });
            return aqm;
        }

        [Test]
        public void ImportCopiesOnlyTheCheckedQuestionsIntoTheCurrentGroup()
        {
            // Three questions go straight into the first group and are saved to a file; NewProject
            // then replaces the quiz, so the saved file is an outside source and the target group
            // starts empty.
            QuestionGroup group = (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0];
            for (int i = 1; i <= 3; i++)
            {
                MultipleChoiceQuestion q = new MultipleChoiceQuestion(group);
                q.QuestionText = "Source " + i;
                ((DecisionBase)q.Decision).Choices.Add().Text = "Choice " + i;
            }
            string file = Fresh("source.quiz");
            Command.GetCommand("Save").Execute(file);
            Assert.That(form.NewProject(), Is.True);

            // Only the first and third are checked, so the second must not be copied.
            Pick(file, "Source 1", "Source 3");
            Command.GetCommand("RibbonImportQuestions").Execute();

            Assert.That(Texts(), Is.EqualTo(new[] { "Source 1", "Source 3" }));
            Question first = (Question)((QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]).Questions[0];
            // The copied question keeps its choices as well as its text.
            Assert.That(Answer.GetPlainText(((DecisionBase)first.Decision).Choices[0].Text), Is.EqualTo("Choice 1"));
            // The import marks the quiz dirty and is one history step: a single Undo removes both
            // copied questions.
            Assert.That(Quizmaker.Quiz.IsDirty, Is.True);
            Quizmaker.Quiz.History.Undo();
            Assert.That(Texts(), Is.Empty);
        }

        [Test]
        public void AnAqmFileIsConvertedToAQuizBesideItAndItsQuestionsImported()
        {
            string aqm = WriteAqm("old.aqm");
            // Removing any earlier old.quiz makes the existence check below prove that this import
            // wrote it.
            File.Delete(Path.Combine(dir, "old.quiz"));

            // Yes answers the message box the import shows for the .aqm file before converting it.
            AnswerMessage(DialogResult.Yes);
            Func<string> openedOn = Pick(aqm);
            Command.GetCommand("RibbonImportQuestions").Execute();

            // The filter text the dialog offered must list all three extensions for an .aqm file
            // to be pickable.
            Assert.That(openedOn(), Does.Contain("*.quiz;*.quiztemplate;*.aqm"), "the dialog lists every file the import takes");
            Assert.That(File.Exists(Path.Combine(dir, "old.quiz")), Is.True);
            Assert.That(Texts(), Is.EqualTo(new[] { "Pick a colour", "The sky is blue" }));
            QuestionGroup group = (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0];
            MultipleChoiceQuestion mc = (MultipleChoiceQuestion)group.Questions[0];
            Assert.That(Answer.GetPlainText(((DecisionBase)mc.Decision).Choices[1].Text), Is.EqualTo("Green"));
            Assert.That(((IAnswer)((DecisionBase)mc.Decision).Choices[1]).Correct, Is.True);
            Assert.That(((IAnswer)((DecisionBase)mc.Decision).Choices[0]).Correct, Is.False);
            Assert.That(mc.Attempts, Is.EqualTo(DecisionAttempts.Unlimited));
            Assert.That(group.Questions[1], Is.InstanceOf<TrueFalseQuestion>());
            // After the conversion the current project file is again the quiz being imported into,
            // not the converted one.
            Assert.That(ProjectFile.Current, Is.SameAs(Quizmaker.Quiz));
        }

        [Test]
        public void TheLmsChosenInTheOldToolsSettingsGoesIntoTheConvertedQuiz()
        {
            string aqm = WriteAqm("lms.aqm");
            // LMSIndex is written under this current-user key, and the whole tree is removed in
            // finally even when an assertion fails.
            const string options = @"Software\VB and VBA Program Settings\Zaldaren Quizmaker";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(options + @"\Options"))
                key.SetValue("LMSIndex", "2");
            // ConvertFile makes the converted quiz current, as the assertions on Quizmaker.Quiz
            // show, so the previous project file is kept for restoring.
            ProjectFile old = ProjectFile.Current;
            try
            {
                // With LMSIndex 2 the publish settings name AICC, and the 80 from header field 16
                // becomes the passing score.
                Assert.That(QM2Convert.ConvertFile(aqm, true), Is.True);
                Assert.That(Quizmaker.Quiz.Project.PublishSettings, Does.Contain("type=\"AICC\""));
                Assert.That(Quizmaker.Quiz.Quizproject.Properties.PassingScore, Is.EqualTo(80));
                // The converted quiz is closed and the key deleted before converting again, so the
                // missing AICC shows the value is read anew on each call rather than kept from the
                // first.
                ProjectFile.Current.Close();
                Registry.CurrentUser.DeleteSubKeyTree(options);
                Assert.That(QM2Convert.ConvertFile(aqm, true), Is.True);
                Assert.That(Quizmaker.Quiz.Project.PublishSettings, Does.Not.Contain("AICC"), "the next file in the session starts from its own settings");
            }
            finally
            {
                // Closes whatever ConvertFile left current, then restores the earlier project so
                // later tests use the form's quiz; passing false to DeleteSubKeyTree means no
                // exception when the key is already gone.
                if (ProjectFile.Current != old)
                    ProjectFile.Current.Close();
                ProjectFile.Current = old;
                Registry.CurrentUser.DeleteSubKeyTree(options, false);
            }
        }

        [Test]
        public void AnAqmFileThatFailsToConvertLeavesTheQuizAsItWas()
        {
            string aqm = Fresh("broken.aqm");
            // The header has only two tilde fields instead of fifty-five, and the test expects
            // this file to fail conversion.
            File.WriteAllText(aqm, "Old quiz~too short");
            Quiz quiz = Quizmaker.Quiz;
            AnswerMessage(DialogResult.Yes);
            AnswerFileDialog(aqm, "Open");
            Command.GetCommand("RibbonImportQuestions").Execute();

            // A failed conversion must leave the same quiz current, its first group selected and
            // no questions added.
            Assert.That(ProjectFile.Current, Is.SameAs(quiz));
            Assert.That(Quizmaker.CurrentQuestionGroup, Is.SameAs(quiz.Quizproject.QuestionGroups[0]));
            Assert.That(Texts(), Is.Empty);
        }

        [Test]
        public void AFileThatIsNoQuizIsRefusedWithTheCannotBeOpenedMessage()
        {
            // The .quiz extension with plain-text contents: only the message and the open dialog
            // are answered, since the import is expected to refuse the file before any question
            // picker opens.
            string file = Fresh("junk.quiz");
            File.WriteAllText(file, "not a quiz");
            Func<string> said = AnswerMessage(DialogResult.OK);
            AnswerFileDialog(file, "Open");
            Command.GetCommand("RibbonImportQuestions").Execute();

            // The getter returns the text of the message box that was answered with OK.
            Assert.That(said(), Does.Contain("cannot be opened"));
            Assert.That(Texts(), Is.Empty);
        }
    }
}
