/*
 * Drives the question list of the real main form through its named commands in Edit view, checking
 * both the quiz model and what the list shows. FiveQuestions builds a fixed two-group quiz and
 * clears the history, so each test's Undos revert only that test's own steps. Order turns the
 * model into a compact string of question numbers and lock marks, and also asserts that the list's
 * rows match it. Select and DropBelow set the selection and drop it onto the list the way the user
 * would. Answer wraps a command that shows a modal dialog, answering it and returning its text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;
using static Zaldaren.Quizmaker.Tests.Behind;
using Zaldaren.Design;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Windows.Forms;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Tests
{
    /// <summary>The question list's commands on the real main form and a new quiz.</summary>
    public class ListTests : MainFormTest
    {
        [SetUp]
        public void SetUp()
        {
            // Edit view is set before each test so the question list and its commands are the ones
            // in use.
            form.View = Views.Edit;
        }

        private QuizProject Project
        {
            get { return Quizmaker.Quiz.Quizproject; }
        }

        private GridList List
        {
            get { return form.QuestionList; }
        }

        /// <summary>
        /// Indexes follow Project.QuestionGroups, where the Quiz Results group comes last.
        /// </summary>
        private QuestionGroup Group(int i)
        {
            return (QuestionGroup)Project.QuestionGroups[i];
        }

        /// <summary>
        /// Comma-joined titles of all groups, results group included, e.g. "Question Group
        /// 1,Question Group 2,Quiz Results" right after one NewQuestionGroup.
        /// </summary>
        private string Titles()
        {
            List<string> titles = new List<string>();
            foreach (QuestionGroup g in Project.QuestionGroups)
                titles.Add(g.Title);
            return string.Join(",", titles.ToArray());
        }

        private static void Undo()
        {
            Run("Undo");
        }

        /// <summary>Runs action while answering the first dialog it shows; returns the dialog's text.</summary>
        private static string Answer(DialogResult answer, Action action)
        {
            // Stays null if no modal form was shown while action ran.
            string text = null;
            using (When(delegate(Form f) { return f.Modal; }, delegate(Form f) { text = MessageText(f); f.DialogResult = answer; }))
                action();
            return text;
        }

        /// <summary>
        /// Test questions in creation order: q[0] is Q1. Order and Select number them from 1, and a
        /// question not in the array, such as a copy, shows as 0 because IndexOf gives -1.
        /// </summary>
        private Question[] q;

        /// <summary>Two groups (and the results group) holding three and two questions.</summary>
        private void FiveQuestions()
        {
            // One new group gives two question groups; Q1 to Q3 go into group 0 and Q4 and Q5 into
            // group 1, e.g. i = 3 picks Group(1).
            Run("NewQuestionGroup");
            q = new Question[5];
            for (int i = 0; i < 5; i++)
            {
                q[i] = new MultipleChoiceQuestion(Group(i < 3 ? 0 : 1));
                q[i].QuestionText = "Q" + (i + 1);
            }
            // Clearing the history makes a test's first Undo revert its own first step;
            // UpdateQuestionList makes the list show questions that were added straight to the
            // model.
            Quizmaker.Quiz.History.Clear();
            form.UpdateQuestionList();
        }

        /// <summary>The groups' questions by number (0 for a new one) with their locks, as the list shows them.</summary>
        private string Order()
        {
            List<string> groups = new List<string>();
            foreach (IGridListGroup g in Project.GridListGroups)
            {
                List<string> names = new List<string>();
                foreach (Question x in ((QuestionGroup)g).Questions)
                    names.Add((Array.IndexOf(q, x) + 1) + (x.Link == GridListItemLinkType.None ? "" : x.Link == GridListItemLinkType.Above ? "^" : x.Link == GridListItemLinkType.Below ? "v" : "^v"));
                groups.Add(string.Join(" ", names.ToArray()));
            }
            // Groups are joined by " | ", so an emptied group leaves an empty part, e.g. " | 1 2 3
            // 4 5".
            string order = string.Join(" | ", groups.ToArray());
            List<string> shown = new List<string>();
            foreach (IGridListItem x in List.Items)
                shown.Add("" + (Array.IndexOf(q, x) + 1));
            // Bars and lock marks are stripped and empty entries dropped, then the remaining
            // numbers must equal the list's rows in order, so a model change the list failed to
            // show fails here.
            Assert.That(string.Join(" ", shown.ToArray()), Is.EqualTo(string.Join(" ", order.Replace("|", "").Replace("^", "").Replace("v", "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))), "the list shows the quiz");
            return order;
        }

        private void Select(params int[] numbers)
        {
            GridListItemCollection items = new GridListItemCollection();
            foreach (int n in numbers)
                items.Add(q[n - 1]);
            // The whole selection is replaced in one assignment.
            List.SelectedItems = items;
        }

        [Test]
        public void GroupsAreAddedRenamedMovedRandomizedDeletedAndUndone()
        {
            Run("NewQuestionGroup");
            Assert.That(Titles(), Is.EqualTo("Question Group 1,Question Group 2,Quiz Results"));
            // A new group becomes current and selected in the list.
            QuestionGroup second = Quizmaker.CurrentQuestionGroup;
            Assert.That(List.SelectedGroup, Is.SameAs(second));

            Run("RenameQuestionGroup");
            TextBoxBase box = null;
            // Renaming puts an edit box among the list's child controls; the last text box found
            // gets the new title and CommitEdit applies it.
            foreach (Control c in List.Controls)
                if (c is TextBoxBase) box = (TextBoxBase)c;
            box.Text = "Second";
            List.CommitEdit();
            Assert.That(Titles(), Is.EqualTo("Question Group 1,Second,Quiz Results"));

            // Enabled is read after Update so that it reflects the current selection; the second
            // group sits just above the results group, so moving it down is off.
            Command.GetCommand("MoveGroupDown").Update();
            Assert.That(Command.GetCommand("MoveGroupDown").Enabled, Is.False, "the results group stays last");
            Run("MoveGroupUp");
            Assert.That(Titles(), Is.EqualTo("Second,Question Group 2,Quiz Results"));
            Run("MoveGroupDown");
            Run("MoveGroupUp");
            // Each move and the rename is one history step. After undoing the last Up, three more
            // Undos revert Down, the first Up and the rename, leaving the new group with its
            // default title.
            Undo();
            Assert.That(Titles(), Is.EqualTo("Question Group 1,Second,Quiz Results"));
            Undo();
            Undo();
            Undo();
            Assert.That(Titles(), Is.EqualTo("Question Group 1,Question Group 2,Quiz Results"));

            form.Show();
            Run("NewQuestionGroup");
            Undo();
            // The New and Undo change the current group twice, and Move Group must be enabled for
            // the group that ends up current.
            Assert.That(Command.GetCommand("RibbonMoveQuestionGroup").Enabled, Is.True, "Move Group follows the group made current");

            List.SelectedGroup = Group(1);
            // Shuffle sets Randomize on the selected group as one undoable step.
            Run("RibbonShuffleQuestions");
            Assert.That(Group(1).Randomize, Is.True);
            Undo();
            Assert.That(Group(1).Randomize, Is.False);

            // The group is empty, so it is deleted without a confirmation answer, and Undo puts it
            // back in its place.
            Run("DeleteQuestionGroup");
            Assert.That(Titles(), Is.EqualTo("Question Group 1,Quiz Results"));
            Undo();
            Assert.That(Titles(), Is.EqualTo("Question Group 1,Question Group 2,Quiz Results"));
        }

        [Test]
        public void AGroupWithQuestionsIsDeletedOnlyWhenConfirmedAndTheLastNever()
        {
            FiveQuestions();
            List.SelectedGroup = Group(1);
            // Cancel on the confirmation keeps both groups; the context-menu command answered with
            // OK then removes group 1 and its two questions.
            string asked = Answer(DialogResult.Cancel, delegate { Run("RibbonDeleteItem"); });
            Assert.That(asked, Does.Contain("also deletes all the questions"));
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));
            Answer(DialogResult.OK, delegate { Run("DeleteQuestionGroupContext"); });
            Assert.That(Order(), Is.EqualTo("1 2 3"));

            List.SelectedGroup = Group(0);
            // With one question group left, deletion is refused with a message, answered OK, and
            // nothing changes.
            asked = Answer(DialogResult.OK, delegate { Run("DeleteQuestionGroup"); });
            Assert.That(asked, Does.Contain("cannot be deleted"));
            Assert.That(Order(), Is.EqualTo("1 2 3"));
        }

        [Test]
        public void IncludeCountDrawsSomeQuestionsOfARandomizedGroup()
        {
            FiveQuestions();
            List.SelectedGroup = Group(0);
            // Cast to the concrete command to reach its combo box.
            Zaldaren.Quizmaker.Commands.RibbonIncludeCountCommand include = (Zaldaren.Quizmaker.Commands.RibbonIncludeCountCommand)Command.GetCommand("RibbonIncludeCount");
            include.Update();
            Assert.That(include.Enabled, Is.False, "only a randomized group draws");
            Run("RibbonShuffleQuestions");
            include.Update();
            Assert.That(include.Enabled, Is.True);
            // Three questions give the items All, 1 and 2; picking index 2 sets IncludeCount to 2
            // of 3.
            Assert.That(include.IncludeComboBox.Items.Count, Is.EqualTo(3), "All, 1, 2");
            include.IncludeComboBox.SelectedItem = (Divelements.SandRibbon.WidgetBase)include.IncludeComboBox.Items[2];
            Assert.That(Group(0).IncludeCount, Is.EqualTo(2));
            Select(3);
            Answer(DialogResult.OK, delegate { Run("RibbonDeleteItem"); });
            // After Q3 is deleted, two questions remain and a count of 2 would draw them all, so
            // IncludeCount becomes -1.
            Assert.That(Group(0).IncludeCount, Is.EqualTo(-1), "the two left are all drawn");
            Undo();
            Assert.That(Group(0).IncludeCount, Is.EqualTo(2), "back with the question");
            Select(1);
            Run("MoveQuestionsDown");
            Assert.That(Group(0).IncludeCount, Is.EqualTo(2), "kept on a move within the group");
            Select(3);
            // Order is "2 1 3 | 4 5" here; dropping Q3 below Q4 takes it into group 1, again
            // leaving two in group 0.
            DropBelow(4);
            Assert.That(Group(0).IncludeCount, Is.EqualTo(-1), "the two left after the drag are all drawn");
            Undo();
            Assert.That(Group(0).IncludeCount, Is.EqualTo(2), "back with the dragged question");
            // The next two Undos revert the move and one earlier step, ending with IncludeCount at
            // -1.
            Undo();
            Undo();
            Assert.That(Group(0).IncludeCount, Is.EqualTo(-1));
        }
    
        /// <summary>Drops the selected rows on the lower half of question number's row, as the mouse does.</summary>
        private void DropBelow(int number)
        {
            // RowAt is private, so it is found by reflection.
            System.Reflection.MethodInfo rowAt = typeof(GridList).GetMethod("RowAt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            int y = List.Height;
            // Scans upward from the bottom pixel at x = 20 until a row holding that question is
            // hit, so y ends on that row's lowest line; y reaching 0 means the row was not on
            // screen.
            while (--y > 0)
            {
                GridListRow row = (GridListRow)rowAt.Invoke(List, new object[] { new System.Drawing.Point(20, y) });
                if (row != null && row.Item != null && row.Item.Item == q[number - 1])
                    break;
            }
            Assert.That(y, Is.GreaterThan(0), "row shown");
            // y - 2 stays inside the row near its bottom, its lower half; DragEventArgs takes
            // screen coordinates, hence PointToScreen.
            System.Drawing.Point at = List.PointToScreen(new System.Drawing.Point(20, y - 2));
            // The data is keyed by the collection type's full name and carries the current
            // selection.
            DataObject data = new DataObject(typeof(GridListItemCollection).FullName, List.SelectedItems);
            // OnDragDrop is protected on Control, so it is invoked by reflection to run the list's
            // drop handling without a real mouse drag.
            typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(List, new object[] { new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move) });
        }

        [Test]
        public void QuestionsMoveDuplicateAndDeleteAndUndoTakesItBack()
        {
            FiveQuestions();
            Select(3);
            // Moving the last question of group 0 down puts it at the top of group 1.
            Run("MoveQuestionsDown");
            Assert.That(Order(), Is.EqualTo("1 2 | 3 4 5"), "past the end of its group into the next");
            Select(1, 2);
            Run("RibbonMoveItem");
            // Q1 and Q2 move down together across the boundary, emptying group 0; two Undos bring
            // back the setup order.
            Run("MoveQuestionsDown");
            Assert.That(Order(), Is.EqualTo(" | 1 2 3 4 5"));
            Undo();
            Undo();
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));

            Select(1);
            // Going from one selected question to two changes the ribbon's Delete text to the
            // plural.
            Select(1, 3);
            Assert.That(Command.GetCommand("RibbonDeleteItem").Text, Is.EqualTo("Delete Questions"), "the ribbon follows the selection");
            // Q1 and Q3 land together after Q4 in group 1, keep their relative order and stay
            // selected.
            DropBelow(4);
            Assert.That(Order(), Is.EqualTo("2 | 4 1 3 5"));
            Assert.That(List.SelectedItems.Count, Is.EqualTo(2));
            Undo();
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));

            Select(2);
            // The copy, shown as 0, goes right after the original and becomes current with the
            // same text.
            Run("DuplicateSlide");
            Assert.That(Order(), Is.EqualTo("1 2 0 3 | 4 5"));
            Assert.That(Quizmaker.CurrentQuestion.QuestionText, Is.EqualTo(q[1].QuestionText));
            Undo();
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));

            Select(4, 5);
            // Both questions of group 1 are deleted after confirmation; the emptied group stays.
            string asked = Answer(DialogResult.OK, delegate { Run("RibbonDeleteItem"); });
            Assert.That(asked, Does.Contain("delete the selected questions"));
            Assert.That(Order(), Is.EqualTo("1 2 3 | "));
            Undo();
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));
        }
    
        [Test]
        public void QuestionsLockInARandomizedGroupAndUndoTakesItBack()
        {
            FiveQuestions();
            Select(2);
            Command.GetCommand("RibbonConnectQuestion").Update();
            // Locking stays off until the group is randomized.
            Assert.That(Command.GetCommand("RibbonConnectQuestion").Enabled, Is.False, "locks only in a randomized group");
            Run("RibbonShuffleQuestions");
            // With Q2 selected, linking above and below chains Q1, Q2 and Q3, so Q1 shows v and Q3
            // shows ^ to match.
            Run("RibbonConnectQuestion");
            Run("LinkQuestionAbove");
            Run("LinkQuestionBelow");
            Assert.That(Order(), Is.EqualTo("1v 2^v 3^ | 4 5"));
            Select(1);
            Select(1, 2);
            Assert.That(Command.GetCommand("RibbonConnectQuestion").Enabled, Is.False, "locks one question at a time");
            Select(2);
            // The copy sits between Q2 and Q3 unlocked, so Q2 loses its lower lock and Q3 its
            // upper one.
            Run("DuplicateSlide");
            Assert.That(Order(), Is.EqualTo("1v 2^ 0 3 | 4 5"), "the copy, unlocked, right after the original");
            Undo();
            Select(3);
            // Moving Q3 into group 1 takes it out of the chain, and Q2 loses its lower lock.
            Run("MoveQuestionsDown");
            Assert.That(Order(), Is.EqualTo("1v 2^ | 3 4 5"), "a moved question leaves its chain");
            Undo();
            Select(4);
            // The first move puts Q4 at the end of group 0; the second puts it between Q2 and Q3
            // and breaks their link.
            Run("MoveQuestionsUp");
            Run("MoveQuestionsUp");
            Assert.That(Order(), Is.EqualTo("1v 2^ 4 3 | 5"), "and breaks the chain it enters");
            Undo();
            // One Undo reverts the second move and restores both locks; the next reverts the first
            // move.
            Assert.That(Order(), Is.EqualTo("1v 2^v 3^ 4 | 5"), "one undo locks them again");
            Undo();
            Select(2);
            // Removing the link on Q2 clears every lock in the chain, and Undo restores them all.
            Run("RemoveLink");
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));
            Undo();
            Assert.That(Order(), Is.EqualTo("1v 2^v 3^ | 4 5"));

            Select(3);
            // LinkTopGroup puts Q3 first and LinkBottomGroup puts Q1 last; the expected strings
            // give the marks each keeps after leaving the 1-2-3 chain.
            Run("LinkTopGroup");
            Assert.That(Order(), Is.EqualTo("3^ 1v 2^ | 4 5"));
            Select(1);
            Run("LinkBottomGroup");
            Assert.That(Order(), Is.EqualTo("3^ 2 1v | 4 5"), "each leaves its chain");
            Undo();
            Undo();
            Assert.That(Order(), Is.EqualTo("1v 2^v 3^ | 4 5"));
        }

        [Test]
        public void QuestionsAreCutCopiedAndPastedIntoAnotherGroup()
        {
            FiveQuestions();
            Clipboard.Clear();
            // Paste is updated while the clipboard is empty; after Ctrl+C, Ctrl+V must still run,
            // so the shortcut uses Paste's state at that moment and not the state from this
            // Update.
            Command.GetCommand("PasteQuestion").Update();
            Select(3);
            Assert.That(Command.ExecuteShortcut(Keys.Control | Keys.C), Is.True);
            Assert.That(Command.ExecuteShortcut(Keys.Control | Keys.V), Is.True, "Ctrl+V acts on Paste's state now");
            Assert.That(Order(), Is.EqualTo("1 2 3 0 | 4 5"));
            Undo();

            Select(1, 2);
            Run("CopyQuestion");
            Select(4);
            // With Q4 selected, both copies go after Q4 in copy order, so the first is a copy of
            // Q1.
            Run("PasteQuestion");
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 0 0 5"));
            Assert.That(((Question)Group(1).Questions[1]).QuestionText, Is.EqualTo("Q1"));
            Undo();
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));

            Select(3);
            // Cut removes Q3; with group 1 selected and no question, the paste lands at the top of
            // that group, and two Undos revert the paste and the cut.
            Run("CutQuestion");
            Assert.That(Order(), Is.EqualTo("1 2 | 4 5"));
            List.SelectedGroup = Group(1);
            Run("PasteQuestion");
            Assert.That(Order(), Is.EqualTo("1 2 | 0 4 5"));
            Undo();
            Undo();
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));

            List.SelectedGroup = Group(1);
            // Copying a selected group and pasting it makes a new group after it, with copies of
            // its questions and the same title.
            Run("CopyQuestion");
            Run("PasteQuestion");
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5 | 0 0"));
            Assert.That(Group(2).Title, Is.EqualTo(Group(1).Title));
        }

        [Test]
        public void PastingGradedQuestionsIntoASurveyAsksFirst()
        {
            FiveQuestions();
            Select(1);
            Run("CopyQuestion");
            Project.Properties.IsSurvey = true;
            // No on the survey warning cancels the paste; Yes pastes the copy after Q1 and clears
            // IsSurvey.
            string asked = Answer(DialogResult.No, delegate { Run("PasteQuestion"); });
            Assert.That(asked, Does.Contain("turns the survey into a graded quiz"));
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));
            Answer(DialogResult.Yes, delegate { Run("PasteQuestion"); });
            Assert.That(Order(), Is.EqualTo("1 0 2 3 | 4 5"));
            Assert.That(Project.Properties.IsSurvey, Is.False);
        }
    
        /// <summary>
        /// Plain texts of the choices, so they can be compared across question types.
        /// </summary>
        private static string[] Choices(Question question)
        {
            List<string> texts = new List<string>();
            foreach (Zaldaren.Design.Shapes.IChoice c in question.Decision.Choices)
                texts.Add(c.PlainText);
            return texts.ToArray();
        }

        [Test]
        public void AMultipleChoiceQuestionBecomesAWordBankKeepingItsChoices()
        {
            FiveQuestions();
            foreach (string text in new[] { "red", "green", "blue" })
                q[1].Decision.Choices.Add().Text = @"{\rtf1\ansi\pard " + text + @"\par}";
            Select(2);
            // Converting replaces Q2 in place with a new WordBankQuestion, hence the 0 in Order;
            // the text and choices carry over.
            Run("ConvertQuestion");
            Question converted = Quizmaker.CurrentQuestion;
            Assert.That(converted, Is.InstanceOf<WordBankQuestion>());
            Assert.That(Order(), Is.EqualTo("1 0 3 | 4 5"));
            Assert.That(converted.QuestionText, Is.EqualTo("Q2"));
            Assert.That(Choices(converted), Is.EqualTo(new[] { "red", "green", "blue" }));

            // Converting again gives back a multiple-choice question with the same choices; each
            // conversion is one undo step.
            Run("ConvertQuestion");
            Assert.That(Quizmaker.CurrentQuestion, Is.InstanceOf<MultipleChoiceQuestion>());
            Assert.That(Choices(Quizmaker.CurrentQuestion), Is.EqualTo(new[] { "red", "green", "blue" }));
            Undo();
            Undo();
            Assert.That(Order(), Is.EqualTo("1 2 3 | 4 5"));
        }
    }
}
