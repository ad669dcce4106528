namespace Zaldaren.Chico
{
    /// <summary>
    /// Vertical alignment of a text the player fills in.
    /// </summary>
    public enum VAlignType
    {
        Top,
        Middle,
        Bottom
    }
}
