/*
 * Describes one player variable as a name, a VarType and an initial value that is kept as a string
 * whatever its type. There is no parameterless constructor, so every instance is built with all
 * three values.
 */
namespace Zaldaren.Chico
{
    /// <summary>
    /// A player variable with its type and initial value.
    /// </summary>
    public class ccVariable
    {
        private string name;
        private VarType type;
        private string value;

        public ccVariable(string name, VarType type, string value)
        {
            this.name = name;
            this.type = type;
            this.value = value;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public VarType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
