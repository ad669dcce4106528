using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Template = Zaldaren.Design.Publish.Player.PlayerTemplate;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// A page of the player template properties dialog, showing the settings of its template.
    /// </summary>
    public class PlayerTemplateTab : BaseUserControl
    {
        private Template template;
        private PlayerTemplateProperties properties;

        /// <summary>The template edited; setting it shows its values.</summary>
        public Template Template
        {
            get { return template; }
            set
            {
                template = value;
                OnTemplateChanged();
            }
        }

        /// <summary>The dialog the page is on.</summary>
        public PlayerTemplateProperties Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        /// <summary>
        /// Shows the values of the template; the page is disabled without one.
        /// </summary>
        protected virtual void OnTemplateChanged()
        {
            Enabled = template != null;
        }
    }
}
