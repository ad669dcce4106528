namespace Zaldaren.Chico
{
    /// <summary>
    /// Type of a player variable declared in the content.
    /// </summary>
    public enum VarType
    {
        String,
        Number,
        Boolean
    }
}
