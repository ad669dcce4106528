using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;
using static Zaldaren.Quizmaker.Tests.Behind;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Forms;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Tests
{
    public class SpellingTests
    {
        private QMMainForm form;
        private ApplicationContextEx context;
        private Question question;
        private IChoice choice;

        [TearDown]
        public void TearDown()
        {
            if (form == null)
                return;
            if (form.EditQuestionForm != null)
                form.EditQuestionForm.Dispose();
            context.Dispose();
            form.Dispose();
            form = null;
        }

        /// <summary>A new quiz titled title whose first question has one choice, choiceText.</summary>
        private void NewQuiz(string title, string choiceText)
        {
            Behind.Load();
            form = new QMMainForm();
            context = new ApplicationContextEx(form);
            Assert.That(form.NewProject(), Is.True);
            Quizmaker.Quiz.Quizproject.Title = title;
            QuestionGroup group = (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0];
            question = new MultipleChoiceQuestion(group);
            question.Decision.Text = "What is yellow?";
            choice = question.Decision.Choices.Add();
            choice.Text = choiceText;
        }

        private static List<string> Words(SpellingDialog dialog)
        {
            return dialog.Mistakes.ConvertAll(delegate(SpellingMistake m) { return m.Word + " @ " + m.Block.Link; });
        }

        /// <summary>Runs step from a timer on the modal window of type T until the step is done; returns the window.</summary>
        private static Func<T> WhenShown<T>(Func<T, bool> step) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            T shown = null;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Visible && f.Modal && step((T)f))
                    {
                        timer.Stop();
                        shown = (T)f;
                        return;
                    }
            };
            timer.Start();
            return delegate { timer.Dispose(); return shown; };
        }

        [Test]
        public void CheckListsTitleAndChoiceMistakesAndTheLinkOpensTheQuestionForTheCorrection()
        {
            NewQuiz("Teh Colors Quiz", "A bananna");
            SpellingDialog dialog = new SpellingDialog(ZaldarenApplication.SpellChecker);
            dialog.Check(Quizmaker.Quiz.Quizproject.GetSpellingBlocks);
            Assert.That(Words(dialog), Is.EqualTo(new[] {
                "bananna @ Question 1 - '" + question.DisplayName + "'",
                "Teh @ Quiz Title - Click here to go to this spelling mistake." }));

            Question edited = null;
            // The editor opens on the question with the misspelt word selected in the choice's cell.
            Func<EditQuestionForm> editor = WhenShown<EditQuestionForm>(delegate(EditQuestionForm f)
            {
                TextBoxBase cell = Find<TextBoxBase>(Find<GridList>(f));
                if (cell == null)
                    return false;
                edited = Quizmaker.CurrentQuestion;
                cell.SelectedText = "banana";
                f.DoOK(false);
                return true;
            });
            dialog.Follow(dialog.Mistakes[0]);
            Assert.That(editor(), Is.Not.Null);
            Assert.That(edited, Is.SameAs(question));
            Assert.That(Words(dialog), Is.EqualTo(new[] { "Teh @ Quiz Title - Click here to go to this spelling mistake." }));
        }

        [Test]
        public void FeedbackIsCheckedAndItsLinkSelectsTheWordInItsRow()
        {
            NewQuiz("Colors Quiz", "A banana");
            question.Decision.IncorrectFeedbackText = "No, a lemmon is yellow.";
            SpellingDialog dialog = new SpellingDialog(ZaldarenApplication.SpellChecker);
            dialog.Check(Quizmaker.Quiz.Quizproject.GetSpellingBlocks);
            Assert.That(Words(dialog), Is.EqualTo(new[] { "lemmon @ Question 1 - 'What is yellow?'" }));

            string selected = null;
            Func<EditQuestionForm> editor = WhenShown<EditQuestionForm>(delegate(EditQuestionForm f)
            {
                Control focused = f;
                while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                    focused = ((ContainerControl)focused).ActiveControl;
                if (!(focused is TextBoxBase) || !(focused.Parent is GridList))
                    return false;
                selected = ((TextBoxBase)focused).SelectedText;
                f.DoCancel();
                return true;
            });
            dialog.Follow(dialog.Mistakes[0]);
            Assert.That(editor(), Is.Not.Null);
            Assert.That(selected, Is.EqualTo("lemmon"));
        }

        /// <summary>Clicks the button that the list offers with text for the mistake word, as the user does.</summary>
        private static void Click(SpellingDialog dialog, string word, string text)
        {
            bool at = false;
            foreach (Control c in Find<LinkLabel>(dialog).Parent.Controls)
            {
                if (c is Label && !(c is LinkLabel))
                    at = c.Text == "\"" + word + "\"";
                else if (at && c is Button && c.Text == text)
                {
                    ((Button)c).PerformClick();
                    return;
                }
            }
            Assert.Fail(text + " for " + word);
        }

        [Test]
        public void AChosenSuggestionCorrectsItsTextAndLinksAndIgnoreSkipsTheWord()
        {
            NewQuiz("Colors Quizz", "A bananna");
            question.Decision.Text = @"{\rtf1\ansi\deff0{\fonttbl{\f0 DejaVu Sans;}}\f0\fs16 What is \b yelow\b0 ?\par}";
            List<string> corrected = null;
            Func<SpellingDialog> list = WhenShown<SpellingDialog>(delegate(SpellingDialog d)
            {
                Click(d, "yelow", "yellow");
                corrected = Words(d);
                Click(d, "bananna", "Ignore");
                Click(d, "Quizz", "Quiz");
                corrected.AddRange(Words(d));
                d.Close();
                return true;
            });
            Command.GetCommand("RibbonSpelling").Execute();
            Assert.That(list(), Is.Not.Null);
            Assert.That(corrected, Is.EqualTo(new[] {
                "bananna @ Question 1 - 'What is yellow?'",
                "Quizz @ Quiz Title - Click here to go to this spelling mistake." }));
            Assert.That(Answer.GetPlainText(question.Decision.Text), Is.EqualTo("What is yellow?"));
            Assert.That(question.Decision.Text, Does.Contain(@"\b yellow"), "in its formatting");
            Assert.That(Quizmaker.Quiz.Quizproject.Title, Is.EqualTo("Colors Quiz"));
        }

        [Test]
        public void InTheEditorTheCheckCoversTheQuestionAndItsLinkSelectsTheWord()
        {
            NewQuiz("Teh Colors Quiz", "A bananna");
            Quizmaker.CurrentQuestion = question;
            string selected = null;
            Func<SpellingDialog> list = WhenShown<SpellingDialog>(delegate(SpellingDialog d)
            {
                selected = string.Join(",", Words(d).ToArray());
                d.Follow(d.Mistakes[0]);
                return true;
            });
            bool ran = false;
            Func<EditQuestionForm> editor = WhenShown<EditQuestionForm>(delegate(EditQuestionForm f)
            {
                if (ran)
                    return false;
                ran = true;
                Command.GetCommand("RibbonSpelling").Execute();
                TextBoxBase cell = Find<TextBoxBase>(Find<GridList>(f));
                selected += " / " + (cell != null ? cell.SelectedText : null);
                f.DoCancel();
                return true;
            });
            Command.GetCommand("RibbonEditQuestion").Execute();
            Assert.That(editor(), Is.Not.Null);
            Assert.That(list(), Is.Not.Null);
            Assert.That(selected, Is.EqualTo("bananna @ Question 1 - 'What is yellow?' / bananna"));
        }

        [Test]
        public void InTheEditorAChosenSuggestionShowsInTheEditorAndIsKept()
        {
            NewQuiz("Colors Quiz", "A banana");
            question.Decision.Text = "What is yelow?";
            Quizmaker.CurrentQuestion = question;
            Func<SpellingDialog> list = WhenShown<SpellingDialog>(delegate(SpellingDialog d)
            {
                Click(d, "yelow", "yellow");
                d.Close();
                return true;
            });
            bool ran = false;
            Func<EditQuestionForm> editor = WhenShown<EditQuestionForm>(delegate(EditQuestionForm f)
            {
                if (ran)
                    return false;
                ran = true;
                Command.GetCommand("RibbonSpelling").Execute();
                f.DoOK(false);
                return true;
            });
            Command.GetCommand("RibbonEditQuestion").Execute();
            Assert.That(editor(), Is.Not.Null);
            Assert.That(list(), Is.Not.Null);
            Assert.That(Answer.GetPlainText(question.Decision.Text), Is.EqualTo("What is yellow?"));
        }

        [Test]
        public void TheTitleLinkSelectsTheMisspeltWordInTheQuizProperties()
        {
            NewQuiz("Sky Quizz", "A banana");
            using (SpellingDialog dialog = new SpellingDialog(ZaldarenApplication.SpellChecker))
            {
                dialog.Check(Quizmaker.Quiz.Quizproject.GetSpellingBlocks);
                string selected = null;
                Func<Form> properties = WhenShown<Form>(delegate(Form f)
                {
                    if (f.GetType().Name != "TabDialog")
                        return false;
                    TextBoxBase title = (TextBoxBase)f.Controls.Find("textBoxTitle", true)[0];
                    selected = title.SelectedText;
                    title.SelectedText = "Quiz";
                    f.AcceptButton.PerformClick();
                    return true;
                });
                dialog.Follow(dialog.Mistakes[0]);
                Assert.That(properties(), Is.Not.Null);
                Assert.That(selected, Is.EqualTo("Quizz"));
                Assert.That(Quizmaker.Quiz.Quizproject.Title, Is.EqualTo("Sky Quiz"));
                Assert.That(dialog.Mistakes, Is.Empty);
            }
        }

        [Test]
        public void SpellingCommandSaysSoWhenTheQuizHasNoMistakesOrTheDictionaryIsMissing()
        {
            NewQuiz("Colors", "A banana");
            SpellChecker checker = ZaldarenApplication.SpellChecker;
            string dictionary = checker.DictionaryFile;
            try
            {
                foreach (string file in new[] { dictionary, "/nonexistent/en_US.dic" })
                {
                    checker.DictionaryFile = file;
                    Func<Form> box = WhenShown<Form>(delegate(Form f) { f.Close(); return true; });
                    Command.GetCommand("RibbonSpelling").Execute();
                    Assert.That(box().GetType().Name, Does.Contain("MessageBox"), file);
                }
            }
            finally
            {
                checker.DictionaryFile = dictionary;
            }
        }

        [Test]
        public void MistakesKeepTheirPlaceAndSkipNumbersAndContractions()
        {
            BlockCollection blocks = new BlockCollection();
            blocks.Add(new StringTextBlock("It's 3rd; we don’t recieve B12 teh"));
            List<SpellingMistake> mistakes = ZaldarenApplication.SpellChecker.Check(blocks);
            Assert.That(mistakes.ConvertAll(delegate(SpellingMistake m) { return m.Word; }), Is.EqualTo(new[] { "recieve", "teh" }));
            Assert.That(ZaldarenApplication.SpellChecker.Suggest("recieve"), Does.Contain("receive"));
        }
    }
}
