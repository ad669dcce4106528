using System.IO;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Publishes into the host presentation: the content is published into a temporary folder and
    /// inserted into the open presentation.
    /// </summary>
    public class APTargetContext : PublishTarget
    {
        public override string Prefix
        {
            get { return "ap"; }
        }

        public override bool Publish()
        {
            string folder = Path.Combine(Path.GetTempPath(), "publish_" + System.Guid.NewGuid().ToString("N"));
            Publish(folder, PublishType.Publish | PublishType.FlashPresentation);
            return PresentationHost.Insert(folder, ContentName);
        }
    }
}
