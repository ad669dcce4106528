using System;
using System.Collections;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The choices of a decision, in order. The choices are shapes on the decision's slide; the
    /// decision keeps their Guids, so a choice taken off the slide drops out of the list.
    /// </summary>
    public class ChoiceCollection : ICollection
    {
        private readonly DecisionBase decision;
        private readonly ArrayList guids;

        internal ChoiceCollection(DecisionBase decision, ArrayList guids)
        {
            this.decision = decision;
            this.guids = guids;
        }

        private ArrayList Items
        {
            get
            {
                ArrayList items = new ArrayList();
                ShapeCollection shapes = decision.Shapes;
                if (shapes == null)
                    return items;
                foreach (Guid g in guids)
                {
                    IChoice c = shapes.Find(g) as IChoice;
                    if (c != null)
                        items.Add(c);
                }
                return items;
            }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public IChoice this[int index]
        {
            get { return (IChoice)Items[index]; }
        }

        /// <summary>Makes a new choice of the decision's kind and adds it at the end.</summary>
        public IChoice Add()
        {
            decision.AddHistory();
            IChoice choice = decision.CreateChoice();
            Add(choice);
            return choice;
        }

        /// <summary>Adds a choice shape (putting it on the decision's slide) at the end.</summary>
        public void Add(IChoice choice)
        {
            Shape shape = choice as Shape;
            if (shape == null || guids.Contains(shape.Guid))
                return;
            decision.AddHistory();
            if (decision.Shapes != null && shape.Owner != decision.Shapes)
                decision.Shapes.Add(shape);
            guids.Add(shape.Guid);
            if (shape.Parent != decision)
                shape.Parent = decision;
            decision.OnChoicesChanged();
        }

        /// <summary>Takes the choice out of the decision and off the slide.</summary>
        public void Remove(IChoice choice)
        {
            Shape shape = choice as Shape;
            if (shape == null || !guids.Contains(shape.Guid))
                return;
            decision.AddHistory();
            // A matching choice takes its own match along; the others keep theirs by position.
            Decisions.Matching matching = decision as Decisions.Matching;
            int index = IndexOf(choice);
            if (matching != null && index >= 0 && index < matching.Matches.Count)
                matching.Matches.RemoveAt(index);
            guids.Remove(shape.Guid);
            if (shape.Owner != null)
                shape.Owner.Remove(shape);
            decision.OnChoicesChanged();
        }

        public int IndexOf(IChoice choice)
        {
            return Items.IndexOf(choice);
        }

        public IChoice[] ToArray()
        {
            return (IChoice[])Items.ToArray(typeof(IChoice));
        }

        public void CopyTo(Array array, int index)
        {
            Items.CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return guids; }
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
