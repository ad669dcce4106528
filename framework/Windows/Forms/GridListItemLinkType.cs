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
        Above = 2,
        /// <summary>Other names of Below.</summary>
        Child = Below,
        ForwardLocked = Below,
        Anti = Below,
        ToNext = Below,
        Next = Below,
        /// <summary>Other names of Above.</summary>
        Parent = Above,
        BackwardLocked = Above,
        Predecessor = Above,
        ToPrevious = Above,
        Previous = Above
    }
}
