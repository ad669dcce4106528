/*
 * Base state for one publish run: the ccContent being assembled, the target type and parts, the
 * output folder and the player template. It also gathers, per font and style, the set of
 * characters the published player must embed. Derived publishers fill scenes through GetScene and
 * record every displayed text through AddTextToEmbed.
 */
using System.Collections;
using System.Drawing;
using Zaldaren.Chico;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// Base of a publish run: holds the content being built, what the run is for, where it writes, the
    /// template, and the texts whose glyphs the player font must embed.
    /// </summary>
    public abstract class PublishContent : IPublishService
    {
        private readonly ccContent content = new ccContent();
        private readonly PlayerTemplate playerTemplate;
        private readonly string contentFolder;
        private PublishType publishType;
        private PublishParts parts;
        /// <summary>
        /// Maps "font|style" to a string of distinct characters, built up by AddTextToEmbed.
        /// </summary>
        private readonly Hashtable textsToEmbed = new Hashtable();

        protected PublishContent(PlayerTemplate playerTemplate, string contentFolder, PublishType publishType, PublishParts parts)
        {
            this.playerTemplate = playerTemplate;
            this.contentFolder = contentFolder;
            this.publishType = publishType;
            this.parts = parts;
        }

        public ccContent Content
        {
            get { return content; }
        }

        public PublishType PublishType
        {
            get { return publishType; }
        }

        public PublishParts Parts
        {
            get { return parts; }
        }

        public string ContentFolder
        {
            get { return contentFolder; }
        }

        public PlayerTemplate PlayerTemplate
        {
            get { return playerTemplate; }
        }

        /// <summary>
        /// The characters to embed, by font name and style ("Arial|Bold").
        /// </summary>
        public Hashtable TextsToEmbed
        {
            get { return textsToEmbed; }
        }

        /// <summary>
        /// Get-or-create: a scene is added to content only on the first request for its name, so
        /// repeated calls share one scene.
        /// </summary>
        public ccScene GetScene(string name)
        {
            ccScene scene = content.GetScene(name);
            if (scene == null)
            {
                scene = new ccScene(name);
                content.Scenes.Add(scene);
            }
            return scene;
        }

        public void AddTextToEmbed(string text)
        {
            // Without a template, Arial is used as the font.
            AddTextToEmbed(playerTemplate != null ? playerTemplate.FontName : "Arial", FontStyle.Regular, text);
        }

        public void AddTextToEmbed(string fontName, FontStyle style, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            // FontStyle formats by flag name, giving keys such as "Arial|Regular" or "Arial|Bold,
            // Italic".
            string key = fontName + "|" + style;
            string chars = textsToEmbed[key] as string ?? string.Empty;
            // Appends only unseen characters, keeping first-seen order. For example, "ball" then
            // "lab" under one key gives "bal".
            foreach (char c in text)
            {
                if (chars.IndexOf(c) < 0)
                    chars += c;
            }
            textsToEmbed[key] = chars;
        }

        /// <summary>
        /// Builds a condition that compares the named variable with the constant "true" or "false".
        /// </summary>
        public ccCondition CreateVariableCondition(string name, bool value)
        {
            ccCompare compare = new ccCompare();
            compare.ValueA = name;
            compare.TypeA = Zaldaren.Chico.ValueType.Variable;
            compare.ValueB = value ? "true" : "false";
            compare.TypeB = Zaldaren.Chico.ValueType.Constant;
            ccCondition condition = new ccCondition();
            condition.Statement = compare;
            return condition;
        }
    }
}
