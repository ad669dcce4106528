/*
 * Numeric editor: it hides the base choice grid and its labels and fills the panel with a
 * NumericControl instead. On each UpdateDecision, the control is bound to the current slide as a
 * NumericQuestion. For Survey decisions the form also hides the control and shows a fixed How Many
 * message. Feedback and points toggles are passed to the control, which uses only the answer-level
 * points flag.
 */
namespace Zaldaren.Quizmaker.Forms {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Windows.Forms;
	using Zaldaren.Design;
	using Zaldaren.Design.Shapes;
	using Zaldaren.Design.Shapes.Controls;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Quizmaker.Project;

	public class numeric : Zaldaren.Design.UI.Decision.DecisionBase {

		private System.ComponentModel.Container components = null;

		private NumericControl numericControl;

		public numeric() {
			InitializeComponent();
			this.DecisionTypeTitle = "Numeric";
			this.labelEnterChoices.Hide();
			this.gridList.Hide();
			this.panelChoicesLabel.Hide();
			this.numericControl = new NumericControl();
			this.numericControl.Dock = DockStyle.Fill;
			// Scrolling lets the filled control be reached when the panel is smaller than it.
			this.panelFill.AutoScroll = true;
			this.panelFill.Controls.Add( this.numericControl );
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public override void UpdateDecision(HistoryEventArgs e) {
			base.UpdateDecision(e);
			if (this.Decision == null) return;

			// For a survey (How Many) the control is hidden and a fixed explanatory label is shown
			// instead, under the "How Many" title.
			if (this.Decision.Type == DecisionType.Survey) {
				this.DecisionTypeTitle = "How Many";
				this.numericControl.Hide();
				this.labelEnterChoices.Show();
				this.panelChoicesLabel.Show();
				this.labelEnterChoices.Text = "The 'How Many' question restricts the user to a numeric response.";
				this.labelEnterChoices.Dock = DockStyle.Top;
				this.labelEnterChoices.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			}
			// The current slide must be a NumericQuestion or the cast throws; it is bound even in
			// survey mode, where the control is hidden.
			this.numericControl.Question = (Zaldaren.Quizmaker.Project.NumericQuestion)Zaldaren.Design.Project.CurrentSlide;
		}

		public override void ShowAnswerFeedbackColumn(bool show) {
			base.ShowAnswerFeedbackColumn(show);
			this.numericControl.ShowFeedback = show;
		}
		public override void ShowPointsColumn(bool showAnswerLevel, bool showQuestionLevel) {
			base.ShowPointsColumn(showAnswerLevel, showQuestionLevel);
			// The question-level flag goes only to the base; the control shows points by the
			// answer-level flag alone.
			this.numericControl.ShowPoints = showAnswerLevel;
		}
	}
}
