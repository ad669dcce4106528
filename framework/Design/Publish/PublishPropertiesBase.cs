using System.Windows.Forms;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// The properties panel on a publish target's page; programs derive their own to show what will be
    /// published.
    /// </summary>
    public class PublishPropertiesBase : UserControl
    {
        private readonly IPublishTarget target;

        public PublishPropertiesBase()
        {
        }

        public PublishPropertiesBase(IPublishTarget target)
        {
            this.target = target;
        }

        public IPublishTarget Target
        {
            get { return target; }
        }

        /// <summary>
        /// Shows the current values again, e.g. when the page is shown after the project changed.
        /// </summary>
        public virtual void Reload()
        {
            Refresh();
        }
    }
}
