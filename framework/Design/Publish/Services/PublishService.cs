// Stands in for the player's Flash movies (art, which there is none of): each movie added with
// AddPlayerMovie is published as an empty file. The content and the player page are real.
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using Zaldaren.Chico;
using Zaldaren.Chico.Xml;
using Zaldaren.Design.Publish.Player;

namespace Zaldaren.Design.Publish.Services
{
    /// <summary>
    /// A publish run of a project: the project fills the content, which is written into the content
    /// folder as the content XML, with the player page that opens it.
    /// </summary>
    public class PublishService : PublishContent
    {
        /// <summary>Page that opens the player.</summary>
        public const string PlayerPage = "index.html";

        /// <summary>File the content is written to.</summary>
        public const string ContentFile = "content.xml";

        /// <summary>File listing the characters the player font must embed.</summary>
        public const string EmbedFile = "embed.xml";

        private static readonly System.Collections.ArrayList playerMovies = new System.Collections.ArrayList();
        private readonly Project project;

        public PublishService(Project project, string contentFolder, PublishType publishType, PublishParts parts)
            : base(project.PlayerTemplate, contentFolder, publishType, parts)
        {
            this.project = project;
        }

        /// <summary>Adds a player movie of the program, written with every publish of the player.</summary>
        public static void AddPlayerMovie(string name)
        {
            if (!playerMovies.Contains(name))
                playerMovies.Add(name);
        }

        /// <summary>
        /// Builds the project's content and writes the content folder.
        /// </summary>
        public ccContent Run(string title)
        {
            Directory.CreateDirectory(ContentFolder);
            ccContent content = project.GetContentObject(this);
            if (content.ResultInfo != null)
            {
                content.ResultInfo.ShowReviewResponsesWhenPassed = project.ShowReviewResponsesWhenPassed;
                content.ResultInfo.ShowReviewResponsesWhenFailed = project.ShowReviewResponsesWhenFailed;
            }
            if (string.IsNullOrEmpty(content.Display.Frame.Movie) && PlayerTemplate != null)
                content.Display.Frame.Movie = PlayerTemplate.Frame;
            if ((Parts & PublishParts.Content) != 0)
                ContentXml.Save(content, Path.Combine(ContentFolder, ContentFile));
            if ((Parts & PublishParts.Player) != 0)
            {
                WritePlayerPage(title, content.Display.Frame.Movie);
                // The player movies are not rebuilt here: each is written as a blank placeholder.
                foreach (string movie in playerMovies)
                    File.WriteAllBytes(Path.Combine(ContentFolder, movie), new byte[0]);
            }
            WriteTextsToEmbed();
            return content;
        }

        /// <summary>
        /// Lists the characters the player font must hold, by font and style, for the player to embed.
        /// </summary>
        private void WriteTextsToEmbed()
        {
            using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(ContentFolder, EmbedFile), new UTF8Encoding(false)))
            {
                writer.WriteStartElement("embed");
                foreach (System.Collections.DictionaryEntry entry in TextsToEmbed)
                {
                    writer.WriteStartElement("font");
                    writer.WriteAttributeString("name", (string)entry.Key);
                    writer.WriteString((string)entry.Value);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private void WritePlayerPage(string title, string movie)
        {
            string t = HttpUtility.HtmlEncode(title);
            string src = HttpUtility.HtmlAttributeEncode(movie + "?content=" + ContentFile);
            StringBuilder page = new StringBuilder();
            page.Append("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<meta charset=\"utf-8\">\r\n<title>").Append(t).Append("</title>\r\n</head>\r\n<body>\r\n");
            page.Append("<object type=\"application/x-shockwave-flash\" data=\"").Append(src).Append("\" width=\"100%\" height=\"100%\">\r\n");
            page.Append("<param name=\"movie\" value=\"").Append(src).Append("\">\r\n");
            page.Append("<p>").Append(t).Append(": the quiz content is in <a href=\"").Append(ContentFile).Append("\">").Append(ContentFile).Append("</a>.</p>\r\n");
            page.Append("</object>\r\n</body>\r\n</html>\r\n");
            File.WriteAllText(Path.Combine(ContentFolder, PlayerPage), page.ToString(), new UTF8Encoding(false));
        }
    }
}
