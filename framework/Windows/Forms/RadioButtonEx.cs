using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Radio button with a tool tip.
    /// </summary>
    public class RadioButtonEx : RadioButton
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
