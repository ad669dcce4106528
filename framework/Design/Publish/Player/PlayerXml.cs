using Zaldaren.Chico;
using Zaldaren.Chico.Xml;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// Writes the XML a player frame reads for the content of a publish run.
    /// </summary>
    public class PlayerXml
    {
        private readonly IPublishService service;

        public PlayerXml(IPublishService service)
        {
            this.service = service;
        }

        public void Save(string fileName)
        {
            ContentXml.Save(service.Content, fileName);
        }
    }
}
