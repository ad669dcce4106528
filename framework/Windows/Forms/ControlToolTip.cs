using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// The one tool tip shared by the framework's controls that have a Tooltip property.
    /// </summary>
    internal static class ControlToolTip
    {
        private static ToolTip tip;

        public static void Set(Control control, string text)
        {
            if (tip == null)
                tip = new ToolTip();
            tip.SetToolTip(control, text);
        }
    }
}
