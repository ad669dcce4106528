namespace Zaldaren.Chico
{
    /// <summary>
    /// Tells the player whether an operand of a comparison is a literal or the name of a player variable.
    /// </summary>
    public enum ValueType
    {
        Constant,
        Variable
    }
}
