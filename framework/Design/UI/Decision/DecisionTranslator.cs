/*
 * Adapts a decision's choices to the grid list. Each choice is wrapped in a ChoiceTranslator that
 * is kept in a list alongside decision.Choices. Adding or removing a row changes the decision
 * first and then the list, so both stay the same length and in the same order. Shows lets a caller
 * check whether the wrappers still match a decision before reusing this group. Randomize maps to
 * the decision's Shuffle flag, the other group settings are fixed, and the default font comes from
 * the decision when it is a Shape.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>
    /// The group behind the choices grid: one ChoiceTranslator per choice of a decision. Rows added
    /// or cleared in the grid add or remove choices.
    /// </summary>
    public class DecisionTranslator : IGridListGroup
    {
        private IDecision decision;
        /// <summary>
        /// Holds ChoiceTranslator objects in the same order as decision.Choices. AddItem and
        /// RemoveItem change both, so Shows can compare them index by index.
        /// </summary>
        private ArrayList items = new ArrayList();

        public DecisionTranslator(IDecision decision)
        {
            this.decision = decision;
            foreach (IChoice choice in decision.Choices)
                items.Add(new ChoiceTranslator(choice));
        }

        /// <summary>Whether the rows are still the choices of the decision, in their order.</summary>
        public bool Shows(IDecision decision)
        {
            // A different decision or a different count fails here, before the loop, so the index
            // comparison below never runs past either list.
            if (decision != this.decision || decision.Choices.Count != items.Count)
                return false;
            for (int i = 0; i < items.Count; i++)
                if (((ChoiceTranslator)items[i]).Choice != decision.Choices[i])
                    return false;
            return true;
        }

        public IGridListItem[] GridListItems
        {
            // Builds a new array on every read, so changing the returned array does not change the
            // rows.
            get { return (IGridListItem[])items.ToArray(typeof(IGridListItem)); }
        }

        public IGridListItem AddItem()
        {
            // At MaxChoices no choice is made and null is returned. For example, with MaxChoices 4
            // and four choices, the next AddItem gives null.
            if (decision.Choices.Count >= decision.MaxChoices)
                return null;
            // The choice is created in the decision first and then wrapped, which keeps the
            // decision and the item list the same length.
            ChoiceTranslator item = new ChoiceTranslator(decision.Choices.Add());
            items.Add(item);
            return item;
        }

        public void RemoveItem(IGridListItem item)
        {
            ChoiceTranslator ct = item as ChoiceTranslator;
            // Items this group did not make are ignored, and so is a removal that would go below
            // MinChoices. With MinChoices 2 and two choices, nothing is removed.
            if (ct == null || decision.Choices.Count <= decision.MinChoices)
                return;
            decision.Choices.Remove(ct.Choice);
            items.Remove(ct);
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
            // The grid's randomize switch reads and writes the decision's Shuffle flag directly.
            get { return decision.Shuffle; }
            set { decision.Shuffle = value; }
        }

        public Font DefaultRTFFont
        {
            get
            {
                // A decision that is also a Shape supplies its own default font; any other
                // decision gets the Windows Forms default font.
                Shape shape = decision as Shape;
                return shape != null ? shape.DefaultFont : Control.DefaultFont;
            }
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
    }
}
