namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Windows.Forms;

	/// <summary>
	/// Ranking drop-down panel: the sequence drop-down panel built as a survey.
	/// </summary>
	public class rankingDropDown : sequenceDropDown {

		private System.ComponentModel.Container components = null;

		public rankingDropDown() {
			InitializeComponent();
			this.DecisionTypeTitle = "Ranking Drop-down";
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

		protected override void InitGridList() {
			// Must be set before the base call, which reads IsSurvey to title the column.
			this.IsSurvey = true;
			base.InitGridList();
		}
	}
}
