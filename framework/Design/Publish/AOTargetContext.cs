using System.IO;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services.UploadService;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Publishes to the online quiz service: the content is published into a temporary folder and
    /// uploaded under the user's account, then dropped.
    /// </summary>
    public class AOTargetContext : PublishTarget
    {
        public override string Prefix
        {
            get { return "ao"; }
        }

        public override bool Publish()
        {
            AOTarget page = UI as AOTarget;
            string user = page != null ? page.User : string.Empty;
            if (string.IsNullOrEmpty(user))
            {
                MessageBoxEx.ShowWarning("Please enter your user name for the online service.");
                return false;
            }
            string folder = Path.Combine(Path.GetTempPath(), "publish_" + System.Guid.NewGuid().ToString("N"));
            Publish(folder, PublishType.Publish);
            UploadClient client = new UploadClient();
            if (!client.SignIn(user))
                return false;
            client.Upload(folder, ContentName);
            Directory.Delete(folder, true);
            return true;
        }
    }
}
