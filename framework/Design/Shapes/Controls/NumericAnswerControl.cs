/*
 * Holds one accepted answer of a numeric question as a text box control: the kind of comparison in
 * ValueType, the numbers NumberA and NumberB it compares against, and a Branch. Setters call
 * AddHistory before the change and MakeDirty after it, and only ValueType skips unchanged values.
 * The fields are written under fixed keys and read back by a switch on the entry name, once the
 * base class has declined the entry.
 */
using System;
using System.Runtime.Serialization;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// An accepted answer of a numeric question: a comparison with one or two numbers.
    /// </summary>
    [Serializable]
    public class NumericAnswerControl : TextBoxControl, INumericAnswer
    {
        /// <summary>
        /// Starts at None, so a new answer has no comparison until one is chosen.
        /// </summary>
        private NumericAnswerValueType valuetype = NumericAnswerValueType.None;
        private double numbera;
        private double numberb;
        /// <summary>
        /// The Branch is created here and replaced only when a saved one is read; the property
        /// hands out this same object for editing.
        /// </summary>
        private Branch branch = new Branch();

        public NumericAnswerControl(DecisionBase decision)
            : base(decision)
        {
        }

        public NumericAnswerValueType ValueType
        {
            get { return valuetype; }
            set
            {
                if (valuetype == value)
                    return;
                AddHistory();
                valuetype = value;
                MakeDirty();
            }
        }

        public double NumberA
        {
            get { return numbera; }
            set
            {
                AddHistory();
                numbera = value;
                MakeDirty();
            }
        }

        public double NumberB
        {
            get { return numberb; }
            set
            {
                AddHistory();
                numberb = value;
                MakeDirty();
            }
        }

        public Branch Branch
        {
            get { return branch; }
        }

        protected NumericAnswerControl(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("valuetype", valuetype);
            info.AddValue("numbera", numbera);
            info.AddValue("numberb", numberb);
            info.AddValue("branch", branch);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            switch (entry.Name)
            {
                case "valuetype": valuetype = (NumericAnswerValueType)entry.Value; return true;
                // Numbers go through the converter rather than a cast, so a stored value of
                // another numeric type can still be read.
                case "numbera": numbera = c.ToDouble(entry.Value); return true;
                case "numberb": numberb = c.ToDouble(entry.Value); return true;
                case "branch": branch = (Branch)entry.Value; return true;
            }
            return false;
        }
    }
}
