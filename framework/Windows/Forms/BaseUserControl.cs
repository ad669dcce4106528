using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Base of the framework's user controls: double-buffered, in the framework's font.
    /// </summary>
    public class BaseUserControl : UserControl
    {
        public BaseUserControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            Font = new Font("Tahoma", 8.25F);
            AutoScaleMode = AutoScaleMode.None;
        }
    }
}
