/*
 * Edits true/false decisions. The constructor sets the decision type title, and InitGridList lays
 * out two columns: a Correct checkbox bound to decisionCorrect and an editable Choice text bound
 * to decisionText.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Zaldaren.Design;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Windows.Forms;


namespace Zaldaren.Quizmaker.Forms
{
	public class trueFalse : DecisionBase
	{
		#region WinFormsDesignerGenerated
		private System.ComponentModel.Container components = null;
		public trueFalse() 
		{
			// call required by the Designer
			InitializeComponent();

            //Set Specifc fields
            base.DecisionTypeTitle = "True/False";
		}
		
		// clean up allocated resources
		protected override void Dispose(bool disposing) 
		{
			if (disposing) 
			{
				// handle your components
                if (components != null)
                {
                    components.Dispose();
                }

			}
			// allow inherited classes to release resources
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		protected override void InitGridList() 
		{
			// Each column binds by name to a decision field. Unlike wordBank, this layout sets no
			// fixed row count, has no Feedback or Points column and ignores IsSurvey.
			GridListColumn iconCol = new GridListColumn("Correct", "decisionCorrect", GridListItemDisplayType.Checkbox, 57, false);
			GridListColumn textCol = new GridListColumn("Choice", "decisionText", GridListItemDisplayType.Edit, 50, true); 
			gridList.Columns = new GridListColumn[] { iconCol, textCol };
		}
	}
}
