// Stands in for the host presentation program (publish target "AP"), which is not on this
// machine: "inserting" records the published folder as the last insert.
namespace Zaldaren.Design.Publish.Services
{
    /// <summary>
    /// Stand-in for the presentation program the quiz is inserted into.
    /// </summary>
    public static class PresentationHost
    {
        private static string lastInserted;

        /// <summary>Folder of the content inserted last, or null.</summary>
        public static string LastInserted
        {
            get { return lastInserted; }
        }

        /// <summary>Inserts the published content into the open presentation.</summary>
        public static bool Insert(string folder, string contentName)
        {
            lastInserted = folder;
            return System.IO.Directory.Exists(folder);
        }
    }
}
