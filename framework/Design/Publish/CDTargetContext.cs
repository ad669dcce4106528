using System.IO;
using Zaldaren.Design.Publish.Services;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Publishes for a CD: the web content plus an autorun file that opens the player page.
    /// </summary>
    public class CDTargetContext : PublishTarget
    {
        public override string Prefix
        {
            get { return "cd"; }
        }

        protected override void WritePackage(PublishService service)
        {
            File.WriteAllText(Path.Combine(service.ContentFolder, "autorun.inf"),
                "[autorun]\r\nshellexecute=" + PublishService.PlayerPage + "\r\nlabel=" + ContentName + "\r\n");
        }
    }
}
