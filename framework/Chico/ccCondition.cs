using System.Collections;

namespace Zaldaren.Chico
{
    /// <summary>
    /// The condition of an action: it holds when its statement does.
    /// </summary>
    public class ccCondition
    {
        private ccStatement statement;

        public ccStatement Statement
        {
            get { return statement; }
            set { statement = value; }
        }
    }

    /// <summary>
    /// A statement the player evaluates to true or false.
    /// </summary>
    public abstract class ccStatement
    {
    }

    /// <summary>
    /// Holds when its two operands are equal; each operand is a constant or a variable name.
    /// </summary>
    public class ccCompare : ccStatement
    {
        private string valueA = string.Empty;
        private ValueType typeA = ValueType.Constant;
        private string valueB = string.Empty;
        private ValueType typeB = ValueType.Constant;

        public string ValueA
        {
            get { return valueA; }
            set { valueA = value; }
        }

        public ValueType TypeA
        {
            get { return typeA; }
            set { typeA = value; }
        }

        public string ValueB
        {
            get { return valueB; }
            set { valueB = value; }
        }

        public ValueType TypeB
        {
            get { return typeB; }
            set { typeB = value; }
        }
    }

    /// <summary>
    /// Holds when any of its statements does.
    /// </summary>
    public class ccCondOr : ccStatement
    {
        private ArrayList statements = new ArrayList();

        /// <summary>The ccStatement objects.</summary>
        public ArrayList Statements
        {
            get { return statements; }
        }
    }
}
