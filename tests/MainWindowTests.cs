/*
 * Drives the main window through its public members and checks what the question list, caption,
 * status text and shared commands show. Each test starts from the inherited form field and the
 * quiz reached through Quizmaker.Quiz, and adds questions straight to the first question group.
 * The list is then rebuilt with UpdateQuestionList before QuestionList.Items is read. Commands are
 * looked up by name through Command.GetCommand, so the assertions on their text and visibility
 * read state shared by the whole window.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;
using Zaldaren.Design;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Windows.Forms;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Tests
{
    /// <summary>The main window: the real QMMainForm behind the registration check.</summary>
    public class MainWindowTests : MainFormTest
    {
        /// <summary>
        /// Entry 0 of the project's QuestionGroups, cast to QuestionGroup; the new-quiz test shows
        /// it sits beside a second, unlisted group.
        /// </summary>
        private static QuestionGroup FirstGroup
        {
            get { return (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]; }
        }

        /// <summary>
        /// Sets text and points on a question made with the group passed to its constructor and
        /// returns that same object, so a test can create, fill and keep it in one expression.
        /// </summary>
        private static Question Add(Question question, string text, int points)
        {
            question.QuestionText = text;
            question.Points = points;
            return question;
        }

        [Test]
        public void OpensOnAQuizWithTwoQuestionsListedInOrderWithTheirPoints()
        {
            // Both questions are given the group only through their constructors, yet the list
            // below holds them in creation order, so that is enough to place them in it.
            Question first = Add(new TrueFalseQuestion(FirstGroup), "Is water wet?", 10);
            Question second = Add(new MultipleChoiceQuestion(FirstGroup), "Pick a colour.", 20);
            // The form is shown and pending events are pumped so the rebuilt list is laid out
            // before its rows and the caption are read.
            form.Show();
            form.UpdateQuestionList();
            Application.DoEvents();

            GridListItemCollection items = form.QuestionList.Items;
            Assert.That(items.Count, Is.EqualTo(2));
            Assert.That(items[0], Is.SameAs(first));
            Assert.That(items[1], Is.SameAs(second));
            // Points are read from each row's value keyed by Question.dataIDQuestionPoints, so the
            // 10 and 20 given above must come back unchanged.
            Assert.That(items[0].Values[Question.dataIDQuestionPoints].Value, Is.EqualTo(10));
            Assert.That(items[1].Values[Question.dataIDQuestionPoints].Value, Is.EqualTo(20));
            // Adding questions marks the quiz as changed, shown by the asterisk right after the
            // untitled name.
            Assert.That(form.Text, Does.StartWith("Untitled*"));
        }

        [Test]
        public void NewQuizListsAnEmptyGroupSelectedWithCleanCaptionAndGroupCommands()
        {
            form.Show();
            // The results group is not listed; the first group is current and selected.
            Assert.That(Quizmaker.Quiz.Quizproject.QuestionGroups.Count, Is.EqualTo(2));
            Assert.That(Quizmaker.CurrentQuestionGroup, Is.SameAs(FirstGroup));
            Assert.That(form.QuestionList.SelectedGroup, Is.SameAs(FirstGroup));
            Assert.That(form.QuestionList.Items.Count, Is.EqualTo(1), "the placeholder row offering the first question");
            // A new, untouched quiz has no asterisk, unlike the caption checked in the previous
            // test.
            Assert.That(form.Text, Does.StartWith("Untitled -"));
            Assert.That(form.View, Is.EqualTo(Views.Edit));
            // With a group selected, the shared delete command is worded for groups; the next test
            // shows it switching to questions once a question row is selected.
            Assert.That(Command.GetCommand("RibbonDeleteItem").Text, Is.EqualTo("Delete Group"));
            Assert.That(form.StatusText, Is.EqualTo("Group 1 of 1"));
        }

        [Test]
        public void SelectingARowMakesItsQuestionCurrentAndTheCommandsAndStatusFollow()
        {
            Add(new TrueFalseQuestion(FirstGroup), "One", 10);
            Question second = Add(new TrueFalseQuestion(FirstGroup), "Two", 10);
            // The list is rebuilt first, because a row is selected by the question object itself.
            form.UpdateQuestionList();

            // Setting SelectedItem alone drives the current question, the selected-questions
            // array, the delete wording and the status: the second of two rows reads "Question 2
            // of 2".
            form.QuestionList.SelectedItem = second;
            Assert.That(Quizmaker.CurrentQuestion, Is.SameAs(second));
            Assert.That(form.QuestionListSelectedQuestions, Is.EqualTo(new Question[] { second }));
            Assert.That(Command.GetCommand("RibbonDeleteItem").Text, Is.EqualTo("Delete Question"));
            Assert.That(form.StatusText, Is.EqualTo("Question 2 of 2"));

            // A frozen form does not rebuild the list until it thaws.
            form.Freeze = true;
            Question third = Add(new TrueFalseQuestion(FirstGroup), "Three", 10);
            form.UpdateQuestionList();
            // Still two rows while frozen: the third question is already in the group, but the
            // rebuild is held back.
            Assert.That(form.QuestionList.Items.Count, Is.EqualTo(2));
            form.Freeze = false;
            // Clearing Freeze rebuilds the list without another UpdateQuestionList call, putting
            // the third question at index 2.
            Assert.That(form.QuestionList.Items[2], Is.SameAs(third));
        }

        /// <summary>
        /// Counts visible controls whose text starts with "Exit" across the whole tree under
        /// parent, recursing into every child whether or not that child is visible.
        /// </summary>
        private static int VisibleExits(Control parent)
        {
            int count = 0;
            foreach (Control c in parent.Controls)
                count += (c.Visible && c.Text.StartsWith("Exit") ? 1 : 0) + VisibleExits(c);
            return count;
        }

        /// <summary>Opens the window's menu as a click on its ribbon's menu button does; returns its bottom row.</summary>
        private static Control ShowMenu(Form window)
        {
            // The ribbon is found in the window's control tree, and its application menu is shown
            // at the ribbon's origin.
            Divelements.SandRibbon.Ribbon ribbon = Behind.Find<Divelements.SandRibbon.Ribbon>(window);
            ribbon.ApplicationMenu.Show(ribbon, System.Drawing.Point.Empty);
            // The parent of the first special item is returned as the menu's bottom row, which
            // VisibleExits later searches.
            return ribbon.ApplicationMenu.SpecialItems[0].Parent;
        }

        [Test]
        public void TheHomeTabFitsTheWindowAndTheMenusOfferOneExitAndTheResultSlides()
        {
            // The editor is closed with its menu open; opened again on another result slide, it
            // shows no menu until the menu is opened.
            bool opened = false;
            // The handler is registered only for the span of this using statement, so it meets the
            // editor that this one command opens.
            using (Behind.When("EditQuestionForm", delegate(Form editor)
            {
                ShowMenu(editor);
                ((Zaldaren.Quizmaker.Forms.EditQuestionForm)editor).DoCancel();
            }))
                Behind.Run("RibbonEditPassResult");
            using (Behind.When("EditQuestionForm", delegate(Form editor)
            {
                // The row is read before ShowMenu so it can be checked hidden when the editor
                // opens and visible once the menu is shown; both must hold for opened to be true.
                Control row = Behind.Find<Divelements.SandRibbon.Ribbon>(editor).ApplicationMenu.SpecialItems[0].Parent;
                opened = !row.Visible && ShowMenu(editor).Visible;
                ((Zaldaren.Quizmaker.Forms.EditQuestionForm)editor).DoCancel();
            }))
                Behind.Run("RibbonEditFailResult");
            Assert.That(opened, Is.True, "the menu left open closes with the editor and opens again");

            form.Show();
            Divelements.SandRibbon.Ribbon ribbon = Behind.Find<Divelements.SandRibbon.Ribbon>(form);
            // The home tab's preferred width is checked against the ribbon width twice: once for a
            // graded quiz, and again after switching to a survey and refreshing every command with
            // Command.UpdateAll.
            Assert.That(ribbon.SelectedTab.PreferredSize.Width, Is.LessThanOrEqualTo(ribbon.Width), "graded quiz");
            Quizmaker.Quiz.Quizproject.Properties.IsSurvey = true;
            Command.UpdateAll();
            Assert.That(ribbon.SelectedTab.PreferredSize.Width, Is.LessThanOrEqualTo(ribbon.Width), "survey");

            // The Results chunk is found by its text; if none matches, results stays null and the
            // next assertion throws.
            Zaldaren.Design.UI.Ribbon.RibbonButton results = null;
            foreach (Control chunk in ribbon.SelectedTab.Controls)
                if (chunk.Text == "Results")
                    results = Behind.Find<Zaldaren.Design.UI.Ribbon.RibbonButton>(chunk);
            Assert.That(results.Text, Is.EqualTo("Show Survey Results"));
            Assert.That(results.Popup, Is.Not.Null, "a click opens the drop-down");
            string offered = string.Empty;
            // Each item of the drop-down's first menu adds its command text and a trailing comma,
            // so three items give the string asserted below.
            foreach (Zaldaren.Design.UI.Ribbon.RibbonButton item in ((Divelements.SandRibbon.Menu)results.Popup.Items[0]).Items)
                offered += item.Command.Text + ",";
            Assert.That(offered, Is.EqualTo("Pass Result,Fail Result,Survey Result,"));

            // Clicking opens the drop-down; opening the application menu afterwards must close it,
            // and that menu must offer exactly one visible Exit.
            results.PerformClick();
            Assert.That(results.Popup.Items[0].Visible, Is.True);
            Control special = ShowMenu(form);
            Assert.That(results.Popup.Items[0].Visible, Is.False, "a drop-down closes when another opens");
            Assert.That(VisibleExits(special), Is.EqualTo(1));
            // The application menu is closed again so it is not left open when the test ends.
            Divelements.SandRibbon.Button.CloseOwningDropDown(special);
        }

        [Test]
        public void AQuizMadeAfterTheStartViewShowsTheCommandsThatFollowTheView()
        {
            // Closing the project hides the quiz-properties command, and a successful NewProject
            // shows it again, so its visibility follows the open project.
            form.Show();
            form.CloseProject();
            Assert.That(Command.GetCommand("RibbonQuizProperties").Visible, Is.False);
            Assert.That(form.NewProject(), Is.True);
            Assert.That(Command.GetCommand("RibbonQuizProperties").Visible, Is.True);
        }
    }
}
