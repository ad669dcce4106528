using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Zaldaren.Design
{
    /// <summary>
    /// The product's registration (licence) check. A registration is a file "registration.xml"
    /// with a name and a key (the maker's signature of the product and name), in the product's
    /// folder under the common application data folder; only the registration process writes it.
    /// Without one the program does not start.
    /// </summary>
    public sealed class Registration
    {
        private const string MakerKey = "<RSAKeyValue><Modulus>h743lkhu+9BWnVRGHY8adurVHIC+4BsI/XAzLPnBsjDcc7ZxEB94tvTvBNYdYbDLMT4BFpGLney0hNL2juy7u2MbmXpugB309oblRucLjiT2MXKpI1NkbajUV8N3RPYSY0FcUbL5U/Nr2o7Z1mxs12iDA4zVaYCZN9Zy6G5RbpE=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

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
                if (root == null || root.Name != "registration" || root.GetAttribute("product") != product)
                    return false;
                // The key is the maker's signature of the product and the registered name.
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(MakerKey);
                    byte[] data = Encoding.UTF8.GetBytes(product + "|" + root.GetAttribute("name"));
                    return rsa.VerifyData(data, new SHA1CryptoServiceProvider(), Convert.FromBase64String(root.GetAttribute("key")));
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
