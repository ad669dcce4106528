using System;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Locks of a row in a randomized group: Above keeps it right after the row above (or at the
    /// top of the group when it is first), Below right before the row below (or at the bottom).
    /// </summary>
    [Flags]
    public enum GridListItemLinkType
    {
        None = 0,
        Below = 1,
        Above = 2
    }
}
