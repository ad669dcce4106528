// Stands in for the client of the online quiz service (publish target "AO"), whose servers and
// sign-in are not part of the program: it "uploads" by copying the published folder into a local
// folder named after the user.
using System.IO;

namespace Zaldaren.Design.Publish.Services.UploadService
{
    /// <summary>
    /// Stand-in client of the online quiz service: signs in by user name and keeps uploads in a
    /// local folder.
    /// </summary>
    public class UploadClient
    {
        private string user;

        /// <summary>Signs the user in; the stand-in accepts any non-empty name.</summary>
        public bool SignIn(string user)
        {
            this.user = user;
            return !string.IsNullOrEmpty(user);
        }

        /// <summary>Folder where the stand-in keeps the uploads of the signed-in user.</summary>
        public string UploadFolder
        {
            get { return Path.Combine(Path.Combine(Path.GetTempPath(), "online-service"), user ?? string.Empty); }
        }

        /// <summary>Copies the published folder under the content's name.</summary>
        public void Upload(string folder, string contentName)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                contentName = contentName.Replace(c.ToString(), string.Empty);
            string target = Path.Combine(UploadFolder, contentName);
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(folder))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
        }
    }
}
