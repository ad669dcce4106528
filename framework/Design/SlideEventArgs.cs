using System;

namespace Zaldaren.Design
{
    public delegate void SlideEventHandler(object sender, SlideEventArgs e);

    /// <summary>Tells which slide an event is about.</summary>
    public class SlideEventArgs : EventArgs
    {
        public SlideEventArgs(Slide slide)
        {
        }
    }
}
