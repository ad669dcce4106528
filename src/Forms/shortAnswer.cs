/*
 * Editor panel for short-answer questions, built on the fill-in-the-blank panel with its
 * case-sensitivity option hidden. Instead of an answer grid it shows a centred note about the
 * 256-character limit, and the question is marked as a survey.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Drawing;
using Zaldaren.Resources;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for shortAnswer.
	/// </summary>
	public class shortAnswer : fillBlank
	{
		private System.ComponentModel.Container components = null;
		public shortAnswer()
		{
			InitializeComponent();
			panelCaseSensitive.Hide();
			DecisionTypeTitle = "Short Answer";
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
			this.panelQuestion.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelFill.SuspendLayout();
			this.panelQuestionLabel.SuspendLayout();
			this.panelChoicesLabel.SuspendLayout();
			
			this.SuspendLayout();
			// 
			// panelCaseSensitive
			// 
			this.panelCaseSensitive.Location = new System.Drawing.Point(0, 163);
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
			this.panelFill.Name = "panelFill";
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
			// shortAnswer
			// 
			this.DockPadding.Bottom = 8;
			this.DockPadding.Left = 14;
			this.DockPadding.Right = 14;
			this.DockPadding.Top = 4;
			this.Name = "shortAnswer";
			this.panelQuestion.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelFill.ResumeLayout(false);
			this.panelQuestionLabel.ResumeLayout(false);
			this.panelChoicesLabel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		protected override void InitGridList()
		{
			// base.InitGridList is not called, so the fill-in-the-blank answer columns are not set
			// up here; the note label docks to fill the space the grid leaves.
			gridList.Hide();
			labelEnterChoices.Text = "Short answer responses can be up to 256 characters long. To allow longer responses, use the Essay question.";
			labelEnterChoices.Dock = DockStyle.Fill;
			labelEnterChoices.TextAlign = ContentAlignment.MiddleCenter;
			IsSurvey = true;
		}
	}
}
