using System.Drawing;
using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// Base of the application's windows: the framework's font and background.
    /// </summary>
    public class BaseForm : Form
    {
        public BaseForm()
        {
            Font = new Font("Tahoma", 8.25F);
            BackColor = Color.FromArgb(234, 237, 243);
            AutoScaleMode = AutoScaleMode.None;
        }
    }
}
