using System;
using Zaldaren.Design;

namespace Zaldaren.Drawing.Imaging
{
    /// <summary>
    /// What a shape needs to paint itself into a metafile: the state to paint in.
    /// </summary>
    public class MetafileEventArgs : EventArgs
    {
        private PaintState state = PaintState.Normal;

        public MetafileEventArgs(Slide slide, string fileName)
        {
        }

        public PaintState State
        {
            get { return state; }
            set { state = value; }
        }
    }
}
