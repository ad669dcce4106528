using System;

namespace Zaldaren.Design
{
    /// <summary>
    /// The sound that plays with a shape, named by the Guid of its asset (Guid.Empty: none).
    /// </summary>
    [Serializable]
    public class ShapeAudio
    {
        private Guid guid = Guid.Empty;

        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }
    }
}
