using System;

namespace Zaldaren.Drawing.Imaging
{
    /// <summary>
    /// How a shape is painted: where (designer, decision editor), in which focus state, and for
    /// decisions which parts (thesis, answer areas) and whether correct answers show.
    /// </summary>
    [Flags]
    public enum PaintState
    {
        Normal = 0,
        DesignerMode = 1,
        Decision = 2,
        LostFocus = 4,
        ThesisOnly = 8,
        AreasOnly = 16,
        AreaNone = 32,
        AreaAlphaBlend = 64,
        AllCorrect = 128,
        AllThesisOnly = 256
    }
}
