using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Zaldaren.Drawing.Imaging
{
    /// <summary>
    /// An enhanced metafile of a given size in pixels to draw into (CreateGraphics) and then
    /// play back (Metafile).
    /// </summary>
    public sealed class EnhMetafile : IDisposable
    {
        private Metafile metafile;

        public EnhMetafile(int width, int height)
        {
            using (Bitmap reference = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(reference))
            {
                IntPtr hdc = g.GetHdc();
                try
                {
                    metafile = new Metafile(hdc, new Rectangle(0, 0, width, height), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
                }
                finally
                {
                    g.ReleaseHdc(hdc);
                }
            }
        }

        public Metafile Metafile
        {
            get { return metafile; }
        }

        /// <summary>Graphics that records into the metafile; dispose it before playing back.</summary>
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
