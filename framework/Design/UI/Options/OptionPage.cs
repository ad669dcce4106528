using System.Xml;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Options
{
    /// <summary>
    /// A page of the options dialog. Its state is kept between runs as XML: GetState writes it,
    /// SetState gets back what was written.
    /// </summary>
    public class OptionPage : BaseUserControl
    {
        public OptionPage()
        {
        }

        public OptionPage(OptionTab tab)
        {
        }

        /// <summary>Writes the page's state as XML elements.</summary>
        public virtual void GetState(XmlTextWriter writer)
        {
        }

        /// <summary>Shows a state written by GetState; empty when there is none yet.</summary>
        public virtual void SetState(string state)
        {
        }

        /// <summary>The text of the state element of the name, or the default when absent.</summary>
        protected static string ReadState(string state, string name, string defaultValue)
        {
            if (string.IsNullOrEmpty(state))
                return defaultValue;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<state>" + state + "</state>");
            XmlNode node = doc.DocumentElement.SelectSingleNode(name);
            return node != null ? node.InnerText : defaultValue;
        }
    }
}
