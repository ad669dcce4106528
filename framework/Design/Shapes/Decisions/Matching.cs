using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Decisions
{
    /// <summary>
    /// A question answered by pairing each choice with a match; the matches are kept in the
    /// order of the choices, so the match at a choice's position is its correct one.
    /// </summary>
    [Serializable]
    public class Matching : DecisionBase
    {
        private AnswerCollection matches;

        public Matching(Slide slide, int choiceCount, ChoiceType choiceType, ChoiceControlType choiceControlType)
            : base(slide, choiceCount, choiceType, choiceControlType)
        {
            for (int i = 0; i < choiceCount; i++)
                Choices.Add();
        }

        /// <summary>The matches, one per choice.</summary>
        public AnswerCollection Matches
        {
            get
            {
                if (matches == null)
                    matches = new AnswerCollection(this);
                return matches;
            }
        }

        /// <summary>Keeps one match per choice: new choices get an empty match, removed ones lose the last.</summary>
        protected internal override void OnChoicesChanged()
        {
            int count = Choices.Count;
            while (Matches.Count < count)
                Matches.Add(new Answer(this, string.Empty));
            while (Matches.Count > count)
                Matches.RemoveAt(Matches.Count - 1);
            base.OnChoicesChanged();
        }

        protected Matching(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            Answer[] items = new Answer[Matches.Count];
            for (int i = 0; i < items.Length; i++)
                items[i] = Matches[i];
            info.AddValue("matches", items);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            if (entry.Name != "matches")
                return false;
            Matches.Clear();
            foreach (Answer a in (Answer[])entry.Value)
                Matches.Add(a);
            return true;
        }
    }
}
