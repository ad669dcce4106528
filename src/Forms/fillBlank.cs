/*
 * Editor panel for fill-in-the-blank questions: a grid of acceptable answers plus a checkbox for
 * case-sensitive matching, both tied to a FillInBlank decision. UpdateDecision copies
 * CaseSensitive into the checkbox, and the checkbox handler writes it back. Either step does
 * nothing when the decision is not a FillInBlank. The case-sensitivity panel is protected, and the
 * short-answer panel hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Drawing;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Resources;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for fillBlank.
	/// </summary>
	public class fillBlank : Zaldaren.Design.UI.Decision.DecisionBase
	{
		protected PanelEx panelCaseSensitive;
		private CheckBoxEx checkBoxCaseSensitive;
		
		private System.ComponentModel.Container components = null;
		public fillBlank()
		{
			InitializeComponent();
			DecisionTypeTitle = "Fill in the Blank";
			checkBoxCaseSensitive.CheckedChanged += new EventHandler(checkBoxCaseSensitive_CheckedChanged);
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
			this.panelCaseSensitive = new PanelEx();
			this.checkBoxCaseSensitive = new CheckBoxEx();
			this.panelQuestion.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelFill.SuspendLayout();
			this.panelQuestionLabel.SuspendLayout();
			this.panelChoicesLabel.SuspendLayout();
			this.panelCaseSensitive.SuspendLayout();
			
			this.SuspendLayout();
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
			this.panelFill.Controls.Add(this.panelCaseSensitive);
			this.panelFill.Name = "panelFill";
			this.panelFill.Controls.SetChildIndex(this.panelChoicesLabel, 0);
			this.panelFill.Controls.SetChildIndex(this.panelCaseSensitive, 0);
			this.panelFill.Controls.SetChildIndex(this.gridList, 0);
			// 
			// gridList
			// 
			this.gridList.DockPadding.All = 2;
			this.gridList.Name = "gridList";
			this.gridList.Size = new System.Drawing.Size(660, 133);
			// 
			// labelEnterChoices
			// 
			this.labelEnterChoices.Name = "labelEnterChoices";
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
			this.panelChoicesLabel.Name = "panelChoicesLabel";
			// 
			// panelBottomLabel
			// 
			this.panelBottomLabel.Name = "panelBottomLabel";
			// 
			// panelCaseSensitive
			// 
			this.panelCaseSensitive.Controls.Add(this.checkBoxCaseSensitive);
			this.panelCaseSensitive.Dock = DockStyle.Bottom;
			this.panelCaseSensitive.Location = new System.Drawing.Point(0, 163);
			this.panelCaseSensitive.Name = "panelCaseSensitive";
			this.panelCaseSensitive.Size = new System.Drawing.Size(660, 32);
			this.panelCaseSensitive.TabIndex = 2;
			// 
			// checkBoxCaseSensitive
			// 
			this.checkBoxCaseSensitive.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxCaseSensitive.Location = new System.Drawing.Point(8, 4);
			this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
			this.checkBoxCaseSensitive.Size = new System.Drawing.Size(176, 24);
			this.checkBoxCaseSensitive.TabIndex = 0;
			this.checkBoxCaseSensitive.Text = "&Answers are case sensitive";
			this.checkBoxCaseSensitive.Tooltip = "";
			// 
			// fillBlank
			// 
			this.DockPadding.Bottom = 8;
			this.DockPadding.Left = 14;
			this.DockPadding.Right = 14;
			this.DockPadding.Top = 4;
			this.Name = "fillBlank";
			this.panelQuestion.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelFill.ResumeLayout(false);
			this.panelQuestionLabel.ResumeLayout(false);
			this.panelChoicesLabel.ResumeLayout(false);
			this.panelCaseSensitive.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		protected override void InitGridList()
		{
			// The grid keeps a fixed count of 10 rows and turns off drag reordering of answers.
			gridList.UseFixedRowCount = true;
			gridList.FixedRowCount = 10;
			gridList.AllowDragDrop = false;

			GridListColumn gridListColumnDecision = new GridListColumn("Acceptable Answers", "decisionText", GridListItemDisplayType.Text, 50, true);
			gridListColumnDecision.MaxTextLength = 256;
			// Each answer is limited to 256 characters, clearing a cell's text deletes its row,
			// and the first empty row shows the stock example answer as its placeholder.
			gridListColumnDecision.DeleteItemOnNull = true;
			gridListColumnDecision.FirstRowNullText = StockResources.GetString(StockStrings.ExampleAnswer);

			GridListColumn gridListColumnFeedback = new GridListColumn("Feedback", "decisionFeedback", GridListItemDisplayType.RtfText, 250, true);
			gridListColumnFeedback.Visible = false;
			gridListColumnFeedback.HasButton = true;

			GridListColumn pointsColumn = new GridListColumn("Points", "decisionPoints", GridListItemDisplayType.Integer, 60, false);
			pointsColumn.CenterText = true;
			pointsColumn.Visible = false;

			// Survey questions get only the answer column; otherwise the feedback and points
			// columns are added as well, though both start hidden.
			if (IsSurvey)
			{
				gridList.Columns = new GridListColumn[] {gridListColumnDecision};
			}
			else
			{
				gridList.Columns = new GridListColumn[] {gridListColumnDecision, gridListColumnFeedback, pointsColumn};
			}
		}

		public override void UpdateDecision(HistoryEventArgs e)
		{
			base.UpdateDecision (e);

			FillInBlank fillIn = Decision as FillInBlank;
			if (fillIn != null)
			{
				checkBoxCaseSensitive.Checked = fillIn.CaseSensitive;
			}
		}

		private void checkBoxCaseSensitive_CheckedChanged(object sender, EventArgs e)
		{
			FillInBlank fillIn = Decision as FillInBlank;
			if (fillIn != null)
			{
				fillIn.CaseSensitive = checkBoxCaseSensitive.Checked;
			}
		}
	}
}
