using System;
using System.Drawing;
using System.Runtime.Serialization;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// A movie (video or Flash file) on a slide, kept as an asset of the project.
    /// </summary>
    [Serializable]
    public class Video : Shape
    {
        [NonSerialized]
        private Image thumbnail;
        private bool autoStart = true;
        private bool loop;
        private bool showControls = true;

        public Video(Slide slide)
            : base(slide)
        {
            SetBounds(new RectangleF(Left, Top, 320, 240));
        }

        /// <summary>A movie of the given file, added to the project's assets.</summary>
        public Video(Slide slide, string path)
            : this(slide)
        {
            if (Assets != null)
                Asset = Assets.CreateAsset(path);
        }

        /// <summary>Whether the movie starts with the slide; otherwise on a click.</summary>
        public bool AutoStart
        {
            get { return autoStart; }
            set { SetOption(ref autoStart, value); }
        }

        /// <summary>Whether the movie starts again when it ends.</summary>
        public bool Loop
        {
            get { return loop; }
            set { SetOption(ref loop, value); }
        }

        /// <summary>Whether the player shows play, pause and seek controls under the movie.</summary>
        public bool ShowControls
        {
            get { return showControls; }
            set { SetOption(ref showControls, value); }
        }

        private void SetOption(ref bool option, bool value)
        {
            if (option == value)
                return;
            AddHistory();
            option = value;
            MakeDirty();
        }

        /// <summary>The still the movie shows in the editor: a grey frame of the movie's size.</summary>
        public Image Thumbnail
        {
            get
            {
                int w = Math.Max(1, (int)Width), h = Math.Max(1, (int)Height);
                if (thumbnail == null || thumbnail.Width != w || thumbnail.Height != h)
                {
                    thumbnail = new Bitmap(w, h);
                    using (Graphics g = Graphics.FromImage(thumbnail))
                    {
                        g.Clear(Color.DimGray);
                        g.DrawRectangle(Pens.Black, 0, 0, w - 1, h - 1);
                    }
                }
                return thumbnail;
            }
        }

        protected override void Paint(Graphics g, RectangleF bounds, Zaldaren.Drawing.Imaging.PaintState state)
        {
            g.DrawImage(Thumbnail, bounds);
        }

        /// <summary>The player's data of the movie also holds how it plays.</summary>
        protected override Zaldaren.Chico.ccObjData CreateObjectDataInstance(Zaldaren.Chico.ccStageObject stageobj, Zaldaren.Design.Publish.Player.IPublishService service, string fileName)
        {
            Zaldaren.Chico.ccObjData od = base.CreateObjectDataInstance(stageobj, service, fileName);
            od.Playback = new Zaldaren.Chico.ccPlayback();
            od.Playback.AutoStart = autoStart;
            od.Playback.Loop = loop;
            od.Playback.ShowControls = showControls;
            return od;
        }

        protected Video(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("autostart", autoStart);
            info.AddValue("loop", loop);
            info.AddValue("showcontrols", showControls);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            return base.SetObjectData(entry, c, context) || Serialization.GetBoolean(entry, c, "autostart", ref autoStart)
                || Serialization.GetBoolean(entry, c, "loop", ref loop) || Serialization.GetBoolean(entry, c, "showcontrols", ref showControls);
        }
    }
}
