namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Windows.Forms;

	/// <summary>
	/// The drop-down variant. It uses the same grid as drag-and-drop, with a different title and
	/// font.
	/// </summary>
	public class sequenceDropDown : sequenceDragDrop {

		private System.ComponentModel.Container components = null;

		public sequenceDropDown() {
			InitializeComponent();
			this.DecisionTypeTitle = "Sequence Drop-down";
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
			GridList grid = this.gridList as GridList;
			// The base call must come first: it assigns Columns, and Columns[0] is read next.
			base.InitGridList();
			grid.Columns[0].UseAlternateFont = true;
		}
	}
}
