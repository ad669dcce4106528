using System.Windows.Forms;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Inserts a file chosen by the user (a picture, a movie, a sound) into the current slide.
    /// </summary>
    public abstract class RibbonInsertFileCommand : BaseCommand
    {
        private readonly string filter;

        protected RibbonInsertFileCommand(string filter)
        {
            this.filter = filter;
            Events |= ProjectEvent.CurrentSlideChanged | ProjectEvent.ViewChanged;
        }

        /// <summary>Adds the file to the slide as a new shape.</summary>
        protected abstract Shape Insert(Slide slide, string path);

        protected override void OnExecute(params object[] values)
        {
            Slide slide = Design.Project.CurrentSlide;
            if (slide == null)
                return;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = TransactionName;
                dialog.Filter = filter + "|All Files (*.*)|*.*";
                if (dialog.ShowDialog() == DialogResult.OK)
                    Insert(slide, dialog.FileName).Select();
            }
        }

        protected override void OnUpdate()
        {
            Enabled = Design.Project.CurrentSlide != null;
        }
    }

    /// <summary>Inserts a picture from a file.</summary>
    public class RibbonPictureCommand : RibbonInsertFileCommand
    {
        public RibbonPictureCommand() : base("Pictures (*.png;*.jpg;*.jpeg;*.gif;*.bmp)|*.png;*.jpg;*.jpeg;*.gif;*.bmp")
        {
            Text = "Picture";
            Tooltip = "Insert Picture|Insert a picture from a file.";
        }

        protected override Shape Insert(Slide slide, string path)
        {
            return new Shapes.Picture(slide, path);
        }
    }

    /// <summary>Inserts a Flash or video movie from a file.</summary>
    public class RibbonMovieFromFileCommand : RibbonInsertFileCommand
    {
        public RibbonMovieFromFileCommand() : base("Movies (*.swf;*.flv)|*.swf;*.flv")
        {
            Text = "Movie from File";
            Tooltip = "Insert Movie|Insert a Flash or video movie from a file.";
        }

        /// <summary>Adds the movie at the path to the slide, selected if asked.</summary>
        public static Shape AddVideo(Slide slide, string path, bool select)
        {
            Shapes.Controls.Video video = new Shapes.Controls.Video(slide, path);
            if (select)
                video.Select();
            return video;
        }

        protected override Shape Insert(Slide slide, string path)
        {
            return AddVideo(slide, path, false);
        }
    }

    /// <summary>The ribbon's Movie button.</summary>
    public class RibbonMovieCommand : RibbonMovieFromFileCommand
    {
        public RibbonMovieCommand()
        {
            Text = "Movie";
        }
    }

    /// <summary>Inserts a sound from a file.</summary>
    public class RibbonSoundFromFileCommand : RibbonInsertFileCommand
    {
        public RibbonSoundFromFileCommand() : base("Sounds (*.mp3;*.wav)|*.mp3;*.wav")
        {
            Text = "Sound from File";
            Tooltip = "Insert Sound|Insert a sound from a file.";
        }

        protected override Shape Insert(Slide slide, string path)
        {
            return new Shapes.Sound(slide, path);
        }
    }

    /// <summary>Records a sound into the current slide.</summary>
    public class RibbonSoundRecordCommand : BaseCommand
    {
        public RibbonSoundRecordCommand()
        {
            Text = "Record Sound";
            Tooltip = "Record Sound|Record a sound for the slide.";
            Events |= ProjectEvent.CurrentSlideChanged;
        }

        protected override void OnExecute(params object[] values)
        {
            // PENDING(job 10): recording goes through the sound device stand-in, which does not exist yet.
        }

        protected override void OnUpdate()
        {
            Enabled = Design.Project.CurrentSlide != null;
        }
    }
}
