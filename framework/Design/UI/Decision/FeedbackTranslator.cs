/*
 * Presents a decision's question-level feedback as a fixed grid group. The constructor builds the
 * rows once, and the group never adds or removes them. Each Row reads its feedback text from the
 * decision whenever Values is asked for; the correct row also reads the points. OnItemEvent writes
 * edits back to the decision. Each row keeps its own GridListItemValue objects for its whole life,
 * and OnItemEvent compares against them by reference to tell which cell changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>
    /// The group behind the question-level feedback grid: a row for the correct feedback and the
    /// question's points and one for the incorrect feedback of a decision (one "Feedback" row for
    /// a survey).
    /// </summary>
    public class FeedbackTranslator : IGridListGroup
    {
        /// <summary>
        /// Set once in the constructor; GridListItems returns this same array every time.
        /// </summary>
        private IGridListItem[] items;

        public FeedbackTranslator(IDecision decision, bool survey)
        {
            // The survey row is built with correct set to true, so it edits CorrectFeedbackText
            // and Points and reports the ID "correct".
            if (survey)
                items = new IGridListItem[] { new Row(decision, "Feedback", true) };
            else
                items = new IGridListItem[] { new Row(decision, "Correct", true), new Row(decision, "Incorrect", false) };
        }

        public IGridListItem[] GridListItems
        {
            get { return items; }
        }

        public IGridListItem AddItem()
        {
            // Null tells the grid that no row was added; the feedback rows are fixed.
            return null;
        }

        public void RemoveItem(IGridListItem item)
        {
        }

        public string Title
        {
            get { return string.Empty; }
            set { }
        }

        public int IncludeCount
        {
            get { return -1; }
            set { }
        }

        public bool Expanded
        {
            get { return true; }
            set { }
        }

        public bool Randomize
        {
            get { return false; }
            set { }
        }

        public Font DefaultRTFFont
        {
            get { return Control.DefaultFont; }
        }

        public Color DefaultRTFColor
        {
            get { return Color.Black; }
        }

        public Font AlternateRTFFont
        {
            get { return null; }
        }

        public Color AlternateRTFColor
        {
            get { return Color.Black; }
        }

        /// <summary>One feedback row: its caption and the decision's correct (with its points) or incorrect feedback text.</summary>
        private class Row : IGridListItem
        {
            private IDecision decision;
            /// <summary>
            /// Decides which feedback text the row reads and writes, whether it has a points cell,
            /// and which ID it reports.
            /// </summary>
            private bool correct;
            /// <summary>
            /// These value objects live as long as the row. Values refills them, and OnItemEvent
            /// tells the cells apart by comparing against them.
            /// </summary>
            private GridListItemValue type = new GridListItemValue("feedbackType");
            private GridListItemValue text = new GridListItemValue("feedbackText");
            private GridListItemValue points = new GridListItemValue("feedbackPoints");

            public Row(IDecision decision, string caption, bool correct)
            {
                this.decision = decision;
                this.correct = correct;
                // The caption is set once here; OnItemEvent ignores edits to this cell.
                type.Value = caption;
            }

            public GridListItemLinkType Link
            {
                get { return GridListItemLinkType.None; }
                set { }
            }

            public bool Visible
            {
                get { return true; }
                set { }
            }

            public string ID
            {
                get { return correct ? "correct" : "incorrect"; }
            }

            public GridListItemValues Values
            {
                get
                {
                    // The text is read again from the decision on every call, so changes made
                    // elsewhere appear the next time the grid reads the row.
                    text.Value = correct ? decision.CorrectFeedbackText : decision.IncorrectFeedbackText;
                    // The incorrect row returns only its caption and text; only the correct row
                    // returns a points cell.
                    if (!correct)
                        return new GridListItemValues(new GridListItemValue[] { type, text });
                    points.Value = decision.Points;
                    return new GridListItemValues(new GridListItemValue[] { type, text, points });
                }
            }

            public void OnItemEvent(GridListItemValue val, GridListItemEvent eventType, params object[] values)
            {
                // Only ValueChanged events on the text or points cell are handled; every other
                // event, and the caption cell, is ignored.
                if (eventType != GridListItemEvent.ValueChanged || (val != text && val != points))
                    return;
                // Convert.ToInt32 turns a null value into 0 and throws on text that is not a
                // number, such as "abc", so the points are not changed in that case.
                if (val == points)
                    decision.Points = Convert.ToInt32(val.Value);
                else if (correct)
                    decision.CorrectFeedbackText = Convert.ToString(val.Value);
                else
                    decision.IncorrectFeedbackText = Convert.ToString(val.Value);
            }
        }
    }
}
