// Stands in for Divelements.SandRibbon (a commercial ribbon control library that no package
// registry serves): a small ribbon built on Windows Forms controls.
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// The widths of the four edges around a widget's content; usable wherever a Padding is.
    /// </summary>
    public struct WidgetEdges
    {
        public int Left, Top, Right, Bottom;

        public WidgetEdges(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public static implicit operator Padding(WidgetEdges e)
        {
            return new Padding(e.Left, e.Top, e.Right, e.Bottom);
        }
    }
}
