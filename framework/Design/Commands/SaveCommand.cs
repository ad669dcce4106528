/*
 * Saves ProjectFile.Current, taking the path from the first of these: a string argument, the
 * file's own name unless the file is new, or a save dialog. Cancelling the dialog saves nothing.
 */
using System.IO;
using System.Windows.Forms;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Saves the current project to its file, asking for a file name when it has none yet.
    /// </summary>
    public class SaveCommand : BaseCommand
    {
        public SaveCommand()
        {
            Text = "&Save";
            Tooltip = "Save (Ctrl+S)|Save the current project.";
            Shortcut = Shortcut.CtrlS;
            TrackChanges = false;
        }

        protected override void OnExecute(params object[] values)
        {
            ProjectFile file = ProjectFile.Current;
            if (file == null)
                return;
            string path = values != null && values.Length > 0 ? values[0] as string : null;
            if (string.IsNullOrEmpty(path))
                path = file.IsNew ? null : file.FileName;
            if (string.IsNullOrEmpty(path))
                path = AskFileName(file);
            if (path == null)
                return;
            file.SaveToFile(path);
            if (MainForm != null)
                MainForm.UpdateCaption();
        }

        /// <summary>Asks the user where to save the project; null when the user cancels.</summary>
        internal static string AskFileName(ProjectFile file)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = Workspace.ProjectSaveFilter;
                dialog.DefaultExt = Workspace.DefaultExt;
                dialog.InitialDirectory = Workspace.ProjectBrowseDirectory;
                // Offers the current file name without its folder. The folder comes from
                // ProjectBrowseDirectory, which both this dialog and OpenCommand update.
                dialog.FileName = Path.GetFileName(file.FileName);
                if (dialog.ShowDialog(MainForm) != DialogResult.OK)
                    return null;
                Workspace.ProjectBrowseDirectory = Path.GetDirectoryName(dialog.FileName);
                return dialog.FileName;
            }
        }

        protected override void OnUpdate()
        {
            // Enabled only by whether a project is open.
            Enabled = HasProject;
        }
    }
}
