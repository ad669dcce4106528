/*
 * Edits the result settings of one quiz decision: a pass, fail or survey result. UpdateDecision
 * copies each ResultsDecision property into a checkbox, radio button or text box, and each
 * control's change handler writes its value straight back to the same property. Setting a control
 * from UpdateDecision fires that control's handler whenever the value actually changes. This
 * rewrites the same value and also refreshes the enabled state of dependent controls, such as the
 * email box, the print-name option and the review-responses option. SetEnabledUI greys out the
 * slide text, score and feature controls whenever the result slide is switched off. For survey
 * results the score panel is hidden and the feature checkboxes are packed upward.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Zaldaren.Design.Shapes;
using Zaldaren.Design;
using Zaldaren.Drawing;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Forms 
{
	/// <summary>
	/// Reuses the question/feedback layout of DecisionBase. The inherited choices area is collapsed
	/// and its grid is hidden, and three docked panels are added for score, feature and
	/// finish-action settings.
	/// </summary>
	public class results : Zaldaren.Design.UI.Decision.DecisionBase
	{
		/// <summary>
		/// Holds designer components and is disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CheckBoxEx checkBoxDisplayPassingScore;
		private CheckBoxEx checkBoxDisplayUserScore;
		private Zaldaren.Windows.Forms.Spelling.TextBoxEx textBoxEmail;
		private CheckBoxEx checkBoxExIncludeNameInPrint;
		private CheckBoxEx checkBoxAllowEmail;
		private CheckBoxEx checkBoxExAllowPrint;
		private Zaldaren.Windows.Forms.LabelEx labelFinishButton;
		private Zaldaren.Windows.Forms.Spelling.TextBoxEx textBoxUrl;
		private Zaldaren.Windows.Forms.CheckBoxEx checkBoxShowSlide;
		private Zaldaren.Windows.Forms.PanelEx panelScore;
		private Zaldaren.Windows.Forms.PanelEx panelFeatures;
		private Zaldaren.Windows.Forms.PanelEx panelFinish;
		private Zaldaren.Windows.Forms.LabelEx labelFinish;
		private Zaldaren.Windows.Forms.RadioButtonEx radioButtonCloseBrowser;
		private Zaldaren.Windows.Forms.RadioButtonEx radioButtonGotoUrl;
		private Zaldaren.Windows.Forms.ZaldarenButton buttonTest;
		/// <summary>
		/// Starts disabled. It becomes usable only through the quiz-review checkbox handler, which
		/// ties its Enabled state to that box.
		/// </summary>
		private CheckBoxEx checkBoxShowResponses;
		private CheckBoxEx checkBoxEnableQuizReview;

		/// <summary>
		/// Builds the designer layout first, because the statements after it modify controls that
		/// InitializeComponent creates.
		/// </summary>
		public results ()
		{
			InitializeComponent();

			this.DecisionTypeTitle = "Results";

			// Collapses the inherited choices label so that the score panel sits right under
			// panelFill's top padding.
			this.panelChoicesLabel.Height = 0;
			// Stays disabled until checkBoxEnableQuizReview's handler enables it, so the option
			// can only be set while review is allowed.
			this.checkBoxShowResponses.Enabled = false;

			// These handlers are attached here rather than in InitializeComponent. The Paint
			// handlers draw the group headers, and the two CheckedChanged handlers keep the URL
			// controls and the review-responses flag in step with the decision.
			this.panelFinish.Paint += new PaintEventHandler(this.panelFinish_Paint);
			this.panelQuestionLabel.Paint += new PaintEventHandler(panelQuestionLabel_Paint);
			this.radioButtonGotoUrl.CheckedChanged += new EventHandler(this.radioButtonGotoUrl_CheckedChanged);
			this.checkBoxShowResponses.CheckedChanged += new EventHandler(this.checkBoxShowResponses_CheckedChanged);
		}

		/// <summary>
		/// Has an empty body, so leaving the question text box triggers no action in this panel.
		/// </summary>
		protected override void OnRichTextBoxQuestionLeave ()
		{
		}

		/// <summary>
		/// Returns null when the current Decision is not a ResultsDecision. The change handlers use
		/// it without a null check, so they rely on a ResultsDecision being assigned before the
		/// user edits anything.
		/// </summary>
		private ResultsDecision D
		{
			get { return this.Decision as ResultsDecision; }
		}

		/// <summary>
		/// Refreshes every control from the decision after the base class has done its own update.
		/// The switch sets the header texts and, for surveys, changes the layout. The rest copies
		/// the stored values into the controls.
		/// </summary>
		public override void UpdateDecision (HistoryEventArgs e)
		{
			base.UpdateDecision(e);
			// Stops after the base update when the decision is not a results decision, so no
			// control is touched and no handler writes back.
			if (this.D == null) return;
			ResultsDecision decision = this.D;
			
			// Values outside the three listed cases keep the designer texts "Result" and "Di&splay
			// Results Slide".
			switch(decision.ResultQuestionType)
			{
				case ResultQuestionType.pass:
					this.labelQuestion.Text = "Pass Result";
					this.checkBoxShowSlide.Text = "Di&splay passing result slide";
					break;
				case ResultQuestionType.fail:
					this.labelQuestion.Text = "Fail Result";
					this.checkBoxShowSlide.Text = "Di&splay failing result slide";
					break;

				// A survey has no score, so the score panel and the review-responses option are
				// hidden. The remaining feature controls then move up to fill the gap.
				case ResultQuestionType.survey:
					this.labelQuestion.Text = "Survey Result";
					this.checkBoxShowSlide.Text = "Di&splay survey result slide";
					this.panelScore.Hide();
					this.checkBoxShowResponses.Hide();
					// With the designer positions, diff = 40 - 20 = 20.
					int diff = this.checkBoxAllowEmail.Top - this.checkBoxShowResponses.Top;
					// Only controls below the hidden option move. The review checkbox at Top 0
					// stays put. The email checkbox goes from 40 to 20, the email box from 41 to
					// 21, the print checkbox from 60 to 40, and the print-name checkbox from 80 to
					// 60.
					foreach(Control control in this.panelFeatures.Controls)
					{
						if (control.Top > this.checkBoxShowResponses.Top)
						{
							control.Top -= diff;
						}
					}
					// Shrinks the docked features panel by the same amount, from 108 to 88, so the
					// finish panel docked below it moves up as well.
					this.panelFeatures.Height -= diff;
					break;
			}

			// Each assignment fires the control's CheckedChanged or TextChanged handler when the
			// value changes. That writes the same value back to the decision and updates any
			// dependent Enabled state.
			this.checkBoxDisplayUserScore.Checked = decision.DisplayUserScore;
			this.checkBoxDisplayPassingScore.Checked = decision.DisplayPassingScore;
			this.checkBoxEnableQuizReview.Checked = decision.EnableQuizReview;
			this.checkBoxShowResponses.Checked = decision.ShowReviewResponses;
			this.checkBoxAllowEmail.Checked = decision.AllowEmail;
			this.textBoxEmail.Text = decision.EmailAddress;
			this.checkBoxExAllowPrint.Checked = decision.AllowPrint;
			this.checkBoxExIncludeNameInPrint.Checked = decision.IncludePrintName;
			
			// Any action other than closeWindow shows as "Go to URL". Checking that radio fires
			// its handler, which stores openUrl when its state changes.
			if (decision.ResultFinishAction == ResultFinishAction.closeWindow)
			{
				this.radioButtonCloseBrowser.Checked = true;
			}
			else
			{
				this.radioButtonGotoUrl.Checked = true;
			}

			// Set here directly from the decision, because the radio handler runs only when the
			// radio's checked state actually changes.
			this.textBoxUrl.Enabled = decision.ResultFinishAction == ResultFinishAction.openUrl;
			this.textBoxUrl.Text = decision.FinishUrl;
			this.checkBoxShowSlide.Checked = decision.DisplaySlide;
			// Runs last so that the Enabled states match the DisplaySlide value just loaded.
			this.SetEnabledUI();
		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base class
		/// release the inherited controls.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. It creates the added controls, repositions the inherited ones, and
		/// nests the new controls into three panels docked at the top of panelFill.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(results));
			this.checkBoxDisplayPassingScore = new CheckBoxEx();
			this.checkBoxDisplayUserScore = new CheckBoxEx();
			this.textBoxEmail = new Zaldaren.Windows.Forms.Spelling.TextBoxEx();
			this.checkBoxExIncludeNameInPrint = new CheckBoxEx();
			this.checkBoxAllowEmail = new CheckBoxEx();
			this.checkBoxExAllowPrint = new CheckBoxEx();
			this.checkBoxEnableQuizReview = new CheckBoxEx();
			this.textBoxUrl = new Zaldaren.Windows.Forms.Spelling.TextBoxEx();
			this.labelFinishButton = new Zaldaren.Windows.Forms.LabelEx();
			this.checkBoxShowSlide = new Zaldaren.Windows.Forms.CheckBoxEx();
			this.panelScore = new Zaldaren.Windows.Forms.PanelEx();
			this.panelFeatures = new Zaldaren.Windows.Forms.PanelEx();
			this.panelFinish = new Zaldaren.Windows.Forms.PanelEx();
			this.buttonTest = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.radioButtonGotoUrl = new Zaldaren.Windows.Forms.RadioButtonEx();
			this.radioButtonCloseBrowser = new Zaldaren.Windows.Forms.RadioButtonEx();
			this.labelFinish = new Zaldaren.Windows.Forms.LabelEx();
			this.checkBoxShowResponses = new CheckBoxEx();
			// Layout is suspended on every affected panel while positions and docking are set, and
			// resumed at the end of this method.
			this.panelQuestion.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelFill.SuspendLayout();
			this.panelQuestionLabel.SuspendLayout();
			this.panelChoicesLabel.SuspendLayout();
			this.panelScore.SuspendLayout();
			this.panelFeatures.SuspendLayout();
			this.panelFinish.SuspendLayout();
			this.SuspendLayout();
			// 
			// richTextBoxQuestion
			// 
			this.richTextBoxQuestion.Location = new System.Drawing.Point(2, 66);
			this.richTextBoxQuestion.Size = new System.Drawing.Size(656, 72);
			// 
			// panelQuestion
			// 
			this.panelQuestion.Size = new System.Drawing.Size(804, 140);
			// 
			// labelQuestion
			// 
			this.labelQuestion.BackColor = System.Drawing.Color.Transparent;
			this.labelQuestion.Location = new System.Drawing.Point(16, 8);
			this.labelQuestion.Size = new System.Drawing.Size(816, 24);
			this.labelQuestion.Text = "Result";
			// 
			// panelBottom
			// 
			this.panelBottom.Location = new System.Drawing.Point(14, 499);
			this.panelBottom.Padding = new System.Windows.Forms.Padding(8, 0, 8, 8);
			this.panelBottom.Size = new System.Drawing.Size(804, 125);
			// 
			// panelFill
			// 
			this.panelFill.Controls.Add(this.panelFinish);
			this.panelFill.Controls.Add(this.panelFeatures);
			this.panelFill.Controls.Add(this.panelScore);
			this.panelFill.Location = new System.Drawing.Point(14, 144);
			this.panelFill.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
			this.panelFill.Size = new System.Drawing.Size(804, 355);
			this.panelFill.TabIndex = 0;
			// Each SetChildIndex(…, 0) moves a control to the front, so panelFinish ends at index
			// 0 and panelChoicesLabel furthest back. Top docking starts from the back, stacking
			// panelScore, panelFeatures and panelFinish downward at Y 8, 48 and 156.
			this.panelFill.Controls.SetChildIndex(this.panelChoicesLabel, 0);
			this.panelFill.Controls.SetChildIndex(this.panelScore, 0);
			this.panelFill.Controls.SetChildIndex(this.gridList, 0);
			this.panelFill.Controls.SetChildIndex(this.panelFeatures, 0);
			this.panelFill.Controls.SetChildIndex(this.panelFinish, 0);
			// 
			// gridList
			// 
			this.gridList.Dock = System.Windows.Forms.DockStyle.None;
			this.gridList.Location = new System.Drawing.Point(8, 336);
			this.gridList.SelectedItems = ((Zaldaren.Windows.Forms.GridListItemCollection)(resources.GetObject("gridList.SelectedItems")));
			this.gridList.Size = new System.Drawing.Size(672, 56);
			this.gridList.Visible = false;
			// 
			// labelEnterChoices
			// 
			this.labelEnterChoices.Location = new System.Drawing.Point(8, 256);
			this.labelEnterChoices.Visible = false;
			// 
			// gridListFeedback
			// 
			this.gridListFeedback.Location = new System.Drawing.Point(8, 33);
			this.gridListFeedback.SelectedItems = ((Zaldaren.Windows.Forms.GridListItemCollection)(resources.GetObject("gridListFeedback.SelectedItems")));
			this.gridListFeedback.Size = new System.Drawing.Size(788, 84);
			// 
			// panelQuestionLabel
			// 
			this.panelQuestionLabel.Controls.Add(this.checkBoxShowSlide);
			this.panelQuestionLabel.Size = new System.Drawing.Size(804, 64);
			this.panelQuestionLabel.Controls.SetChildIndex(this.checkBoxShowSlide, 0);
			this.panelQuestionLabel.Controls.SetChildIndex(this.labelQuestion, 0);
			this.panelQuestionLabel.Controls.SetChildIndex(this.labelExMedia, 0);
			// 
			// panelChoicesLabel
			// 
			this.panelChoicesLabel.Location = new System.Drawing.Point(0, 8);
			this.panelChoicesLabel.Size = new System.Drawing.Size(804, 0);
			// 
			// panelBottomLabel
			// 
			this.panelBottomLabel.Location = new System.Drawing.Point(8, 0);
			this.panelBottomLabel.Size = new System.Drawing.Size(788, 33);
			// 
			// labelExMedia
			// 
			this.labelExMedia.BackColor = System.Drawing.Color.Transparent;
			this.labelExMedia.Location = new System.Drawing.Point(742, -1);
			// 
			// checkBoxDisplayPassingScore
			// 
			this.checkBoxDisplayPassingScore.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxDisplayPassingScore.Location = new System.Drawing.Point(16, 20);
			this.checkBoxDisplayPassingScore.Name = "checkBoxDisplayPassingScore";
			this.checkBoxDisplayPassingScore.Size = new System.Drawing.Size(144, 22);
			this.checkBoxDisplayPassingScore.TabIndex = 1;
			this.checkBoxDisplayPassingScore.Text = "Show &passing score";
			this.checkBoxDisplayPassingScore.UseVisualStyleBackColor = false;
			this.checkBoxDisplayPassingScore.CheckedChanged += new System.EventHandler(this.checkBoxDisplayPassingScore_CheckedChanged);
			// 
			// checkBoxDisplayUserScore
			// 
			this.checkBoxDisplayUserScore.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxDisplayUserScore.Location = new System.Drawing.Point(16, 0);
			this.checkBoxDisplayUserScore.Name = "checkBoxDisplayUserScore";
			this.checkBoxDisplayUserScore.Size = new System.Drawing.Size(144, 22);
			this.checkBoxDisplayUserScore.TabIndex = 0;
			this.checkBoxDisplayUserScore.Text = "Sh&ow user\'s score";
			this.checkBoxDisplayUserScore.UseVisualStyleBackColor = false;
			this.checkBoxDisplayUserScore.CheckedChanged += new System.EventHandler(this.checkBoxDisplayUserScore_CheckedChanged);
			// 
			// textBoxEmail
			// 
			this.textBoxEmail.AutoSize = true;
			this.textBoxEmail.AutoWordSelection = true;
			this.textBoxEmail.Enabled = false;
			this.textBoxEmail.Location = new System.Drawing.Point(240, 41);
			this.textBoxEmail.Multiline = false;
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.Size = new System.Drawing.Size(192, 20);
			this.textBoxEmail.TabIndex = 3;
			this.textBoxEmail.Text = "";
			this.textBoxEmail.TextChanged += new System.EventHandler(this.textBoxEmail_TextChanged);
			// 
			// checkBoxExIncludeNameInPrint
			// 
			this.checkBoxExIncludeNameInPrint.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxExIncludeNameInPrint.Enabled = false;
			this.checkBoxExIncludeNameInPrint.Location = new System.Drawing.Point(32, 80);
			this.checkBoxExIncludeNameInPrint.Name = "checkBoxExIncludeNameInPrint";
			this.checkBoxExIncludeNameInPrint.Size = new System.Drawing.Size(320, 22);
			this.checkBoxExIncludeNameInPrint.TabIndex = 5;
			this.checkBoxExIncludeNameInPrint.Text = "Pro&mpt the user for their name before printing";
			this.checkBoxExIncludeNameInPrint.UseVisualStyleBackColor = false;
			this.checkBoxExIncludeNameInPrint.CheckedChanged += new System.EventHandler(this.checkBoxExIncludeNameInPrint_CheckedChanged);
			// 
			// checkBoxAllowEmail
			// 
			this.checkBoxAllowEmail.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxAllowEmail.Location = new System.Drawing.Point(16, 40);
			this.checkBoxAllowEmail.Name = "checkBoxAllowEmail";
			this.checkBoxAllowEmail.Size = new System.Drawing.Size(224, 22);
			this.checkBoxAllowEmail.TabIndex = 2;
			this.checkBoxAllowEmail.Text = "A&llow user to email results to:";
			this.checkBoxAllowEmail.UseVisualStyleBackColor = false;
			this.checkBoxAllowEmail.CheckedChanged += new System.EventHandler(this.checkBoxAllowEmail_CheckedChanged);
			// 
			// checkBoxExAllowPrint
			// 
			this.checkBoxExAllowPrint.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxExAllowPrint.Location = new System.Drawing.Point(16, 60);
			this.checkBoxExAllowPrint.Name = "checkBoxExAllowPrint";
			this.checkBoxExAllowPrint.Size = new System.Drawing.Size(184, 22);
			this.checkBoxExAllowPrint.TabIndex = 4;
			this.checkBoxExAllowPrint.Text = "Allo&w user to print results";
			this.checkBoxExAllowPrint.UseVisualStyleBackColor = false;
			this.checkBoxExAllowPrint.CheckedChanged += new System.EventHandler(this.checkBoxExAllowPrint_CheckedChanged);
			// 
			// checkBoxEnableQuizReview
			// 
			this.checkBoxEnableQuizReview.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxEnableQuizReview.Location = new System.Drawing.Point(16, 0);
			this.checkBoxEnableQuizReview.Name = "checkBoxEnableQuizReview";
			this.checkBoxEnableQuizReview.Size = new System.Drawing.Size(184, 22);
			this.checkBoxEnableQuizReview.TabIndex = 0;
			this.checkBoxEnableQuizReview.Text = "Allow user to &review quiz";
			this.checkBoxEnableQuizReview.UseVisualStyleBackColor = false;
			this.checkBoxEnableQuizReview.CheckedChanged += new System.EventHandler(this.checkBoxEnableQuizReview_CheckedChanged);
			// 
			// textBoxUrl
			// 
			this.textBoxUrl.AutoSize = true;
			this.textBoxUrl.AutoWordSelection = true;
			this.textBoxUrl.DetectUrls = false;
			this.textBoxUrl.Enabled = false;
			this.textBoxUrl.Location = new System.Drawing.Point(96, 88);
			this.textBoxUrl.Multiline = false;
			this.textBoxUrl.Name = "textBoxUrl";
			this.textBoxUrl.Size = new System.Drawing.Size(192, 20);
			this.textBoxUrl.TabIndex = 4;
			this.textBoxUrl.Text = "";
			this.textBoxUrl.TextChanged += new System.EventHandler(this.textBoxUrl_TextChanged);
			// 
			// labelFinishButton
			// 
			this.labelFinishButton.BackColor = System.Drawing.Color.Transparent;
			this.labelFinishButton.Location = new System.Drawing.Point(16, 40);
			this.labelFinishButton.Name = "labelFinishButton";
			this.labelFinishButton.Size = new System.Drawing.Size(184, 23);
			this.labelFinishButton.TabIndex = 1;
			this.labelFinishButton.Text = "When the &user finishes the quiz:";
			this.labelFinishButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxShowSlide
			// 
			this.checkBoxShowSlide.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxShowSlide.Location = new System.Drawing.Point(16, 40);
			this.checkBoxShowSlide.Name = "checkBoxShowSlide";
			this.checkBoxShowSlide.Size = new System.Drawing.Size(184, 24);
			this.checkBoxShowSlide.TabIndex = 1;
			this.checkBoxShowSlide.Text = "Di&splay Results Slide";
			this.checkBoxShowSlide.UseVisualStyleBackColor = false;
			this.checkBoxShowSlide.CheckedChanged += new System.EventHandler(this.checkBoxShowSlide_CheckedChanged);
			// 
			// panelScore
			// 
			this.panelScore.Controls.Add(this.checkBoxDisplayPassingScore);
			this.panelScore.Controls.Add(this.checkBoxDisplayUserScore);
			// 40 high; added to panelFill's top padding of 8, it puts panelFeatures at Y 48.
			this.panelScore.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelScore.Location = new System.Drawing.Point(0, 8);
			this.panelScore.Name = "panelScore";
			this.panelScore.Size = new System.Drawing.Size(804, 40);
			this.panelScore.TabIndex = 0;
			// 
			// panelFeatures
			// 
			this.panelFeatures.Controls.Add(this.textBoxEmail);
			// The Top values of these controls are what the survey branch of UpdateDecision
			// compares and shifts.
			this.panelFeatures.Controls.Add(this.checkBoxShowResponses);
			this.panelFeatures.Controls.Add(this.checkBoxExIncludeNameInPrint);
			this.panelFeatures.Controls.Add(this.checkBoxAllowEmail);
			this.panelFeatures.Controls.Add(this.checkBoxExAllowPrint);
			this.panelFeatures.Controls.Add(this.checkBoxEnableQuizReview);
			this.panelFeatures.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFeatures.Location = new System.Drawing.Point(0, 48);
			this.panelFeatures.Name = "panelFeatures";
			this.panelFeatures.Size = new System.Drawing.Size(804, 108);
			this.panelFeatures.TabIndex = 1;
			// 
			// panelFinish
			// 
			this.panelFinish.Controls.Add(this.buttonTest);
			this.panelFinish.Controls.Add(this.textBoxUrl);
			this.panelFinish.Controls.Add(this.radioButtonGotoUrl);
			this.panelFinish.Controls.Add(this.radioButtonCloseBrowser);
			this.panelFinish.Controls.Add(this.labelFinish);
			this.panelFinish.Controls.Add(this.labelFinishButton);
			this.panelFinish.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelFinish.Location = new System.Drawing.Point(0, 156);
			this.panelFinish.Name = "panelFinish";
			this.panelFinish.Size = new System.Drawing.Size(804, 132);
			this.panelFinish.TabIndex = 2;
			// 
			// buttonTest
			// 
			this.buttonTest.BackColor = System.Drawing.Color.White;
			// Starts disabled. Only the go-to-URL radio handler enables it, together with the URL
			// box.
			this.buttonTest.Enabled = false;
			this.buttonTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonTest.Location = new System.Drawing.Point(296, 87);
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.Size = new System.Drawing.Size(48, 23);
			this.buttonTest.TabIndex = 5;
			this.buttonTest.Text = "&Test";
			this.buttonTest.UseVisualStyleBackColor = false;
			this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
			// 
			// radioButtonGotoUrl
			// 
			this.radioButtonGotoUrl.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonGotoUrl.Location = new System.Drawing.Point(16, 88);
			this.radioButtonGotoUrl.Name = "radioButtonGotoUrl";
			this.radioButtonGotoUrl.Size = new System.Drawing.Size(88, 24);
			this.radioButtonGotoUrl.TabIndex = 3;
			this.radioButtonGotoUrl.TabStop = true;
			this.radioButtonGotoUrl.Text = "&Go to URL:";
			this.radioButtonGotoUrl.Tooltip = "";
			this.radioButtonGotoUrl.UseVisualStyleBackColor = false;
			// 
			// radioButtonCloseBrowser
			// 
			this.radioButtonCloseBrowser.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonCloseBrowser.Location = new System.Drawing.Point(16, 64);
			this.radioButtonCloseBrowser.Name = "radioButtonCloseBrowser";
			this.radioButtonCloseBrowser.Size = new System.Drawing.Size(160, 24);
			this.radioButtonCloseBrowser.TabIndex = 2;
			this.radioButtonCloseBrowser.TabStop = true;
			this.radioButtonCloseBrowser.Text = "&Close browser window";
			this.radioButtonCloseBrowser.Tooltip = "";
			this.radioButtonCloseBrowser.UseVisualStyleBackColor = false;
			// 
			// labelFinish
			// 
			this.labelFinish.BackColor = System.Drawing.Color.Transparent;
			this.labelFinish.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelFinish.Location = new System.Drawing.Point(16, 8);
			this.labelFinish.Name = "labelFinish";
			this.labelFinish.Size = new System.Drawing.Size(100, 23);
			this.labelFinish.TabIndex = 0;
			this.labelFinish.Text = "Finish Action";
			this.labelFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxShowResponses
			// 
			this.checkBoxShowResponses.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxShowResponses.Location = new System.Drawing.Point(32, 20);
			this.checkBoxShowResponses.Name = "checkBoxShowResponses";
			this.checkBoxShowResponses.Size = new System.Drawing.Size(320, 22);
			this.checkBoxShowResponses.TabIndex = 1;
			this.checkBoxShowResponses.Text = "S&how correct/incorrect responses when reviewing";
			this.checkBoxShowResponses.UseVisualStyleBackColor = false;
			// 
			// results
			// 
			this.Name = "results";
			this.Size = new System.Drawing.Size(832, 632);
			// Layout is resumed without an immediate pass, except for the features and finish
			// panels, which get an explicit PerformLayout for their child controls.
			this.panelQuestion.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelFill.ResumeLayout(false);
			this.panelQuestionLabel.ResumeLayout(false);
			this.panelChoicesLabel.ResumeLayout(false);
			this.panelScore.ResumeLayout(false);
			this.panelFeatures.ResumeLayout(false);
			this.panelFeatures.PerformLayout();
			this.panelFinish.ResumeLayout(false);
			this.panelFinish.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Adds email handling to the base validation response. When the decision fails on its
		/// email address, the email box becomes the active, focused control so that the user can
		/// correct it.
		/// </summary>
		public override void PerformValidationAction (DecisionValidationResult res)
		{
			base.PerformValidationAction(res);
			if (res == DecisionValidationResult.InvalidEmailAddress)
			{
				this.ActiveControl = this.textBoxEmail;
				this.textBoxEmail.Focus();
			}
		}

		/// <summary>
		/// Enables or disables the slide-related controls from the decision's DisplaySlide flag.
		/// panelFinish is left alone, so the finish action stays editable even when no slide is
		/// shown.
		/// </summary>
		private void SetEnabledUI ()
		{
			bool visible = this.D.DisplaySlide;
			this.richTextBoxQuestion.Enabled = visible;
			this.labelQuestion.Enabled = visible;
			this.panelFeatures.Enabled = visible;
			this.panelScore.Enabled = visible;
		}

		/// <summary>
		/// Each handler below copies one control value into the matching ResultsDecision property.
		/// It is reached both from user edits and from UpdateDecision's assignments.
		/// </summary>
		private void checkBoxDisplayUserScore_CheckedChanged (object sender, EventArgs e)
		{
			this.D.DisplayUserScore = this.checkBoxDisplayUserScore.Checked;
		}

		private void checkBoxDisplayPassingScore_CheckedChanged (object sender, EventArgs e)
		{
			this.D.DisplayPassingScore = this.checkBoxDisplayPassingScore.Checked;
		}

		/// <summary>
		/// Also turns the review-responses option on or off. Unchecking review disables that option
		/// but keeps its stored value.
		/// </summary>
		private void checkBoxEnableQuizReview_CheckedChanged (object sender, EventArgs e)
		{
			this.D.EnableQuizReview = this.checkBoxEnableQuizReview.Checked;
			this.checkBoxShowResponses.Enabled = this.checkBoxEnableQuizReview.Checked;
		}

		private void checkBoxShowResponses_CheckedChanged(object sender, EventArgs e)
		{
			this.D.ShowReviewResponses = this.checkBoxShowResponses.Checked;
		}

		/// <summary>
		/// Keeps the email box enabled only while emailing is allowed. The address already stored
		/// in the decision stays as it is.
		/// </summary>
		private void checkBoxAllowEmail_CheckedChanged (object sender, EventArgs e)
		{
			this.D.AllowEmail = this.checkBoxAllowEmail.Checked;
			this.textBoxEmail.Enabled = this.checkBoxAllowEmail.Checked;
		}

		/// <summary>
		/// Enables the print-name prompt only while printing is allowed, as with the email pair
		/// above.
		/// </summary>
		private void checkBoxExAllowPrint_CheckedChanged (object sender, EventArgs e)
		{
			this.D.AllowPrint = this.checkBoxExAllowPrint.Checked;
			this.checkBoxExIncludeNameInPrint.Enabled = this.checkBoxExAllowPrint.Checked;
		}

		private void checkBoxExIncludeNameInPrint_CheckedChanged (object sender, EventArgs e)
		{
			this.D.IncludePrintName = this.checkBoxExIncludeNameInPrint.Checked;
		}

		/// <summary>
		/// Stores the text on every keystroke, so the decision always holds exactly what the box
		/// shows.
		/// </summary>
		private void textBoxEmail_TextChanged (object sender, EventArgs e)
		{
			this.D.EmailAddress = this.textBoxEmail.Text;
		}

		private void textBoxUrl_TextChanged(object sender, EventArgs e)
		{
			this.D.FinishUrl = this.textBoxUrl.Text;
		}

		/// <summary>
		/// Stores the flag first, because SetEnabledUI reads it back from the decision rather than
		/// from the checkbox.
		/// </summary>
		private void checkBoxShowSlide_CheckedChanged (object sender, EventArgs e)
		{
			this.D.DisplaySlide = this.checkBoxShowSlide.Checked;
			this.SetEnabledUI();
		}

		/// <summary>
		/// Both paint handlers hand the panel's Graphics and the header label to
		/// DrawingHelper.DrawGroupHeader to draw that section's group header.
		/// </summary>
		private void panelFinish_Paint (object sender, PaintEventArgs e)
		{
			DrawingHelper.DrawGroupHeader(e.Graphics, this.labelFinish);
		}

		private void panelQuestionLabel_Paint (object sender, PaintEventArgs e)
		{
			DrawingHelper.DrawGroupHeader(e.Graphics, this.labelQuestion);
		}

		/// <summary>
		/// Fits the question text box inside panelQuestion below the header strip, leaving a border
		/// on each side and room for the media area when it is shown.
		/// </summary>
		protected override void SizeTextBox ()
		{
			this.panelQuestion.SuspendLayout();

			int borderLeft = 2;
			int extraLeft	= 14;
			// The left and right insets are each the dock padding plus 2 for the border plus 14 of
			// extra margin, so with zero padding the box starts at X 16.
			int left		= this.panelQuestion.DockPadding.Left + borderLeft + extraLeft;
			int width		= this.panelQuestion.Width - (left + this.panelQuestion.DockPadding.Right + borderLeft + extraLeft);

			if (this.MediaVisible)
			{
				// When media is shown, the box narrows by the media width plus a 14-pixel gap. For
				// example, a 40-wide media rectangle removes 54 pixels.
				width -= this.MediaRectangle.Width + 14;
			}
			// With zero padding and the 64-high header strip, top = 0 + 64 + 2 = 66. The height is
			// then 140 - (66 + 0 + 2) = 72, matching the designer bounds.
			int top			= this.panelQuestion.DockPadding.Top + this.panelQuestionLabel.Height + borderLeft;
			int height		= this.panelQuestion.Height - (top + this.panelQuestion.DockPadding.Bottom + borderLeft);
			this.richTextBoxQuestion.Bounds = new Rectangle(left, top, width, height);

			this.panelQuestion.ResumeLayout();
		}

		/// <summary>
		/// Enables the URL box and the Test button only while "Go to URL" is chosen, and records
		/// the matching finish action.
		/// </summary>
		private void radioButtonGotoUrl_CheckedChanged (object sender, EventArgs e)
		{
			this.textBoxUrl.Enabled = this.radioButtonGotoUrl.Checked;
			this.buttonTest.Enabled = this.radioButtonGotoUrl.Checked;
			// The unchecked state stores closeWindow. This handler also runs when the
			// close-browser radio takes over the check, since the go-to-URL radio then becomes
			// unchecked.
			this.D.ResultFinishAction = this.radioButtonGotoUrl.Checked == true ? ResultFinishAction.openUrl : ResultFinishAction.closeWindow;
		}

		/// <summary>
		/// Opens whatever the URL box currently contains through Zaldaren.Web.Browser.OpenLink. The
		/// button is enabled only while "Go to URL" is selected.
		/// </summary>
		private void buttonTest_Click (object sender, EventArgs e)
		{
			Zaldaren.Web.Browser.OpenLink(this.textBoxUrl.Text);
		}
	}
}
