using System.Xml;

namespace Zaldaren.Design
{
    /// <summary>
    /// A design theme file: its name and the application (full assembly name) it was made for.
    /// </summary>
    public class Theme
    {
        private readonly string fileName;
        private readonly string name;
        private readonly string appFullName;
        private readonly MasterSlides masterSlides = new MasterSlides();

        public Theme(string fileName, string name, string appFullName)
        {
            this.fileName = fileName;
            this.name = name;
            this.appFullName = appFullName;
        }

        public string FileName
        {
            get { return fileName; }
        }

        public string Name
        {
            get { return name; }
        }

        public string AppFullName
        {
            get { return appFullName; }
        }

        /// <summary>The theme's master slides; slides take their layouts from them.</summary>
        public MasterSlides MasterSlides
        {
            get { return masterSlides; }
        }

        /// <summary>Reads a theme file; null when it is not a theme.</summary>
        public static Theme Load(string fileName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlElement root = doc.DocumentElement;
                if (root == null || root.Name != "theme")
                    return null;
                return new Theme(fileName, root.GetAttribute("name"), root.GetAttribute("app"));
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}
