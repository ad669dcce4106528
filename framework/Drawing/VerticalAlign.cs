namespace Zaldaren.Drawing
{
    /// <summary>
    /// Where text sits between the top and bottom of its box.
    /// </summary>
    public enum VerticalAlign
    {
        Top,
        Middle,
        Bottom
    }
}
