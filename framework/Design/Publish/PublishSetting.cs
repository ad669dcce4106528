using System.Xml;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Reads and writes the parts of a project's publish settings XML: each target's state, the audio
    /// compression of each target (element "{prefix}publishcompression"), the "lms" settings and the
    /// target published last.
    /// </summary>
    public class PublishSetting
    {
        /// <summary>Publish settings of a project that has never been published.</summary>
        public const string DefaultXml = "<publishsettings />";

        private readonly XmlDocument document = new XmlDocument();

        public PublishSetting(string settingsXml)
        {
            document.XmlResolver = null;
            document.LoadXml(string.IsNullOrEmpty(settingsXml) ? DefaultXml : settingsXml);
        }

        /// <summary>Prefix of the target published last.</summary>
        public string LastTargetPrefix
        {
            get { return document.DocumentElement.GetAttribute("lasttarget"); }
            set { document.DocumentElement.SetAttribute("lasttarget", value); }
        }

        /// <summary>Status reported to the LMS when the learner passes.</summary>
        public string PassStatus
        {
            get { return Lms.PassStatus; }
        }

        /// <summary>Status reported to the LMS when the learner fails.</summary>
        public string FailStatus
        {
            get { return Lms.FailStatus; }
        }

        /// <summary>The LMS settings stored, or new ones.</summary>
        public LmsData Lms
        {
            get { return GetLms(null); }
        }

        /// <summary>The LMS settings stored, or new ones, with the defaults of the quiz.</summary>
        public LmsData GetLms(IQuizData quiz)
        {
            XmlNode node = document.DocumentElement.SelectSingleNode("lms");
            return node != null ? LmsData.FromXml(quiz, node.OuterXml) : new LmsData(quiz);
        }

        public string Xml
        {
            get { return document.OuterXml; }
        }

        /// <summary>
        /// The compression element of the target prefix, or an empty string.
        /// </summary>
        public static string GetPublishCompressionXml(string settingsXml, string prefix)
        {
            if (string.IsNullOrEmpty(settingsXml))
                return string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(settingsXml);
            }
            catch (XmlException)
            {
                return string.Empty;
            }
            XmlNode node = doc.DocumentElement.Name == prefix + "publishcompression"
                ? doc.DocumentElement : doc.DocumentElement.SelectSingleNode(prefix + "publishcompression");
            return node != null ? node.OuterXml : string.Empty;
        }

        /// <summary>
        /// Puts the compression element into the settings, replacing the one of the same name.
        /// </summary>
        public static void SetCompressionXml(XmlDocument doc, string compressionXml)
        {
            SetStateXml(doc, compressionXml);
        }

        /// <summary>
        /// Puts the state elements (one or more, as a target writes them) into the settings, each
        /// replacing the one of the same name.
        /// </summary>
        public static void SetStateXml(XmlDocument doc, string stateXml)
        {
            if (string.IsNullOrEmpty(stateXml))
                return;
            XmlDocumentFragment fragment = doc.CreateDocumentFragment();
            fragment.InnerXml = stateXml;
            System.Collections.ArrayList nodes = new System.Collections.ArrayList();
            foreach (XmlNode node in fragment.ChildNodes)
                nodes.Add(node);
            foreach (XmlNode node in nodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                XmlNode old = doc.DocumentElement.SelectSingleNode(node.Name);
                if (old != null)
                    doc.DocumentElement.ReplaceChild(node, old);
                else
                    doc.DocumentElement.AppendChild(node);
            }
        }
    }
}
