using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// An image on a slide, kept as an asset of the project. Zoom scales the image to the
    /// shape keeping its proportions; otherwise it is shown at its own size. The image is read
    /// into a 32-bit bitmap, as Mono draws a 24-bit one (a JPEG) at its own size on a
    /// double-buffered control as nothing.
    /// </summary>
    [Serializable]
    public class Picture : Shape
    {
        private bool zoom;
        [NonSerialized]
        private Image image;
        [NonSerialized]
        private Guid imageguid;

        public Picture(Slide slide)
            : base(slide)
        {
        }

        /// <summary>A picture of the image file, added to the project's assets, at the image's size.</summary>
        public Picture(Slide slide, string path)
            : base(slide)
        {
            if (Assets != null)
                Asset = Assets.CreateAsset(path);
            else
                image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            Image img = Image;
            if (img != null)
                SetBounds(new RectangleF(Left, Top, img.Width, img.Height));
        }

        /// <summary>The image of the picture's asset, or null; setting one stores it as a new asset.</summary>
        public Image Image
        {
            set
            {
                MemoryStream stream = new MemoryStream();
                value.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                Asset a = new Asset("picture.png", stream.ToArray());
                if (Assets != null)
                    Assets.Files.Add(a);
                image = value;
                imageguid = a.Guid;
                AssetGuid = a.Guid;
            }
            get
            {
                if (image == null || imageguid != AssetGuid)
                {
                    Asset a = Asset;
                    if (a != null && a.GetBuffer() != null)
                    {
                        image = new Bitmap(Image.FromStream(new MemoryStream(a.GetBuffer())));
                        imageguid = AssetGuid;
                    }
                }
                return image;
            }
        }

        /// <summary>The image's own bounds in pixels.</summary>
        public RectangleF ImageBounds
        {
            get
            {
                Image img = Image;
                return img != null ? new RectangleF(0, 0, img.Width, img.Height) : RectangleF.Empty;
            }
        }

        /// <summary>Whether the image is scaled to the shape; a zoomed picture that fills a placeholder takes the placeholder's bounds.</summary>
        public bool Zoom
        {
            get { return zoom; }
            set
            {
                if (zoom != value)
                {
                    AddHistory();
                    zoom = value;
                    MakeDirty();
                }
                Placeholder place = Placeholder;
                if (zoom && place != null)
                    SetBounds(place.Location);
            }
        }

        protected override void Paint(Graphics g, RectangleF bounds, Zaldaren.Drawing.Imaging.PaintState state)
        {
            Image img = Image;
            if (img == null)
                return;
            if (!zoom)
            {
                g.DrawImage(img, bounds.Left, bounds.Top, img.Width, img.Height);
                return;
            }
            float scale = Math.Min(bounds.Width / img.Width, bounds.Height / img.Height);
            float w = img.Width * scale, h = img.Height * scale;
            g.DrawImage(img, bounds.Left + (bounds.Width - w) / 2, bounds.Top + (bounds.Height - h) / 2, w, h);
        }

        protected Picture(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("zoom", zoom);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            return base.SetObjectData(entry, c, context) || Serialization.GetBoolean(entry, c, "zoom", ref zoom);
        }
    }
}
