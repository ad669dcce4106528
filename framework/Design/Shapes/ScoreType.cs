using System;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// How a decision turns its answers into a score; decisions report the ones they support as
    /// a set of flags.
    /// </summary>
    [Flags]
    public enum ScoreType
    {
        Points = 1,
        Percent = 2,
        Averaged = 4,
        Sum = 8
    }
}
