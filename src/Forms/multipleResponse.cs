/*
 * The multiple-response form: a multipleChoice that sets isMultipleResponse in its constructor and
 * again just before the base grid setup.
 */
namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Design.Shapes.Controls;
	using Zaldaren.Windows.Forms;

	public class multipleResponse : multipleChoice {

		private System.ComponentModel.Container components = null;

		public multipleResponse() {
			InitializeComponent();
			this.isMultipleResponse = true;
			this.DecisionTypeTitle = "Multiple Response";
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

		/// <summary>
		/// If base construction builds the grid, the constructor's assignment hasn't run yet, so
		/// the flag is also set here before base.InitGridList.
		/// </summary>
		protected override void InitGridList() {
			//override base class :(
			this.isMultipleResponse = true;
			base.InitGridList();
		}
	}
}
