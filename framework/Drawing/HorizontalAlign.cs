namespace Zaldaren.Drawing
{
    /// <summary>
    /// Where text sits between the left and right of its box.
    /// </summary>
    public enum HorizontalAlign
    {
        Left,
        Center,
        Right
    }
}
