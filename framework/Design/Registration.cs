using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Zaldaren.Design
{
    /// <summary>
    /// The product's registration (licence) check. A registration is a file "registration.xml"
    /// with a name and a key, in the product's folder under the common application data folder;
    /// only the registration process writes it. Without one the program does not start.
    /// </summary>
    public sealed class Registration
    {
        private Registration()
        {
        }

        /// <summary>
        /// True when the product of the given type's assembly is registered; otherwise tells the
        /// user that this copy is not registered and returns false.
        /// </summary>
        public static bool Check(Type type)
        {
            string product = type.Assembly.GetName().Name;
            if (IsRegistered(product))
                return true;
            MessageBox.Show(string.Format("This copy of {0} is not registered.\n\nPlease register {0} to use it.", product), product, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }

        private static bool IsRegistered(string product)
        {
            string file = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zaldaren"), product), "registration.xml");
            if (!File.Exists(file))
                return false;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                XmlElement root = doc.DocumentElement;
                return root != null && root.Name == "registration"
                    && root.GetAttribute("product") == product
                    && root.GetAttribute("name").Trim().Length > 0
                    && root.GetAttribute("key").Trim().Length > 0;
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}
