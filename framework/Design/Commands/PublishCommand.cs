using System.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Publishes the project; the program supplies the publishing (its targets and dialog).
    /// </summary>
    public abstract class PublishCommand : BaseCommand
    {
        protected PublishCommand()
        {
            Text = "&Publish...";
            Tooltip = "Publish (F10)|Publish the project.";
            Shortcut = Shortcut.F10;
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }
    }
}
