using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Zaldaren.Design.Shapes;

namespace Zaldaren.Design.Commands
{
    /// <summary>
    /// Replaces the image of the selected picture with one from a file the user picks.
    /// </summary>
    public class ChangePictureCommand : BaseCommand
    {
        public ChangePictureCommand()
        {
            Text = "Change &Picture...";
            Tooltip = "Change Picture|Replace the selected picture with another one.";
            TransactionName = "Change Picture";
            Events = ProjectEvent.Projects | ProjectEvent.SelectionChanged | ProjectEvent.CurrentSlideChanged;
        }

        private static Picture SelectedPicture
        {
            get
            {
                Slide slide = HasProject ? Project.CurrentSlide : null;
                if (slide == null)
                    return null;
                foreach (Shape shape in slide.SelectedShapes)
                {
                    if (shape is Picture)
                        return (Picture)shape;
                }
                return null;
            }
        }

        protected override void OnExecute(params object[] values)
        {
            Picture picture = SelectedPicture;
            if (picture == null)
                return;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Workspace.PictureOpenFilter;
                dialog.InitialDirectory = Workspace.PictureDirectory;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                Workspace.PictureDirectory = Path.GetDirectoryName(dialog.FileName);
                History.Add(picture);
                using (Image image = Image.FromFile(dialog.FileName))
                    picture.Image = new Bitmap(image);
            }
        }

        protected override void OnUpdate()
        {
            Enabled = SelectedPicture != null;
        }
    }
}
