using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// The publish destinations of a project in tab order, each with its page; a program lists its own
    /// in LoadTargets. Disposing releases the pages.
    /// </summary>
    public abstract class PublishTargets : IDisposable
    {
        private readonly Project project;
        private readonly ArrayList targets = new ArrayList();
        private readonly ArrayList tabImages = new ArrayList();

        protected PublishTargets(Project project)
        {
            this.project = project;
            LoadTargets();
        }

        /// <summary>Adds the destinations with AddTarget.</summary>
        protected abstract void LoadTargets();

        /// <summary>Adds a destination published as a web site.</summary>
        protected void AddTarget(string tabImage, string headerIcon, string headerText, Type uiType)
        {
            AddTarget(tabImage, headerIcon, headerText, uiType, typeof(PublishTarget));
        }

        /// <summary>
        /// Adds a destination: the target of contextType and its page of uiType. The images are
        /// resource names; the header text image's name ("Header" + name + "Text.png") names the tab.
        /// </summary>
        protected void AddTarget(string tabImage, string headerIcon, string headerText, Type uiType, Type contextType)
        {
            PublishTarget target = (PublishTarget)Activator.CreateInstance(contextType);
            string name = Path.GetFileNameWithoutExtension(headerText);
            if (name.StartsWith("Header"))
                name = name.Substring(6);
            if (name.EndsWith("Text"))
                name = name.Substring(0, name.Length - 4);
            target.Initialize(project, name);
            Activator.CreateInstance(uiType, new object[] { target });
            targets.Add(target);
            tabImages.Add(tabImage);
        }

        public int Count
        {
            get { return targets.Count; }
        }

        public IPublishTarget this[int index]
        {
            get { return (IPublishTarget)targets[index]; }
        }

        /// <summary>Resource name of the tab image of the destination.</summary>
        public string GetTabImage(int index)
        {
            return (string)tabImages[index];
        }

        /// <summary>
        /// Keeps each page's settings in the project's publish settings, with the prefix of the last
        /// destination published to.
        /// </summary>
        public void SaveState(IPublishTarget lastPublished)
        {
            PublishSetting setting = new PublishSetting(project.PublishSettings);
            if (lastPublished != null)
                setting.LastTargetPrefix = lastPublished.Prefix;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(setting.Xml);
            foreach (IPublishTarget target in targets)
            {
                if (target.UI == null)
                    continue;
                using (StringWriter text = new StringWriter())
                {
                    using (XmlTextWriter writer = new XmlTextWriter(text))
                        target.UI.GetState(writer);
                    PublishSetting.SetStateXml(doc, text.ToString());
                }
            }
            if (doc.OuterXml != project.PublishSettings)
                project.PublishSettings = doc.OuterXml;
        }

        public void Dispose()
        {
            foreach (IPublishTarget target in targets)
            {
                if (target.UI != null)
                    target.UI.Dispose();
            }
            targets.Clear();
        }
    }
}
