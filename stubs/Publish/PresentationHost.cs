// Stands in for the host presentation program (publish target "AP"), a program of its own
// outside this one: "inserting" only checks that the published folder is there.
namespace Zaldaren.Design.Publish.Services
{
    /// <summary>
    /// Stand-in for the presentation program the quiz is inserted into.
    /// </summary>
    public static class PresentationHost
    {
        /// <summary>Inserts the published content into the open presentation.</summary>
        public static bool Insert(string folder, string contentName)
        {
            return System.IO.Directory.Exists(folder);
        }
    }
}
