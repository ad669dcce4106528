namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Row numbers: none; Numeric counts through all groups (1, 2, 3); Outline prefixes the group
    /// number (1.1, 1.2, 2.1); Staggered starts again at 1 in each group.
    /// </summary>
    public enum GridListNumberingStyle
    {
        None,
        Numeric,
        Outline,
        Staggered
    }
}
