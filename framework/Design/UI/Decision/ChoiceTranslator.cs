/*
 * Adapts one choice to a grid row. Each read of Values refreshes five cached value objects from
 * the choice. OnItemEvent tells which column changed by comparing against those same objects, so
 * they must stay the ones handed out. Answers add correctness, feedback and points, and matching
 * choices add the text of their match. Setting a choice correct can clear the others in the same
 * decision.
 */
using System;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>
    /// One row of the choices grid: shows a choice's text, correctness, feedback, points and match
    /// under the data IDs the editors' columns name, and writes edits back into the choice.
    /// </summary>
    public class ChoiceTranslator : IGridListItem
    {
        private IChoice choice;
        /// <summary>
        /// Each ID names the grid column this value belongs to.
        /// </summary>
        private GridListItemValue text = new GridListItemValue("decisionText");
        private GridListItemValue correct = new GridListItemValue("decisionCorrect");
        private GridListItemValue feedback = new GridListItemValue("decisionFeedback");
        private GridListItemValue points = new GridListItemValue("decisionPoints");
        private GridListItemValue label = new GridListItemValue("decisionLabelText");

        public ChoiceTranslator(IChoice choice)
        {
            this.choice = choice;
        }

        /// <summary>The choice this row shows.</summary>
        public IChoice Choice
        {
            get { return choice; }
        }

        public GridListItemLinkType Link
        {
            get { return GridListItemLinkType.None; }
            // Setters are ignored: rows never link and are always visible.
            set { }
        }

        public bool Visible
        {
            get { return true; }
            set { }
        }

        public string ID
        {
            get
            {
                Shape shape = choice as Shape;
                // Shapes use their Guid as a stable ID; other choices fall back to a hash code.
                return shape != null ? shape.Guid.ToString("D") : choice.GetHashCode().ToString();
            }
        }

        private IChoice Match
        {
            get
            {
                IMatchingChoice mc = choice as IMatchingChoice;
                return mc != null ? mc.Match : null;
            }
        }

        public GridListItemValues Values
        {
            get
            {
                IAnswer answer = choice as IAnswer;
                text.Value = choice.Text;
                // For a choice that is not an answer, these three keep whatever they last held.
                if (answer != null)
                {
                    correct.Value = answer.Correct;
                    feedback.Value = answer.FeedbackText;
                    points.Value = answer.Points;
                }
                label.Value = Match != null ? Match.Text : string.Empty;
                // The same objects are returned on every read, which lets OnItemEvent match them
                // by reference.
                return new GridListItemValues(new GridListItemValue[] { text, correct, feedback, points, label });
            }
        }

        public void OnItemEvent(GridListItemValue val, GridListItemEvent eventType, params object[] values)
        {
            // Only value changes are written back; other grid events are ignored.
            if (eventType != GridListItemEvent.ValueChanged)
                return;
            IAnswer answer = choice as IAnswer;
            // Text and match label apply to any choice, and the other columns need an answer,
            // returning otherwise. Points are read as a float and truncated; example: 2.7 becomes
            // 2.
            if (val == text)
                choice.Text = Convert.ToString(val.Value);
            else if (val == label && Match != null)
                Match.Text = Convert.ToString(val.Value);
            else if (answer == null)
                return;
            else if (val == correct)
                SetCorrect(answer, Convert.ToBoolean(val.Value));
            else if (val == feedback)
                answer.FeedbackText = Convert.ToString(val.Value);
            else if (val == points)
                answer.Points = (int)Convert.ToSingle(val.Value);
        }

        /// <summary>Marks the choice correct; in a single-response decision the others become incorrect (not with check boxes, which take many).</summary>
        private void SetCorrect(IAnswer answer, bool value)
        {
            answer.Correct = value;
            // Nothing else changes when the choice is cleared, when the decision is not a
            // SingleResponse, or when it uses check boxes.
            if (!value || !(choice.Decision is SingleResponse) || choice.Decision.ChoiceControlType == ChoiceControlType.CheckBox)
                return;
            foreach (IChoice other in choice.Decision.Choices)
            {
                IAnswer a = other as IAnswer;
                // Example: marking B correct in a radio-button question clears A if it was
                // correct, which leaves B as the only correct choice.
                if (other != choice && a != null && a.Correct)
                    a.Correct = false;
            }
        }
    }
}
