/*
 * Checks the quiz properties dialog, the player template manager and the application options end
 * to end, on the main form with a new quiz. The tests cover what each dialog writes to the quiz
 * and its undo history, what survives a save and reopen, and what reaches publishing. Each test
 * registers a handler for a dialog by form name with When, then runs the ribbon command that opens
 * it. The handler fills controls found by name and closes the dialog with its accept or cancel
 * button. Page, QuizType and Choose act on the tab dialog as clicks would, and SaveAndReopen
 * round-trips the quiz through a file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using static Zaldaren.Quizmaker.Tests.Behind;
using Zaldaren.Chico;
using Zaldaren.Design;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services;
using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Options;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;
using Command = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Tests
{
    /// <summary>Quiz properties, player template and options on the real main form and a new quiz.</summary>
    public class SettingsTests : MainFormTest
    {
        /// <summary>
        /// Every test starts in the edit view, where the ribbon commands used here are run.
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            form.View = Views.Edit;
        }

        /// <summary>
        /// Shorthand for the current quiz's properties. It is read again on each use, so after
        /// SaveAndReopen it follows whichever quiz is current.
        /// </summary>
        private static QuizProperties Properties
        {
            get { return Quizmaker.Quiz.Quizproject.Properties; }
        }

        /// <summary>Shows the page at index of a tab dialog, as a click in its list does.</summary>
        private static Form Page(Form dialog, int index)
        {
            // Sets the index on every list box directly in the dialog, which switches the shown
            // page. The dialog is returned so a Find can follow in the same expression.
            foreach (Control c in dialog.Controls)
                if (c is ListBox)
                    ((ListBox)c).SelectedIndex = index;
            return dialog;
        }

        private static ComboBox QuizType(Form dialog)
        {
            // Only the dialog's direct children are searched. The first combo box there is taken
            // as the quiz type, and null comes back when there is none.
            foreach (Control c in dialog.Controls)
                if (c is ComboBox)
                    return (ComboBox)c;
            return null;
        }

        /// <summary>Chooses the item of a combo as the user does, raising SelectionChangeCommitted.</summary>
        private static void Choose(ComboBox combo, int index)
        {
            // Setting SelectedIndex in code raises SelectedIndexChanged but not
            // SelectionChangeCommitted, which WinForms raises only for a user's choice. The
            // protected raiser is therefore invoked through reflection, to reach handlers that
            // listen only for a commit.
            combo.SelectedIndex = index;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
        }

        [Test]
        public void PropertiesOkWritesTheTabsInOneUndoableStep()
        {
            When("TabDialog", delegate(Form dialog)
            {
                // Page 0 holds the passing score and the time limit; page 1 holds the default
                // points and the quiz type combo. Index 1 of that combo makes the quiz a survey,
                // as IsSurvey true below shows.
                Find<SpinButtonEx>(Page(dialog, 0), "spinButtonPassingScore").Value = 70;
                Find<CheckBox>(dialog, "checkBoxEndQuizAfter").Checked = true;
                Find<SpinButtonEx>(dialog, "spinButtonMinutes").Value = 5;
                Find<SpinButtonEx>(Page(dialog, 1), "spinButtonPoints").Value = 3;
                Choose(QuizType(dialog), 1);
                dialog.AcceptButton.PerformClick();
            });
            Run("RibbonQuizProperties");
            // Five minutes are stored in milliseconds: 5 × 60 × 1000 = 300000.
            Assert.That(new object[] { Properties.PassingScore, Properties.HasTimeLimit, Properties.TimeLimit, Properties.DefaultPoints, Properties.IsSurvey },
                Is.EqualTo(new object[] { 70, true, 300000, 3, true }));
            Assert.That(form.QuestionList.Columns[2].Visible, Is.False, "a survey's list has no points");
            Assert.That(Properties.DefaultCorrectFeedback, Does.Contain("That's right"), "an untouched feedback is kept");

            // A single undo must take back every tab at once, returning to the new quiz's 80, no
            // time limit, 10 points and graded.
            Run("Undo");
            Assert.That(new object[] { Properties.PassingScore, Properties.HasTimeLimit, Properties.DefaultPoints, Properties.IsSurvey },
                Is.EqualTo(new object[] { 80, false, 10, false }));
            Assert.That(form.QuestionList.Columns[2].Visible, Is.True, "the list follows the undo");
            // Redo comes before saving, so the reopened quiz must hold the dialog's values.
            Run("Redo");
            SaveAndReopen();
            Assert.That(new object[] { Properties.PassingScore, Properties.TimeLimit, Properties.DefaultPoints, Properties.IsSurvey },
                Is.EqualTo(new object[] { 70, 300000, 3, true }));
        }

        [Test]
        public void ATimeLimitUnderThirtySecondsBecomesThirtySeconds()
        {
            When("TabDialog", delegate(Form dialog)
            {
                // Minutes 1 and seconds 10 are set, then minutes goes back to 0, leaving 0:10.
                // That is 10000 ms, under the 30-second floor, so 30000 is stored.
                Find<CheckBox>(Page(dialog, 0), "checkBoxEndQuizAfter").Checked = true;
                Find<SpinButtonEx>(dialog, "spinButtonMinutes").Value = 1;
                Find<SpinButtonEx>(dialog, "spinButtonSeconds").Value = 10;
                Find<SpinButtonEx>(dialog, "spinButtonMinutes").Value = 0;
                dialog.AcceptButton.PerformClick();
            });
            Run("RibbonQuizProperties");
            Assert.That(Properties.TimeLimit, Is.EqualTo(30000));
        }

        [Test]
        public void AQuizWithGradedQuestionsStaysGraded()
        {
            // An initialised multiple choice question is graded, and that is what makes the switch
            // to survey refused.
            new MultipleChoiceQuestion((QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]).DoDecisionInit();
            int chosen = -1;
            When("TabDialog", delegate(Form dialog)
            {
                // Registered inside the handler, so it only answers a message box raised while the
                // properties dialog is open; closing the message declines the switch.
                When("MessageBoxForm", delegate(Form message) { message.Close(); });
                Choose(QuizType(dialog), 1);
                // The index is read back after the choice and is expected back at 0. It starts at
                // -1, so the test fails if the handler never ran.
                chosen = QuizType(dialog).SelectedIndex;
                dialog.AcceptButton.PerformClick();
            });
            Run("RibbonQuizProperties");
            Assert.That(chosen, Is.EqualTo(0));
            Assert.That(Properties.IsSurvey, Is.False);
        }

        [Test]
        public void EnteringAFeedbackBoxToTypeKeepsTheTypedFeedback()
        {
            Exception thrown = null;
            When("TabDialog", delegate(Form dialog)
            {
                // Page 1 holds the feedback boxes.
                PlainRichTextBox box = Find<PlainRichTextBox>(Page(dialog, 1), "richTextBoxIncorrect");
                // As a click or Tab into the box does.
                try
                {
                    box.Select();
                }
                catch (Exception e)
                {
                    // An exception from entering the box is kept so the handler still goes on to
                    // type and accept. The test then asserts that none was thrown.
                    thrown = e;
                }
                // The text is inserted at the start, ahead of the box's old feedback; the
                // assertion only needs the new words to be present.
                box.SelectionStart = 0;
                box.SelectedText = "Try again. ";
                // Focus moves out of the box to the points spinner before OK, as leaving the box
                // does.
                Find<SpinButtonEx>(dialog, "spinButtonPoints").Select();
                dialog.AcceptButton.PerformClick();
            });
            Run("RibbonQuizProperties");
            Assert.That(thrown, Is.Null);
            Assert.That(Properties.DefaultIncorrectFeedback, Does.Contain("Try again."));
        }

        [Test]
        public void ApplyToAllSetsTheFeedbackOfEveryQuestionOfItsKindAndNoBlankSlide()
        {
            QuestionGroup group = (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0];
            // Two graded questions take correct feedback, and the Likert question takes survey
            // feedback. The blank slide is built as a survey explanation slide and must be passed
            // over by both kinds.
            Question first = new MultipleChoiceQuestion(group);
            first.DoDecisionInit();
            Question second = new TrueFalseQuestion(group);
            second.DoDecisionInit();
            Question likert = new LikertQuestion(group);
            likert.DoDecisionInit();
            // As New Blank Slide makes it.
            Question blank = new ExplanationQuestion(group);
            blank.IsSurvey = true;
            // Only the two graded questions count, because result slides and survey slides are
            // left out. That gives 2, and the message turns singular for a count of 1.
            Assert.That(ApplyToAll("Correct", "Well done"), Is.EqualTo("2 feedback messages were updated."));
            Assert.That(first.Decision.CorrectFeedbackText, Does.Contain("Well done"));
            Assert.That(second.Decision.CorrectFeedbackText, Does.Contain("Well done"));
            Assert.That(Quizmaker.Quiz.Quizproject.ResultsQuestionPass.Decision.CorrectFeedbackText, Does.Not.Contain("Well done"), "result slides take no feedback");

            // Applying to all is a single undoable step.
            Run("Undo");
            Assert.That(first.Decision.CorrectFeedbackText, Does.Not.Contain("Well done"));

            // Survey feedback reaches the Likert question only. The blank slide, although IsSurvey
            // is set on it, is not counted.
            Assert.That(ApplyToAll("Survey", "Thank you"), Is.EqualTo("1 feedback message was updated."));
            Assert.That(likert.Decision.CorrectFeedbackText, Does.Contain("Thank you"));
            Assert.That(blank.Decision.CorrectFeedbackText, Does.Not.Contain("Thank you"), "a blank slide takes no feedback");
        }

        /// <summary>Types the text into a feedback box of Question Defaults and applies it to all; returns what the program told.</summary>
        private string ApplyToAll(string box, string text)
        {
            // The answer to the message is armed before the dialog opens. The returned function
            // gives the message text once the command has run.
            Func<string> told = AnswerMessage(DialogResult.OK);
            When("TabDialog", delegate(Form dialog)
            {
                // Control names are built from the kind: Correct gives richTextBoxCorrect and
                // buttonApplyAllCorrect.
                Find<PlainRichTextBox>(Page(dialog, 1), "richTextBox" + box).Text = text;
                Find<Button>(dialog, "buttonApplyAll" + box).PerformClick();
                // The dialog is cancelled, so any change left afterwards was written by the apply
                // button itself.
                dialog.CancelButton.PerformClick();
            });
            Run("RibbonQuizProperties");
            return told();
        }

        /// <summary>Saves the quiz and opens it again, as the program does.</summary>
        private void SaveAndReopen()
        {
            // A fixed temp file name, overwritten by each call.
            string path = Path.Combine(Path.GetTempPath(), "settings-test.quiz");
            // Both the save and the open must report success. The reopened project then becomes
            // the current quiz read by the assertions.
            Assert.That(Quizmaker.Quiz.SaveToFile(path), Is.True);
            Assert.That(form.OpenProject(path), Is.True);
        }

        [Test]
        public void PlayerTemplateSettingsAreKeptInTheQuizAndPublished()
        {
            string previewXml = null, flashVars = null;
            When("TabDialog", delegate(Form dialog)
            {
                // The enum value is used as the combo index, so the combo's item order must match
                // QuestionNumberingStyle.
                Choose(Find<ComboBox>(Page(dialog, 0), "comboBoxNumberingStyle"), (int)QuestionNumberingStyle.XofY);
                Find<CheckBox>(dialog, "checkBoxDisplayQuestionList").Checked = false;
                Find<RadioButton>(Page(dialog, 1), "radioButtonAllAtOnce").Checked = true;
                Find<CheckBox>(dialog, "checkBoxFinishWithoutAnswering").Checked = true;
                Find<CheckBox>(dialog, "checkBoxRequireScroll").Checked = true;
                Find<CheckBox>(dialog, "checkBoxResume").Checked = true;
                Find<CheckBox>(dialog, "checkBoxRunInLMS").Checked = true;
                // Page 3 holds sound effects and the Likert tooltip delay in milliseconds.
                Find<CheckBox>(Page(dialog, 3), "checkBoxSoundEffects").Checked = false;
                Find<SpinButtonEx>(dialog, "spinLikertMilliseconds").Value = 800;
                // In Mono's colour dialog green is picked, as a click on its swatch does, then OK.
                When("DialogForm", delegate(Form f)
                {
                    // The dialog form's private owner field holds the ColorDialog. Its
                    // UpdateControls sets the picked colour, and its okButton closes the dialog
                    // with that colour.
                    object colors = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    typeof(ColorDialog).GetMethod("UpdateControls", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(colors, new object[] { Color.Green });
                    ((Button)typeof(ColorDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(colors)).PerformClick();
                });
                // The handler above is registered first, so the colour dialog opened by the frame
                // colour button is answered by it.
                Find<Button>(dialog, "buttonColorFrame").PerformClick();
                // The preview file is read while the dialog is still open, after the colour
                // change, to show the preview follows edits not yet accepted.
                previewXml = File.ReadAllText(Path.Combine(Path.Combine(Path.GetTempPath(), "templatepreview"), "preview.xml"));
                // The preview control's variables string is unescaped so the colour XML and the
                // flags can be matched as plain text.
                flashVars = Uri.UnescapeDataString(Find<AxShockwaveFlashObjects.AxShockwaveFlash>(Find<Zaldaren.Design.UI.PlayerTemplate.PlayerTemplateTab>(dialog).Properties.TemplatePreview).FlashVars);
                dialog.AcceptButton.PerformClick();
            });
            Run("PlayerTemplateManager");
            // Color.Green is red 0, green 128, blue 0, which is #008000.
            StringAssert.Contains("<Color Name=\"Frame\" Value=\"#008000\" />", previewXml);
            // The player is given the colours and which frame controls show.
            StringAssert.Contains("&colors=<Colors><Color Name=\"Frame\" Value=\"#008000\" />", flashVars);
            StringAssert.Contains("&navpane_enabled=false", flashVars);
            // Saving and reopening shows the template settings are kept in the quiz file.
            SaveAndReopen();
            QMPlayerTemplate template = (QMPlayerTemplate)Quizmaker.Quiz.Project.PlayerTemplate;
            Assert.That(new object[] { template.QuestionNumberingStyle, template.DisplayNavPanel, template.AnswerSubmission, template.Resume, template.GetColor(0).ToArgb() },
                Is.EqualTo(new object[] { QuestionNumberingStyle.XofY, false, AnswerSubmission.AllAtOnce, true, Color.Green.ToArgb() }));

            // The content built for publishing carries the frame settings. The expected values
            // follow the dialog: resume and finishing without answering on, scrolling required,
            // sound off, and Likert tooltips after 800 ms.
            ccFrame frame = Quizmaker.Quiz.Project.GetContentObject(new PublishService(Quizmaker.Quiz.Project, Path.GetTempPath(), PublishType.Publish, PublishParts.All)).Display.Frame;
            Assert.That(new object[] { frame.Resume, frame.IgnoreResumeCookie, frame.ForceDecisionScroll, frame.AllowFinishWithoutAnsweringAll, frame.SoundEffects, frame.UseLikertTooltips, frame.ShowLikertTooltipsAfter },
                Is.EqualTo(new object[] { true, true, true, true, false, true, 800 }));
            Assert.That(((ccColor)frame.Colors[0]).Value, Is.EqualTo("#008000"));
        }

        [Test]
        public void CancelledPlayerTemplateLeavesNothingToUndo()
        {
            // A new quiz has no undo history, so any step found after the cancel would have come
            // from the dialog.
            Assert.That(Quizmaker.Quiz.History.CanUndo, Is.False);
            When("TabDialog", delegate(Form dialog)
            {
                Find<CheckBox>(Page(dialog, 0), "checkBoxDisplayQuestionList").Checked = false;
                dialog.CancelButton.PerformClick();
            });
            Run("PlayerTemplateManager");
            // The navigation panel, switched off in the dialog, is still shown after the cancel.
            Assert.That(((QMPlayerTemplate)Quizmaker.Quiz.Project.PlayerTemplate).DisplayNavPanel, Is.True);
            Assert.That(Quizmaker.Quiz.History.CanUndo, Is.False);
        }

        [Test]
        public void OptionsHideTheAttemptsColumnSetSpellingAndAutoCorrectAndAreKeptForTheNextRun()
        {
            // The finally block resets the settings to a fresh QMSettings, so the options saved
            // here don't reach later tests.
            try
            {
                When("AppOptions", delegate(Form dialog)
                {
                    // Turning off attempts hides column 1 of the question list.
                    Find<CheckBox>(dialog, "checkBoxShowAttempts").Checked = false;
                    When("SpellingOptions", delegate(Form spelling)
                    {
                        Find<CheckBox>(spelling, "checkBoxIgnoreUppercase").Checked = true;
                        Find<CheckBox>(spelling, "checkBoxIgnoreNumbers").Checked = false;
                        spelling.AcceptButton.PerformClick();
                    });
                    // Each nested handler is registered before the button that opens its dialog is
                    // clicked.
                    Find<Button>(dialog, "buttonSpellingOptions").PerformClick();
                    When("AutoCorrectOptions", delegate(Form autoCorrect)
                    {
                        // An autocorrect row that replaces teh with the.
                        Find<DataGridView>(autoCorrect, "gridAutoCorrect").Rows.Add("teh", "the");
                        autoCorrect.AcceptButton.PerformClick();
                    });
                    Find<Button>(dialog, "buttonAutoCorrectOptions").PerformClick();
                    dialog.AcceptButton.PerformClick();
                });
                form.ShowOptions();
                Assert.That(form.QuestionList.Columns[1].Visible, Is.False);
                // Kept as the main window keeps them when it closes.
                Workspace.Settings.Save();

                // The next run behind the check.
                Workspace.Settings = WorkspaceSettings.Load(typeof(QMSettings));
                Assert.That(QMSettings.DefaultShowAttemptsColumn, Is.False);
                // The spelling check passes the word in capitals and no longer the one with a digit.
                Quizmaker.Quiz.Quizproject.Title = "QWZX B12x";
                string mistakes = null;
                When("SpellingDialog", delegate(Form d) { mistakes = string.Join(",", ((SpellingDialog)d).Mistakes.ConvertAll(m => m.Word)); d.Close(); });
                Run("RibbonSpelling");
                Assert.That(mistakes, Is.EqualTo("B12x"));
                // The question editor's box puts "the" in place of "teh" when a typed space ends it.
                Quizmaker.CurrentQuestion = new MultipleChoiceQuestion((QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]);
                string typed = null;
                When("EditQuestionForm", delegate(Form f)
                {
                    RichTextBox box = Find<ConstantFontTextBox>(form.EditQuestionForm.EditControl);
                    // Each character is sent to the box's WndProc through reflection as a window
                    // message, so the box handles it as typed input and the closing space triggers
                    // the autocorrect.
                    foreach (char c in "teh ")
                        typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { Message.Create(box.Handle, 0x102, (IntPtr)c, IntPtr.Zero) });
                    typed = box.Text;
                    // The editor is cancelled, so the question itself is left unchanged.
                    form.EditQuestionForm.DoCancel();
                });
                Run("RibbonEditQuestion");
                Assert.That(typed, Is.EqualTo("the "));
            }
            finally
            {
                Workspace.Settings = new QMSettings();
            }
        }
    }
}
