using System;
using System.Collections.Generic;
using System.IO;

namespace Zaldaren.Design
{
    /// <summary>
    /// The media files of a project file.
    /// </summary>
    [Serializable]
    public class Assets
    {
        private readonly List<Asset> files = new List<Asset>();

        public List<Asset> Files
        {
            get { return files; }
        }

        /// <summary>Returns the asset with the given Guid, or null.</summary>
        public Asset FindAsset(Guid guid)
        {
            foreach (Asset a in files)
            {
                if (a.Guid == guid)
                    return a;
            }
            return null;
        }

        /// <summary>Reads a file into a new asset of this project.</summary>
        public Asset CreateAsset(string path)
        {
            Asset a = new Asset(Path.GetFileName(path), File.ReadAllBytes(path));
            files.Add(a);
            return a;
        }
    }
}
