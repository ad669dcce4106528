/*
 * Builds the quiz settings tab, which has three stacked group panels: answer submission, the
 * navigation panel, and display settings. The constructor lays out the controls, remembers their
 * original geometry in Tag, hooks a header painter onto each panel and fills the numbering combo.
 * SetSurveyUI hides the scoring-related options in survey mode and compacts the layout, restoring
 * the remembered geometry otherwise. Check-state handlers call SetEnabledUI, which enables each
 * dependent checkbox only while its parent option is on.
 */
namespace Zaldaren.Quizmaker.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren.Drawing;
	using Zaldaren.Windows.Forms;
	using Zaldaren.Quizmaker.Project;
	using Zaldaren;

    public class quizSettingsTab : basePropertiesTab
    {
        private Zaldaren.Windows.Forms.PanelEx panelAnswerSubmission;
        private Zaldaren.Windows.Forms.PanelEx panelNavigationPanel;
        private Zaldaren.Windows.Forms.PanelEx panelDisplaySettings;
        private Zaldaren.Windows.Forms.LabelEx labelAnswerSubmission;
        private Zaldaren.Windows.Forms.LabelEx labelNavigationPanel;
        private Zaldaren.Windows.Forms.LabelEx labelDisplaySettings;
        private RadioButtonEx radioButtonOneAtTime;
        private RadioButtonEx radioButtonAllAtOnce;
        private CheckBoxEx checkBoxFinishWithoutAnswering;
        private CheckBoxEx checkBoxDisplayQuestionList;
        private CheckBoxEx checkBoxDisplayIcons;
        private CheckBoxEx checkBoxDisplayPointValue;
        private CheckBoxEx checkBoxDisplayActualPoints;
        private CheckBoxEx checkBoxDisplayPointValueSetting;
        private CheckBoxEx checkBoxDisplayCumulativeScoreSetting;
        private ComboBoxEx comboBoxNumberingStyle;
        private Zaldaren.Windows.Forms.LabelEx labelNumberingStyle;
        private System.ComponentModel.Container components;

        #region	Construction/Destruction/Cloning

        /// <summary>
        /// Chains to the quiz constructor with a null quiz, so the designer can create the tab
        /// without a project.
        /// </summary>
        public quizSettingsTab() : this(null)
        {
        }

        public quizSettingsTab(Quiz quiz) : base(quiz)
        {
            // this call is required by the Windows Form Designer.
            InitializeComponent();

            // Saves the designer height and locations before any survey toggle, because
            // SetSurveyUI(false) unboxes these Tag values to restore the layout.
            panelNavigationPanel.Tag = panelNavigationPanel.Height;
            labelNumberingStyle.Tag = labelNumberingStyle.Location;
            comboBoxNumberingStyle.Tag = comboBoxNumberingStyle.Location;

            // Hook into own painting
            panelAnswerSubmission.Paint += new PaintEventHandler(this.panelAnswerSubmission_Paint);
           panelDisplaySettings.Paint += new PaintEventHandler(this.panelDisplaySettings_Paint);
            panelNavigationPanel.Paint += new PaintEventHandler(this.panelNavigationPanel_Paint);

            // The combo is filled before SetData, so any selection applied there has items to
            // index into.
            PopulateCombo();
            SetData();
        }

        /// <summary>
        /// Releases designer-owned components only on an explicit dispose, then lets the base class
        /// clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.panelAnswerSubmission = new Zaldaren.Windows.Forms.PanelEx();
            this.checkBoxFinishWithoutAnswering = new CheckBoxEx();
            this.radioButtonAllAtOnce = new RadioButtonEx();
            this.radioButtonOneAtTime = new RadioButtonEx();
            this.labelAnswerSubmission = new Zaldaren.Windows.Forms.LabelEx();
            this.panelNavigationPanel = new Zaldaren.Windows.Forms.PanelEx();
            this.checkBoxDisplayActualPoints = new CheckBoxEx();
            this.checkBoxDisplayPointValue = new CheckBoxEx();
            this.checkBoxDisplayIcons = new CheckBoxEx();
            this.checkBoxDisplayQuestionList = new CheckBoxEx();
            this.labelNavigationPanel = new Zaldaren.Windows.Forms.LabelEx();
            this.panelDisplaySettings = new Zaldaren.Windows.Forms.PanelEx();
            this.comboBoxNumberingStyle = new ComboBoxEx();
            this.labelNumberingStyle = new Zaldaren.Windows.Forms.LabelEx();
            this.checkBoxDisplayCumulativeScoreSetting = new CheckBoxEx();
            this.checkBoxDisplayPointValueSetting = new CheckBoxEx();
            this.labelDisplaySettings = new Zaldaren.Windows.Forms.LabelEx();
            this.panelExTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelAnswerSubmission.SuspendLayout();
            this.panelNavigationPanel.SuspendLayout();
            this.panelDisplaySettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelExTop
            // 
            this.panelExTop.Name = "panelExTop";
            this.panelExTop.Size = new System.Drawing.Size(440, 8);
            // 
            // labelEx1
            // 
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(440, 23);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelDisplaySettings);
            this.panelMain.Controls.Add(this.panelNavigationPanel);
            this.panelMain.Controls.Add(this.panelAnswerSubmission);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(440, 400);
            // 
            // panelAnswerSubmission
            // 
            this.panelAnswerSubmission.AllowHitTest = true;
            this.panelAnswerSubmission.Controls.Add(this.checkBoxFinishWithoutAnswering);
            this.panelAnswerSubmission.Controls.Add(this.radioButtonAllAtOnce);
            this.panelAnswerSubmission.Controls.Add(this.radioButtonOneAtTime);
            this.panelAnswerSubmission.Controls.Add(this.labelAnswerSubmission);
            this.panelAnswerSubmission.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAnswerSubmission.Location = new System.Drawing.Point(0, 0);
            this.panelAnswerSubmission.Name = "panelAnswerSubmission";
            this.panelAnswerSubmission.Size = new System.Drawing.Size(440, 120);
            this.panelAnswerSubmission.TabIndex = 0;
            // 
            // checkBoxFinishWithoutAnswering
            // 
            this.checkBoxFinishWithoutAnswering.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxFinishWithoutAnswering.Enabled = false;
            this.checkBoxFinishWithoutAnswering.Location = new System.Drawing.Point(40, 88);
            this.checkBoxFinishWithoutAnswering.Name = "checkBoxFinishWithoutAnswering";
            this.checkBoxFinishWithoutAnswering.Size = new System.Drawing.Size(312, 22);
            this.checkBoxFinishWithoutAnswering.TabIndex = 3;
            this.checkBoxFinishWithoutAnswering.Text = "&Allow user to finish without answering all questions";
            this.checkBoxFinishWithoutAnswering.Tooltip = "";
            // 
            // radioButtonAllAtOnce
            // 
            this.radioButtonAllAtOnce.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonAllAtOnce.Location = new System.Drawing.Point(24, 64);
            this.radioButtonAllAtOnce.Name = "radioButtonAllAtOnce";
            this.radioButtonAllAtOnce.Size = new System.Drawing.Size(152, 24);
            this.radioButtonAllAtOnce.TabIndex = 2;
            this.radioButtonAllAtOnce.Text = "S&ubmit all at once";
            this.radioButtonAllAtOnce.CheckedChanged += new System.EventHandler(this.radioButtonAllAtOnce_CheckedChanged);
            // 
            // radioButtonOneAtTime
            // 
            this.radioButtonOneAtTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonOneAtTime.Location = new System.Drawing.Point(24, 40);
            this.radioButtonOneAtTime.Name = "radioButtonOneAtTime";
            this.radioButtonOneAtTime.Size = new System.Drawing.Size(232, 24);
            this.radioButtonOneAtTime.TabIndex = 1;
            this.radioButtonOneAtTime.Text = "&Submit one question at a time";
            // 
            // labelAnswerSubmission
            // 
            this.labelAnswerSubmission.Command = null;
            this.labelAnswerSubmission.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelAnswerSubmission.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelAnswerSubmission.Location = new System.Drawing.Point(24, 8);
            this.labelAnswerSubmission.Name = "labelAnswerSubmission";
            this.labelAnswerSubmission.Size = new System.Drawing.Size(152, 23);
            this.labelAnswerSubmission.TabIndex = 0;
            this.labelAnswerSubmission.Text = "Answer Submission";
            this.labelAnswerSubmission.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelNavigationPanel
            // 
            this.panelNavigationPanel.AllowHitTest = true;
            this.panelNavigationPanel.Controls.Add(this.checkBoxDisplayActualPoints);
            this.panelNavigationPanel.Controls.Add(this.checkBoxDisplayPointValue);
            this.panelNavigationPanel.Controls.Add(this.checkBoxDisplayIcons);
            this.panelNavigationPanel.Controls.Add(this.checkBoxDisplayQuestionList);
            this.panelNavigationPanel.Controls.Add(this.labelNavigationPanel);
            this.panelNavigationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNavigationPanel.Location = new System.Drawing.Point(0, 120);
            this.panelNavigationPanel.Name = "panelNavigationPanel";
            this.panelNavigationPanel.Size = new System.Drawing.Size(440, 144);
            this.panelNavigationPanel.TabIndex = 1;
            // 
            // checkBoxDisplayActualPoints
            // 
            this.checkBoxDisplayActualPoints.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayActualPoints.Enabled = false;
            this.checkBoxDisplayActualPoints.Location = new System.Drawing.Point(48, 112);
            this.checkBoxDisplayActualPoints.Name = "checkBoxDisplayActualPoints";
            this.checkBoxDisplayActualPoints.Size = new System.Drawing.Size(224, 22);
            this.checkBoxDisplayActualPoints.TabIndex = 4;
            this.checkBoxDisplayActualPoints.Text = "Display ac&tual points awarded";
            this.checkBoxDisplayActualPoints.Tooltip = "";
            // 
            // checkBoxDisplayPointValue
            // 
            this.checkBoxDisplayPointValue.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayPointValue.Enabled = false;
            this.checkBoxDisplayPointValue.Location = new System.Drawing.Point(48, 88);
            this.checkBoxDisplayPointValue.Name = "checkBoxDisplayPointValue";
            this.checkBoxDisplayPointValue.Size = new System.Drawing.Size(224, 22);
            this.checkBoxDisplayPointValue.TabIndex = 3;
            this.checkBoxDisplayPointValue.Text = "Display &question point value";
            this.checkBoxDisplayPointValue.Tooltip = "";
            // 
            // checkBoxDisplayIcons
            // 
            this.checkBoxDisplayIcons.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayIcons.Enabled = false;
            this.checkBoxDisplayIcons.Location = new System.Drawing.Point(48, 64);
            this.checkBoxDisplayIcons.Name = "checkBoxDisplayIcons";
            this.checkBoxDisplayIcons.Size = new System.Drawing.Size(224, 22);
            this.checkBoxDisplayIcons.TabIndex = 2;
            this.checkBoxDisplayIcons.Text = "D&isplay correct/incorrect icons";
            this.checkBoxDisplayIcons.Tooltip = "";
            // 
            // checkBoxDisplayQuestionList
            // 
            this.checkBoxDisplayQuestionList.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayQuestionList.Location = new System.Drawing.Point(24, 40);
            this.checkBoxDisplayQuestionList.Name = "checkBoxDisplayQuestionList";
            this.checkBoxDisplayQuestionList.Size = new System.Drawing.Size(288, 22);
            this.checkBoxDisplayQuestionList.TabIndex = 1;
            this.checkBoxDisplayQuestionList.Text = "&Display question-list navigation panel";
            this.checkBoxDisplayQuestionList.Tooltip = "";
            this.checkBoxDisplayQuestionList.CheckedChanged += new System.EventHandler(this.checkBoxDisplayQuestionList_CheckedChanged);
            // 
            // labelNavigationPanel
            // 
            this.labelNavigationPanel.Command = null;
            this.labelNavigationPanel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelNavigationPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelNavigationPanel.Location = new System.Drawing.Point(24, 8);
            this.labelNavigationPanel.Name = "labelNavigationPanel";
            this.labelNavigationPanel.TabIndex = 0;
            this.labelNavigationPanel.Text = "Navigation Panel";
            this.labelNavigationPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelDisplaySettings
            // 
            this.panelDisplaySettings.AllowHitTest = true;
            this.panelDisplaySettings.Controls.Add(this.comboBoxNumberingStyle);
            this.panelDisplaySettings.Controls.Add(this.labelNumberingStyle);
            this.panelDisplaySettings.Controls.Add(this.checkBoxDisplayCumulativeScoreSetting);
            this.panelDisplaySettings.Controls.Add(this.checkBoxDisplayPointValueSetting);
            this.panelDisplaySettings.Controls.Add(this.labelDisplaySettings);
            this.panelDisplaySettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDisplaySettings.Location = new System.Drawing.Point(0, 264);
            this.panelDisplaySettings.Name = "panelDisplaySettings";
            this.panelDisplaySettings.Size = new System.Drawing.Size(440, 128);
            this.panelDisplaySettings.TabIndex = 2;
            // 
            // comboBoxNumberingStyle
            // 
            this.comboBoxNumberingStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNumberingStyle.Location = new System.Drawing.Point(168, 96);
            this.comboBoxNumberingStyle.Name = "comboBoxNumberingStyle";
            this.comboBoxNumberingStyle.Size = new System.Drawing.Size(121, 21);
            this.comboBoxNumberingStyle.TabIndex = 4;
            // 
            // labelNumberingStyle
            // 
            this.labelNumberingStyle.Command = null;
            this.labelNumberingStyle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelNumberingStyle.Location = new System.Drawing.Point(24, 96);
            this.labelNumberingStyle.Name = "labelNumberingStyle";
            this.labelNumberingStyle.Size = new System.Drawing.Size(168, 23);
            this.labelNumberingStyle.TabIndex = 3;
            this.labelNumberingStyle.Text = "Question &numbering style:";
            this.labelNumberingStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxDisplayCumulativeScoreSetting
            // 
            this.checkBoxDisplayCumulativeScoreSetting.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayCumulativeScoreSetting.Location = new System.Drawing.Point(24, 64);
            this.checkBoxDisplayCumulativeScoreSetting.Name = "checkBoxDisplayCumulativeScoreSetting";
            this.checkBoxDisplayCumulativeScoreSetting.Size = new System.Drawing.Size(288, 22);
            this.checkBoxDisplayCumulativeScoreSetting.TabIndex = 2;
            this.checkBoxDisplayCumulativeScoreSetting.Text = "Display &cumulative score with each question";
            this.checkBoxDisplayCumulativeScoreSetting.Tooltip = "";
            // 
            // checkBoxDisplayPointValueSetting
            // 
            this.checkBoxDisplayPointValueSetting.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayPointValueSetting.Location = new System.Drawing.Point(24, 40);
            this.checkBoxDisplayPointValueSetting.Name = "checkBoxDisplayPointValueSetting";
            this.checkBoxDisplayPointValueSetting.Size = new System.Drawing.Size(200, 22);
            this.checkBoxDisplayPointValueSetting.TabIndex = 1;
            this.checkBoxDisplayPointValueSetting.Text = "Display qu&estion point value";
            this.checkBoxDisplayPointValueSetting.Tooltip = "";
            // 
            // labelDisplaySettings
            // 
            this.labelDisplaySettings.Command = null;
            this.labelDisplaySettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelDisplaySettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelDisplaySettings.Location = new System.Drawing.Point(24, 8);
            this.labelDisplaySettings.Name = "labelDisplaySettings";
            this.labelDisplaySettings.TabIndex = 0;
            this.labelDisplaySettings.Text = "Display Settings";
            this.labelDisplaySettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // quizSettingsTab
            // 
            this.Name = "quizSettingsTab";
            this.Size = new System.Drawing.Size(440, 408);
            this.panelExTop.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelAnswerSubmission.ResumeLayout(false);
            this.panelNavigationPanel.ResumeLayout(false);
            this.panelDisplaySettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Form UI/Events
        /// <summary>
        /// Clears first so a repeat call does not duplicate entries. Each item shows a sample label
        /// for question 3 of 9, so the item order defines the index that represents each numbering
        /// style.
        /// </summary>
        private void PopulateCombo()
        {
            comboBoxNumberingStyle.Items.Clear();
            comboBoxNumberingStyle.Items.Add("Question 3 of 9");
            comboBoxNumberingStyle.Items.Add("Question 3");
            comboBoxNumberingStyle.Items.Add("3 of 9");
            comboBoxNumberingStyle.Items.Add("3");
            comboBoxNumberingStyle.Items.Add("(No numbering)");
        }
        
        private void SetData()
        {
        }

        public override void PersistSettings()
        {
            base.PersistSettings();			
        }

        /// <summary>
        /// Called with survey true to strip scoring options, and with false to return to the
        /// designer layout.
        /// </summary>
        protected override void SetSurveyUI(bool survey)
        {
            base.SetSurveyUI(survey);

            // Based on mode, hide unwanted UI

            checkBoxDisplayActualPoints.Visible = !survey;
            checkBoxDisplayPointValue.Visible = !survey;
            checkBoxDisplayIcons.Visible = !survey;
            checkBoxDisplayPointValueSetting.Visible = !survey;
            checkBoxDisplayCumulativeScoreSetting.Visible = !survey;


            if (survey == true)
            {
                // The panels dock to the top, so this shrink pulls the display panel up as well.
                // For example, 40 + 32 gives 72 instead of 144, which leaves room for the header
                // and the question-list checkbox only.
                panelNavigationPanel.Height = checkBoxDisplayQuestionList.Top + 32;
                // Moves the numbering row into the slot at top 40, which the now-hidden
                // point-value checkbox used to occupy.
                labelNumberingStyle.Top = checkBoxDisplayPointValueSetting.Top;
                comboBoxNumberingStyle.Top = checkBoxDisplayPointValueSetting.Top;
            }
            else
            {
                panelNavigationPanel.Height = (int)panelNavigationPanel.Tag;
                labelNumberingStyle.Location = (Point)labelNumberingStyle.Tag;
                comboBoxNumberingStyle.Location = (Point)comboBoxNumberingStyle.Tag;
            }
        }

        /// <summary>
        /// The designer starts these dependent checkboxes disabled, so they match their parents
        /// only once a handler runs. Disabling a checkbox leaves its Checked state unchanged.
        /// </summary>
        private void SetEnabledUI()
        {
            bool b;

            b = radioButtonAllAtOnce.Checked;
            checkBoxFinishWithoutAnswering.Enabled = b;

            b = checkBoxDisplayQuestionList.Checked;
            checkBoxDisplayIcons.Enabled = b;
            checkBoxDisplayPointValue.Enabled = b;
            checkBoxDisplayActualPoints.Enabled = b;
		}
#endregion

#region Control events

        /// <summary>
        /// A radio button raises CheckedChanged both when it is checked and when it is unchecked,
        /// so this single handler also covers selecting "one at a time".
        /// </summary>
        private void radioButtonAllAtOnce_CheckedChanged(object sender, System.EventArgs e)
        {
            SetEnabledUI();
        }

        private void checkBoxDisplayQuestionList_CheckedChanged(object sender, System.EventArgs e)
        {
            SetEnabledUI();
        }

        /// <summary>
        /// Each panel paints a group header around its bold title label.
        /// </summary>
        private void panelAnswerSubmission_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawingHelper.DrawGroupHeader(e.Graphics, labelAnswerSubmission);
        }

        private void panelDisplaySettings_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawingHelper.DrawGroupHeader(e.Graphics, labelDisplaySettings);
        }

        private void panelNavigationPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawingHelper.DrawGroupHeader(e.Graphics, labelNavigationPanel);
        }

#endregion
    }
}
