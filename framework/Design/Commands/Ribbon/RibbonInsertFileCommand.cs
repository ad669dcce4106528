using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Inserts a file chosen by the user (a picture, a movie, a sound) into the current slide. A
    /// file of another kind is refused with a message.
    /// </summary>
    public abstract class RibbonInsertFileCommand : BaseCommand
    {
        private readonly string kind;
        private readonly string filter;

        protected RibbonInsertFileCommand(string kind, string filter)
        {
            this.kind = kind;
            this.filter = filter;
            Events |= ProjectEvent.CurrentSlideChanged | ProjectEvent.ViewChanged;
        }

        /// <summary>Whether the file's bytes are of the kind this command inserts.</summary>
        protected abstract bool IsKind(byte[] data);

        /// <summary>Adds the file to the slide as a new shape.</summary>
        protected abstract Shape Insert(Slide slide, string path);

        /// <summary>Asks for a file; null when the user cancels or the file is of the wrong kind (the user is told).</summary>
        public string ChooseFile()
        {
            return ChooseFile(TransactionName, filter + "|All Files (*.*)|*.*", kind, IsKind);
        }

        /// <summary>Asks for a file of the kind (a picture, a sound...); null when cancelled or of another kind, which the user is told.</summary>
        public static string ChooseFile(string title, string filter, string kind, Func<byte[], bool> isKind)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = filter;
                if (Zaldaren.Windows.Forms.VisualStyles.Dialog.ShowDialog(dialog) != DialogResult.OK)
                    return null;
                if (isKind(File.ReadAllBytes(dialog.FileName)))
                    return dialog.FileName;
                MessageBoxEx.ShowError(string.Format("The file \"{0}\" is not a {1} that can be inserted.", Path.GetFileName(dialog.FileName), kind));
                return null;
            }
        }

        protected override void OnExecute(params object[] values)
        {
            Slide slide = Design.Project.CurrentSlide;
            string path = slide != null ? ChooseFile() : null;
            if (path != null)
                Insert(slide, path).Select();
        }

        protected override void OnUpdate()
        {
            Enabled = Design.Project.CurrentSlide != null;
        }

        /// <summary>Whether the data holds the text head at the given place.</summary>
        protected static bool Has(byte[] data, int at, string head)
        {
            return data.Length >= at + head.Length && Encoding.ASCII.GetString(data, at, head.Length) == head;
        }

        public static bool IsPicture(byte[] data)
        {
            try
            {
                using (Image.FromStream(new MemoryStream(data)))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>A WAV or MP3 file.</summary>
        public static bool IsSound(byte[] data)
        {
            return Has(data, 0, "RIFF") && Has(data, 8, "WAVE") || Has(data, 0, "ID3") || data.Length > 1 && data[0] == 0xFF && (data[1] & 0xE0) == 0xE0;
        }

        public static bool IsFlash(byte[] data)
        {
            return Has(data, 0, "FWS") || Has(data, 0, "CWS") || Has(data, 0, "ZWS");
        }
    }

    /// <summary>Inserts a picture from a file.</summary>
    public class RibbonPictureCommand : RibbonInsertFileCommand
    {
        public RibbonPictureCommand() : base("picture", "Pictures (*.png;*.jpg;*.jpeg;*.gif;*.bmp)|*.png;*.jpg;*.jpeg;*.gif;*.bmp")
        {
            Text = "Picture";
            Tooltip = "Insert Picture|Insert a picture from a file.";
        }

        protected override bool IsKind(byte[] data)
        {
            return IsPicture(data);
        }

        protected override Shape Insert(Slide slide, string path)
        {
            return new Shapes.Picture(slide, path);
        }
    }

    /// <summary>The picture insert the question's media commands run; the program's Picture button may do more.</summary>
    public class DecisionPictureFromFileCommand : RibbonPictureCommand
    {
    }

    /// <summary>Inserts a Flash or video movie from a file.</summary>
    public class RibbonMovieFromFileCommand : RibbonInsertFileCommand
    {
        public RibbonMovieFromFileCommand() : base("movie", "Movies (*.swf;*.flv)|*.swf;*.flv")
        {
            Text = "Movie from File";
            Tooltip = "Insert Movie|Insert a Flash or video movie from a file.";
        }

        /// <summary>Adds the movie at the path to the slide (a Flash movie for a SWF file), selected if asked.</summary>
        public static Shape AddVideo(Slide slide, string path, bool select)
        {
            Shapes.Controls.Video video = IsFlash(File.ReadAllBytes(path)) ? new Shapes.SWF(slide, path) : new Shapes.Controls.Video(slide, path);
            if (select)
                video.Select();
            return video;
        }

        protected override bool IsKind(byte[] data)
        {
            return IsMovie(data);
        }

        /// <summary>A Flash movie or a Flash video (FLV).</summary>
        public static bool IsMovie(byte[] data)
        {
            return IsFlash(data) || Has(data, 0, "FLV");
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

    /// <summary>Inserts a Flash movie (SWF) from a file.</summary>
    public class RibbonSwfFromFileCommand : RibbonInsertFileCommand
    {
        public RibbonSwfFromFileCommand() : base("Flash movie", "Flash Movies (*.swf)|*.swf")
        {
            Text = "Flash from File";
            Tooltip = "Insert Flash|Insert a Flash movie (SWF) from a file.";
        }

        protected override bool IsKind(byte[] data)
        {
            return IsFlash(data);
        }

        protected override Shape Insert(Slide slide, string path)
        {
            return new Shapes.SWF(slide, path);
        }
    }

    /// <summary>Inserts a sound from a file.</summary>
    public class RibbonSoundFromFileCommand : RibbonInsertFileCommand
    {
        public RibbonSoundFromFileCommand() : base("sound", "Sounds (*.mp3;*.wav)|*.mp3;*.wav")
        {
            Text = "Sound from File";
            Tooltip = "Insert Sound|Insert a sound from a file.";
        }

        protected override bool IsKind(byte[] data)
        {
            return IsSound(data);
        }

        protected override Shape Insert(Slide slide, string path)
        {
            return new Shapes.Sound(slide, path);
        }
    }

    /// <summary>Records a sound into the current slide on the sound device.</summary>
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
            Slide slide = Design.Project.CurrentSlide;
            byte[] data = UI.SoundRecorder.Record();
            if (slide == null || data == null)
                return;
            Asset asset = new Asset("Recording.wav", data);
            slide.Project.Assets.Files.Add(asset);
            Shapes.Sound sound = new Shapes.Sound(slide);
            sound.Asset = asset;
            sound.Select();
        }

        protected override void OnUpdate()
        {
            Enabled = Design.Project.CurrentSlide != null;
        }
    }
}

namespace Zaldaren.Design.Commands
{
    using Zaldaren.Design.Shapes;
    using Zaldaren.Design.Shapes.Controls;
    using Zaldaren.Design.Shapes.Decisions;

    /// <summary>Puts a picture from a file under the hotspot question's areas, in place of its old one.</summary>
    public class HotspotChangeImageCommand : Ribbon.RibbonPictureCommand
    {
        public HotspotChangeImageCommand()
        {
            Text = "Change &Picture...";
            Tooltip = "Change Picture|Choose the picture the hotspots are drawn on.";
        }

        protected override Shape Insert(Slide slide, string path)
        {
            HotspotPicture picture = new HotspotPicture(slide, path);
            ((Hotspot)slide.Decision).Picture = picture;
            return picture;
        }

        protected override void OnUpdate()
        {
            Enabled = Design.Project.CurrentSlide != null && Design.Project.CurrentSlide.Decision is Hotspot;
        }
    }

    /// <summary>Scales the hotspot picture to fit the question's area, or back to its own size; checked while scaled.</summary>
    public class HotspotScaleImageCommand : BaseCommand
    {
        public HotspotScaleImageCommand()
        {
            Text = "&Scale Picture";
            Tooltip = "Scale Picture|Fit the picture into the question's area.";
        }

        private static Hotspot Hotspot
        {
            get { return Design.Project.CurrentSlide != null ? Design.Project.CurrentSlide.Decision as Hotspot : null; }
        }

        protected override void OnExecute(params object[] values)
        {
            Picture picture = Hotspot.Picture;
            RectangleF image = picture.ImageBounds, area = Hotspot.Location;
            float scale = picture.Zoom ? 1 : Math.Min(1, Math.Min(area.Width / image.Width, area.Height / image.Height));
            picture.Zoom = !picture.Zoom;
            picture.SetBounds(new RectangleF(picture.Left, picture.Top, image.Width * scale, image.Height * scale));
        }

        protected override void OnUpdate()
        {
            Enabled = Hotspot != null && Hotspot.Picture != null;
            Checked = Enabled && Hotspot.Picture.Zoom;
        }
    }
}
