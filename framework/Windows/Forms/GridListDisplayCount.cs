namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// What a group header tells of the group's size: nothing; Column, the number of rows at the
    /// right; Set, how many of them a randomized group draws.
    /// </summary>
    public enum GridListDisplayCount
    {
        None,
        Column,
        Set
    }
}
