using System;

namespace Zaldaren.Design
{
    /// <summary>
    /// A media file kept inside the project file (picture, sound, movie), found by its Guid.
    /// </summary>
    [Serializable]
    public class Asset : ICloneable
    {
        private Guid guid = Guid.NewGuid();
        private string fileName;
        private byte[] buffer;

        public Asset(string fileName, byte[] buffer)
        {
            this.fileName = fileName;
            this.buffer = buffer;
        }

        public Guid Guid
        {
            get { return guid; }
        }

        /// <summary>Name of the file the asset was made from.</summary>
        public string FileName
        {
            get { return fileName; }
        }

        public byte[] GetBuffer()
        {
            return buffer;
        }

        public void SetBuffer(ref byte[] buffer)
        {
            this.buffer = buffer;
        }

        /// <summary>A copy with the same Guid and name but without the file data.</summary>
        public object Clone()
        {
            Asset a = (Asset)MemberwiseClone();
            a.buffer = null;
            return a;
        }
    }
}
