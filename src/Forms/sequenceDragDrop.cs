namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Resources;
	using Zaldaren.Windows.Forms;

	/// <summary>
	/// Editor panel for drag-and-drop sequence questions. Each grid row holds one item, and the
	/// order of the rows is the correct order.
	/// </summary>
	public class sequenceDragDrop : DecisionBase {

		private System.ComponentModel.Container components = null;

		public sequenceDragDrop() {
			InitializeComponent();
			this.DecisionTypeTitle = "Sequence Drag and Drop";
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
			grid.UseFixedRowCount = true;
			grid.FixedRowCount = 10;

			// A survey ranks the items, so there the rows hold no correct order.
			string title = IsSurvey ? "Choice" : "Correct Order";
			GridListColumn gridColumnChoice = new GridListColumn(title, "decisionText", GridListItemDisplayType.EditConverted, 50, true);
			// Clearing an item's text deletes that item instead of keeping an empty row.
			gridColumnChoice.DeleteItemOnNull = true;
			gridColumnChoice.FirstRowNullText = StockResources.GetString(StockStrings.TypeChoiceText);
			grid.Columns = new GridListColumn[] { gridColumnChoice };
		}
	}
}
