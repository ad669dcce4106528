/*
 * Tab page whose designer-built controls cover question defaults: points awarded (a spinner from 0
 * to 999 in steps of 1, with no decimals), an attempts permitted drop-down list, and a shuffle
 * answers checkbox. Its PersistSettings and SetSurveyUI overrides call only the base class
 * versions. A paint handler draws the "Question Properties" group header on the panel inherited
 * from basePropertiesTab.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zaldaren;
using Zaldaren.Windows.Forms;
using Zaldaren.Drawing;
using Zaldaren.Quizmaker.Project;


namespace Zaldaren.Quizmaker.Forms
{
    /// <summary>
    /// Question Defaults
    /// </summary>
    public class questionDefaultsTab : basePropertiesTab
	{
		private LabelEx labelExQuestionPropertes;
		private LabelEx labelExPointsAwarded;
		private LabelEx labelExAttemptsPermitted;
        private CheckBoxEx checkBoxShuffle;
        private SpinButtonEx spinButtonPoints;
        private ComboBoxEx comboBoxAttempts;

        /// <summary>
        /// Designer container; Dispose releases it only when it is not null.
        /// </summary>
        private Container components = null;

        // public
        public questionDefaultsTab(Quiz quiz)
            : base(quiz)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            // Point is a value type, so Tag holds a boxed copy of the designer location (24, 128)
            // that later moves of the checkbox do not change.
            checkBoxShuffle.Tag = checkBoxShuffle.Location;

            // wire up navigation pane paitn, add our events
            panelMain.Paint += new PaintEventHandler(panelMain_Paint);

            // set data
            SetData();
        }
        /// <summary>
        /// Chains to the quiz constructor with a null quiz.
        /// </summary>
        public questionDefaultsTab()
            : this(null)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region generated code
		/// <summary>
		/// Adds the controls to panelMain and panelExTop, which come from basePropertiesTab, inside
		/// suspended layout, and wraps the spinner in BeginInit and EndInit.
		/// </summary>
		private void InitializeComponent()
        {
            this.labelExQuestionPropertes = new Zaldaren.Windows.Forms.LabelEx();
            this.labelExPointsAwarded = new Zaldaren.Windows.Forms.LabelEx();
            this.labelExAttemptsPermitted = new Zaldaren.Windows.Forms.LabelEx();
            this.checkBoxShuffle = new CheckBoxEx();
            this.spinButtonPoints = new SpinButtonEx();
            this.comboBoxAttempts = new ComboBoxEx();
            this.panelExTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinButtonPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // panelExTop
            // 
            this.panelExTop.Name = "panelExTop";
            this.panelExTop.Size = new System.Drawing.Size(432, 8);
            // 
            // labelEx1
            // 
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(432, 23);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.comboBoxAttempts);
            this.panelMain.Controls.Add(this.spinButtonPoints);
            this.panelMain.Controls.Add(this.checkBoxShuffle);
            this.panelMain.Controls.Add(this.labelExAttemptsPermitted);
            this.panelMain.Controls.Add(this.labelExPointsAwarded);
            this.panelMain.Controls.Add(this.labelExQuestionPropertes);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(432, 400);
            this.panelMain.TabIndex = 0;
            // 
            // labelExQuestionPropertes
            // 
            this.labelExQuestionPropertes.Command = null;
            this.labelExQuestionPropertes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExQuestionPropertes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExQuestionPropertes.Location = new System.Drawing.Point(24, 8);
            this.labelExQuestionPropertes.Name = "labelExQuestionPropertes";
            this.labelExQuestionPropertes.Size = new System.Drawing.Size(224, 23);
            this.labelExQuestionPropertes.TabIndex = 0;
            this.labelExQuestionPropertes.Text = "Question Properties";
            this.labelExQuestionPropertes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelExPointsAwarded
            // 
            this.labelExPointsAwarded.Command = null;
            this.labelExPointsAwarded.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExPointsAwarded.Location = new System.Drawing.Point(24, 56);
            this.labelExPointsAwarded.Name = "labelExPointsAwarded";
            this.labelExPointsAwarded.TabIndex = 1;
            this.labelExPointsAwarded.Text = "&Points awarded:";
            this.labelExPointsAwarded.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelExAttemptsPermitted
            // 
            this.labelExAttemptsPermitted.Command = null;
            this.labelExAttemptsPermitted.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelExAttemptsPermitted.Location = new System.Drawing.Point(24, 88);
            this.labelExAttemptsPermitted.Name = "labelExAttemptsPermitted";
            this.labelExAttemptsPermitted.TabIndex = 3;
            this.labelExAttemptsPermitted.Text = "&Attempts Permitted:";
            this.labelExAttemptsPermitted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxShuffle
            // 
            this.checkBoxShuffle.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxShuffle.Location = new System.Drawing.Point(24, 128);
            this.checkBoxShuffle.Name = "checkBoxShuffle";
            this.checkBoxShuffle.Size = new System.Drawing.Size(168, 22);
            this.checkBoxShuffle.TabIndex = 5;
            this.checkBoxShuffle.Text = "&Shuffle Answers";
            this.checkBoxShuffle.Tooltip = "";
            // 
            // spinButtonPoints
            // 
            this.spinButtonPoints.AllowDown = false;
            this.spinButtonPoints.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(234)))), ((int)(((byte)(236)))));
            this.spinButtonPoints.DecimalPlaces = 0;
            this.spinButtonPoints.Down = false;
            this.spinButtonPoints.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.spinButtonPoints.Increment = 1;
            this.spinButtonPoints.Location = new System.Drawing.Point(128, 56);
            this.spinButtonPoints.Maximum = 999;
            this.spinButtonPoints.Minimum = 0;
            this.spinButtonPoints.Name = "spinButtonPoints";
            this.spinButtonPoints.PostFix = "";
            this.spinButtonPoints.Size = new System.Drawing.Size(72, 22);
            this.spinButtonPoints.TabIndex = 2;
            this.spinButtonPoints.TabStop = false;
            this.spinButtonPoints.Text = "spinButtonEx1";
            this.spinButtonPoints.Tooltip = "";
            this.spinButtonPoints.Value = 0F;
            // 
            // comboBoxAttempts
            // 
            this.comboBoxAttempts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAttempts.Location = new System.Drawing.Point(128, 89);
            this.comboBoxAttempts.Name = "comboBoxAttempts";
            this.comboBoxAttempts.Size = new System.Drawing.Size(72, 21);
            this.comboBoxAttempts.TabIndex = 4;
            // 
            // questionDefaultsTab
            // 
            this.Name = "questionDefaultsTab";
            this.Size = new System.Drawing.Size(432, 408);
            this.panelExTop.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spinButtonPoints)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Set properties
        /// </summary>
        private void SetData()
        {
        }

        /// <summary>
        /// Override property changes
        /// </summary>
        public override void PersistSettings()
        {
            // Only defers to the base class; the controls on this tab add nothing to what is
            // saved.
            base.PersistSettings();
        }

        /// <summary>
        /// Override survety changes
        /// </summary>
        protected override void SetSurveyUI(bool survey)
        {
            // Survey mode changes nothing on this tab beyond what the base class does.
            base.SetSurveyUI(survey);
        }

        /// <summary>
        /// Paint main panel
        /// </summary>
        private void panelMain_Paint(object sender, PaintEventArgs e)
        {
            // Draws the group header for the label at the top of the panel on each repaint.
            DrawingHelper.DrawGroupHeader(e.Graphics,labelExQuestionPropertes);
        }
    }
}
