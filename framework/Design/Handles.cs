using System;

namespace Zaldaren.Design
{
    /// <summary>
    /// The sizing handles a selected shape shows on the slide canvas.
    /// </summary>
    [Flags]
    public enum Handles
    {
        None = 0,
        Corners = 1,
        Sides = 2,
        All = Corners | Sides
    }
}
