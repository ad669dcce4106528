using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// A page of a TabDialog: its name, icon, help page and user control.
    /// </summary>
    public class Tab : ITab
    {
        private string name = string.Empty;
        private UserControl usercontrol;
        private Image icon;
        private int helpidx = -1;

        /// <summary>Name shown in the page list; "&amp;" marks the mnemonic.</summary>
        public string Name
        {
            get { return name; }
            set { name = value ?? string.Empty; }
        }

        public UserControl UserControl
        {
            get { return usercontrol; }
            set { usercontrol = value; }
        }

        public UserControl UI
        {
            get { return usercontrol; }
        }

        public Image Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>Help page shown for this tab, -1 for the dialog's own.</summary>
        public int HelpIdx
        {
            get { return helpidx; }
            set { helpidx = value; }
        }
    }
}
