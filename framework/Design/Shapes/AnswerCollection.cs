/*
 * Keeps a list that accepts only Answer objects and ties each one to a shared decision: every
 * insert gives the new answer the collection's decision, and setting Decision passes it to all of
 * them again. The CollectionBase hooks wrap each insert and remove with Answer.AddHistory before
 * the change and Answer.MakeDirty after it, both given the decision.
 */
using System;
using System.Collections;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// An ordered list of answers; the answers added take the collection's decision.
    /// </summary>
    [Serializable]
    public class AnswerCollection : CollectionBase
    {
        /// <summary>
        /// Not serialized, so a deserialized collection has no decision until Decision is set
        /// again.
        /// </summary>
        [NonSerialized]
        private IDecision decision;

        public AnswerCollection()
        {
        }

        public AnswerCollection(IDecision decision)
        {
            this.decision = decision;
        }

        /// <summary>The decision the answers belong to; setting it passes it on to them.</summary>
        public IDecision Decision
        {
            get { return decision; }
            set
            {
                decision = value;
                foreach (Answer a in InnerList)
                    a.Decision = value;
            }
        }

        public Answer this[int index]
        {
            get { return (Answer)InnerList[index]; }
        }

        public int Add(Answer answer)
        {
            return List.Add(answer);
        }

        /// <summary>
        /// CollectionBase runs OnValidate first, so a rejected value never reaches this call.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            Answer.AddHistory(decision);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((Answer)value).Decision = decision;
            Answer.MakeDirty(decision);
        }

        protected override void OnRemove(int index, object value)
        {
            Answer.AddHistory(decision);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            Answer.MakeDirty(decision);
        }

        /// <summary>
        /// Clearing an empty list calls nothing.
        /// </summary>
        protected override void OnClear()
        {
            if (Count > 0)
                Answer.AddHistory(decision);
        }

        protected override void OnValidate(object value)
        {
            if (!(value is Answer))
                throw new ArgumentException("Only answers can be added.", "value");
        }
    }
}
