using System;
using System.IO;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using Zaldaren.Chico;
using Zaldaren.Chico.Xml;
using Zaldaren.Design.Publish.Player;
using Template = Zaldaren.Design.Publish.Player.PlayerTemplate;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// Shows a template in the player: sample content in the template's frame, written to a temporary
    /// folder and given to the player movie with the template's settings as movie variables: the
    /// player's FlashVars (name=value pairs joined by &amp;, values URL-encoded) name the content
    /// file, the frame, font and colours, and which frame controls show.
    /// </summary>
    public class PlayerTemplatePreview : UserControl
    {
        private readonly AxShockwaveFlash swf = new AxShockwaveFlash();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "templatepreview");

        public PlayerTemplatePreview()
        {
            swf.Dock = DockStyle.Fill;
            Controls.Add(swf);
        }

        /// <summary>
        /// Writes the template's sample content and shows it in the player.
        /// </summary>
        public void Generate(Template playerTemplate)
        {
            if (playerTemplate == null)
                return;
            Directory.CreateDirectory(folder);
            PlayerTemplatePublishContent content = new PlayerTemplatePublishContent(playerTemplate, folder);
            EnableFrameContent(content, content.Content, playerTemplate);
            string fileName = Path.Combine(folder, "preview.xml");
            CreatePlayerXmlInstance(content).Save(fileName);
            swf.FlashVars = "content=" + Uri.EscapeDataString(fileName);
            string colorsXml = string.Empty;
            foreach (ccColor color in content.Content.Display.Frame.Colors)
                colorsXml += ContentXml.ToXml(color);
            SetFlashVariables(swf, playerTemplate, "<Colors>" + colorsXml + "</Colors>");
            swf.Text = playerTemplate.Name;
        }

        /// <summary>Creates the writer of the preview content's XML.</summary>
        protected virtual PlayerXml CreatePlayerXmlInstance(PlayerTemplatePublishContent contentProvider)
        {
            return new PlayerXml(contentProvider);
        }

        /// <summary>
        /// Gives the movie the template's frame, font and colours; programs add their own switches.
        /// </summary>
        public virtual void SetFlashVariables(AxShockwaveFlash swf, Template playerTemplate, string colorsXml)
        {
            swf.FlashVars += "&frame=" + Uri.EscapeDataString(playerTemplate.Frame) + "&font=" + Uri.EscapeDataString(playerTemplate.FontName) +
                "&colors=" + Uri.EscapeDataString(colorsXml);
            EnableFrameControl(swf, "timelimit", playerTemplate.DisplayTimer);
        }

        /// <summary>Shows or hides a control of the frame in the movie.</summary>
        protected void EnableFrameControl(AxShockwaveFlash swf, string name, bool enabled)
        {
            swf.FlashVars += "&" + name + "_enabled=" + (enabled ? "true" : "false");
        }

        /// <summary>
        /// Sets the frame controls of the content from the template; programs adjust their own.
        /// </summary>
        public virtual void EnableFrameContent(IPublishService service, ccContent content, Template playerTemplate)
        {
            content.Title = playerTemplate.GetTemplateString(PlayerTemplateStrings.QuizTitle);
            foreach (ccFrameControl control in content.Display.Frame.Controls)
            {
                if (control is ccTimelimit)
                    control.Enabled = playerTemplate.DisplayTimer;
            }
        }
    }
}
