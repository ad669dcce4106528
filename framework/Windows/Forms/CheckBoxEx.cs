using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Check box with a tool tip.
    /// </summary>
    public class CheckBoxEx : CheckBox
    {
        private string tooltip = string.Empty;

        /// <summary>Text shown when the mouse rests on the control.</summary>
        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                tooltip = value ?? string.Empty;
                ControlToolTip.Set(this, tooltip);
            }
        }
    }
}
