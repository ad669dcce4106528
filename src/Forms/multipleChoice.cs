/*
 * The multiple-choice form adds only an empty designer container, disposed with the form, to
 * MultipleChoiceDecision.
 */
namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Design.Shapes.Controls;
	using Zaldaren.Windows.Forms;

	public class multipleChoice : MultipleChoiceDecision {

		private System.ComponentModel.Container components = null;

		public multipleChoice() {
			InitializeComponent();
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
	}
}
