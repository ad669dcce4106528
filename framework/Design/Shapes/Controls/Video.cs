using System;
using System.Drawing;
using System.Runtime.Serialization;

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

        protected Video(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
