using Zaldaren.Resources;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>
    /// The multiple-choice editor: correct, choice, feedback and points columns. With
    /// isMultipleResponse set, any number of choices may be correct.
    /// </summary>
    public class MultipleChoiceDecision : DecisionBase
    {
        /// <summary>Whether several choices may be marked correct; set by derived editors before InitGridList.</summary>
        protected bool isMultipleResponse;

        public MultipleChoiceDecision()
        {
            DecisionTypeTitle = "Multiple Choice";
        }

        protected override void InitGridList()
        {
            gridList.UseFixedRowCount = true;
            gridList.FixedRowCount = 10;
            GridListColumn correct = new GridListColumn("Correct", "decisionCorrect", GridListItemDisplayType.Checkbox, 57, false);
            GridListColumn text = new GridListColumn("Choice", "decisionText", GridListItemDisplayType.EditConverted, 50, true);
            text.DeleteItemOnNull = true;
            text.FirstRowNullText = StockResources.GetString(StockStrings.TypeChoiceText);
            GridListColumn feedback = new GridListColumn("Feedback", "decisionFeedback", GridListItemDisplayType.RtfText, 250, false);
            feedback.Visible = false;
            feedback.HasButton = true;
            GridListColumn points = new GridListColumn("Points", "decisionPoints", GridListItemDisplayType.Integer, 60, false);
            points.CenterText = true;
            points.Visible = false;
            if (IsSurvey)
                gridList.Columns = new GridListColumn[] { text, feedback };
            else
                gridList.Columns = new GridListColumn[] { correct, text, feedback, points };
        }
    }
}
