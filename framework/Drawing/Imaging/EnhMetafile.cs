using System;
using System.Drawing;

namespace Zaldaren.Drawing.Imaging
{
    /// <summary>
    /// A drawing of a given size in pixels to draw into (CreateGraphics) and then play back
    /// (Metafile). It is kept in a transparent bitmap: libgdiplus records nothing into a Metafile.
    /// </summary>
    public sealed class EnhMetafile : IDisposable
    {
        private Bitmap metafile;

        public EnhMetafile(int width, int height)
        {
            metafile = new Bitmap(width, height);
        }

        public Image Metafile
        {
            get { return metafile; }
        }

        /// <summary>Graphics that draws into the picture; dispose it before playing back.</summary>
        public Graphics CreateGraphics()
        {
            return Graphics.FromImage(metafile);
        }

        public void Dispose()
        {
            if (metafile != null)
            {
                metafile.Dispose();
                metafile = null;
            }
        }
    }
}
