using System;

namespace Zaldaren.Design
{
    /// <summary>An object's identifier changed (for example on a clone).</summary>
    public class GuidChangedEventArgs : EventArgs
    {
        public GuidChangedEventArgs(Guid oldGuid, Guid newGuid)
        {
        }
    }
}
