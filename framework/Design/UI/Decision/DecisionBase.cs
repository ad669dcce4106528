using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>
    /// The Form view editor of the current question: the question text on top, the choices grid
    /// in the middle and the question-level feedback grid at the bottom. The editor of each
    /// question type derives from it and builds its grid columns in InitGridList.
    /// </summary>
    public class DecisionBase : UserControl
    {
        protected PanelEx panelQuestion;
        protected PanelEx panelQuestionLabel;
        protected LabelEx labelQuestion;
        protected LabelEx labelExMedia;
        protected ConstantFontTextBox richTextBoxQuestion;
        protected PanelEx panelFill;
        protected PanelEx panelChoicesLabel;
        protected LabelEx labelEnterChoices;
        protected GridList gridList;
        protected PanelEx panelBottom;
        protected PanelEx panelBottomLabel;
        protected LabelEx labelBottom;
        protected GridList gridListFeedback;
        /// <summary>Set while the editor writes into the decision, so refreshes it causes are skipped.</summary>
        protected bool updating;

        private string decisionTypeTitle = string.Empty;
        private bool isSurvey;
        private IDecision decision;
        private object spellingContext;
        private IBlock spellingBlock;

        public DecisionBase()
        {
            InitializeComponent();
            richTextBoxQuestion.Leave += delegate { if (!updating) OnRichTextBoxQuestionLeave(); };
            panelQuestion.Resize += delegate { SizeTextBox(); };
            labelExMedia.Click += delegate { if (MediaClick != null) MediaClick(this, EventArgs.Empty); };
            richTextBoxQuestion.SpellChecker = ZaldarenApplication.SpellChecker;
            richTextBoxQuestion.OnAddHyperLink += delegate { AddHyperlink(); };
            richTextBoxQuestion.OnEditHyperLink += delegate { EditHyperlink(); };
            richTextBoxQuestion.OnCopyHyperLink += delegate(object sender, EventArgs e) { CopyHyperlink(sender); };
            richTextBoxQuestion.OnOpenHyperLink += delegate(object sender, EventArgs e) { OpenHyperlink(sender); };
            richTextBoxQuestion.OnRemoveHyperLink += delegate(object sender, EventArgs e) { RemoveHyperlink(sender, richTextBoxQuestion); };
            gridList.SelectedItemChanged += delegate { if (!updating) SelectChoices(); };
            InitGridList();
            InitFeedbackGridList();
        }

        private void InitializeComponent()
        {
            panelQuestion = new PanelEx();
            panelQuestionLabel = new PanelEx();
            labelQuestion = new LabelEx();
            labelExMedia = new LabelEx();
            richTextBoxQuestion = new ConstantFontTextBox();
            panelFill = new PanelEx();
            panelChoicesLabel = new PanelEx();
            labelEnterChoices = new LabelEx();
            gridList = new GridList();
            panelBottom = new PanelEx();
            panelBottomLabel = new PanelEx();
            labelBottom = new LabelEx();
            gridListFeedback = new GridList();
            SuspendLayout();

            labelQuestion.Text = "ENTER THE &QUESTION:";
            labelQuestion.Location = new Point(0, 6);
            labelQuestion.Size = new Size(400, 20);
            labelExMedia.Size = new Size(64, 64);
            labelExMedia.Visible = false;
            labelExMedia.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panelQuestionLabel.Controls.Add(labelExMedia);
            panelQuestionLabel.Controls.Add(labelQuestion);
            panelQuestionLabel.Dock = DockStyle.Top;
            panelQuestionLabel.Height = 30;
            richTextBoxQuestion.Multiline = true;
            richTextBoxQuestion.TabIndex = 0;
            panelQuestion.Controls.Add(richTextBoxQuestion);
            panelQuestion.Controls.Add(panelQuestionLabel);
            panelQuestion.Dock = DockStyle.Top;
            panelQuestion.Height = 130;

            labelEnterChoices.Text = "ENTER THE &CHOICES:";
            labelEnterChoices.Dock = DockStyle.Fill;
            labelEnterChoices.TextAlign = ContentAlignment.MiddleLeft;
            panelChoicesLabel.Controls.Add(labelEnterChoices);
            panelChoicesLabel.Dock = DockStyle.Top;
            panelChoicesLabel.Height = 30;
            gridList.Dock = DockStyle.Fill;
            gridList.ShowHeader = true;
            gridList.ShowScrollbar = true;
            gridList.TabIndex = 1;
            panelFill.Controls.Add(gridList);
            panelFill.Controls.Add(panelChoicesLabel);
            panelFill.Dock = DockStyle.Fill;

            labelBottom.Text = "FEEDBACK:";
            labelBottom.Dock = DockStyle.Fill;
            labelBottom.TextAlign = ContentAlignment.MiddleLeft;
            panelBottomLabel.Controls.Add(labelBottom);
            panelBottomLabel.Dock = DockStyle.Top;
            panelBottomLabel.Height = 30;
            gridListFeedback.Dock = DockStyle.Fill;
            gridListFeedback.ShowHeader = true;
            gridListFeedback.TabIndex = 2;
            panelBottom.Controls.Add(gridListFeedback);
            panelBottom.Controls.Add(panelBottomLabel);
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Height = 120;

            Controls.Add(panelFill);
            Controls.Add(panelBottom);
            Controls.Add(panelQuestion);
            Size = new Size(688, 480);
            ResumeLayout(false);
        }

        /// <summary>Raised when the media thumbnail beside the question text is clicked.</summary>
        public event EventHandler MediaClick;

        /// <summary>The question type shown as the editor's title, e.g. "Multiple Choice".</summary>
        public string DecisionTypeTitle
        {
            get { return decisionTypeTitle; }
            set { decisionTypeTitle = value; }
        }

        /// <summary>Whether the editor edits a survey question (no correct answers, no points).</summary>
        public bool IsSurvey
        {
            get { return isSurvey; }
            set { isSurvey = value; }
        }

        /// <summary>The decision of the current slide, as last loaded by UpdateDecision.</summary>
        public IDecision Decision
        {
            get { return decision; }
        }

        /// <summary>The object holding a misspelling the editor should show (a decision, choice or answer).</summary>
        public object SpellingContext
        {
            get { return spellingContext; }
            set { spellingContext = value; }
        }

        /// <summary>The misspelt text block inside SpellingContext.</summary>
        public IBlock SpellingBlock
        {
            get { return spellingBlock; }
            set { spellingBlock = value; }
        }

        /// <summary>Whether the media thumbnail beside the question text is shown.</summary>
        public bool MediaVisible
        {
            get { return labelExMedia.Visible; }
        }

        /// <summary>The bounds of the media thumbnail inside the question panel.</summary>
        public Rectangle MediaRectangle
        {
            get { return labelExMedia.Bounds; }
        }

        /// <summary>Shows the question's media thumbnail (the image scaled into its box), or hides it when image is null.</summary>
        public void SetMedia(Image image)
        {
            Image old = labelExMedia.Image;
            if (image != null)
            {
                float scale = Math.Min(1f, Math.Min((float)labelExMedia.Width / image.Width, (float)labelExMedia.Height / image.Height));
                image = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
            }
            labelExMedia.Image = image;
            if (old != null)
                old.Dispose();
            labelExMedia.Visible = image != null;
            if (image != null)
            {
                // The thumbnail is higher than the label's strip: it goes in front on the question
                // panel, beside the question box, to show whole (moved here, as a derived editor's
                // designer code orders it in the strip).
                labelExMedia.Parent = panelQuestion;
                labelExMedia.BringToFront();
                labelExMedia.Location = new Point(panelQuestionLabel.Width - labelExMedia.Width, 0);
            }
            SizeTextBox();
        }

        /// <summary>Builds the columns of the choices grid. The default is a correct column and a choice column.</summary>
        protected virtual void InitGridList()
        {
            GridListColumn correct = new GridListColumn("Correct", "decisionCorrect", GridListItemDisplayType.Checkbox, 57, false);
            GridListColumn text = new GridListColumn("Choice", "decisionText", GridListItemDisplayType.EditConverted, 50, true);
            text.DeleteItemOnNull = true;
            if (IsSurvey)
                gridList.Columns = new GridListColumn[] { text };
            else
                gridList.Columns = new GridListColumn[] { correct, text };
        }

        private void InitFeedbackGridList()
        {
            GridListColumn type = new GridListColumn("Feedback", "feedbackType", GridListItemDisplayType.String, 120, false);
            GridListColumn text = new GridListColumn("Text", "feedbackText", GridListItemDisplayType.RtfText, 50, true);
            GridListColumn points = new GridListColumn("Points", "feedbackPoints", GridListItemDisplayType.Integer, 60, false);
            points.CenterText = true;
            gridListFeedback.Columns = new GridListColumn[] { type, text, points };
        }

        /// <summary>Reloads the editor from the current slide's decision after a change in the history.</summary>
        public virtual void UpdateDecision(HistoryEventArgs e)
        {
            if (updating)
                return;
            Slide slide = Project.CurrentSlide;
            decision = slide != null ? slide.Decision : null;
            updating = true;
            try
            {
                if (decision == null)
                {
                    richTextBoxQuestion.Text = string.Empty;
                    gridList.Group = null;
                    gridListFeedback.Group = null;
                    return;
                }
                if (!richTextBoxQuestion.Focused)
                    SetRtf(richTextBoxQuestion, decision.Text);
                DecisionTranslator group = gridList.Group as DecisionTranslator;
                if (group == null || !group.Shows(decision))
                    gridList.Group = new DecisionTranslator(decision);
                else
                    gridList.Invalidate();
                gridListFeedback.Group = new FeedbackTranslator(decision, IsSurvey);
                // A decision without feedback (a results slide, or feedback set to None) has none to enter.
                panelBottom.Visible = decision.FeedbackType != FeedbackType.None;
                ShowAnswerFeedbackColumn(decision.FeedbackType == FeedbackType.ChoiceLevel);
                ShowPointsColumn(!IsSurvey && decision.ScoreType == ScoreType.Points, !IsSurvey);
            }
            finally
            {
                updating = false;
            }
        }

        private static void SetRtf(RichTextBoxEx box, string text)
        {
            if (text != null && text.StartsWith("{\\rtf"))
                box.Rtf = text;
            else
                box.Text = text == null ? string.Empty : text;
        }

        /// <summary>Shows or hides the per-choice feedback column.</summary>
        public virtual void ShowAnswerFeedbackColumn(bool show)
        {
            ShowColumn(gridList, "decisionFeedback", show);
        }

        /// <summary>Shows or hides the per-choice points column and the question's points beside the correct feedback.</summary>
        public virtual void ShowPointsColumn(bool showAnswerLevel, bool showQuestionLevel)
        {
            ShowColumn(gridList, "decisionPoints", showAnswerLevel);
            ShowColumn(gridListFeedback, "feedbackPoints", showQuestionLevel);
        }

        private static void ShowColumn(GridList grid, string dataID, bool show)
        {
            if (grid.Columns == null)
                return;
            foreach (GridListColumn column in grid.Columns)
                if (column.DataID == dataID)
                    column.Visible = show;
            grid.Invalidate();
        }

        /// <summary>Selects on the slide the choices of the selected rows, which the ribbon's Remove Choice takes.</summary>
        private void SelectChoices()
        {
            bool first = true;
            foreach (IGridListItem item in gridList.SelectedItems)
            {
                ChoiceTranslator ct = item as ChoiceTranslator;
                Shape shape = ct != null ? ct.Choice as Shape : null;
                if (shape == null)
                    continue;
                shape.Select(first);
                first = false;
            }
        }

        /// <summary>Writes the question text back into the decision when the text box loses focus.</summary>
        protected virtual void OnRichTextBoxQuestionLeave()
        {
            SaveQuestionText();
        }

        private void SaveQuestionText()
        {
            if (decision == null || decision.Text == richTextBoxQuestion.Rtf)
                return;
            updating = true;
            try
            {
                decision.Text = richTextBoxQuestion.Rtf;
            }
            finally
            {
                updating = false;
            }
        }

        /// <summary>Ends any edit in progress in the grids so its value reaches the decision.</summary>
        public void CommitGridList()
        {
            gridList.CommitEdit();
            gridListFeedback.CommitEdit();
        }

        /// <summary>Saves what is being edited before the view changes, is saved or is closed.</summary>
        public void NotifyViewChanging()
        {
            // A number typed into a spin box is taken on validation, as the ribbon leaves the focus where it is.
            ValidateChildren();
            CommitGridList();
            SaveQuestionText();
        }

        /// <summary>Moves the focus to the part of the editor that failed validation.</summary>
        public virtual void PerformValidationAction(DecisionValidationResult res)
        {
            if (gridList.Visible)
                gridList.Focus();
            else
                richTextBoxQuestion.Focus();
        }

        /// <summary>Places the question text box under its label, leaving room for the media thumbnail.</summary>
        protected virtual void SizeTextBox()
        {
            int top = panelQuestionLabel.Height;
            int width = panelQuestion.ClientSize.Width - panelQuestion.DockPadding.Left - panelQuestion.DockPadding.Right;
            if (MediaVisible)
                width -= MediaRectangle.Width + 8;
            richTextBoxQuestion.Bounds = new Rectangle(panelQuestion.DockPadding.Left, top, Math.Max(width, 0), Math.Max(panelQuestion.ClientSize.Height - top - panelQuestion.DockPadding.Bottom, 0));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SizeTextBox();
            // After the window has shown and set its first focus, which would end a cell edit.
            if (spellingContext != null)
                BeginInvoke(new MethodInvoker(FocusSpellingContext));
        }

        /// <summary>Selects a misspelt text of the open editor (the spelling check's link).</summary>
        public void ShowSpellingMistake(object context, IBlock block)
        {
            spellingContext = context;
            spellingBlock = block;
            FocusSpellingContext();
        }

        /// <summary>Selects the misspelt text given by SpellingContext and SpellingBlock.</summary>
        protected virtual void FocusSpellingContext()
        {
            if (spellingContext == null || decision == null)
                return;
            int begin = 0;
            int length = 0;
            if (spellingBlock != null)
                spellingBlock.GetRange(ref begin, ref length);
            Zaldaren.Design.Shapes.DecisionBase d = decision as Zaldaren.Design.Shapes.DecisionBase;
            if (spellingContext == decision || (d != null && spellingContext == d.TitleBox))
            {
                richTextBoxQuestion.Focus();
                richTextBoxQuestion.Select(begin, length);
                return;
            }
            DecisionFeedback feedback = spellingContext as DecisionFeedback;
            foreach (IGridListItem item in gridListFeedback.Items)
            {
                if (feedback != null && item.ID == (feedback.Correct ? "correct" : "incorrect"))
                {
                    gridListFeedback.Focus();
                    gridListFeedback.SelectedItem = item;
                    gridListFeedback.EditSelectedItem("feedbackText", begin, length);
                    return;
                }
            }
            foreach (IGridListItem item in gridList.Items)
            {
                ChoiceTranslator ct = item as ChoiceTranslator;
                if (ct != null && ct.Choice == spellingContext)
                {
                    gridList.Focus();
                    gridList.SelectedItem = ct;
                    gridList.EditSelectedItem("decisionText", begin, length);
                    return;
                }
            }
        }

        /// <summary>The hyperlinks of the shape whose text the given box edits: the question text by default.</summary>
        public virtual HyperlinkTable SelectedHyperlinkTableFromRichTextBox(RichTextBoxEx textBox)
        {
            Zaldaren.Design.Shapes.DecisionBase d = decision as Zaldaren.Design.Shapes.DecisionBase;
            if (textBox == richTextBoxQuestion && d != null && d.TitleBox != null)
                return d.TitleBox.Hyperlinks;
            return null;
        }

        /// <summary>Adds a hyperlink to the selected text of the active editor.</summary>
        public static void AddHyperlink()
        {
            ChooseHyperlink(true);
        }

        /// <summary>Edits the hyperlink under the caret of the active editor.</summary>
        public static void EditHyperlink()
        {
            ChooseHyperlink(false);
        }

        /// <summary>Asks for the address of the link at the caret of the focused box, or (add) of a new link over its selection.</summary>
        private static void ChooseHyperlink(bool add)
        {
            DecisionFormBase form = DecisionFormBase.Instance;
            Control control = form;
            while (control is ContainerControl && !(control is RichTextBoxEx))
                control = ((ContainerControl)control).ActiveControl;
            RichTextBoxEx box = control as RichTextBoxEx;
            HyperlinkTable table;
            TextHyperlink link = FindHyperlink(box, out table);
            if (table == null || (link == null && (!add || box.SelectionLength == 0)))
                return;
            using (BaseDialogForm dialog = new BaseDialogForm())
            {
                dialog.Text = dialog.Title = "Hyperlink";
                dialog.Content = "Enter the address the text links to.";
                System.Windows.Forms.TextBox address = new System.Windows.Forms.TextBox();
                address.Name = "address";
                address.Text = link != null ? link.Link : "http://";
                address.Bounds = new Rectangle(12, dialog.ClientSize.Height / 2 - 10, dialog.ClientSize.Width - 24, 20);
                address.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                dialog.Controls.Add(address);
                if (dialog.ShowDialog(form) != DialogResult.OK || address.Text.Trim().Length == 0)
                    return;
                if (link == null)
                {
                    link = new TextHyperlink(table.NextId(), box.SelectedText, box.SelectionStart, box.SelectionLength);
                    table.Add(link.Id, link);
                    box.SelectionUnderlined = true;
                    box.SelectionColor = Color.Blue;
                }
                link.Link = address.Text.Trim();
            }
        }

        /// <summary>Opens the address of the hyperlink at the caret of the box that raised the event.</summary>
        public static void OpenHyperlink(object sender)
        {
            HyperlinkTable table;
            TextHyperlink link = FindHyperlink(sender as RichTextBoxEx, out table);
            if (link != null && link.Link.Length > 0)
                Zaldaren.Web.Browser.OpenLink(link.Link);
        }

        /// <summary>Copies the address of the hyperlink at the caret of the box that raised the event.</summary>
        public static void CopyHyperlink(object sender)
        {
            HyperlinkTable table;
            TextHyperlink link = FindHyperlink(sender as RichTextBoxEx, out table);
            if (link != null && link.Link.Length > 0)
                Clipboard.SetText(link.Link);
        }

        /// <summary>Removes the hyperlink at the caret of the box, leaving its text as plain text.</summary>
        public static void RemoveHyperlink(object sender, RichTextBoxEx textBox)
        {
            HyperlinkTable table;
            TextHyperlink link = FindHyperlink(textBox, out table);
            if (link == null)
                return;
            table.Remove(link.Id);
            int start = textBox.SelectionStart;
            int length = textBox.SelectionLength;
            textBox.Select(link.Position, link.Length);
            textBox.SelectionUnderlined = false;
            textBox.SelectionColor = textBox.ForeColor;
            textBox.Select(start, length);
        }

        /// <summary>The hyperlink of the open editor's table that holds the caret of the box, or null.</summary>
        private static TextHyperlink FindHyperlink(RichTextBoxEx textBox, out HyperlinkTable table)
        {
            table = null;
            DecisionFormBase form = DecisionFormBase.Instance;
            if (textBox == null || form == null || form.EditControl == null)
                return null;
            table = form.EditControl.SelectedHyperlinkTableFromRichTextBox(textBox);
            if (table == null)
                return null;
            int caret = textBox.SelectionStart;
            foreach (DictionaryEntry entry in table)
            {
                TextHyperlink link = entry.Value as TextHyperlink;
                if (link != null && caret >= link.Position && caret <= link.Position + link.Length)
                    return link;
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                gridList.Group = null;
                gridListFeedback.Group = null;
            }
            base.Dispose(disposing);
        }
    }
}
