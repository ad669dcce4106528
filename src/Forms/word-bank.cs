/*
 * Provides two decision editors that share one grid layout. wordBank fixes the grid at ten rows
 * and builds Correct, Choice, Feedback and Points columns, with Feedback and Points starting
 * hidden; when IsSurvey is set, the Correct and Points columns are left out. whichWord derives
 * from wordBank and sets IsSurvey before running the base layout, so it shows only Choice and
 * Feedback.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Zaldaren.Design;
using Zaldaren.Resources;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Windows.Forms;


namespace Zaldaren.Quizmaker.Forms
{
	public class wordBank : DecisionBase
	{
		#region WinFormsDesignerGenerated
		private System.ComponentModel.Container components = null;
		public wordBank() 
		{
			// call required by the Designer
			InitializeComponent();

            //Set Specifc fields
            base.DecisionTypeTitle = "Word Bank";
		}
		
		// clean up allocated resources
		protected override void Dispose(bool disposing) 
		{
			if (disposing) 
			{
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
            // The grid keeps a fixed count of ten rows. The true/false layout leaves the row count
            // at its default.
            gridList.UseFixedRowCount = true;
            gridList.FixedRowCount = 10;
            GridListItemDisplayType checkboxType = GridListItemDisplayType.Checkbox;

            GridListColumn iconCol = new GridListColumn("Correct", "decisionCorrect", checkboxType, 57, false);
            GridListColumn textCol = new GridListColumn("Choice", "decisionText", GridListItemDisplayType.Edit, 50, true);
            // Clearing a Choice cell to null deletes that decision. The first row's placeholder
            // comes from the stock new-choice resource string, not from a literal.
            textCol.DeleteItemOnNull = true;
            textCol.FirstRowNullText = StockResources.GetString(Zaldaren.Resources.StockStrings.DecisionsNewChoice);
            GridListColumn feedbackCol = new GridListColumn("Feedback", "decisionFeedback", GridListItemDisplayType.Edit, 250, false);
            feedbackCol.Visible = false;
            feedbackCol.HasButton = true;
            GridListColumn pointsCol = new GridListColumn("Points", "decisionPoints", GridListItemDisplayType.Decimal, 60, false);
            pointsCol.Visible = false;
            // The array order is the column order. A survey gets Choice and Feedback; a quiz gets
            // Correct, Choice, Feedback and Points.
            if (IsSurvey)
                gridList.Columns = new GridListColumn[] { textCol, feedbackCol };
            else
                gridList.Columns = new GridListColumn[] { iconCol, textCol, feedbackCol, pointsCol};
		}
	}


    public class whichWord : wordBank
    {
        #region WinFormsDesignerGenerated
        private System.ComponentModel.Container components = null;
        public whichWord()
        {
            // call required by the Designer
            InitializeComponent();

            //Set Specifc fields
            base.DecisionTypeTitle = "Which Word";
        }

        // clean up allocated resources
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
            // IsSurvey must be set before base.InitGridList runs, because the base reads it to
            // pick the column set. Setting it afterwards would leave the four-column quiz layout
            // in place.
            IsSurvey = true;

            base.InitGridList();
        }
    }
}
