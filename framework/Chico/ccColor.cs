namespace Zaldaren.Chico
{
    /// <summary>
    /// A named colour of the player, as "#RRGGBB".
    /// </summary>
    public class ccColor
    {
        public ccColor(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
