using System;
using System.Windows.Forms;
using NUnit.Framework;
using static Zaldaren.Quizmaker.Tests.Behind;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Quizmaker.Forms;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;
using Zaldaren.Windows.Forms;
using Command = Zaldaren.Design.Commands.Command;
using DecisionBase = Zaldaren.Design.UI.Decision.DecisionBase;

namespace Zaldaren.Quizmaker.Tests
{
    /// <summary>Inserting and editing questions on the real main form, its commands and the question editor.</summary>
    public class EditorTests : MainFormTest
    {
        private static QuestionGroup Group
        {
            get { return (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]; }
        }

        /// <summary>Runs the command; each modal window it opens goes to the next step, in order.</summary>
        private static void Run(string command, params Action<Form>[] steps)
        {
            int next = 0;
            Form last = null;
            Exception error = null;
            Func<Form, bool> top = delegate(Form f)
            {
                Form shown = null;
                foreach (Form open in Application.OpenForms)
                    if (open.Visible && open != Quizmaker.MainForm)
                        shown = open;
                return f == shown && f != last;
            };
            Action<Form> handle = null;
            Timer waiting = null;
            handle = delegate(Form f)
            {
                last = f;
                Action<Form> step = steps[next++];
                // The next step waits from now, so that it takes a window that this step shows.
                if (next < steps.Length)
                    waiting = When(top, handle);
                try
                {
                    step(f);
                }
                catch (Exception e)
                {
                    error = e;
                    f.Close();
                }
            };
            waiting = When(top, handle);
            try
            {
                Command.GetCommand(command).Execute();
                // A new question from the editor's menu starts once the editor has closed.
                Application.DoEvents();
            }
            finally
            {
                waiting.Dispose();
            }
            if (error != null)
                throw new InvalidOperationException("A step failed", error);
            Assert.That(next, Is.EqualTo(steps.Length), "windows handled");
        }

        private static readonly Action<Form> Ok = delegate(Form f) { ((EditQuestionForm)f).DoOK(true); };
        private static readonly Action<Form> Cancel = delegate(Form f) { ((EditQuestionForm)f).DoCancel(); };

        private DecisionBase Editor
        {
            get { return form.EditQuestionForm.EditControl; }
        }

        /// <summary>The question text box: at the top of the editor, after its other boxes.</summary>
        private RichTextBox QuestionBox
        {
            get
            {
                RichTextBox box = null;
                foreach (Control c in Editor.Controls)
                    box = Find<RichTextBox>(c) ?? box;
                return box;
            }
        }

        /// <summary>Types the question text and, as the choices grid does with its empty row, a choice per cell value.</summary>
        private void Type(string question, string dataID, params object[] cells)
        {
            QuestionBox.Text = question;
            GridList grid = Find<GridList>(Editor);
            foreach (object cell in cells)
            {
                IGridListItem item = grid.Group.AddItem();
                Set(item, dataID, cell);
            }
        }

        private static void Set(IGridListItem item, string dataID, object value)
        {
            GridListItemValue v = item.Values[dataID];
            v.Value = value;
            item.OnItemEvent(v, GridListItemEvent.ValueChanged);
        }

        private IGridListItem Row(int i)
        {
            return Find<GridList>(Editor).Group.GridListItems[i];
        }

        /// <summary>Inserts a question of the type at index of the graded (or survey) dialog, then runs the editor steps.</summary>
        private static void Insert(bool survey, int index, params Action<Form>[] editorSteps)
        {
            if (survey)
                QMSettings.DefaultSurveyQuestionTabIndex = index;
            else
                QMSettings.DefaultGradedQuestionTabIndex = index;
            Action<Form>[] steps = new Action<Form>[editorSteps.Length + 1];
            steps[0] = delegate(Form f) { f.DialogResult = DialogResult.OK; };
            editorSteps.CopyTo(steps, 1);
            Run(survey ? "NewSurveyQuestion" : "NewQuestion", steps);
        }

        private static string[] Texts(Question q)
        {
            string[] texts = new string[q.Decision.Choices.Count];
            for (int i = 0; i < texts.Length; i++)
                texts[i] = q.Decision.Choices[i].PlainText;
            return texts;
        }

        private Question First
        {
            get { return (Question)Group.Questions[0]; }
        }

        [Test]
        public void MultipleChoiceOkWithoutACorrectChoiceShowsTheMessageThenKeepsTheQuestion()
        {
            string shown = null;
            Insert(false, 1,
                delegate(Form f) { Type("Two plus two?", "decisionText", "Three", "Four"); Ok(f); },
                delegate(Form f) { shown = MessageText(f); f.Close(); },
                delegate(Form f) { Set(Row(1), "decisionCorrect", true); Ok(f); });
            Assert.That(shown, Is.EqualTo("Please mark at least one choice as correct."));
            Question q = First;
            Assert.That(q.QuestionType, Is.EqualTo(QuestionTypes.MultipleChoice));
            Assert.That(Answer.GetPlainText(q.QuestionText), Is.EqualTo("Two plus two?"));
            Assert.That(Texts(q), Is.EqualTo(new[] { "Three", "Four" }));
            Assert.That(((IAnswer)q.Decision.Choices[1]).Correct && !((IAnswer)q.Decision.Choices[0]).Correct, Is.True);
            Assert.That(q.Points, Is.EqualTo(10));
        }

        [Test]
        public void MatchingKeepsChoicesAndTheirMatchesAndAClearedChoiceTakesItsOwn()
        {
            Insert(false, 5, delegate(Form f)
            {
                Type("Match them", "decisionText", "Cat", "Dog", "Cow");
                Set(Row(0), "decisionLabelText", "Meow");
                Set(Row(1), "decisionLabelText", "Woof");
                Set(Row(2), "decisionLabelText", "Moo");
                Find<GridList>(Editor).Group.RemoveItem(Row(0));
                Ok(f);
            });
            Assert.That(Texts(First), Is.EqualTo(new[] { "Dog", "Cow" }));
            Assert.That(((IMatchingChoice)First.Decision.Choices[0]).Match.PlainText, Is.EqualTo("Woof"));
            Assert.That(((IMatchingChoice)First.Decision.Choices[1]).Match.PlainText, Is.EqualTo("Moo"));
        }

        [Test]
        public void CancelAfterAChangeLeavesTheQuestionAsItWas()
        {
            Insert(false, 0, delegate(Form f) { QuestionBox.Text = "The sky is blue."; Ok(f); });
            Run("EditSlide", delegate(Form f)
            {
                Assert.That(QuestionBox.Text, Is.EqualTo("The sky is blue."), "RTF read back, no paragraph added");
                QuestionBox.Text = "The sky is green.";
                Set(Row(1), "decisionCorrect", true);
                Editor.NotifyViewChanging();
                Assert.That(Answer.GetPlainText(First.QuestionText), Is.EqualTo("The sky is green."));
                Cancel(f);
            });
            Assert.That(Answer.GetPlainText(First.QuestionText), Is.EqualTo("The sky is blue."));
            Assert.That(((IAnswer)First.Decision.Choices[0]).Correct, Is.True);
            Assert.That(Quizmaker.Quiz.IsDirty, Is.True, "the insert");
        }

        [Test]
        public void NextQuestionKeepsTheChangeAndEditsTheNextOne()
        {
            Insert(false, 0, delegate(Form f) { QuestionBox.Text = "First"; Ok(f); });
            Insert(false, 0, delegate(Form f) { QuestionBox.Text = "Second"; Ok(f); });
            Quizmaker.CurrentQuestion = First;
            Run("EditSlide", delegate(Form f)
            {
                QuestionBox.Text = "First, changed";
                Command.GetCommand("EditNextQuestionItem").Execute();
                Assert.That(Quizmaker.CurrentQuestion, Is.SameAs(Group.Questions[1]));
                Assert.That(QuestionBox.Text, Is.EqualTo("Second"));
                Command.GetCommand("EditPreviousQuestionItem").Execute();
                Assert.That(Quizmaker.CurrentQuestion, Is.SameAs(First));
                Cancel(f);
            });
            Assert.That(Answer.GetPlainText(First.QuestionText), Is.EqualTo("First, changed"));
        }

        [Test]
        public void BlankSlideKeepsItsBodyText()
        {
            Run("NewBlankSlide", delegate(Form f)
            {
                RichTextBox body = Find<RichTextBox>(Editor);
                QuestionBox.Text = "Welcome";
                body.Focus();
                body.Text = "Read this first.";
                QuestionBox.Focus();
                Ok(f);
            });
            Assert.That(First.QuestionType, Is.EqualTo(QuestionTypes.Explanation));
            Assert.That(Answer.GetPlainText(((ExplanationQuestion)First).BodyText), Is.EqualTo("Read this first."));
        }

        [Test]
        public void BlankSlideOptionsTabShowsTheNavigationNameOnceAndKeepsWhatIsTyped()
        {
            Run("NewBlankSlide", delegate(Form f)
            {
                Divelements.SandRibbon.Ribbon ribbon = Find<Divelements.SandRibbon.Ribbon>(f);
                int displays = 0;
                foreach (Divelements.SandRibbon.RibbonPage tab in ribbon.Tabs)
                    if (tab.Text == "Options")
                    {
                        ribbon.SelectedTab = tab;
                        foreach (Control chunk in tab.Controls)
                            if (chunk.Visible && chunk.Text == "Display")
                                displays++;
                    }
                Assert.That(displays, Is.EqualTo(1), "one Display chunk");
                System.Windows.Forms.TextBox box = ((Zaldaren.Quizmaker.Commands.RibbonSlideNavigationTextFieldCommand)Command.GetCommand("RibbonSlideNavigationTextFieldOptions")).TextBox.TextBox;
                box.SelectAll();
                foreach (char c in "Intro")
                    box.SelectedText = c.ToString();
                Ok(f);
            });
            Assert.That(First.NavPaneText, Is.EqualTo("Intro"));
        }

        [Test]
        public void ACancelledInsertLeavesTheListViewSoTheEditorStillOffersMediaWhoseThumbnailShowsWhole()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "red.png");
            using (System.Drawing.Bitmap red = new System.Drawing.Bitmap(64, 64))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(red))
                    g.Clear(System.Drawing.Color.Red);
                red.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            Run("NewQuestion", delegate(Form f) { f.DialogResult = DialogResult.Cancel; });
            Zaldaren.Windows.Forms.CommandBase open = Command.GetCommand("Open");
            bool media = false;
            System.Drawing.Color top = System.Drawing.Color.Empty, bottom = top;
            Insert(false, 0, delegate(Form f)
            {
                Command.GetCommand("RibbonChunkDecisionMedia").Update();
                media = Command.GetCommand("RibbonChunkDecisionMedia").Visible;
                AnswerFileDialog(path, "Open");
                Behind.Run("DecisionAddPicture");
                Application.DoEvents();
                // The thumbnail beside the question shows whole, from its top to its bottom.
                top = Pixel(Field<Control>(Editor, "labelExMedia"), 32, 3);
                bottom = Pixel(Field<Control>(Editor, "labelExMedia"), 32, 60);
                // As a typed edit refreshes the ribbon, in the editor's history.
                Command.UpdateAll();
                Cancel(f);
            });
            Assert.That(media, Is.True);
            Assert.That(top.R - top.G, Is.GreaterThan(200), "the thumbnail's top: " + top);
            Assert.That(bottom.R - bottom.G, Is.GreaterThan(200), "the thumbnail's bottom: " + bottom);
            Assert.That(open.Enabled, Is.True, "the main window's commands follow the dropped question");
        }

        /// <summary>The colour the screen shows at the point of the control.</summary>
        private static System.Drawing.Color Pixel(Control c, int x, int y)
        {
            using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(1, 1))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(shot))
                    g.CopyFromScreen(c.PointToScreen(new System.Drawing.Point(x, y)), System.Drawing.Point.Empty, shot.Size);
                return shot.GetPixel(0, 0);
            }
        }

        [Test]
        public void HyperlinkIsAddedOverTheSelectedBodyText()
        {
            Run("NewBlankSlide", delegate(Form f)
            {
                RichTextBox body = Find<RichTextBox>(Editor);
                body.Focus();
                body.Text = "Read this first.";
                body.Select(0, 4);
                When("BaseDialogForm", delegate(Form d) { d.Controls["address"].Text = "http://example.com"; d.DialogResult = DialogResult.OK; });
                DecisionBase.AddHyperlink();
                Ok(f);
            });
            HyperlinkTable table = ((Explanation)First.Decision).BodyTextBox.Hyperlinks;
            Assert.That(table.Count, Is.EqualTo(1));
            TextHyperlink link = (TextHyperlink)((System.Collections.IDictionary)table)[table.NextId() - 1];
            Assert.That(link.Position + " " + link.Length + " " + link.Link, Is.EqualTo("0 4 http://example.com"));
        }

        [Test]
        public void PassResultWithEmailAndNoAddressShowsTheMessage()
        {
            string shown = null;
            Run("RibbonEditPassResult",
                delegate(Form f) { ((CheckBox)Editor.Controls.Find("checkBoxAllowEmail", true)[0]).Checked = true; Ok(f); },
                delegate(Form f) { shown = MessageText(f); f.Close(); },
                delegate(Form f) { Editor.Controls.Find("textBoxEmail", true)[0].Text = "me@example.com"; Ok(f); });
            Assert.That(shown, Is.EqualTo("Please specify an email address."));
            ResultsDecision d = (ResultsDecision)Quizmaker.Quiz.Quizproject.ResultsQuestionPass.Decision;
            Assert.That(d.AllowEmail && d.EmailAddress == "me@example.com", Is.True);
        }

        [Test]
        public void AFeedbackCellIsEditedWithoutTheClosingLineBreakAndTheTypedTextReplacesIt()
        {
            string text = null, typed = null;
            Insert(false, 1, delegate(Form f)
            {
                GridList feedback = Field<GridList>(Editor, "gridListFeedback");
                feedback.SelectedItem = feedback.Group.GridListItems[1];
                feedback.EditSelectedItem("feedbackText", -1, 0);
                Control editor = Field<Control>(feedback, "editor");
                text = editor.Text;
                editor.Text = "No, it is Jupiter.";
                feedback.CommitEdit();
                typed = Answer.GetPlainText(Quizmaker.CurrentQuestion.Decision.IncorrectFeedbackText);
                Cancel(f);
            });
            Assert.That(text, Is.EqualTo("You did not select the correct response."));
            Assert.That(typed, Is.EqualTo("No, it is Jupiter."));
        }

        [Test]
        public void TheQuestionsPointsAreTypedBesideTheCorrectFeedback()
        {
            Insert(false, 0, delegate(Form f)
            {
                QuestionBox.Text = "The sky is blue.";
                GridList feedback = Field<GridList>(Editor, "gridListFeedback");
                feedback.SelectedItem = feedback.Group.GridListItems[0];
                feedback.EditSelectedItem("feedbackPoints", -1, 0);
                Field<Control>(feedback, "editor").Text = "25";
                Ok(f);
            });
            Assert.That(First.Points, Is.EqualTo(25));
        }

        [Test]
        public void TheResultSlideEditorShowsWholeLabelsAndNoFeedbackToEnter()
        {
            bool shown = true;
            string cut = "";
            Run("RibbonEditPassResult", delegate(Form f)
            {
                shown = Field<Control>(Editor, "panelBottom").Visible;
                // Each check box shows its whole label, clear of the email address box.
                Control email = Editor.Controls.Find("textBoxEmail", true)[0];
                foreach (Control c in email.Parent.Controls)
                    if (c is CheckBox)
                        using (CheckBox whole = new CheckBox { AutoSize = true, Text = c.Text, Font = c.Font })
                            if (whole.PreferredSize.Width > c.Width || (c.Name == "checkBoxAllowEmail" && c.Right > email.Left))
                                cut += c.Text + "; ";
                Cancel(f);
            });
            Assert.That(shown, Is.False);
            Assert.That(cut, Is.Empty);
        }

        [Test]
        public void OptionsTabSetsAttemptsShuffleAndFeedbackOfTheQuestion()
        {
            Insert(false, 1, delegate(Form f)
            {
                Type("Pick", "decisionText", "A", "B");
                Set(Row(0), "decisionCorrect", true);
                Command.GetCommand("RibbonAttemptsOptions").Execute(DecisionAttempts.Two);
                Command.GetCommand("RibbonShuffleTypeOptions").Execute(true);
                Command.GetCommand("RibbonFeedbackTypeOptions").Execute(FeedbackType.None);
                Ok(f);
            });
            Assert.That(First.Attempts, Is.EqualTo(DecisionAttempts.Two));
            Assert.That(First.ShuffleAnswers, Is.True);
            Assert.That(First.FeedbackType, Is.EqualTo(FeedbackType.None));
            Assert.That(((Zaldaren.Windows.Forms.GridListItemValue)First.Values[3]).Value, Is.EqualTo(DecisionAttempts.Two), "the list's attempts");
        }

        [Test]
        public void TheOptionsTabListsNoFeedbackAndPickingAnItemSetsIt()
        {
            Insert(false, 1, delegate(Form f)
            {
                Type("Pick", "decisionText", "A", "B");
                Set(Row(0), "decisionCorrect", true);
                Zaldaren.Design.Commands.BaseCommand feedback = (Zaldaren.Design.Commands.BaseCommand)Command.GetCommand("RibbonFeedbackTypeOptions");
                Divelements.SandRibbon.ComboBox combo = (Divelements.SandRibbon.ComboBox)((Zaldaren.Design.Commands.Ribbon.IRibbonWidgetCommand)feedback).Widget;
                feedback.Update();
                foreach (Divelements.SandRibbon.WidgetBase item in combo.Items)
                    if (item.Text == "None")
                        combo.SelectedItem = item;
                Ok(f);
            });
            Assert.That(First.FeedbackType, Is.EqualTo(FeedbackType.None));
        }

        [Test]
        public void TheEditorsMenuSavesTheQuestionAndStartsANewOne()
        {
            string caption = null;
            Insert(false, 0,
                delegate(Form f)
                {
                    QuestionBox.Text = "The sky is blue";
                    // While the editor's loop handles a message, as a click on the menu item.
                    PaintEventHandler click = null;
                    click = delegate { f.Paint -= click; Command.GetCommand("NewGradedQuestionItem").Execute(); };
                    f.Paint += click;
                    f.Invalidate();
                },
                delegate(Form f) { f.DialogResult = DialogResult.Yes; },
                delegate(Form f) { f.DialogResult = DialogResult.OK; },
                delegate(Form f) { caption = f.Text; QuestionBox.Text = "Grass is green"; Ok(f); });
            Assert.That(caption, Is.EqualTo("True/False Question"));
            Assert.That(Group.Questions.Count, Is.EqualTo(2));
            Assert.That(Answer.GetPlainText(First.QuestionText), Is.EqualTo("The sky is blue"));
            Assert.That(Answer.GetPlainText(((Question)Group.Questions[1]).QuestionText), Is.EqualTo("Grass is green"));
            // The new question is a step of its own, made after the first editor closed.
            Run("Undo");
            Assert.That(Group.Questions.Count, Is.EqualTo(1));
        }

        [Test]
        public void TheEditorOpensWithItsRibbonTabsWholeAndItsCombosCaptioned()
        {
            string cut = string.Empty, narrow = string.Empty;
            Insert(false, 10, delegate(Form f)
            {
                Divelements.SandRibbon.Ribbon ribbon = Find<Divelements.SandRibbon.Ribbon>(f);
                foreach (Divelements.SandRibbon.RibbonPage tab in ribbon.Tabs)
                    if (tab.PreferredSize.Width > ribbon.ClientSize.Width)
                        cut += tab.Text;
                foreach (string name in new[] { "RibbonFeedbackTypeOptions", "RibbonScoreTypeOptions", "RibbonShuffleTypeOptions", "RibbonAttemptsOptions" })
                {
                    Divelements.SandRibbon.ComboBox combo = (Divelements.SandRibbon.ComboBox)((Zaldaren.Design.Commands.Ribbon.IRibbonWidgetCommand)Command.GetCommand(name)).Widget;
                    if (combo.Width < combo.DisplaySize.Width + TextRenderer.MeasureText(Command.GetCommand(name).Text, combo.Font).Width)
                        narrow += name;
                }
                Cancel(f);
            });
            Assert.That(cut, Is.Empty, "tabs cut at the right edge");
            Assert.That(narrow, Is.Empty, "combos without room for their caption");
        }

        [Test]
        public void TheOptionsTabCheckBoxTakesTheQuestionOutOfTheCount()
        {
            bool shown = true;
            Insert(false, 1, delegate(Form f)
            {
                Type("Pick", "decisionText", "A", "B");
                Set(Row(0), "decisionCorrect", true);
                Zaldaren.Design.UI.Ribbon.RibbonCheckBox count = Find<Zaldaren.Design.UI.Ribbon.RibbonCheckBox>(f);
                Assert.That(count.Command.Text, Is.EqualTo("Include in question count"));
                // As a click does.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(count, new object[] { EventArgs.Empty });
                shown = count.Command.Checked;
                Ok(f);
            });
            Assert.That(shown, Is.False, "the box shows the new check");
            Assert.That(First.IncludeInQuestionCount, Is.False);
            Assert.That(First.ShowInQuizReview, Is.True);
        }

        [Test]
        public void ChoicesAreAddedAndRemovedByTheRibbon()
        {
            Insert(false, 1, delegate(Form f)
            {
                Type("Pick", "decisionText", "A", "B");
                Set(Row(1), "decisionCorrect", true);
                Command.GetCommand("RibbonAddChoice").Execute();
                Set(Row(2), "decisionText", "C");
                ((Shape)First.Decision.Choices[0]).Select();
                Command.GetCommand("RibbonRemoveChoice").Execute();
                Assert.That(Find<GridList>(Editor).Group.GridListItems.Length, Is.EqualTo(2), "the grid follows");
                Set(Row(1), "decisionText", "D");
                Command.GetCommand("RibbonAddChoiceOptions").Execute();
                Set(Row(2), "decisionText", "E");
                Command.GetCommand("RibbonRemoveChoiceOptions").Execute();
                Assert.That(Find<GridList>(Editor).Group.GridListItems.Length, Is.EqualTo(2), "the Options tab's too");
                Ok(f);
            });
            Assert.That(Texts(First), Is.EqualTo(new[] { "B", "D" }));
        }

        [Test]
        public void MultipleResponseKeepsEveryChoiceTickedCorrect()
        {
            Insert(false, 2, delegate(Form f)
            {
                Type("Which are colours?", "decisionText", "Red", "Dog", "Blue");
                Set(Row(0), "decisionCorrect", true);
                Set(Row(2), "decisionCorrect", true);
                Ok(f);
            });
            Assert.That(First.QuestionType, Is.EqualTo(QuestionTypes.MultipleResponse));
            Assert.That(((IAnswer)First.Decision.Choices[0]).Correct && ((IAnswer)First.Decision.Choices[2]).Correct, Is.True);
        }

        [Test]
        public void RemoveChoiceTakesTheRowSelectedInTheGrid()
        {
            Insert(false, 1, delegate(Form f)
            {
                Type("Pick", "decisionText", "A", "B", "C");
                Set(Row(1), "decisionCorrect", true);
                Find<GridList>(Editor).SelectedItem = Row(0);
                Command.GetCommand("RibbonRemoveChoiceOptions").Execute();
                Ok(f);
            });
            Assert.That(Texts(First), Is.EqualTo(new[] { "B", "C" }));
        }

        [Test]
        public void TheQuestionBoxMenuAddsAHyperlinkOverTheSelectedText()
        {
            Insert(false, 0, delegate(Form f)
            {
                RichTextBox box = QuestionBox;
                box.Focus();
                box.Text = "See the map.";
                box.Select(8, 3);
                Behind.When("BaseDialogForm", delegate(Form d) { d.Controls["address"].Text = "http://example.com"; d.DialogResult = DialogResult.OK; });
                box.ContextMenu.MenuItems[4].PerformClick();
                Ok(f);
            });
            HyperlinkTable table = ((Zaldaren.Design.Shapes.DecisionBase)First.Decision).TitleBox.Hyperlinks;
            Assert.That(table.Count, Is.EqualTo(1));
            Assert.That(((System.Collections.IDictionary)table)[table.NextId() - 1], Has.Property("Position").EqualTo(8).And.Property("Length").EqualTo(3));
        }

        /// <summary>A key pressed in the control, as its window gets it.</summary>
        private static void KeyDown(Control control, Keys key)
        {
            object[] message = { Message.Create(control.Handle, 0x100, (IntPtr)key, IntPtr.Zero) };
            typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, message);
        }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        }

        [Test]
        public void NumericKeepsItsAnswerRows()
        {
            Action<Form> enter = delegate(Form f)
            {
                QuestionBox.Text = "Pick a number";
                NumericControl n = Find<NumericControl>(Editor);
                ComboBox[] combos = Field<ComboBox[]>(n, "combos");
                Zaldaren.Windows.Forms.SpinButtonEx[] a = Field<Zaldaren.Windows.Forms.SpinButtonEx[]>(n, "spinAs"), b = Field<Zaldaren.Windows.Forms.SpinButtonEx[]>(n, "spinBs");
                combos[0].SelectedItem = NumericAnswerValueType.EqualTo;
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(combos[0], new object[] { EventArgs.Empty });
                a[0].Value = 42;
                // The second row is chosen with the Down key and its numbers typed; OK from the ribbon leaves the focus in the last one.
                for (int i = 0; i < combos[1].Items.Count && !Equals(combos[1].SelectedItem, NumericAnswerValueType.Between); i++)
                    KeyDown(combos[1], Keys.Down);
                Find<System.Windows.Forms.TextBox>(a[1]).Text = "1";
                System.Windows.Forms.TextBox typed = Find<System.Windows.Forms.TextBox>(b[1]);
                typed.Focus();
                typed.Text = "9";
                Ok(f);
            };
            Insert(false, 9, enter);
            INumericAnswer first = (INumericAnswer)First.Decision.Choices[0], second = (INumericAnswer)First.Decision.Choices[1];
            Assert.That(first.ValueType == NumericAnswerValueType.EqualTo && first.NumberA == 42, Is.True);
            Assert.That(second.ValueType == NumericAnswerValueType.Between && second.NumberA == 1 && second.NumberB == 9, Is.True);
            Run("EditSlide", delegate(Form f)
            {
                NumericControl n = Find<NumericControl>(Editor);
                Assert.That(Field<ComboBox[]>(n, "combos")[1].SelectedItem, Is.EqualTo(NumericAnswerValueType.Between));
                Assert.That(Field<Zaldaren.Windows.Forms.SpinButtonEx[]>(n, "spinBs")[1].Value, Is.EqualTo(9));
                Cancel(f);
            });
        }

        [Test]
        public void ChoiceLevelFeedbackOnTheOptionsTabShowsTheNumericAnswersFeedback()
        {
            bool shown = false;
            Insert(false, 9, delegate(Form f)
            {
                Command.GetCommand("RibbonFeedbackTypeOptions").Execute(FeedbackType.ChoiceLevel);
                shown = Find<NumericControl>(Editor).ShowFeedback;
                Cancel(f);
            });
            Assert.That(shown, Is.True);
        }

        [Test]
        public void ChoiceLevelFeedbackOfAPickOneShowsTheChoicesFeedbackColumn()
        {
            bool shown = false;
            Insert(true, 1, delegate(Form f)
            {
                Type("Tea or coffee?", "decisionText", "Tea", "Coffee");
                Command.GetCommand("RibbonFeedbackTypeSurveyOptions").Execute(FeedbackType.ChoiceLevel);
                foreach (GridListColumn column in Find<GridList>(Editor).Columns)
                    shown |= column.DataID == "decisionFeedback" && column.Visible;
                Cancel(f);
            });
            Assert.That(shown, Is.True);
        }

        [Test]
        public void LikertKeepsItsScaleLabels()
        {
            Insert(true, 0, delegate(Form f)
            {
                Type("Rate", "decisionText", "Tea", "Coffee");
                When("LikertScaleLabels", delegate(Form d)
                {
                    GridList grid = Field<GridList>(d, "gridList");
                    IGridListItem[] rows = grid.Group.GridListItems;
                    Set(rows[0], "decisionText", "Bad");
                    for (int i = 2; i < rows.Length; i++)
                        Set(rows[i], "decisionText", "");
                    // The last label is still being typed when OK is pressed.
                    grid.SelectedItem = rows[1];
                    grid.EditSelectedItem("decisionText", 0, 0);
                    Field<Control>(grid, "editor").Text = "Good";
                    d.DialogResult = DialogResult.OK;
                });
                ((Button)Editor.Controls.Find("imageButtonScale", true)[0]).PerformClick();
                Ok(f);
            });
            Likert l = (Likert)First.Decision;
            Assert.That(l.LikertScale.ScaleItems.Count, Is.EqualTo(2));
            Assert.That(l.LikertScale.ScaleItems[1].PlainText, Is.EqualTo("Good"));
            Assert.That(Texts(First), Is.EqualTo(new[] { "Tea", "Coffee" }));
        }

        [Test]
        public void EnterInAScaleLabelEndsTheEditAndLeavesTheDialogOpen()
        {
            DialogResult after = DialogResult.Cancel;
            Insert(true, 0, delegate(Form f)
            {
                Type("Rate", "decisionText", "Tea");
                Behind.When("LikertScaleLabels", delegate(Form d)
                {
                    GridList grid = Field<GridList>(d, "gridList");
                    grid.SelectedItem = grid.Group.GridListItems[0];
                    grid.EditSelectedItem("decisionText", 0, 0);
                    Control editor = Field<Control>(grid, "editor");
                    editor.Text = "Bad";
                    Message enter = Message.Create(editor.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                    editor.PreProcessControlMessage(ref enter);
                    after = d.DialogResult;
                    d.DialogResult = DialogResult.OK;
                });
                ((Button)Editor.Controls.Find("imageButtonScale", true)[0]).PerformClick();
                Ok(f);
            });
            Assert.That(after, Is.EqualTo(DialogResult.None), "the dialog stays open");
            Assert.That(((Likert)First.Decision).LikertScale.ScaleItems[0].PlainText, Is.EqualTo("Bad"));
        }

        [Test]
        public void HotspotAreasOfEachShapeGoOnThePicture()
        {
            string[] names = { "HotspotAddOval", "HotspotAddRectangle", "HotspotAddPolygon" };
            foreach (string name in names)
                Insert(false, 10, delegate(Form f)
                {
                    Slide slide = Zaldaren.Design.Project.CurrentSlide;
                    Picture picture = new Picture(slide);
                    picture.SetBounds(new System.Drawing.RectangleF(100, 100, 200, 200));
                    ((Hotspot)slide.Decision).Picture = picture;
                    QuestionBox.Text = "Click the middle";
                    Behind.Run(name);
                    Ok(f);
                });
            // Each question holds its one area, of its own shape, on its picture.
            for (int i = 0; i < names.Length; i++)
            {
                Hotspot d = (Hotspot)((Question)Group.Questions[i]).Decision;
                Assert.That(d.Choices.Count, Is.EqualTo(1));
                Assert.That(d.Choices[0].GetType().Name, Is.EqualTo(names[i].Replace("Add", string.Empty)));
                Assert.That(d.Picture.Location.Contains(((Shape)d.Choices[0]).Location), Is.True);
            }
        }

        [Test]
        public void HotspotPictureShowsInTheMiddleWithItsAreaDrawnOnIt()
        {
            // A JPEG, with no alpha channel, shows too (Mono draws a 24-bit image at its own size on the double-buffered picture as nothing).
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "photo.jpg");
            using (System.Drawing.Bitmap photo = new System.Drawing.Bitmap(300, 200))
                photo.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
            System.Drawing.Color middle = System.Drawing.Color.Empty;
            string button = null;
            bool addAfterOne = true, addAfterRemove = false;
            Insert(false, 10, delegate(Form f)
            {
                AnswerFileDialog(path, "Open");
                ((Button)Editor.Controls.Find("buttonAddChange", true)[0]).PerformClick();
                // The picture is drawn before the area is added, as the user sees it.
                Application.DoEvents();
                Behind.Run("HotspotAddOval");
                Application.DoEvents();
                button = Editor.Controls.Find("buttonAddOval", true)[0].Text;
                addAfterOne = Command.GetCommand("RibbonAddHotspotChoice").Enabled;
                // The area is added in the middle of the picture, which shows in the middle of its panel.
                Control panel = Editor.Controls.Find("panelPicture", true)[0];
                middle = Pixel(panel, panel.Width / 2, panel.Height / 2);
                ((Button)Editor.Controls.Find("buttonAddOval", true)[0]).PerformClick();
                addAfterRemove = Command.GetCommand("RibbonAddHotspotChoice").Enabled;
                Behind.Run("HotspotAddOval");
                Ok(f);
            });
            Assert.That(middle.R - middle.G, Is.GreaterThan(40), "the area's red: " + middle);
            Assert.That(button, Is.EqualTo("Remove &Hotspot"));
            Assert.That(addAfterOne, Is.False, "Add Hotspot after one area");
            Assert.That(addAfterRemove, Is.True, "Add Hotspot after Remove Hotspot");
        }

        [Test]
        public void EachInsertedTypeOpensItsEditorAndIsKept()
        {
            string[] graded = { "trueFalse", "multipleChoice", "multipleResponse", "fillBlank", "wordBank", "matchingDragDrop",
                "matchingDropDown", "sequenceDragDrop", "sequenceDropDown", "numeric", "hotspot" };
            string[] survey = { "likert", "pickOne", "pickMany", "whichWord", "shortAnswer", "essay", "rankingDragDrop", "rankingDropDown", "howMany" };
            string blank = string.Empty;
            for (int i = 0; i < graded.Length + survey.Length; i++)
            {
                string kind = null;
                Insert(i >= graded.Length, i < graded.Length ? i : i - graded.Length, delegate(Form f)
                {
                    kind = Editor.GetType().Name;
                    // The Options tab's combos show the question's setting.
                    foreach (string name in new[] { "RibbonFeedbackTypeOptions", "RibbonScoreTypeOptions" })
                        if (((Divelements.SandRibbon.ComboBox)((Zaldaren.Design.Commands.Ribbon.IRibbonWidgetCommand)Command.GetCommand(name)).Widget).SelectedItem == null)
                            blank += kind + " " + name + ",";
                    ((EditQuestionForm)f).DoOK(false);
                });
                Assert.That(kind, Is.EqualTo(i < graded.Length ? graded[i] : survey[i - graded.Length]));
                Assert.That(Group.Questions.Count, Is.EqualTo(i + 1));
            }
            Assert.That(blank, Is.Empty, "combos showing no setting");
        }
    }
}
