using System;
using System.Drawing;
using System.Xml;
using Zaldaren.Design.Shapes;

namespace Zaldaren.Design
{
    /// <summary>
    /// A design theme file: the application (full assembly name) it was made for and its master
    /// slides with their layouts and placeholders:
    /// &lt;theme name app&gt;&lt;master&gt;&lt;layout guid name&gt;&lt;placeholder type bounds="x,y,w,h"/&gt;
    /// </summary>
    public class Theme
    {
        private readonly string appFullName;
        private readonly MasterSlides masterSlides = new MasterSlides();

        public Theme(string fileName, string name, string appFullName)
        {
            this.appFullName = appFullName;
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
                Theme theme = new Theme(fileName, root.GetAttribute("name"), root.GetAttribute("app"));
                foreach (XmlElement m in root.SelectNodes("master"))
                {
                    MasterSlide master = new MasterSlide();
                    foreach (XmlElement l in m.SelectNodes("layout"))
                    {
                        Layout layout = new Layout();
                        layout.Guid = new Guid(l.GetAttribute("guid"));
                        layout.Title = l.GetAttribute("name");
                        foreach (XmlElement p in l.SelectNodes("placeholder"))
                        {
                            string[] b = p.GetAttribute("bounds").Split(',');
                            new Placeholder(layout, (PlaceholderType)Enum.Parse(typeof(PlaceholderType), p.GetAttribute("type")))
                                .SetBounds(new RectangleF(float.Parse(b[0]), float.Parse(b[1]), float.Parse(b[2]), float.Parse(b[3])));
                        }
                        master.Layouts.Add(layout);
                    }
                    theme.MasterSlides.Add(master);
                }
                return theme;
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}
