/*
 * The drop-down matching form reuses the drag-and-drop editor's grid and spelling focus, and
 * changes only the choice column to use the alternate font.
 */
namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Design.Shapes.Controls;
	using Zaldaren.Quizmaker.Project;
	using Zaldaren.Resources;
	using Zaldaren.Windows.Forms;

	public class matchingDropDown : matchingDragDrop {

		private System.ComponentModel.Container components = null;

		public matchingDropDown() {
			InitializeComponent();
			this.DecisionTypeTitle = "Matching Drop-down";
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
			//override the base class :(
			GridList grid = this.gridList as GridList;
			// Columns is built by the base call, so Columns[0], the choice column, only exists
			// after it.
			base.InitGridList();
			grid.Columns[0].UseAlternateFont = true;
		}
	}
}
