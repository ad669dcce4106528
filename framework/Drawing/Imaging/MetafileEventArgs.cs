using System;
using Zaldaren.Design;

namespace Zaldaren.Drawing.Imaging
{
    /// <summary>
    /// What a shape needs to paint itself into a metafile: its slide, the state to paint in, and
    /// the name of the file the picture is for (empty when only drawn on screen).
    /// </summary>
    public class MetafileEventArgs : EventArgs
    {
        private readonly Slide slide;
        private readonly string fileName;
        private PaintState state = PaintState.Normal;

        public MetafileEventArgs(Slide slide, string fileName)
        {
            this.slide = slide;
            this.fileName = fileName ?? string.Empty;
        }

        public PaintState State
        {
            get { return state; }
            set { state = value; }
        }
    }
}
