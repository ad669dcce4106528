/*
 * Lists the comparisons a numeric answer can make, each with a Description text for display.
 */
using System.ComponentModel;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The comparison a numeric answer makes with the learner's number.
    /// </summary>
    public enum NumericAnswerValueType
    {
        /// <summary>
        /// Described as Any value; this member names no comparison.
        /// </summary>
        [Description("Any value")] None,
        [Description("Equal to")] EqualTo,
        [Description("Not equal to")] NotEqualTo,
        [Description("Greater than")] GreaterThan,
        [Description("Greater than or equal to")] GreaterThanOrEqualTo,
        [Description("Less than")] LessThan,
        [Description("Less than or equal to")] LessThanOrEqualTo,
        [Description("Between")] Between,
        [Description("Not between")] NotBetween
    }
}
