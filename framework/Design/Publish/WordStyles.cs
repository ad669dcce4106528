using System;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Formatting of text typed into a Word document.
    /// </summary>
    [Flags]
    public enum WordStyles
    {
        Default = 0,
        Bold = 1,
        Italic = 2,
        Heading1 = 4
    }
}
