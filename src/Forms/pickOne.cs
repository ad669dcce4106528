namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Windows.Forms;

	/// <summary>
	/// Pick-one panel: the multiple-choice panel built as a survey, so it has no correct answer
	/// or points.
	/// </summary>
	public class pickOne : multipleChoice {

		private System.ComponentModel.Container components = null;

		public pickOne() {
			InitializeComponent();
			this.DecisionTypeTitle = "Pick One";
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
			// IsSurvey has to be set before base.InitGridList runs, so the base builds the grid
			// with the flag already in place.
			this.IsSurvey = true;
			base.InitGridList();
		}
	}
}
