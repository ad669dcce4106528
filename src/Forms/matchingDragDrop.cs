/*
 * Edits drag-and-drop matching decisions in a ten-row grid with a choice column and a match
 * column, replacing the base grid setup. On spelling focus, when the context is a Shape whose
 * parent is a row's matching choice, that row is selected. The match column is then opened if the
 * shape is the choice's Match, and the choice column if not, with the text range taken from the
 * spelling block.
 */
namespace Zaldaren.Quizmaker.Forms {
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zaldaren;
	using Zaldaren.Design;
	using Zaldaren.Design.Shapes;
	using Zaldaren.Design.Shapes.Controls;
	using Zaldaren.Design.UI.Decision;
	using Zaldaren.Quizmaker.Project;
	using Zaldaren.Resources;
	using Zaldaren.Windows.Forms;
	using Zaldaren.Windows.Forms.Spelling;

	public class matchingDragDrop : Zaldaren.Design.UI.Decision.DecisionBase {

		private System.ComponentModel.Container components = null;
		protected bool isMultipleResponse;

		public matchingDragDrop() {
			InitializeComponent();
			this.DecisionTypeTitle = "Matching Drag and Drop";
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
			grid.UseFixedRowCount = true;
			grid.FixedRowCount = 10;

			//get the columns
			GridListColumn gridColumnChoice = new GridListColumn("Choice", "decisionText", GridListItemDisplayType.EditConverted, 50, true);
			// Only the choice column deletes its row when cleared; clearing the match text leaves
			// the row in place.
			GridListColumn gridColumnMatch = new GridListColumn("Match", "decisionLabelText", GridListItemDisplayType.EditConverted, 50, true);
			gridColumnChoice.DeleteItemOnNull = true;
			gridColumnChoice.FirstRowNullText = StockResources.GetString(StockStrings.TypeChoiceText);
			
			GridListColumn[] gridCols = new GridListColumn[] { gridColumnChoice, gridColumnMatch };
			grid.Columns = gridCols;
		}

		protected override void FocusSpellingContext() {
			base.FocusSpellingContext ();

		    if (this.Decision == null) return;

			// Non-Shape contexts are skipped, as are rows that aren't ChoiceTranslators or whose
			// choice isn't an IMatchingChoice.
			if (this.SpellingContext != null && this.SpellingContext is Shape) {
				foreach (IGridListItem item in this.gridList.Items) {
					ChoiceTranslator ct = item as ChoiceTranslator;
					if (ct != null) {
						IMatchingChoice mc = ct.Choice as IMatchingChoice;
						Shape context = this.SpellingContext as Shape;
						if (context != null && mc != null) {
							if (context.Parent == mc){
								this.gridList.SelectedItem = ct;
								int begin = 0;
								int length = 0;
								this.SpellingBlock.GetRange( ref begin, ref length);
								string field = string.Empty;
								// A reference comparison decides which of the two fields the
								// spelling range belongs to.
								if (mc.Match == this.SpellingContext) {
									field = "decisionLabelText";
								} else {
									field = "decisionText";
								}
								this.gridList.EditSelectedItem(field, begin, length);
							}
						}
					}
				}
			}
		}
	}
}
