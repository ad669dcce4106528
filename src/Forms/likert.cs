/*
 * Edits Likert decisions: statements go in a ten-row grid, and a Scale button opens the
 * LikertScaleLabels dialog on the decision's LikertScale. After OK, the dialog's scale is added to
 * the current slide's history and PersistScale is called, both inside one "Edit Scale" transaction
 * that encloses the dialog's own transaction. A showingscaleui flag stops the dialog from being
 * opened again while it is up, including through spelling focus. When the spelling context is an
 * Answer, spelling focus opens the dialog and passes it the spelling block and context so that it
 * lands on the matching label.
 */
namespace Zaldaren.Quizmaker.Forms {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design;
	using Zaldaren.Design.Shapes;
	using Zaldaren.Design.Shapes.Controls;
	using Zaldaren.Design.Shapes.Decisions;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Quizmaker.Project;
	using Zaldaren.Resources;
	using Zaldaren.Windows.Forms;
	using Zaldaren.Windows.Forms.Spelling;

	public class likert : Zaldaren.Design.UI.Decision.DecisionBase {

		private ZaldarenButton imageButtonScale;
		private PanelEx panelScale;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True while the scale dialog is open; it blocks re-entry from the button and from
		/// spelling focus.
		/// </summary>
		private bool showingscaleui = false;

		public likert() {
			InitializeComponent();
			this.DecisionTypeTitle = "Likert Scale";
			this.labelEnterChoices.Text = "EN&TER THE STATEMENTS:";
			this.labelQuestion.Text = "E&NTER THE INSTRUCTIONS:";
			this.imageButtonScale.Click += new EventHandler( imageButtonScale_Click );
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.imageButtonScale = new Zaldaren.Windows.Forms.ZaldarenButton();
			this.panelScale = new Zaldaren.Windows.Forms.PanelEx();
			this.panelQuestion.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelFill.SuspendLayout();
			this.panelQuestionLabel.SuspendLayout();
			this.panelChoicesLabel.SuspendLayout();
			this.panelScale.SuspendLayout();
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
			this.panelFill.Controls.Add(this.panelScale);
			this.panelFill.Name = "panelFill";
			this.panelFill.Controls.SetChildIndex(this.panelChoicesLabel, 0);
			this.panelFill.Controls.SetChildIndex(this.panelScale, 0);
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
			// imageButtonScale
			// 
			this.imageButtonScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.imageButtonScale.BackColor = System.Drawing.Color.White;
			this.imageButtonScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imageButtonScale.Location = new System.Drawing.Point(580, 8);
			this.imageButtonScale.Name = "imageButtonScale";
			this.imageButtonScale.Size = new System.Drawing.Size(80, 23);
			this.imageButtonScale.TabIndex = 8;
			this.imageButtonScale.Text = "&Scale...";
			// 
			// panelScale
			// 
			this.panelScale.Controls.Add(this.imageButtonScale);
			this.panelScale.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelScale.Location = new System.Drawing.Point(0, 163);
			this.panelScale.Name = "panelScale";
			this.panelScale.Size = new System.Drawing.Size(660, 32);
			this.panelScale.TabIndex = 2;
			// 
			// likert
			// 
			this.DockPadding.Bottom = 8;
			this.DockPadding.Left = 14;
			this.DockPadding.Right = 14;
			this.DockPadding.Top = 4;
			this.Name = "likert";
			this.panelQuestion.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelFill.ResumeLayout(false);
			this.panelQuestionLabel.ResumeLayout(false);
			this.panelChoicesLabel.ResumeLayout(false);
			this.panelScale.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Replaces the base grid setup outright, with ten fixed rows and one statement column, and
		/// marks the decision as a survey.
		/// </summary>
		protected override void InitGridList() {
			//override base class.  don't call base.InitGridList.

			GridList grid = this.gridList as GridList;
			grid.UseFixedRowCount = true;
			grid.FixedRowCount = 10;

			//get the columns
			GridListColumn gridColumnLabel = new GridListColumn( "Statement", "decisionText", GridListItemDisplayType.EditConverted, 50, true );
			gridColumnLabel.DeleteItemOnNull = true;
			gridColumnLabel.FirstRowNullText = StockResources.GetString(StockStrings.TypeAStatement);
			
			GridListColumn[] gridCols = new GridListColumn[] { gridColumnLabel };
			grid.Columns = gridCols;
			this.IsSurvey = true;
		}

		/// <summary>
		/// Returns at once while the dialog is open; otherwise, after the base focusing, an Answer
		/// context opens the scale dialog in spelling mode.
		/// </summary>
		protected override void FocusSpellingContext() {
			if (this.showingscaleui) return;

			base.FocusSpellingContext();

		    if (this.Decision == null) return;

			if (this.SpellingContext != null) {
				Answer answer = this.SpellingContext as Answer;
				if (answer != null) {
					this.ShowLikertScaleUI(true);
				}
			}
		}
		
		private void ShowLikertScaleUI(bool inSpellingContext) {
			try {
				if (this.showingscaleui) return;
				
				this.showingscaleui = true;

				using (LikertScaleLabels scale = new LikertScaleLabels()) {
					// The decision must be a Likert, or the as-cast yields null and the
					// LikertScale access throws.
					scale.LikertScale = (this.Decision as Likert).LikertScale;
					if (inSpellingContext) {
						scale.SpellingBlock = this.SpellingBlock;
						scale.SpellingContext = this.SpellingContext;
					}
					if ( scale.ShowDialog(this.ParentForm) == DialogResult.OK ) {
						Zaldaren.Design.Project.CurrentSlide.History.BeginTransaction("Edit Scale");
						try {
							// The scale is added to the slide history before PersistScale changes
							// it, within the same transaction.
							Zaldaren.Design.Project.CurrentSlide.History.Add( scale.LikertScale );
							scale.PersistScale();
						} finally {
							Zaldaren.Design.Project.CurrentSlide.History.Commit();
						}
					}
				}
			} finally {
				// Clears the flag even when the dialog or persisting throws, so the Scale button
				// keeps working.
				this.showingscaleui = false;
			}
		}

		private void imageButtonScale_Click(object sender, EventArgs e) {
			this.ShowLikertScaleUI(false);
		}
    }
}
