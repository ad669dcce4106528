/*
 * Gets a project path from the first argument or, failing that, from an open-file dialog. The path
 * is opened in the main form only after Command.Save() returns true.
 */
using System.IO;
using System.Windows.Forms;
using Zaldaren.Design.UI;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Opens a project file: the path given, or one the user picks; the current project is first
    /// offered for saving.
    /// </summary>
    public class OpenCommand : BaseCommand
    {
        public OpenCommand()
        {
            Text = "&Open...";
            Tooltip = "Open (Ctrl+O)|Open an existing project.";
            Shortcut = Shortcut.CtrlO;
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            // A first argument that is not a string, or is empty, falls back to asking the user.
            string path = values != null && values.Length > 0 ? values[0] as string : null;
            if (string.IsNullOrEmpty(path))
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = Workspace.ProjectOpenFilter;
                    dialog.DefaultExt = Workspace.DefaultExt;
                    dialog.InitialDirectory = Workspace.ProjectBrowseDirectory;
                    if (dialog.ShowDialog(MainForm) != DialogResult.OK)
                        return;
                    path = dialog.FileName;
                    // SaveCommand's dialog also starts in ProjectBrowseDirectory, so both dialogs
                    // open in the last folder used.
                    Workspace.ProjectBrowseDirectory = Path.GetDirectoryName(path);
                }
            }
            // Cancelling the dialog returns before Command.Save() is called. When Command.Save()
            // returns false, nothing is opened.
            if (MainForm != null && Command.Save())
                MainForm.OpenProject(path);
        }

        protected override void OnUpdate()
        {
            Enabled = MainForm != null;
        }
    }
}
