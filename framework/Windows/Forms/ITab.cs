using System.Windows.Forms;

namespace Zaldaren.Windows.Forms
{
    /// <summary>
    /// One page of a TabDialog: its name and the control that shows it.
    /// </summary>
    public interface ITab
    {
        string Name { get; }

        UserControl UI { get; }
    }
}
