namespace Zaldaren.Design
{
    /// <summary>
    /// The dash pattern of a shape's outline.
    /// </summary>
    public enum LineType
    {
        Solid,
        Dash,
        Dot,
        DashDot
    }
}
