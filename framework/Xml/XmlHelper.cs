using System.Xml;

namespace Zaldaren.Xml
{
    /// <summary>
    /// XML helpers.
    /// </summary>
    public sealed class XmlHelper
    {
        private XmlHelper()
        {
        }

        /// <summary>The first child element of the name, or null.</summary>
        public static XmlNode GetChildNode(XmlNode parent, string name)
        {
            if (parent == null)
                return null;
            foreach (XmlNode child in parent.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.Name == name)
                    return child;
            }
            return null;
        }
    }
}
