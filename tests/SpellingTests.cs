/*
 * Tests the spell check over a quiz. It covers the mistakes listed from the title, question text,
 * choices and feedback, and the links that open a mistake's place with its word selected. It also
 * covers the suggestion and Ignore buttons, the check run from inside the question editor, and the
 * messages for a clean quiz or an unreadable dictionary. NewQuiz builds the quiz and keeps its
 * question and choice in fields. Words turns the dialog's list into comparable strings, Click
 * presses a button shown for a word, and CheckInTheEditor runs the check from an open editor.
 */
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
    public class SpellingTests : MainFormTest
    {
        /// <summary>
        /// Set by NewQuiz for the test that follows.
        /// </summary>
        private Question question;
        private IChoice choice;

        /// <summary>A new quiz titled title whose first question has one choice, choiceText.</summary>
        private void NewQuiz(string title, string choiceText)
        {
            Quizmaker.Quiz.Quizproject.Title = title;
            QuestionGroup group = (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0];
            question = new MultipleChoiceQuestion(group);
            question.Decision.Text = "What is yellow?";
            // Choices.Add returns the new choice, whose text then carries the word to check.
            choice = question.Decision.Choices.Add();
            choice.Text = choiceText;
        }

        private static List<string> Words(SpellingDialog dialog)
        {
            // Each mistake becomes word @ link text, such as "Teh @ Quiz Title - …", so whole
            // lists compare in order.
            return dialog.Mistakes.ConvertAll(delegate(SpellingMistake m) { return m.Word + " @ " + m.Block.Link; });
        }

        [Test]
        public void CheckListsTitleAndChoiceMistakesAndTheLinkOpensTheQuestionForTheCorrection()
        {
            NewQuiz("Teh Colors Quiz", "A bananna");
            SpellingDialog dialog = new SpellingDialog(ZaldarenApplication.SpellChecker);
            dialog.Check(Quizmaker.Quiz.Quizproject.GetSpellingBlocks);
            // The question's mistake is listed before the title's.
            Assert.That(Words(dialog), Is.EqualTo(new[] {
                "bananna @ Question 1 - '" + question.DisplayName + "'",
                "Teh @ Quiz Title - Click here to go to this spelling mistake." }));

            Question edited = null;
            // The editor opens on the question with the misspelt word selected in the choice's cell.
            When(delegate(Form f) { return f is EditQuestionForm && Find<TextBoxBase>(Find<GridList>(f)) != null; }, delegate(Form f)
            {
                edited = Quizmaker.CurrentQuestion;
                // The cell's selected text is the misspelt word, so typing over it gives the
                // correction.
                Find<TextBoxBase>(Find<GridList>(f)).SelectedText = "banana";
                ((EditQuestionForm)f).DoOK(false);
            });
            dialog.Follow(dialog.Mistakes[0]);
            Assert.That(edited, Is.SameAs(question));
            // After the editor closes, the corrected word is gone from the list and only the
            // title's mistake remains.
            Assert.That(Words(dialog), Is.EqualTo(new[] { "Teh @ Quiz Title - Click here to go to this spelling mistake." }));
        }

        [Test]
        public void FeedbackIsCheckedAndItsLinkSelectsTheWordInItsRow()
        {
            NewQuiz("Colors Quiz", "A banana");
            // Only lemmon is expected; B12 and the curly-apostrophe isn’t are not listed.
            question.Decision.IncorrectFeedbackText = "No, B12 isn’t yellow; a lemmon is.";
            SpellingDialog dialog = new SpellingDialog(ZaldarenApplication.SpellChecker);
            dialog.Check(Quizmaker.Quiz.Quizproject.GetSpellingBlocks);
            Assert.That(Words(dialog), Is.EqualTo(new[] { "lemmon @ Question 1 - 'What is yellow?'" }));

            string selected = null;
            When(delegate(Form f)
            {
                // Walks ActiveControl down through containers to the innermost focused control.
                // The predicate holds only when that control is a text box in a grid of the
                // editor, and it records that box's selected text.
                Control focused = f;
                while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                    focused = ((ContainerControl)focused).ActiveControl;
                selected = f is EditQuestionForm && focused is TextBoxBase && focused.Parent is GridList ? ((TextBoxBase)focused).SelectedText : null;
                return selected != null;
            }, delegate(Form f) { ((EditQuestionForm)f).DoCancel(); });
            dialog.Follow(dialog.Mistakes[0]);
            Assert.That(selected, Is.EqualTo("lemmon"));
        }

        /// <summary>Clicks the button that the list offers with text for the mistake word, as the user does.</summary>
        private static void Click(SpellingDialog dialog, string word, string text)
        {
            bool at = false;
            // The list's controls are walked in order. A plain label (LinkLabel derives from
            // Label, so it is excluded) quoting the word opens that word's section, and any other
            // plain label closes it. The first button in the open section with the given text is
            // clicked.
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
            // Reached only when no such button was found.
            Assert.Fail(text + " for " + word);
        }

        [Test]
        public void AChosenSuggestionCorrectsItsTextAndLinksAndIgnoreSkipsTheWord()
        {
            NewQuiz("Colors Quizz", "A bananna");
            // RTF text with the misspelt word in bold, to check that the correction keeps the
            // formatting.
            question.Decision.Text = @"{\rtf1\ansi\deff0{\fonttbl{\f0 DejaVu Sans;}}\f0\fs16 What is \b yelow\b0 ?\par}";
            List<string> corrected = null;
            When("SpellingDialog", delegate(Form f)
            {
                SpellingDialog d = (SpellingDialog)f;
                Click(d, "yelow", "yellow");
                // Snapshot taken after yellow is chosen, when bananna and Quizz remain. After
                // Ignore and Quiz the list is empty, so AddRange adds nothing.
                corrected = Words(d);
                Click(d, "bananna", "Ignore");
                Click(d, "Quizz", "Quiz");
                corrected.AddRange(Words(d));
                d.Close();
            });
            Command.GetCommand("RibbonSpelling").Execute();
            Assert.That(corrected, Is.EqualTo(new[] {
                "bananna @ Question 1 - 'What is yellow?'",
                "Quizz @ Quiz Title - Click here to go to this spelling mistake." }));
            // GetPlainText strips the RTF, while the raw text must still have the bold marker
            // before yellow.
            Assert.That(Answer.GetPlainText(question.Decision.Text), Is.EqualTo("What is yellow?"));
            Assert.That(question.Decision.Text, Does.Contain(@"\b yellow"), "in its formatting");
            Assert.That(Quizmaker.Quiz.Quizproject.Title, Is.EqualTo("Colors Quiz"));

            // The question opens on the corrected text with no paragraph added.
            Quizmaker.CurrentQuestion = question;
            string shown = null;
            // The text is read on open and the editor cancelled, so only what the editor shows is
            // checked.
            When("EditQuestionForm", delegate(Form f) { shown = Find<ConstantFontTextBox>(f).Text; ((EditQuestionForm)f).DoCancel(); });
            Command.GetCommand("RibbonEditQuestion").Execute();
            Assert.That(shown, Is.EqualTo("What is yellow?"));
        }

        /// <summary>Opens the question in the editor and checks its spelling there, list taking the list; then runs then on the editor.</summary>
        private void CheckInTheEditor(Action<SpellingDialog> list, Action<EditQuestionForm> then)
        {
            // The spelling handler is registered before the editor opens. The check runs inside
            // the editor's handler, so it applies to the question being edited.
            Quizmaker.CurrentQuestion = question;
            When("SpellingDialog", delegate(Form d) { list((SpellingDialog)d); });
            When("EditQuestionForm", delegate(Form f)
            {
                Command.GetCommand("RibbonSpelling").Execute();
                then((EditQuestionForm)f);
            });
            Command.GetCommand("RibbonEditQuestion").Execute();
        }

        [Test]
        public void InTheEditorTheCheckCoversTheQuestionAChosenSuggestionIsKeptAndTheLinkSelectsTheWord()
        {
            NewQuiz("Teh Colors Quiz", "A bananna");
            question.Decision.Text = "What is yelow?";
            string selected = null;
            CheckInTheEditor(delegate(SpellingDialog d)
            {
                Click(d, "yelow", "yellow");
                selected = string.Join(",", Words(d).ToArray());
                d.Follow(d.Mistakes[0]);
            }, delegate(EditQuestionForm f)
            {
                TextBoxBase cell = Find<TextBoxBase>(Find<GridList>(f));
                selected += " / " + (cell != null ? cell.SelectedText : null);
                f.DoOK(false);
            });
            // Teh in the title is not listed from the editor, and the link then selects bananna in
            // the choice cell.
            Assert.That(selected, Is.EqualTo("bananna @ Question 1 - 'What is yellow?' / bananna"));
            Assert.That(Answer.GetPlainText(question.Decision.Text), Is.EqualTo("What is yellow?"), "the chosen word shows in the editor and is kept");
        }

        [Test]
        public void TheTitleLinkSelectsTheMisspeltWordInTheQuizProperties()
        {
            NewQuiz("Sky Quizz", "A banana");
            // The dialog is built and checked directly rather than through the command, and
            // disposed at the end.
            using (SpellingDialog dialog = new SpellingDialog(ZaldarenApplication.SpellChecker))
            {
                dialog.Check(Quizmaker.Quiz.Quizproject.GetSpellingBlocks);
                string selected = null;
                When("TabDialog", delegate(Form f)
                {
                    // The link opens the quiz properties with the misspelt part of the title
                    // selected, so typing over it corrects the title.
                    TextBoxBase title = (TextBoxBase)f.Controls.Find("textBoxTitle", true)[0];
                    selected = title.SelectedText;
                    title.SelectedText = "Quiz";
                    f.AcceptButton.PerformClick();
                });
                dialog.Follow(dialog.Mistakes[0]);
                Assert.That(selected, Is.EqualTo("Quizz"));
                Assert.That(Quizmaker.Quiz.Quizproject.Title, Is.EqualTo("Sky Quiz"));
                // Accepting the properties updates the list, which ends empty.
                Assert.That(dialog.Mistakes, Is.Empty);
            }
        }

        [Test]
        public void SpellingCommandSaysSoWhenTheQuizHasNoMistakesOrTheDictionaryIsMissing()
        {
            NewQuiz("Colors", "A banana");
            SpellChecker checker = ZaldarenApplication.SpellChecker;
            // The dictionary path is kept and restored in the finally block, so a failed pass
            // doesn't leave the checker pointing at a missing file.
            string dictionary = checker.DictionaryFile;
            try
            {
                // Two passes run. The real dictionary on a correct quiz gives the completion
                // message, and a missing file gives the read error; its detail after the colon
                // varies, hence StartWith.
                foreach (string[] file in new[] { new[] { dictionary, "The spelling check is complete. No mistakes were found." }, new[] { "/nonexistent/en_US.dic", "The spelling dictionary could not be read: " } })
                {
                    checker.DictionaryFile = file[0];
                    Func<string> told = AnswerMessage(DialogResult.OK);
                    Command.GetCommand("RibbonSpelling").Execute();
                    Assert.That(told(), Does.StartWith(file[1]));
                }
            }
            finally
            {
                checker.DictionaryFile = dictionary;
            }
        }
    }
}
