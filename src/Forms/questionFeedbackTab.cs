/*
 * Edits the quiz-wide defaults for questions: points, attempts, answer shuffling, skipping, the
 * prompt font, and the default correct, incorrect and survey feedback. The constructor wires
 * events first, then PopulateUI fills the attempts list before SetData selects the stored values.
 * Each feedback box copies its RTF into a string field on every text change, and PersistSettings
 * writes those fields, not the boxes, back to Properties. One formatting toolbar is shared by the
 * three boxes: entering a box attaches it, and leaving detaches it unless focus went into the
 * toolbar. The apply-to-all buttons push one box's RTF into existing questions of every scene
 * inside a single undo transaction.
 */
namespace Zaldaren.Quizmaker.Forms
{
    using Zaldaren;
    using Zaldaren.Design;
    using Zaldaren.Design.Shapes;
    using Zaldaren.Design.UI;
    using Zaldaren.Drawing;
    using Zaldaren.Drawing.Text;
    using Zaldaren.Quizmaker;
    using Zaldaren.Quizmaker.Shared;
    using Zaldaren.Quizmaker.Project;
    using Zaldaren.Resources;
    using Zaldaren.Windows.Forms;
    using Zaldaren.Windows.Forms.Spelling;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Property tab whose layout changes in survey mode through SetSurveyUI and whose edits reach
    /// Properties only when PersistSettings is called.
    /// </summary>
    public class questionFeedbackTab : basePropertiesTab
    {
        private LabelEx labelDefaultFeedback;
        private LabelEx labelCorrect;
        private LabelEx labelIncorrect;
        private Zaldaren.Windows.Forms.PlainRichTextBox richTextBoxCorrect;
        private Zaldaren.Windows.Forms.PlainRichTextBox richTextBoxIncorrect;
        private CheckBoxEx checkBoxProvideFeedback;
        private FormattingControlEx formattingControl;
        private PanelEx panelBottom;
        private ComboBoxEx comboBoxAttempts;
        private SpinButtonEx spinButtonPoints;
        private CheckBoxEx checkBoxShuffle;
        private LabelEx labelExAttemptsPermitted;
        private LabelEx labelExPointsAwarded;
        private LabelEx labelExQuestionPropertes;
        private PanelEx panelFonts;
        private CheckBoxEx checkBoxAllowSkip;
        private LabelEx labelExPromptFont;
        private LabelEx labelExFont;
        private FontComboBox fontComboBoxPrompts;
        private LabelEx labelSurvey;
        private Zaldaren.Windows.Forms.PlainRichTextBox richTextBoxSurvey;
        private ZaldarenButton buttonApplyAllSurvey;
        private ZaldarenButton buttonApplyAllIncorrect;
        private ZaldarenButton buttonApplyAllCorrect;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Holds the parent form's AcceptButton while a feedback box has focus, so pressing Enter
        /// in a multiline box is not taken by the form's default button; it is put back on Leave.
        /// </summary>
        private IButtonControl acceptbutton;
        /// <summary>
        /// RTF snapshots of the three feedback boxes, refreshed by their TextChanged handlers;
        /// these strings, not the boxes, are what PersistSettings saves.
        /// </summary>
        private string correctRTF = string.Empty, surveyRTF = string.Empty, incorrectRTF = string.Empty;

        public questionFeedbackTab(Quiz quiz)
            : base(quiz)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Assign the original text in a tag
            labelCorrect.Tag = labelCorrect.Text;
            // The check boxes' designer locations are kept in their Tags so SetSurveyUI can move
            // them back after the survey layout has shifted them.
            checkBoxShuffle.Tag = checkBoxShuffle.Location;
            checkBoxAllowSkip.Tag = checkBoxAllowSkip.Location;

            this.richTextBoxCorrect.Multiline = true;
            this.richTextBoxIncorrect.Multiline = true;
            this.richTextBoxSurvey.Multiline = true;

            // Create the fonts to use for default display
            richTextBoxCorrect.DisplayFont = Fonts.CreateDefaultFont(Properties.PromptFontName, 10);
            richTextBoxIncorrect.DisplayFont = Fonts.CreateDefaultFont(Properties.PromptFontName, 10);
            richTextBoxSurvey.DisplayFont = Fonts.CreateDefaultFont(Properties.PromptFontName, 10);

            richTextBoxCorrect.SpellChecker = ZaldarenApplication.SpellChecker;
            richTextBoxIncorrect.SpellChecker = ZaldarenApplication.SpellChecker;
            richTextBoxSurvey.SpellChecker = ZaldarenApplication.SpellChecker;

            // All three boxes share one Enter and one Leave handler, which decide from the sender
            // which box the formatting toolbar serves.
            this.richTextBoxCorrect.Enter += new EventHandler(this.richTextBox_Enter);
            this.richTextBoxIncorrect.Enter += new EventHandler(this.richTextBox_Enter);
            this.richTextBoxCorrect.Leave += new EventHandler(this.richTextBox_Leave);
            this.richTextBoxIncorrect.Leave += new EventHandler(this.richTextBox_Leave);
            this.richTextBoxSurvey.Enter += new EventHandler(this.richTextBox_Enter);
            this.richTextBoxSurvey.Leave += new EventHandler(this.richTextBox_Leave);

            this.fontComboBoxPrompts.SelectionChangeCommitted += new EventHandler(this.fontComboBoxPrompts_SelectionChangeCommitted);

            // TextChanged handlers are attached before SetData runs, so the feedback that SetData
            // loads into the boxes can reach the RTF snapshot fields.
            this.richTextBoxCorrect.TextChanged += new EventHandler(this.richTextBoxCorrect_TextChanged);
            this.richTextBoxIncorrect.TextChanged += new EventHandler(this.richTextBoxIncorrect_TextChanged);
            this.richTextBoxSurvey.TextChanged += new EventHandler(this.richTextBoxSurvey_TextChanged);

            this.checkBoxProvideFeedback.CheckedChanged += new EventHandler(this.checkBoxProvideFeedback_CheckedChanged);
            this.panelMain.Paint += new PaintEventHandler(this.panelMain_Paint);
            this.panelBottom.Paint += new PaintEventHandler(this.panelBottom_Paint);
            this.panelFonts.Paint += new PaintEventHandler(this.panelFonts_Paint);

            this.buttonApplyAllCorrect.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.ApplyTo);
            this.buttonApplyAllIncorrect.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.ApplyTo);
            this.buttonApplyAllSurvey.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.ApplyTo);

            // Must run after InitializeComponent because the toolbar is placed under
            // checkBoxProvideFeedback: 112 + 22 + 8 puts it at y = 142.
            CreateFormattingControl();

            // Add the data
            this.PopulateUI();
            // PopulateUI has to come first: SetData picks the attempts value through SelectedItem,
            // which only takes effect for an item already in the list.
            this.SetData();

        }

        private void CreateFormattingControl()
        {
            // In design mode no toolbar is created, so formattingControl stays null there.
            if (!Zaldaren.IDE.DesignMode)
            {
                this.formattingControl = new FormattingControlEx();
                this.formattingControl.OneLineLayout = true;
                this.formattingControl.HideFontSelector = true;
                // Starts disabled; it is enabled only while one of the feedback boxes is attached
                // to it.
                this.formattingControl.Enabled = false;
                // The toolbar sits in panelBottom, so its position is relative to that panel, not
                // to the tab.
                this.formattingControl.Location = new Point(24, this.checkBoxProvideFeedback.Bottom + 8);
                this.formattingControl.TabIndex = 2;
                this.formattingControl.BackColor = System.Drawing.Color.Transparent;
                this.formattingControl.Enter += new System.EventHandler(this.formattingControl_Enter);
                this.formattingControl.Leave += new System.EventHandler(this.formattingControl_Leave);
                this.panelBottom.Controls.Add(this.formattingControl);
            }
        }

        /// <summary>
        /// Parameterless constructor passes a null quiz to the main constructor.
        /// </summary>
        public questionFeedbackTab()
            : this(null)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The toolbar is created in code rather than through the components container, so
                // it is disposed here by hand.
                this.formattingControl.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDefaultFeedback = new LabelEx();
            this.labelCorrect = new LabelEx();
            this.labelIncorrect = new LabelEx();
            this.richTextBoxCorrect = new Zaldaren.Windows.Forms.PlainRichTextBox();
            this.richTextBoxIncorrect = new Zaldaren.Windows.Forms.PlainRichTextBox();
            this.checkBoxProvideFeedback = new CheckBoxEx();
            this.panelBottom = new PanelEx();
            this.buttonApplyAllSurvey = new Zaldaren.Windows.Forms.ZaldarenButton();
            this.buttonApplyAllIncorrect = new Zaldaren.Windows.Forms.ZaldarenButton();
            this.buttonApplyAllCorrect = new Zaldaren.Windows.Forms.ZaldarenButton();
            this.labelSurvey = new LabelEx();
            this.richTextBoxSurvey = new Zaldaren.Windows.Forms.PlainRichTextBox();
            this.fontComboBoxPrompts = new FontComboBox();
            this.labelExFont = new LabelEx();
            this.labelExPromptFont = new LabelEx();
            this.comboBoxAttempts = new ComboBoxEx();
            this.spinButtonPoints = new SpinButtonEx();
            this.checkBoxShuffle = new CheckBoxEx();
            this.labelExAttemptsPermitted = new LabelEx();
            this.labelExPointsAwarded = new LabelEx();
            this.labelExQuestionPropertes = new LabelEx();
            this.panelFonts = new PanelEx();
            this.checkBoxAllowSkip = new CheckBoxEx();
            this.panelExTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.spinButtonPoints.BeginInit();
            this.SuspendLayout();
            // 
            // panelExTop
            // 
            this.panelExTop.Size = new System.Drawing.Size(440, 8);
            // 
            // labelEx1
            // 
            this.labelEx1.Size = new System.Drawing.Size(440, 23);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.checkBoxAllowSkip);
            this.panelMain.Controls.Add(this.spinButtonPoints);
            this.panelMain.Controls.Add(this.comboBoxAttempts);
            this.panelMain.Controls.Add(this.labelExQuestionPropertes);
            this.panelMain.Controls.Add(this.checkBoxShuffle);
            this.panelMain.Controls.Add(this.labelExAttemptsPermitted);
            this.panelMain.Controls.Add(this.labelExPointsAwarded);
            this.panelMain.Dock = DockStyle.Top;
            this.panelMain.Size = new System.Drawing.Size(440, 104);

            // labelDefaultFeedback
            // 
            this.labelDefaultFeedback.BackColor = System.Drawing.Color.Transparent;
            this.labelDefaultFeedback.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelDefaultFeedback.Location = new System.Drawing.Point(24, 80);
            this.labelDefaultFeedback.Name = "labelDefaultFeedback";
            this.labelDefaultFeedback.Size = new System.Drawing.Size(100, 23);
            this.labelDefaultFeedback.TabIndex = 3;
            this.labelDefaultFeedback.Text = "Default Feedback";
            this.labelDefaultFeedback.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCorrect
            // 
            this.labelCorrect.BackColor = System.Drawing.Color.Transparent;
            this.labelCorrect.Enabled = false;
            this.labelCorrect.Location = new System.Drawing.Point(24, 168);
            this.labelCorrect.Name = "labelCorrect";
            this.labelCorrect.Size = new System.Drawing.Size(336, 23);
            this.labelCorrect.TabIndex = 5;
            this.labelCorrect.Text = "&When the answer is correct, display the following:";
            this.labelCorrect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelIncorrect
            // 
            this.labelIncorrect.BackColor = System.Drawing.Color.Transparent;
            this.labelIncorrect.Enabled = false;
            this.labelIncorrect.Location = new System.Drawing.Point(24, 233);
            this.labelIncorrect.Name = "labelIncorrect";
            this.labelIncorrect.Size = new System.Drawing.Size(328, 23);
            this.labelIncorrect.TabIndex = 7;
            this.labelIncorrect.Text = "W&hen the answer is incorrect, display the following:";
            this.labelIncorrect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // richTextBoxCorrect
            // 
            this.richTextBoxCorrect.AutoWordSelection = true;
            this.richTextBoxCorrect.DefaultText = "";
            this.richTextBoxCorrect.DisplayFont = new System.Drawing.Font("Tahoma", 15F);
            this.richTextBoxCorrect.DisplayForeColor = System.Drawing.Color.Black;
            this.richTextBoxCorrect.Enabled = false;
            this.richTextBoxCorrect.HideSelection = false;
            this.richTextBoxCorrect.HyperLinkColor = System.Drawing.Color.Blue;
            this.richTextBoxCorrect.IsRichText = true;
            this.richTextBoxCorrect.Location = new System.Drawing.Point(24, 192);
            this.richTextBoxCorrect.Name = "richTextBoxCorrect";
            this.richTextBoxCorrect.Size = new System.Drawing.Size(392, 40);
            this.richTextBoxCorrect.TabIndex = 6;
            this.richTextBoxCorrect.Text = "";
 
            // richTextBoxIncorrect
            // 
            this.richTextBoxIncorrect.AutoWordSelection = true;
            this.richTextBoxIncorrect.DefaultText = "";
            this.richTextBoxIncorrect.DisplayFont = new System.Drawing.Font("Tahoma", 15F);
            this.richTextBoxIncorrect.DisplayForeColor = System.Drawing.Color.Black;
            this.richTextBoxIncorrect.Enabled = false;
            this.richTextBoxIncorrect.HideSelection = false;
            this.richTextBoxIncorrect.HyperLinkColor = System.Drawing.Color.Blue;
            this.richTextBoxIncorrect.IsRichText = true;
            this.richTextBoxIncorrect.Location = new System.Drawing.Point(24, 257);
            this.richTextBoxIncorrect.Name = "richTextBoxIncorrect";
            this.richTextBoxIncorrect.Size = new System.Drawing.Size(392, 40);
            this.richTextBoxIncorrect.TabIndex = 8;
            this.richTextBoxIncorrect.Text = "";
            // 
            // checkBoxProvideFeedback
            // 
            this.checkBoxProvideFeedback.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxProvideFeedback.Location = new System.Drawing.Point(24, 112);
            this.checkBoxProvideFeedback.Name = "checkBoxProvideFeedback";
            this.checkBoxProvideFeedback.Size = new System.Drawing.Size(216, 22);
            this.checkBoxProvideFeedback.TabIndex = 4;
            this.checkBoxProvideFeedback.Text = "P&rovide feedback by default";
            this.checkBoxProvideFeedback.UseVisualStyleBackColor = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(buttonApplyAllSurvey);
            this.panelBottom.Controls.Add(buttonApplyAllIncorrect);
            this.panelBottom.Controls.Add(buttonApplyAllCorrect);
            this.panelBottom.Controls.Add(this.labelSurvey);
            this.panelBottom.Controls.Add(this.richTextBoxSurvey);
            this.panelBottom.Controls.Add(this.fontComboBoxPrompts);
            this.panelBottom.Controls.Add(this.labelExFont);
            this.panelBottom.Controls.Add(this.labelExPromptFont);
            this.panelBottom.Controls.Add(this.labelDefaultFeedback);
            this.panelBottom.Controls.Add(this.richTextBoxCorrect);
            this.panelBottom.Controls.Add(this.checkBoxProvideFeedback);
            this.panelBottom.Controls.Add(this.labelIncorrect);
            this.panelBottom.Controls.Add(this.richTextBoxIncorrect);
            this.panelBottom.Controls.Add(this.labelCorrect);
            this.panelBottom.Dock = DockStyle.Top;
            this.panelBottom.Location = new System.Drawing.Point(0, 112);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(440, 387);
            this.panelBottom.TabIndex = 2;
            // 
            // buttonApplyAllSurvey
            // 
            this.buttonApplyAllSurvey.BackColor = System.Drawing.Color.White;
            this.buttonApplyAllSurvey.FlatStyle = FlatStyle.System;
            this.buttonApplyAllSurvey.Location = new System.Drawing.Point(396, 301);
            this.buttonApplyAllSurvey.Name = "buttonApplyAllSurvey";
            this.buttonApplyAllSurvey.Size = new System.Drawing.Size(20, 20);
            this.buttonApplyAllSurvey.TabIndex = 13;
            this.buttonApplyAllSurvey.Tooltip = "Apply to all";
            this.buttonApplyAllSurvey.UseVisualStyleBackColor = true;
            this.buttonApplyAllSurvey.Click += new EventHandler(buttonApplyAllSurvey_Click);
            // 
            // buttonApplyAllIncorrect
            // 
            this.buttonApplyAllIncorrect.BackColor = System.Drawing.Color.White;
            this.buttonApplyAllIncorrect.FlatStyle = FlatStyle.System;
            this.buttonApplyAllIncorrect.Location = new System.Drawing.Point(396, 236);
            this.buttonApplyAllIncorrect.Name = "buttonApplyAllIncorrect";
            this.buttonApplyAllIncorrect.Size = new System.Drawing.Size(20, 20);
            this.buttonApplyAllIncorrect.TabIndex = 12;
            this.buttonApplyAllIncorrect.Tooltip = "Apply to all";
            this.buttonApplyAllIncorrect.UseVisualStyleBackColor = true;
            this.buttonApplyAllIncorrect.Click += new EventHandler(buttonApplyAllIncorrect_Click);
            // 
            // buttonApplyAllCorrect
            // 
            this.buttonApplyAllCorrect.BackColor = System.Drawing.Color.White;
            this.buttonApplyAllCorrect.FlatStyle = FlatStyle.System;
            this.buttonApplyAllCorrect.Location = new System.Drawing.Point(396, 171);
            this.buttonApplyAllCorrect.Name = "buttonApplyAllCorrect";
            this.buttonApplyAllCorrect.Size = new System.Drawing.Size(20, 20);
            this.buttonApplyAllCorrect.TabIndex = 11;
            this.buttonApplyAllCorrect.Tooltip = "Apply to all";
            this.buttonApplyAllCorrect.UseVisualStyleBackColor = true;
            this.buttonApplyAllCorrect.Click += new EventHandler(buttonApplyAllCorrect_Click);
            
            // 
            // labelSurvey
            // 
            this.labelSurvey.BackColor = System.Drawing.Color.Transparent;
            this.labelSurvey.Location = new System.Drawing.Point(24, 298);
            this.labelSurvey.Name = "labelSurvey";
            this.labelSurvey.Size = new System.Drawing.Size(328, 23);
            this.labelSurvey.TabIndex = 9;
            this.labelSurvey.Text = "For sur&vey questions, display the following:";
            this.labelSurvey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSurvey.Enabled = false;

            // richTextBoxSurvey
            // 
            this.richTextBoxSurvey.AutoWordSelection = true;
            this.richTextBoxSurvey.DefaultText = "";
            this.richTextBoxSurvey.DisplayFont = new System.Drawing.Font("Tahoma", 15F);
            this.richTextBoxSurvey.DisplayForeColor = System.Drawing.Color.Black;
            this.richTextBoxSurvey.HideSelection = false;
            this.richTextBoxSurvey.HyperLinkColor = System.Drawing.Color.Blue;
            this.richTextBoxSurvey.IsRichText = true;
            this.richTextBoxSurvey.Location = new System.Drawing.Point(24, 322);
            this.richTextBoxSurvey.Name = "richTextBoxSurvey";
            this.richTextBoxSurvey.Size = new System.Drawing.Size(392, 40);
            this.richTextBoxSurvey.TabIndex = 10;
            this.richTextBoxSurvey.Text = "";
            this.richTextBoxSurvey.Enabled = false;
            // 
            // fontComboBoxPrompts
            // 
            this.fontComboBoxPrompts.DrawMode = DrawMode.OwnerDrawVariable;
            this.fontComboBoxPrompts.DropDownWidth = 285;
            this.fontComboBoxPrompts.Location = new System.Drawing.Point(240, 41);
            this.fontComboBoxPrompts.MaxDropDownItems = 20;
            this.fontComboBoxPrompts.Name = "fontComboBoxPrompts";
            this.fontComboBoxPrompts.Size = new System.Drawing.Size(176, 21);
            this.fontComboBoxPrompts.TabIndex = 2;
            // 
            // labelExFont
            // 
            this.labelExFont.BackColor = System.Drawing.Color.Transparent;
            this.labelExFont.Location = new System.Drawing.Point(24, 40);
            this.labelExFont.Name = "labelExFont";
            this.labelExFont.Size = new System.Drawing.Size(200, 23);
            this.labelExFont.TabIndex = 1;
            this.labelExFont.Text = "&Font to use for prompts in the player:";
            this.labelExFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
 
            // 
            // labelExPromptFont
            // 
            this.labelExPromptFont.BackColor = System.Drawing.Color.Transparent;
            this.labelExPromptFont.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelExPromptFont.Location = new System.Drawing.Point(24, 8);
            this.labelExPromptFont.Name = "labelExPromptFont";
            this.labelExPromptFont.Size = new System.Drawing.Size(144, 23);
            this.labelExPromptFont.TabIndex = 0;
            this.labelExPromptFont.Text = "Prompt Font";
            this.labelExPromptFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAttempts
            // 
            this.comboBoxAttempts.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxAttempts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAttempts.Location = new System.Drawing.Point(344, 40);
            this.comboBoxAttempts.Name = "comboBoxAttempts";
            this.comboBoxAttempts.Size = new System.Drawing.Size(72, 21);
            this.comboBoxAttempts.TabIndex = 4;
            // 
            // spinButtonPoints
            // 
            this.spinButtonPoints.BackColor = Color.FromArgb(232, 234, 236);
            this.spinButtonPoints.DecimalPlaces = 0;
            this.spinButtonPoints.FlatStyle = FlatStyle.Flat;
            this.spinButtonPoints.Indeterminate = false;
            this.spinButtonPoints.Location = new System.Drawing.Point(112, 40);
            this.spinButtonPoints.Maximum = 999;
            this.spinButtonPoints.Name = "spinButtonPoints";
            this.spinButtonPoints.PostFix = "";
            this.spinButtonPoints.Size = new System.Drawing.Size(72, 22);
            this.spinButtonPoints.TabIndex = 2;
            this.spinButtonPoints.TabStop = false;
            this.spinButtonPoints.Text = "spinButtonEx1";
            this.spinButtonPoints.UseVisualStyleBackColor = false;
            // 
            // checkBoxShuffle
            // 
            this.checkBoxShuffle.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxShuffle.Location = new System.Drawing.Point(24, 72);
            this.checkBoxShuffle.Name = "checkBoxShuffle";
            this.checkBoxShuffle.Size = new System.Drawing.Size(168, 22);
            this.checkBoxShuffle.TabIndex = 5;
            this.checkBoxShuffle.Text = "&Shuffle answers";
            this.checkBoxShuffle.UseVisualStyleBackColor = false;
            // 
            // labelExAttemptsPermitted
            // 
            this.labelExAttemptsPermitted.BackColor = System.Drawing.Color.Transparent;
            this.labelExAttemptsPermitted.Location = new System.Drawing.Point(240, 40);
            this.labelExAttemptsPermitted.Name = "labelExAttemptsPermitted";
            this.labelExAttemptsPermitted.Size = new System.Drawing.Size(100, 23);
            this.labelExAttemptsPermitted.TabIndex = 3;
            this.labelExAttemptsPermitted.Text = "&Attempts permitted:";
            this.labelExAttemptsPermitted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelExPointsAwarded
            // 
            this.labelExPointsAwarded.BackColor = System.Drawing.Color.Transparent;
            this.labelExPointsAwarded.Location = new System.Drawing.Point(24, 40);
            this.labelExPointsAwarded.Name = "labelExPointsAwarded";
            this.labelExPointsAwarded.Size = new System.Drawing.Size(100, 23);
            this.labelExPointsAwarded.TabIndex = 1;
            this.labelExPointsAwarded.Text = "&Points awarded:";
            this.labelExPointsAwarded.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelExQuestionPropertes
            // 
            this.labelExQuestionPropertes.BackColor = System.Drawing.Color.Transparent;
            this.labelExQuestionPropertes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelExQuestionPropertes.Location = new System.Drawing.Point(24, 8);
            this.labelExQuestionPropertes.Name = "labelExQuestionPropertes";
            this.labelExQuestionPropertes.Size = new System.Drawing.Size(224, 23);
            this.labelExQuestionPropertes.TabIndex = 0;
            this.labelExQuestionPropertes.Text = "Question Properties";
            this.labelExQuestionPropertes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelFonts
            // 
            this.panelFonts.Dock = DockStyle.Top;
            this.panelFonts.Location = new System.Drawing.Point(0, 499);
            this.panelFonts.Name = "panelFonts";
            this.panelFonts.Size = new System.Drawing.Size(440, 104);
            this.panelFonts.TabIndex = 3;
            this.panelFonts.Visible = false;

            // 
            // checkBoxAllowSkip
            // 
            this.checkBoxAllowSkip.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxAllowSkip.Location = new System.Drawing.Point(240, 72);
            this.checkBoxAllowSkip.Name = "checkBoxAllowSkip";
            this.checkBoxAllowSkip.Size = new System.Drawing.Size(192, 22);
            this.checkBoxAllowSkip.TabIndex = 6;
            this.checkBoxAllowSkip.Text = "A&llow user to skip survey questions";
            this.checkBoxAllowSkip.UseVisualStyleBackColor = false;
             // 
            // questionFeedbackTab
            // 
            this.Controls.Add(this.panelFonts);
            this.Controls.Add(this.panelBottom);
            this.Name = "questionFeedbackTab";
            this.Size = new System.Drawing.Size(440, 480);
            this.Controls.SetChildIndex(this.panelExTop, 0);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelFonts, 0);
            this.panelExTop.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.spinButtonPoints.EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clears first so that calling this again does not duplicate the attempt choices.
        /// </summary>
        private void PopulateUI()
        {
            this.comboBoxAttempts.Items.Clear();
            foreach (DecisionAttempts attempts in DecisionBase.AttemptValues)
            {
                this.comboBoxAttempts.Items.Add(attempts);
            }
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        private void SetData()
        {
            // Set the value of the UI
            this.checkBoxProvideFeedback.Checked = this.Properties.DefaultProvideFeedback;
            // Stored defaults may be either full RTF or plain text; the branches below tell the
            // two apart.
            string correctFeedbackText = this.Properties.DefaultCorrectFeedback;
            string incorrectFeedbackText = this.Properties.DefaultIncorrectFeedback;
            string surveyFeedbackText = this.Properties.DefaultSurveyFeedback;

            this.spinButtonPoints.Value = this.Properties.DefaultPoints;
            this.checkBoxShuffle.Checked = this.Properties.DefaultShuffleAnswers;
            this.checkBoxAllowSkip.Checked = this.Properties.DefaultAllowSkip;
            // The stored prompt font name is used directly as the selected item.
            this.fontComboBoxPrompts.SelectedItem = this.Properties.PromptFontName;

            // Create and default the combo box
            DecisionAttempts attempts = this.Properties.DefaultAttempts;
            this.comboBoxAttempts.SelectedItem = attempts;

            // Feedback defaults

            if (surveyFeedbackText.StartsWith(@"{\rtf"))
            {
                // A value beginning with the RTF header is loaded into the box unchanged.
                richTextBoxSurvey.Rtf = surveyFeedbackText;
            }
            else
            {
                // Plain text is wrapped into RTF in the player template's font at 10 points, in
                // black; the temporary font is disposed once the conversion is done. For example,
                // a stored "Well done" becomes an RTF document holding that text in the template
                // font.
                using (Font font = Fonts.CreateDefaultFont(Quizmaker.Quiz.Project.PlayerTemplate.FontName, 10))
                {
                    surveyFeedbackText = Answer.GetRTF(surveyFeedbackText, font, Color.Black);
                }

                richTextBoxSurvey.Rtf = surveyFeedbackText;
            }
            

            if (correctFeedbackText.StartsWith(@"{\rtf"))
            {
                richTextBoxCorrect.Rtf = correctFeedbackText;
            }
            else
            {
                using (Font font = Fonts.CreateDefaultFont(Quizmaker.Quiz.Project.PlayerTemplate.FontName, 10))
                {
                    correctFeedbackText = Answer.GetRTF(correctFeedbackText, font, Color.Black);
                }
                richTextBoxCorrect.Rtf = correctFeedbackText;
            }

            if (incorrectFeedbackText.StartsWith(@"{\rtf"))
            {
                richTextBoxIncorrect.Rtf = incorrectFeedbackText;
            }
            else
            {
                using (Font font = Fonts.CreateDefaultFont(Quizmaker.Quiz.Project.PlayerTemplate.FontName, 10))
                {
                    incorrectFeedbackText = Answer.GetRTF(incorrectFeedbackText, font, Color.Black);
                }
                richTextBoxIncorrect.Rtf = incorrectFeedbackText;
            }
        }

        /// <summary>
        /// Base settings are persisted first, then this tab's controls are copied into Properties.
        /// </summary>
        public override void PersistSettings()
        {
            base.PersistSettings();

            this.Properties.DefaultPoints = (int)this.spinButtonPoints.Value;
            this.Properties.DefaultAttempts = (DecisionAttempts)this.comboBoxAttempts.SelectedItem;
            this.Properties.DefaultShuffleAnswers = this.checkBoxShuffle.Checked;
            this.Properties.DefaultAllowSkip = this.checkBoxAllowSkip.Checked;

            // With no font selected, the previous PromptFontName is left as it was.
            if (this.fontComboBoxPrompts.SelectedFont != null)
                this.Properties.PromptFontName = this.fontComboBoxPrompts.SelectedFont.Name;

            this.Properties.DefaultProvideFeedback = this.checkBoxProvideFeedback.Checked;
            // Feedback comes from the snapshot fields kept up to date by the TextChanged handlers
            // rather than being read from the boxes here.
            this.Properties.DefaultSurveyFeedback = this.surveyRTF;
            this.Properties.DefaultCorrectFeedback = this.correctRTF;
            this.Properties.DefaultIncorrectFeedback = this.incorrectRTF;
        }

        /// <summary>
        /// In survey mode the scoring controls are hidden and the two check boxes move up into the
        /// row the hidden labels used: shuffle from (24,72) to (24,40), allow-skip from (240,72) to
        /// (240,40).
        /// </summary>
        protected override void SetSurveyUI(bool survey)
        {
            base.SetSurveyUI(survey);

            this.labelExAttemptsPermitted.Visible = !survey;
            this.labelExPointsAwarded.Visible = !survey;
            this.spinButtonPoints.Visible = !survey;
            this.comboBoxAttempts.Visible = !survey;

            string survey_ = Properties.DefaultSurveyFeedback;
            string correct = Properties.DefaultCorrectFeedback;

            if (survey)
            {
                this.checkBoxShuffle.Location = this.labelExPointsAwarded.Location;
                this.checkBoxAllowSkip.Location = this.labelExAttemptsPermitted.Location;
            }
            else
            {
                // Leaving survey mode restores the locations saved in the Tags by the constructor.
                this.checkBoxShuffle.Location = (Point)this.checkBoxShuffle.Tag;
                this.checkBoxAllowSkip.Location = (Point)this.checkBoxAllowSkip.Tag;
            }

            // Panel height follows the shuffle check box: survey gives 40 + 22 + 10 = 72,
            // otherwise 72 + 22 + 10 = 104, the designer height.
            this.panelMain.Height = this.checkBoxShuffle.Bottom + 10;
        }

        /// <summary>
        /// Attaches the shared toolbar to the entered box and hides the selection in the other two,
        /// so only the box being edited shows a highlight.
        /// </summary>
        private void richTextBox_Enter(object sender, System.EventArgs e)
        {
            // The cast relies on this handler being attached only to PlainRichTextBox controls.
            PlainRichTextBox richTextBox = sender as PlainRichTextBox;
            this.formattingControl.RichTextBox = richTextBox;
            this.formattingControl.Enabled = true;
            if (sender == this.richTextBoxCorrect)
            {
                this.richTextBoxIncorrect.HideSelection = true;
                this.richTextBoxSurvey.HideSelection = true;
            }
            else if (sender == this.richTextBoxSurvey)
            {
                this.richTextBoxIncorrect.HideSelection = true;
                this.richTextBoxCorrect.HideSelection = true;
            }
            else
            {
                this.richTextBoxCorrect.HideSelection = true;
                this.richTextBoxSurvey.HideSelection = true;
            }

            // Move to the end of the text that's there if the user went into the
            // text box by tabbing
            if (richTextBox.SelectionLength == 0 && richTextBox.SelectionStart == 0)
                richTextBox.SelectionStart = richTextBox.Text.Length;

            // Saved before being cleared so that richTextBox_Leave can restore the same button.
            this.acceptbutton = this.ParentForm.AcceptButton;
            this.ParentForm.AcceptButton = null;
        }

        /// <summary>
        /// When focus moved into the toolbar it stays attached, so clicking a format button still
        /// acts on the box just left.
        /// </summary>
        private void richTextBox_Leave(object sender, System.EventArgs e)
        {
            // If the control doesn't have focus, reset formatting control to be default
            if (!this.formattingControl.ContainsFocus)
            {
                this.formattingControl.RichTextBox = null;
                this.formattingControl.Enabled = false;
            }

            // ParentForm can be null here, so the restore is guarded.
            if (this.ParentForm != null)
                this.ParentForm.AcceptButton = this.acceptbutton;
        }

        /// <summary>
        /// Shows the attached box's selection while the toolbar has focus, so the user can see
        /// which text the formatting will change.
        /// </summary>
        private void formattingControl_Enter(object sender, System.EventArgs e)
        {
            // If the rich text box exists, show the selection
            if (this.formattingControl.RichTextBox != null)
                this.formattingControl.RichTextBox.HideSelection = false;
        }

        /// <summary>
        /// Detaches the toolbar when focus leaves it for anything other than the correct or
        /// incorrect box; a move back into one of those boxes keeps it attached.
        /// </summary>
        private void formattingControl_Leave(object sender, System.EventArgs e)
        {
            // If one of the rich text boxes has focus, don't clear the control
            if (!this.richTextBoxCorrect.ContainsFocus && !this.richTextBoxIncorrect.ContainsFocus)
            {
                // If the rich text box exists, hide the selection
                if (this.formattingControl.RichTextBox != null)
                    this.formattingControl.RichTextBox.HideSelection = true;

                this.formattingControl.RichTextBox = null;
                this.formattingControl.Enabled = false;
            }
        }

        /// <summary>
        /// The labels and boxes all start disabled in the designer; SetData setting Checked to true
        /// raises this handler and enables them.
        /// </summary>
        private void checkBoxProvideFeedback_CheckedChanged(object sender, System.EventArgs e)
        {
            bool enabled = this.checkBoxProvideFeedback.Checked;
            this.labelCorrect.Enabled = enabled;
            this.labelIncorrect.Enabled = enabled;
            this.labelSurvey.Enabled = enabled;
            this.richTextBoxCorrect.Enabled = enabled;
            this.richTextBoxIncorrect.Enabled = enabled;
            this.richTextBoxSurvey.Enabled = enabled;
        }

        /// <summary>
        /// Draws the group header decoration for both section labels in the bottom panel.
        /// </summary>
        private void panelBottom_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawingHelper.DrawGroupHeader(e.Graphics, this.labelDefaultFeedback);
            DrawingHelper.DrawGroupHeader(e.Graphics, this.labelExPromptFont);
        }

        /// <summary>
        /// Draws the group header decoration for the Question Properties label.
        /// </summary>
        private void panelMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawingHelper.DrawGroupHeader(e.Graphics, this.labelExQuestionPropertes);
        }

        private void panelFonts_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// Each edit refreshes the snapshot that PersistSettings later writes.
        /// </summary>
        private void richTextBoxCorrect_TextChanged(object sender, EventArgs e)
        {
            // Store a copy of the formatted text so that it can be committed later.
            this.correctRTF = this.richTextBoxCorrect.Rtf;
        }

        /// <summary>
        /// Same snapshot pattern as the correct box, for surveyRTF.
        /// </summary>
        private void richTextBoxSurvey_TextChanged(object sender, EventArgs e)
        {
            this.surveyRTF = this.richTextBoxSurvey.Rtf;
        }

        /// <summary>
        /// After the base load, the correct and incorrect boxes are reassigned from their stored
        /// snapshots.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Restore the stored copies of the formatted text.
            this.richTextBoxCorrect.Rtf = this.correctRTF; 
            this.richTextBoxIncorrect.Rtf = this.incorrectRTF;
        }

        /// <summary>
        /// Same snapshot pattern as the correct box, for incorrectRTF.
        /// </summary>
        private void richTextBoxIncorrect_TextChanged(object sender, EventArgs e)
        {
            this.incorrectRTF = this.richTextBoxIncorrect.Rtf;
        }

        /// <summary>
        /// Reports false while the correct or incorrect box has focus; otherwise the base class
        /// decides.
        /// </summary>
        public override bool CanClose
        {
            get
            {
                if (this.richTextBoxCorrect.ContainsFocus || this.richTextBoxIncorrect.ContainsFocus)
                {
                    return false;
                }

                return base.CanClose;
            }
        }

      
        #region Event Handlers:
        /// <summary>
        /// Rebuilds each box's display font in the newly chosen face while keeping a point size
        /// taken from the current display font.
        /// </summary>
        private void fontComboBoxPrompts_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            
            richTextBoxCorrect.DisplayFont = Fonts.CreateDefaultFont(this.fontComboBoxPrompts.SelectedFont.Name, richTextBoxCorrect.DisplayFont.SizeInPoints);
            richTextBoxIncorrect.DisplayFont = Fonts.CreateDefaultFont(this.fontComboBoxPrompts.SelectedFont.Name, richTextBoxIncorrect.DisplayFont.SizeInPoints);
            richTextBoxSurvey.DisplayFont = Fonts.CreateDefaultFont(this.fontComboBoxPrompts.SelectedFont.Name, richTextBoxIncorrect.DisplayFont.SizeInPoints);
        }

        /// <summary>
        /// Each of the three buttons only picks which box and which questions DoApplyToAll uses.
        /// </summary>
        private void buttonApplyAllCorrect_Click(object sender, EventArgs e)
        {
            DoApplyToAll(ApplyAllType.Correct);
        }
        
        private void buttonApplyAllIncorrect_Click(object sender, EventArgs e)
        {
            DoApplyToAll(ApplyAllType.Incorrect);
        }

        private void buttonApplyAllSurvey_Click(object sender, EventArgs e)
        {
            DoApplyToAll(ApplyAllType.Survey);
        }
        /// <summary>
        /// Chooses both the source feedback box and the filter on questions in DoApplyToAll.
        /// </summary>
        enum ApplyAllType { Correct, Incorrect, Survey };

        /// <summary>
        /// Copies one feedback box's RTF into every matching question in all scenes. Correct and
        /// incorrect feedback go only to non-survey questions, survey feedback only to survey
        /// questions; neither goes to a ResultsQuestion or a blank slide (an ExplanationQuestion,
        /// which counts as survey).
        /// </summary>
        private void DoApplyToAll(ApplyAllType applyAllType)
        {
            // Every question change below belongs to one transaction, so a single undo reverses
            // the whole batch.
            ProjectFile.Current.History.BeginTransaction("Change Feedback");

            // Counts only questions that were actually changed, for the message shown at the end.
            int count = 0;
            foreach (QuestionGroup group in ProjectFile.Current.Project.Scenes)
            {
                foreach (Question question in group.Questions)
                {
                    switch (applyAllType)
                    {
                        case ApplyAllType.Correct:

                            // Correct and incorrect feedback both go only to questions that are
                            // neither survey nor results questions.
                            if (!question.IsSurvey && question as ResultsQuestion == null)
                            {
                                question.Decision.CorrectFeedbackText = this.richTextBoxCorrect.Rtf;
                                count++;
                            }

                            break;

                        case ApplyAllType.Incorrect:

                            if (!question.IsSurvey && question as ResultsQuestion == null)
                            {
                                question.Decision.IncorrectFeedbackText = this.richTextBoxIncorrect.Rtf;
                                count++;
                            }

                            break;

                        case ApplyAllType.Survey:

                            // Survey feedback is stored in CorrectFeedbackText after the feedback
                            // type is set to Survey, so the survey text takes the correct-feedback
                            // slot.
                            if (question.IsSurvey && question as ResultsQuestion == null && question as ExplanationQuestion == null)
                            {
                                // Force survey type if it's not already survey
                                question.Decision.FeedbackType = FeedbackType.Survey;

                                // Use correct prompt.
                                question.Decision.CorrectFeedbackText = this.richTextBoxSurvey.Rtf;
                                count++;
                            }

                            break;
                    }
                }
            }
          
            // Committed even when nothing matched, which closes the transaction opened above.
            ProjectFile.Current.History.Commit();

            // Picks singular or plural: a count of 1 gives "1 feedback message was updated.",
            // while 0 or 3 give "0 feedback messages were updated." and "3 feedback messages were
            // updated."
            string word = count == 1 ? " was" : "s were";

            string value = count + " feedback message" + word + " updated.";
            MessageBoxEx.ShowInformation(value);
        }
        #endregion
    }
}
