namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Windows.Forms;

	/// <summary>
	/// Pick-many panel: the multiple-response panel built as a survey, so it has no correct
	/// answers or points.
	/// </summary>
	public class pickMany : multipleResponse {

		private System.ComponentModel.Container components = null;

		public pickMany() {
			InitializeComponent();
			this.DecisionTypeTitle = "Pick Many";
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
			// Set before the base call, which turns on multiple response and builds the grid.
			this.IsSurvey = true;
			base.InitGridList();
		}
	}
}
