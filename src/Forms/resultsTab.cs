/*
 * Edits the results settings of a quiz: which scores to show, pass/fail messages with rich-text
 * formatting, and the review, e-mail and print features. The constructor saves each movable
 * control's designer location and the panel height in their Tag properties. SetSurveyUI uses those
 * saved values to shift the controls up or put them back. One formatting toolbar is attached to
 * whichever message box has focus. Message text is kept as RTF whenever it changes and is written
 * back into the boxes on load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren;
using Zaldaren.Quizmaker;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	public class resultsTab : Zaldaren.Quizmaker.Forms.basePropertiesTab
	{
		private Zaldaren.Windows.Forms.PanelEx panelExDisplayResults;
		private Zaldaren.Windows.Forms.PanelEx panelExFeatures;
		private Zaldaren.Windows.Forms.LabelEx labelExDisplayResults;
		private Zaldaren.Windows.Forms.LabelEx labelExFeatures;
		private FormattingControlEx formattingControl1;
		private Zaldaren.Windows.Forms.LabelEx labelExFailMessage;
		private Zaldaren.Windows.Forms.LabelEx labelExPassMessage;
		private CheckBoxEx checkBoxDisplayPassFail;
		private CheckBoxEx checkBoxDisplayPassingScore;
		private CheckBoxEx checkBoxDisplayUserScore;
		private Zaldaren.Windows.Forms.Spelling.TextBoxEx textBoxEmail;
		private CheckBoxEx checkBoxExIncludeNameInPrint;
		private CheckBoxEx checkBoxAllowEmail;
		private CheckBoxEx checkBoxExAllowPrint;
		private CheckBoxEx checkBoxEnableQuizReview;
		private RichTextBoxEx richTextBoxFailMessage;
		private RichTextBoxEx richTextBoxPassMessage;
		private System.ComponentModel.Container components = null;

		private string labelExText = string.Empty;
		private string failMessage = string.Empty;
		private string passMessage = string.Empty;

		public resultsTab(Zaldaren.Quizmaker.Project.Quiz quiz) : base(quiz)
		{
			InitializeComponent();
			panelExDisplayResults.Paint += new PaintEventHandler(panelExDisplayResults_Paint);
			panelExFeatures.Paint += new PaintEventHandler(panelExFeatures_Paint);
			checkBoxDisplayPassFail.CheckedChanged += new EventHandler(checkBoxDisplayPassFail_CheckedChanged);
			checkBoxExAllowPrint.CheckedChanged += new EventHandler(checkBoxExAllowPrint_CheckedChanged);
			checkBoxAllowEmail.CheckedChanged += new EventHandler(checkBoxAllowEmail_CheckedChanged);

			// Saves each control's designer location in its Tag, which SetSurveyUI reads back and
			// casts to Point. This must run after InitializeComponent and before any SetSurveyUI
			// call, and the array must list the same controls as the one in SetSurveyUI.
			foreach(Control c in new Control[] {checkBoxDisplayPassFail, formattingControl1, 
				labelExPassMessage, richTextBoxPassMessage, labelExFailMessage, 
				richTextBoxFailMessage} )
			{
				c.Tag = c.Location;
			}
			// Saves the designer height, 248, as a boxed int so that leaving survey mode can
			// restore it.
			panelExDisplayResults.Tag = panelExDisplayResults.Height;

			// Keeps the normal pass-message label text, because survey mode replaces it.
			labelExText = labelExPassMessage.Text;

			richTextBoxPassMessage.Enter += new EventHandler(richTextBox_Enter);
			richTextBoxFailMessage.Enter += new EventHandler(richTextBox_Enter);
			richTextBoxFailMessage.Leave += new EventHandler(richTextBox_Leave);
			richTextBoxPassMessage.Leave += new EventHandler(richTextBox_Leave);
			richTextBoxFailMessage.TextChanged += new EventHandler(richTextBoxFailMessage_TextChanged);
			richTextBoxPassMessage.TextChanged += new EventHandler(richTextBoxPassMessage_TextChanged);

			SetData();
		}
		public resultsTab() : this(null)
		{
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.panelExDisplayResults = new Zaldaren.Windows.Forms.PanelEx();
			this.labelExFailMessage = new Zaldaren.Windows.Forms.LabelEx();
			this.labelExPassMessage = new Zaldaren.Windows.Forms.LabelEx();
			this.richTextBoxFailMessage = new RichTextBoxEx();
			this.richTextBoxPassMessage = new RichTextBoxEx();
			this.formattingControl1 = new FormattingControlEx();
			this.checkBoxDisplayPassFail = new CheckBoxEx();
			this.checkBoxDisplayPassingScore = new CheckBoxEx();
			this.checkBoxDisplayUserScore = new CheckBoxEx();
			this.labelExDisplayResults = new Zaldaren.Windows.Forms.LabelEx();
			this.panelExFeatures = new Zaldaren.Windows.Forms.PanelEx();
			this.textBoxEmail = new Zaldaren.Windows.Forms.Spelling.TextBoxEx();
			this.checkBoxExIncludeNameInPrint = new CheckBoxEx();
			this.checkBoxAllowEmail = new CheckBoxEx();
			this.checkBoxExAllowPrint = new CheckBoxEx();
			this.checkBoxEnableQuizReview = new CheckBoxEx();
			this.labelExFeatures = new Zaldaren.Windows.Forms.LabelEx();
			this.panelExTop.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.panelExDisplayResults.SuspendLayout();
			this.panelExFeatures.SuspendLayout();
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
			this.panelMain.Controls.Add(this.panelExFeatures);
			this.panelMain.Controls.Add(this.panelExDisplayResults);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(440, 424);
			// 
			// panelExDisplayResults
			// 
			this.panelExDisplayResults.AllowHitTest = true;
			this.panelExDisplayResults.Controls.Add(this.labelExFailMessage);
			this.panelExDisplayResults.Controls.Add(this.labelExPassMessage);
			this.panelExDisplayResults.Controls.Add(this.richTextBoxFailMessage);
			this.panelExDisplayResults.Controls.Add(this.richTextBoxPassMessage);
			this.panelExDisplayResults.Controls.Add(this.formattingControl1);
			this.panelExDisplayResults.Controls.Add(this.checkBoxDisplayPassFail);
			this.panelExDisplayResults.Controls.Add(this.checkBoxDisplayPassingScore);
			this.panelExDisplayResults.Controls.Add(this.checkBoxDisplayUserScore);
			this.panelExDisplayResults.Controls.Add(this.labelExDisplayResults);
			this.panelExDisplayResults.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelExDisplayResults.Location = new System.Drawing.Point(0, 0);
			this.panelExDisplayResults.Name = "panelExDisplayResults";
			this.panelExDisplayResults.Size = new System.Drawing.Size(440, 248);
			this.panelExDisplayResults.TabIndex = 0;
			// 
			// labelExFailMessage
			// 
			this.labelExFailMessage.Command = null;
			this.labelExFailMessage.Enabled = false;
			this.labelExFailMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExFailMessage.Location = new System.Drawing.Point(24, 176);
			this.labelExFailMessage.Name = "labelExFailMessage";
			this.labelExFailMessage.Size = new System.Drawing.Size(240, 23);
			this.labelExFailMessage.TabIndex = 7;
			this.labelExFailMessage.Text = "Dis&play this message if the user fails:";
			this.labelExFailMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelExPassMessage
			// 
			this.labelExPassMessage.Command = null;
			this.labelExPassMessage.Enabled = false;
			this.labelExPassMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExPassMessage.Location = new System.Drawing.Point(24, 112);
			this.labelExPassMessage.Name = "labelExPassMessage";
			this.labelExPassMessage.Size = new System.Drawing.Size(304, 23);
			this.labelExPassMessage.TabIndex = 5;
			this.labelExPassMessage.Text = "Display &this message if the user passes:";
			this.labelExPassMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// richTextBoxFailMessage
			// 
			this.richTextBoxFailMessage.AutoWordSelection = true;
			this.richTextBoxFailMessage.Enabled = false;
			this.richTextBoxFailMessage.Location = new System.Drawing.Point(24, 200);
			this.richTextBoxFailMessage.Name = "richTextBoxFailMessage";
			this.richTextBoxFailMessage.Size = new System.Drawing.Size(392, 40);
			this.richTextBoxFailMessage.TabIndex = 8;
			this.richTextBoxFailMessage.Text = "";	
			this.richTextBoxFailMessage.UndoLength = 100;
			// 
			// richTextBoxPassMessage
			// 
			this.richTextBoxPassMessage.AutoWordSelection = true;
			this.richTextBoxPassMessage.Enabled = false;
			this.richTextBoxPassMessage.Location = new System.Drawing.Point(24, 136);
			this.richTextBoxPassMessage.Name = "richTextBoxPassMessage";
			this.richTextBoxPassMessage.Size = new System.Drawing.Size(392, 40);
			this.richTextBoxPassMessage.TabIndex = 6;
			this.richTextBoxPassMessage.Text = "";	
			this.richTextBoxPassMessage.UndoLength = 100;
			// 
			// formattingControl1
			// 
			this.formattingControl1.AllowBulletsAndNumbering = true;
			this.formattingControl1.AllowHitTest = true;
			this.formattingControl1.BackColor = System.Drawing.Color.Transparent;
			this.formattingControl1.CanHide = true;
			this.formattingControl1.DockPadding.Bottom = 14;
			this.formattingControl1.DockPadding.Left = 3;
			this.formattingControl1.DockPadding.Right = 18;
			this.formattingControl1.DockPadding.Top = 22;
			this.formattingControl1.Enabled = false;
			this.formattingControl1.ForeColor = System.Drawing.Color.Black;
			this.formattingControl1.Location = new System.Drawing.Point(24, 88);
			this.formattingControl1.Name = "formattingControl1";
			this.formattingControl1.RichTextBox = null;
			this.formattingControl1.Size = new System.Drawing.Size(400, 24);
			this.formattingControl1.TabIndex = 4;
			// 
			// checkBoxDisplayPassFail
			// 
			this.checkBoxDisplayPassFail.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxDisplayPassFail.Location = new System.Drawing.Point(24, 64);
			this.checkBoxDisplayPassFail.Name = "checkBoxDisplayPassFail";
			this.checkBoxDisplayPassFail.Size = new System.Drawing.Size(184, 22);
			this.checkBoxDisplayPassFail.TabIndex = 3;
			this.checkBoxDisplayPassFail.Text = "Di&splay pass/fail messages";
			this.checkBoxDisplayPassFail.Tooltip = "";
			// 
			// checkBoxDisplayPassingScore
			// 
			this.checkBoxDisplayPassingScore.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxDisplayPassingScore.Location = new System.Drawing.Point(200, 40);
			this.checkBoxDisplayPassingScore.Name = "checkBoxDisplayPassingScore";
			this.checkBoxDisplayPassingScore.Size = new System.Drawing.Size(144, 22);
			this.checkBoxDisplayPassingScore.TabIndex = 2;
			this.checkBoxDisplayPassingScore.Text = "D&isplay passing score";
			this.checkBoxDisplayPassingScore.Tooltip = "";
			// 
			// checkBoxDisplayUserScore
			// 
			this.checkBoxDisplayUserScore.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxDisplayUserScore.Location = new System.Drawing.Point(24, 40);
			this.checkBoxDisplayUserScore.Name = "checkBoxDisplayUserScore";
			this.checkBoxDisplayUserScore.Size = new System.Drawing.Size(144, 22);
			this.checkBoxDisplayUserScore.TabIndex = 1;
			this.checkBoxDisplayUserScore.Text = "&Display user score";
			this.checkBoxDisplayUserScore.Tooltip = "";
			// 
			// labelExDisplayResults
			// 
			this.labelExDisplayResults.Command = null;
			this.labelExDisplayResults.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExDisplayResults.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelExDisplayResults.Location = new System.Drawing.Point(24, 8);
			this.labelExDisplayResults.Name = "labelExDisplayResults";
			this.labelExDisplayResults.TabIndex = 0;
			this.labelExDisplayResults.Text = "Display Results";
			this.labelExDisplayResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelExFeatures
			// 
			this.panelExFeatures.AllowHitTest = true;
			this.panelExFeatures.Controls.Add(this.textBoxEmail);
			this.panelExFeatures.Controls.Add(this.checkBoxExIncludeNameInPrint);
			this.panelExFeatures.Controls.Add(this.checkBoxAllowEmail);
			this.panelExFeatures.Controls.Add(this.checkBoxExAllowPrint);
			this.panelExFeatures.Controls.Add(this.checkBoxEnableQuizReview);
			this.panelExFeatures.Controls.Add(this.labelExFeatures);
			this.panelExFeatures.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelExFeatures.Location = new System.Drawing.Point(0, 248);
			this.panelExFeatures.Name = "panelExFeatures";
			this.panelExFeatures.Size = new System.Drawing.Size(440, 136);
			this.panelExFeatures.TabIndex = 1;
			// 
			// labelExFeatures
			// 
			this.labelExFeatures.Command = null;
			this.labelExFeatures.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExFeatures.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelExFeatures.Location = new System.Drawing.Point(24, 8);
			this.labelExFeatures.Name = "labelExFeatures";
			this.labelExFeatures.TabIndex = 0;
			this.labelExFeatures.Text = "Features";
			this.labelExFeatures.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxEmail
			// 
			this.textBoxEmail.AutoSize = true;
			this.textBoxEmail.AutoWordSelection = true;
			this.textBoxEmail.Enabled = false;
			this.textBoxEmail.Location = new System.Drawing.Point(200, 65);
			this.textBoxEmail.Multiline = false;
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.Size = new System.Drawing.Size(192, 20);
			this.textBoxEmail.TabIndex = 3;
			this.textBoxEmail.Text = "";	
			this.textBoxEmail.UndoLength = 100;
			// 
			// checkBoxExIncludeNameInPrint
			// 
			this.checkBoxExIncludeNameInPrint.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxExIncludeNameInPrint.Enabled = false;
			this.checkBoxExIncludeNameInPrint.Location = new System.Drawing.Point(40, 112);
			this.checkBoxExIncludeNameInPrint.Name = "checkBoxExIncludeNameInPrint";
			this.checkBoxExIncludeNameInPrint.Size = new System.Drawing.Size(168, 22);
			this.checkBoxExIncludeNameInPrint.TabIndex = 5;
			this.checkBoxExIncludeNameInPrint.Text = "I&nclude user's name";
			this.checkBoxExIncludeNameInPrint.Tooltip = "";
			// 
			// checkBoxAllowEmail
			// 
			this.checkBoxAllowEmail.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxAllowEmail.Location = new System.Drawing.Point(24, 64);
			this.checkBoxAllowEmail.Name = "checkBoxAllowEmail";
			this.checkBoxAllowEmail.Size = new System.Drawing.Size(224, 22);
			this.checkBoxAllowEmail.TabIndex = 2;
			this.checkBoxAllowEmail.Text = "A&llow user to e-mail results to:";
			this.checkBoxAllowEmail.Tooltip = "";
			// 
			// checkBoxExAllowPrint
			// 
			this.checkBoxExAllowPrint.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxExAllowPrint.Location = new System.Drawing.Point(24, 88);
			this.checkBoxExAllowPrint.Name = "checkBoxExAllowPrint";
			this.checkBoxExAllowPrint.Size = new System.Drawing.Size(184, 22);
			this.checkBoxExAllowPrint.TabIndex = 4;
			this.checkBoxExAllowPrint.Text = "All&ow user to print results";
			this.checkBoxExAllowPrint.Tooltip = "";
			// 
			// checkBoxEnableQuizReview
			// 
			this.checkBoxEnableQuizReview.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxEnableQuizReview.Location = new System.Drawing.Point(24, 40);
			this.checkBoxEnableQuizReview.Name = "checkBoxEnableQuizReview";
			this.checkBoxEnableQuizReview.Size = new System.Drawing.Size(152, 22);
			this.checkBoxEnableQuizReview.TabIndex = 1;
			this.checkBoxEnableQuizReview.Text = "&Enable 'Quiz Review'";
			this.checkBoxEnableQuizReview.Tooltip = "";
			// 
			// resultsTab
			// 
			this.Name = "resultsTab";
			this.Size = new System.Drawing.Size(440, 432);
			this.panelExTop.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.panelExDisplayResults.ResumeLayout(false);
			this.panelExFeatures.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
		void SetData()
		{

		}


		public override void PersistSettings()
		{
			base.PersistSettings ();
		}

		/// <summary>
		/// Survey mode hides the score check boxes and the fail message, then moves the remaining
		/// display controls up into the gap.
		/// </summary>
		protected override void SetSurveyUI(bool survey)
		{
			base.SetSurveyUI (survey);
		
			panelExDisplayResults.SuspendLayout ();
			
			checkBoxDisplayUserScore.Visible = !survey;
			checkBoxDisplayPassingScore.Visible = !survey;
			labelExFailMessage.Visible = !survey;
			richTextBoxFailMessage.Visible = !survey;

			Control[] controls = new Control[] {checkBoxDisplayPassFail, formattingControl1, 
												   labelExPassMessage, richTextBoxPassMessage, labelExFailMessage, 
												   richTextBoxFailMessage} ;
			Point p;
			if ( survey )
			{
				foreach( Control c in controls )
				{
					p = (Point)c.Tag;
					// Works from the saved designer position, not the current Top, so calling this
					// twice never moves a control twice. For example, the pass/fail check box at Y
					// 64 moves up by the user-score check box height (22) to 42.
					c.Top = p.Y - checkBoxDisplayUserScore.Height;
				}
			
				// With the pass message box moved from 136 to 114 and 40 high, its Bottom is 154,
				// so the panel becomes 162 high.
				panelExDisplayResults.Height = richTextBoxPassMessage.Bottom + 8;
				labelExPassMessage.Text = "&When user completes the survey, 'Finish' button:";

			}
			else
			{
				foreach( Control c in controls )
					c.Location = (Point)c.Tag;

				// Unboxes the int that the constructor stored in the panel's Tag.
				panelExDisplayResults.Height = (int)panelExDisplayResults.Tag;
				labelExPassMessage.Text = labelExText;

			}

			panelExDisplayResults.ResumeLayout ();
		}

		private void panelExDisplayResults_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Zaldaren.Drawing.DrawingHelper.DrawGroupHeader (e.Graphics, labelExDisplayResults);
		}

		private void panelExFeatures_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Zaldaren.Drawing.DrawingHelper.DrawGroupHeader (e.Graphics, labelExFeatures);
		}

		private void checkBoxExAllowPrint_CheckedChanged(object sender, EventArgs e)
		{
			checkBoxExIncludeNameInPrint.Enabled = checkBoxExAllowPrint.Checked;
		}

		/// <summary>
		/// Enables or disables only the message labels and boxes. The formatting toolbar is enabled
		/// separately when a box gains focus.
		/// </summary>
		private void checkBoxDisplayPassFail_CheckedChanged(object sender, EventArgs e)
		{
			bool enable = checkBoxDisplayPassFail.Checked;

			labelExPassMessage.Enabled = enable;
			labelExFailMessage.Enabled = enable;
			richTextBoxFailMessage.Enabled = enable;
			richTextBoxPassMessage.Enabled = enable;

		}

		private void richTextBox_Enter(object sender, EventArgs e)
		{
			formattingControl1.Enabled = true;
			// Only the two message boxes subscribe to this handler, so the cast holds.
			formattingControl1.RichTextBox = (RichTextBoxEx)sender;
		}

		private void richTextBox_Leave(object sender, EventArgs e)
		{
			// If focus moved into the formatting toolbar itself, for example to click a button,
			// the toolbar stays attached so it still acts on the box that was just left.
			if (!formattingControl1.ContainsFocus)
			{
				formattingControl1.Enabled = false;
				formattingControl1.RichTextBox = null;
			}

		}

		private void checkBoxAllowEmail_CheckedChanged(object sender, EventArgs e)
		{
			textBoxEmail.Enabled = checkBoxAllowEmail.Checked;
		}



		private void richTextBoxFailMessage_TextChanged(object sender, EventArgs e)
		{
			// Caches the RTF so that OnLoad can write it back into the box.
			failMessage = richTextBoxFailMessage.RtfText;
		}

		private void richTextBoxPassMessage_TextChanged(object sender, EventArgs e)
		{
			passMessage = richTextBoxPassMessage.RtfText;
		}

		/// <summary>
		/// Both cached messages start empty and are filled only by the TextChanged handlers.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			richTextBoxFailMessage.Rtf = failMessage;
			richTextBoxPassMessage.RtfText = passMessage;
		}

	}
}
