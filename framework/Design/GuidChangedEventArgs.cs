using System;

namespace Zaldaren.Design
{
    /// <summary>An object's identifier changed (for example on a clone).</summary>
    public class GuidChangedEventArgs : EventArgs
    {
        private readonly Guid oldGuid;
        private readonly Guid newGuid;

        public GuidChangedEventArgs(Guid oldGuid, Guid newGuid)
        {
            this.oldGuid = oldGuid;
            this.newGuid = newGuid;
        }
    }
}
