/*
 * Editor panel for essay questions, built on the short-answer panel. It hides that panel's prompt
 * and case-sensitivity option and adds a spin box for the decision's MaxEssayChars. UpdateDecision
 * copies the stored limit into the spin box, and the spin box's handler writes edits back with the
 * inherited updating flag set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Resources;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for essay.
	/// </summary>
	public class essay : shortAnswer
	{
		private SpinButtonEx spinButtonExEssayMax;
		private LabelEx labelExEssayMaxChars;
		private System.ComponentModel.Container components = null;
		public essay()
		{
			InitializeComponent();
			DecisionTypeTitle = "Essay";

			labelEnterChoices.Hide();
			panelCaseSensitive.Hide();

			// These bounds replace the 1 to 9999999 range set in InitializeComponent, so 0 to
			// 100000000 is the range in force.
			spinButtonExEssayMax.Maximum = 100000000F;
			spinButtonExEssayMax.Minimum = 0F;
			spinButtonExEssayMax.ValueChanged += new EventHandler(spinButtonExEssayMax_ValueChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.spinButtonExEssayMax = new SpinButtonEx();
			this.labelExEssayMaxChars = new LabelEx();
			this.panelQuestion.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelFill.SuspendLayout();
			this.panelQuestionLabel.SuspendLayout();
			this.panelChoicesLabel.SuspendLayout();
			this.spinButtonExEssayMax.BeginInit();
			
			this.SuspendLayout();
			// 
			// panelCaseSensitive
			// 
			this.panelCaseSensitive.Location = new System.Drawing.Point(0, 202);
			this.panelCaseSensitive.Name = "panelCaseSensitive";
			this.panelCaseSensitive.Size = new System.Drawing.Size(660, 32);
			// 
			// richTextBoxQuestion
			// 
			this.richTextBoxQuestion.Name = "richTextBoxQuestion";
			// 
			// panelQuestion
			// 
			this.panelQuestion.Name = "panelQuestion";
			// 
			// labelQuestion
			// 
			this.labelQuestion.Name = "labelQuestion";
			// 
			// panelBottom
			// 
			this.panelBottom.Name = "panelBottom";
			// 
			// panelFill
			// 
			this.panelFill.Controls.Add(this.spinButtonExEssayMax);
			this.panelFill.Controls.Add(this.labelExEssayMaxChars);
			this.panelFill.Name = "panelFill";
			this.panelFill.Controls.SetChildIndex(this.panelChoicesLabel, 0);
			this.panelFill.Controls.SetChildIndex(this.panelCaseSensitive, 0);
			this.panelFill.Controls.SetChildIndex(this.labelExEssayMaxChars, 0);
			this.panelFill.Controls.SetChildIndex(this.gridList, 0);
			this.panelFill.Controls.SetChildIndex(this.spinButtonExEssayMax, 0);
			// 
			// gridList
			// 
			this.gridList.Dock = System.Windows.Forms.DockStyle.None;
			this.gridList.DockPadding.All = 2;
			this.gridList.Location = new System.Drawing.Point(8, 80);
			this.gridList.Name = "gridList";
			this.gridList.ShowHeader = true;
			this.gridList.ShowScrollbar = true;
			this.gridList.Size = new System.Drawing.Size(672, 64);
			// 
			// labelEnterChoices
			// 
			this.labelEnterChoices.Dock = System.Windows.Forms.DockStyle.None;
			this.labelEnterChoices.Location = new System.Drawing.Point(8, 48);
			this.labelEnterChoices.Name = "labelEnterChoices";
			this.labelEnterChoices.Size = new System.Drawing.Size(672, 23);
			// 
			// gridListFeedback
			// 
			this.gridListFeedback.DockPadding.All = 2;
			this.gridListFeedback.Name = "gridListFeedback";
			// 
			// panelQuestionLabel
			// 
			this.panelQuestionLabel.Name = "panelQuestionLabel";
			// 
			// panelChoicesLabel
			// 
			this.panelChoicesLabel.Location = new System.Drawing.Point(0, 0);
			this.panelChoicesLabel.Name = "panelChoicesLabel";
			this.panelChoicesLabel.Size = new System.Drawing.Size(660, 30);
			// 
			// panelBottomLabel
			// 
			this.panelBottomLabel.Name = "panelBottomLabel";
			// 
			// spinButtonExEssayMax
			// 
			this.spinButtonExEssayMax.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinButtonExEssayMax.DecimalPlaces = 0;
			this.spinButtonExEssayMax.FlatStyle = FlatStyle.Flat;
			this.spinButtonExEssayMax.Indeterminate = false;
			this.spinButtonExEssayMax.Location = new System.Drawing.Point(184, 8);
			this.spinButtonExEssayMax.Maximum = 9999999F;
			this.spinButtonExEssayMax.Minimum = 1F;
			this.spinButtonExEssayMax.Name = "spinButtonExEssayMax";
			this.spinButtonExEssayMax.PostFix = "";
			this.spinButtonExEssayMax.TabIndex = 2;
			this.spinButtonExEssayMax.TabStop = false;
			this.spinButtonExEssayMax.Text = "spinButtonEx1";
			this.spinButtonExEssayMax.Value = 1F;
			// 
			// labelExEssayMaxChars
			// 
			this.labelExEssayMaxChars.FlatStyle = FlatStyle.System;
			this.labelExEssayMaxChars.Location = new System.Drawing.Point(8, 8);
			this.labelExEssayMaxChars.Name = "labelExEssayMaxChars";
			this.labelExEssayMaxChars.ShadowColor = System.Drawing.Color.White;
			this.labelExEssayMaxChars.Size = new System.Drawing.Size(192, 23);
			this.labelExEssayMaxChars.TabIndex = 3;
			this.labelExEssayMaxChars.Text = "&Maximum number of characters:";
			this.labelExEssayMaxChars.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// essay
			// 
			this.DockPadding.Bottom = 8;
			this.DockPadding.Left = 14;
			this.DockPadding.Right = 14;
			this.DockPadding.Top = 4;
			this.Name = "essay";
			this.panelQuestion.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelFill.ResumeLayout(false);
			this.panelQuestionLabel.ResumeLayout(false);
			this.panelChoicesLabel.ResumeLayout(false);
			this.spinButtonExEssayMax.EndInit();

			this.ResumeLayout(false);

		}

		protected override void InitGridList()
		{
			base.InitGridList ();
		}

		public override void UpdateDecision(HistoryEventArgs e)
		{
			base.UpdateDecision (e);

			// updating is true only inside the spin box handler, so a refresh raised while that
			// handler writes the limit does not reset the spin box.
			if (Decision != null && !updating)
			{
				float val = (Decision as FillInBlank).MaxEssayChars;
				spinButtonExEssayMax.Value = val;
			}
		}

		private void spinButtonExEssayMax_ValueChanged(object sender, EventArgs e)
		{
			updating = true;
			(Decision as FillInBlank).MaxEssayChars = (int) spinButtonExEssayMax.Value;
			updating = false;
		}
	}
}
