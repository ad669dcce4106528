using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// A publish destination: publishes the project's content and player into the folder chosen on its
    /// page (a web site). The other destinations derive from it.
    /// </summary>
    public class PublishTarget : IPublishTarget
    {
        private BaseTarget ui;
        private Project project;
        private string name = string.Empty;

        /// <summary>Ties the target to its project and names it; done by PublishTargets.</summary>
        internal void Initialize(Project project, string name)
        {
            this.project = project;
            this.name = name;
        }

        public BaseTarget UI
        {
            get { return ui; }
            set { ui = value; }
        }

        public Project Project
        {
            get { return project; }
        }

        public string Name
        {
            get { return name; }
        }

        public virtual string Prefix
        {
            get { return "web"; }
        }

        /// <summary>What the publish run is for.</summary>
        protected virtual PublishType PublishType
        {
            get { return PublishType.Publish; }
        }

        /// <summary>Name of the published content: the project's title.</summary>
        public virtual string ContentName
        {
            get { return project != null && !string.IsNullOrEmpty(project.Title) ? project.Title : "Untitled"; }
        }

        /// <summary>Folder chosen on the page.</summary>
        protected string Folder
        {
            get { return ui != null ? ui.Folder : string.Empty; }
        }

        /// <summary>
        /// Renames a compression element of any target to the global one, so it can be kept as the
        /// setting of all targets.
        /// </summary>
        public static string EnsureGlobalCompressionPrefix(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            string globalName = BaseTarget.GlobalAudioCompressionPrefix + "publishcompression";
            if (doc.DocumentElement.Name == globalName)
                return xml;
            XmlElement renamed = doc.CreateElement(globalName);
            renamed.InnerXml = doc.DocumentElement.InnerXml;
            foreach (XmlAttribute attribute in doc.DocumentElement.Attributes)
                renamed.SetAttribute(attribute.Name, attribute.Value);
            return renamed.OuterXml;
        }

        public virtual bool Publish()
        {
            string folder = Folder;
            if (string.IsNullOrEmpty(folder))
            {
                MessageBoxEx.ShowWarning("Please choose the folder to publish to.");
                return false;
            }
            Publish(folder, PublishType);
            return true;
        }

        /// <summary>
        /// Publishes content and player into the folder, showing progress on the page.
        /// </summary>
        protected PublishService Publish(string folder, PublishType type)
        {
            if (ui != null)
            {
                ui.ShowProgress(true);
                ui.SetProgressText("Publishing " + ContentName);
            }
            try
            {
                PublishService service = new PublishService(project, folder, type, PublishParts.All);
                service.Run(ContentName);
                WritePackage(service);
                if (ui != null)
                    ui.SetProgressPercent(100);
                return service;
            }
            finally
            {
                if (ui != null)
                    ui.ShowProgress(false);
            }
        }

        /// <summary>
        /// Writes what this destination adds to the published folder; a web site adds nothing.
        /// </summary>
        protected virtual void WritePackage(PublishService service)
        {
        }
    }
}
