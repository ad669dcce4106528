namespace Zaldaren.Chico
{
    /// <summary>
    /// Whether a text is shown as exported or filled in by the player.
    /// </summary>
    public enum TextType
    {
        Static,
        Variable
    }
}
