using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// A choice the learner clicks (radio button, check box, word of a word bank), with the
    /// branch the player follows after its feedback.
    /// </summary>
    [Serializable]
    public class ButtonBase : Control
    {
        private Branch branch = new Branch();

        public ButtonBase(DecisionBase decision)
            : base(decision)
        {
        }

        public Branch Branch
        {
            get { return branch; }
        }

        protected ButtonBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("branch", branch);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            if (entry.Name != "branch")
                return false;
            branch = (Branch)entry.Value;
            return true;
        }
    }
}
