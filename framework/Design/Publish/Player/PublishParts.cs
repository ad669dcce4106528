using System;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// Which parts a publish run writes.
    /// </summary>
    [Flags]
    public enum PublishParts
    {
        None = 0,
        /// <summary>The content (slides, media, content XML).</summary>
        Content = 1,
        /// <summary>The player and its web page.</summary>
        Player = 2,
        All = Content | Player
    }
}
