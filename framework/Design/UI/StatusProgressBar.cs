using System.Windows.Forms;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// The progress bar of a main form's status bar.
    /// </summary>
    public class StatusProgressBar : ToolStripProgressBar
    {
        /// <summary>The status bar control that shows the bar; Update() on it repaints the progress at once.</summary>
        public Control HostControl
        {
            get { return Owner != null ? (Control)Owner : ProgressBar; }
        }
    }
}
