/*
 * Swaps the image behind the first selected picture and keeps the picture centred where it was.
 * History.Add runs before the asset or bounds change, so the state it records is the old one.
 */
using System.Drawing;
using System.IO;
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

        /// <summary>
        /// The first Picture in selection order. It is null when there is no project, no current
        /// slide or no selected picture, and a null result also disables the command.
        /// </summary>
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
            string path = Ribbon.RibbonInsertFileCommand.ChooseFile(TransactionName, Workspace.PictureOpenFilter, "picture", Ribbon.RibbonInsertFileCommand.IsPicture);
            // A null path means no file was chosen, so nothing is changed and nothing is added to
            // History.
            if (path == null)
                return;
            Workspace.PictureDirectory = Path.GetDirectoryName(path);
            History.Add(picture);
            // The new image takes the old one's centre at its own size, zoomed into the placeholder it fills when larger.
            PointF center = new PointF(picture.Left + picture.Width / 2, picture.Top + picture.Height / 2);
            picture.Asset = picture.Assets.CreateAsset(path);
            SizeF size = picture.ImageBounds.Size;
            // Example: an old 200×100 picture at (100, 50) has its centre at (200, 100); a new
            // 80×60 image is placed at (160, 70) with size 80×60.
            picture.SetBounds(new RectangleF(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height));
            Placeholder place = picture.Placeholder;
            // Zoom is on only when the picture fills a placeholder and the new image is wider or
            // taller than that placeholder; in every other case it is turned off.
            picture.Zoom = place != null && (size.Width > place.Width || size.Height > place.Height);
        }

        protected override void OnUpdate()
        {
            Enabled = SelectedPicture != null;
        }
    }
}
