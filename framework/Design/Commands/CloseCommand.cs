/*
 * Closes the current project through the main form once Command.Save allows it, and is enabled
 * only while both a project and a main form exist.
 */
namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Closes the current project, first offering to save its changes.
    /// </summary>
    public class CloseCommand : BaseCommand
    {
        public CloseCommand()
        {
            Text = "&Close";
            Tooltip = "Close|Close the current project.";
            // Off, so Execute runs the close outside any history transaction.
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            // Save returns false on Cancel or a failed save, which keeps the project open;
            // answering No, or having no changes, still closes it.
            if (MainForm != null && Command.Save())
                MainForm.CloseProject();
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject && MainForm != null;
        }
    }
}
