using System;
using System.IO;

namespace Zaldaren.Design
{
    /// <summary>
    /// Where the design program keeps its files and settings: file extensions, dialog filters and
    /// the folders last browsed.
    /// </summary>
    public sealed class Workspace
    {
        private static WorkspaceSettings settings = new WorkspaceSettings();
        private static string pictureDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        private static string projectBrowseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        private Workspace()
        {
        }

        public static WorkspaceSettings Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        /// <summary>The extension of project files, with its dot.</summary>
        public static string DefaultExt
        {
            get { return ".quiz"; }
        }

        /// <summary>The extension of project template files, with its dot.</summary>
        public static string DefaultTemplateExt
        {
            get { return ".quiztemplate"; }
        }

        public static string ProjectOpenFilter
        {
            get { return string.Format("Project files (*{0})|*{0}|Quizzes (*{0};*{1};*.aqm)|*{0};*{1};*.aqm|All files (*.*)|*.*", DefaultExt, DefaultTemplateExt); }
        }

        /// <summary>The program's own formats: a quiz or a quiz template.</summary>
        public static string ProjectSaveFilter
        {
            get { return string.Format("Project files (*{0})|*{0}|Project templates (*{1})|*{1}", DefaultExt, DefaultTemplateExt); }
        }

        public static string PictureOpenFilter
        {
            get { return "Pictures (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.wmf;*.emf)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.wmf;*.emf|All files (*.*)|*.*"; }
        }

        public static string ProjectBrowseDirectory
        {
            get { return projectBrowseDirectory; }
            set { projectBrowseDirectory = value; }
        }

        public static string PictureDirectory
        {
            get { return pictureDirectory; }
            set { pictureDirectory = value; }
        }
    }
}
