namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Saves the current project under a file name the user picks; it then works on that file.
    /// </summary>
    public class SaveAsCommand : BaseCommand
    {
        public SaveAsCommand()
        {
            Text = "Save &As...";
            Tooltip = "Save As|Save the current project under another name.";
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            string path = SaveCommand.AskFileName(ProjectFile.Current);
            if (path != null)
                Command.GetCommand("Save").Execute(path);
        }

        protected override void OnUpdate()
        {
            Enabled = HasProject;
        }
    }
}
