using System.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Adds a slide to the current scene; the program says what kind of slide it adds.
    /// </summary>
    public abstract class NewSlideCommand : BaseCommand
    {
        protected NewSlideCommand()
        {
            Text = "New &Slide";
            Tooltip = "New Slide (Ctrl+M)|Add a new slide.";
            Shortcut = Shortcut.CtrlM;
            TransactionName = "New Slide";
        }
    }
}
