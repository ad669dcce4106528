/*
 * Gives each publish target a page in the publish dialog: a folder box with a browse button, a
 * panel for the target's own properties and a progress bar with a text line. The page and the
 * target point at each other, and both the folder and the audio compression are read from and
 * written to the XML string the project keeps as its publish settings. Element names there begin
 * with the target's Prefix, so several targets share one settings document. GetState writes what
 * FolderFromSettings reads back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// The page of a publish target in the publish dialog: where to publish, the target's properties
    /// panel, and the progress of a run.
    /// </summary>
    public class BaseTarget : UserControl
    {
        /// <summary>Prefix of the compression settings that apply to every target.</summary>
        public const string GlobalAudioCompressionPrefix = "global";

        private readonly IPublishTarget target;
        private PublishPropertiesBase properties;
        protected Label labelLocation;
        protected Label labelFolder;
        protected TextBox textBoxFolder;
        protected Button buttonBrowse;
        protected Label labelProperties;
        protected Panel panelProperties;
        protected ProgressBar progressBar;
        protected Label labelProgress;

        public BaseTarget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The page of the target: sets itself as the target's page, then adds the target's properties
        /// panel and shows the folder last published to.
        /// </summary>
        public BaseTarget(IPublishTarget target)
            : this()
        {
            // The target gets its page before the properties panel is made, and the base
            // constructor has already built the controls that the panel goes into.
            this.target = target;
            target.UI = this;
            // This is a virtual call from the constructor, so an override runs before a derived
            // class's own constructor body and must not rely on fields that body sets.
            properties = CreatePropertiesInstance(target);
            if (properties != null)
            {
                properties.Dock = DockStyle.Fill;
                panelProperties.Controls.Add(properties);
            }
            if (target.Project != null)
                textBoxFolder.Text = FolderFromSettings(target.Project.PublishSettings, target.Prefix);
        }

        /// <summary>
        /// Example: with prefix "lms" the folder comes from the "folder" attribute of the
        /// "lmstarget" element under the root; empty settings use the default XML, and a missing
        /// element or malformed XML gives an empty string.
        /// </summary>
        private static string FolderFromSettings(string settings, string prefix)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading never fetches external resources named in the XML.
                doc.XmlResolver = null;
                doc.LoadXml(string.IsNullOrEmpty(settings) ? PublishSetting.DefaultXml : settings);
                XmlElement element = doc.DocumentElement.SelectSingleNode(prefix + "target") as XmlElement;
                return element != null ? element.GetAttribute("folder") : string.Empty;
            }
            catch (XmlException)
            {
                return string.Empty;
            }
        }

        private void InitializeComponent()
        {
            labelLocation = new Label();
            labelFolder = new Label();
            textBoxFolder = new TextBox();
            buttonBrowse = new Button();
            labelProperties = new Label();
            panelProperties = new Panel();
            progressBar = new ProgressBar();
            labelProgress = new Label();
            SuspendLayout();
            labelLocation.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            labelLocation.Location = new Point(8, 8);
            labelLocation.Size = new Size(400, 20);
            labelLocation.Text = "Publish Location";
            labelFolder.Location = new Point(24, 36);
            labelFolder.Size = new Size(60, 20);
            labelFolder.Text = "Folder:";
            textBoxFolder.Location = new Point(88, 34);
            textBoxFolder.Size = new Size(440, 20);
            textBoxFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            buttonBrowse.Location = new Point(536, 32);
            buttonBrowse.Size = new Size(75, 24);
            buttonBrowse.Text = "Browse...";
            buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            labelProperties.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            labelProperties.Location = new Point(8, 72);
            labelProperties.Size = new Size(400, 20);
            labelProperties.Text = "Properties";
            panelProperties.Location = new Point(24, 96);
            panelProperties.Size = new Size(588, 170);
            panelProperties.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.Location = new Point(24, 280);
            progressBar.Size = new Size(588, 16);
            progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.Visible = false;
            labelProgress.Location = new Point(24, 300);
            labelProgress.Size = new Size(588, 20);
            labelProgress.Visible = false;
            Controls.Add(labelLocation);
            Controls.Add(labelFolder);
            Controls.Add(textBoxFolder);
            Controls.Add(buttonBrowse);
            Controls.Add(labelProperties);
            Controls.Add(panelProperties);
            Controls.Add(progressBar);
            Controls.Add(labelProgress);
            Size = new Size(620, 330);
            ResumeLayout(false);
        }

        public IPublishTarget Target
        {
            get { return target; }
        }

        /// <summary>The target's properties panel.</summary>
        public PublishPropertiesBase Properties
        {
            get { return properties; }
        }

        /// <summary>Folder to publish to.</summary>
        public string Folder
        {
            // Leading and trailing spaces typed into the box are dropped.
            get { return textBoxFolder.Text.Trim(); }
            set { textBoxFolder.Text = value; }
        }

        /// <summary>
        /// The audio compression of this target (its own, else the global one), under the global name.
        /// Setting it keeps it as this target's own in the project's publish settings.
        /// </summary>
        public string AudioSettingsXml
        {
            get
            {
                if (target == null || target.Project == null)
                    return string.Empty;
                string settings = target.Project.PublishSettings;
                string xml = PublishSetting.GetPublishCompressionXml(settings, target.Prefix);
                // An empty string means this target has no compression of its own, so the global
                // one is used.
                if (xml.Length == 0)
                    xml = PublishSetting.GetPublishCompressionXml(settings, GlobalAudioCompressionPrefix);
                return PublishTarget.EnsureGlobalCompressionPrefix(xml);
            }
            set
            {
                // Empty values are ignored; a malformed value throws from LoadXml and leaves the
                // settings unchanged.
                if (target == null || target.Project == null || string.IsNullOrEmpty(value))
                    return;
                XmlDocument settings = new XmlDocument();
                settings.XmlResolver = null;
                settings.LoadXml(string.IsNullOrEmpty(target.Project.PublishSettings) ? PublishSetting.DefaultXml : target.Project.PublishSettings);
                XmlDocument compression = new XmlDocument();
                compression.XmlResolver = null;
                compression.LoadXml(value);
                // Example: for prefix "lms" the children of the given root are moved into a new
                // "lmspublishcompression" element, which is then stored and the whole document
                // written back to the project.
                XmlElement own = settings.CreateElement(target.Prefix + "publishcompression");
                own.InnerXml = compression.DocumentElement.InnerXml;
                PublishSetting.SetCompressionXml(settings, own.OuterXml);
                target.Project.PublishSettings = settings.OuterXml;
            }
        }

        /// <summary>
        /// Creates the target's properties panel; the base panel is empty.
        /// </summary>
        protected virtual PublishPropertiesBase CreatePropertiesInstance(IPublishTarget target)
        {
            return new PublishPropertiesBase(target);
        }

        /// <summary>
        /// Writes this page's settings as elements of the publish settings: the base writes the folder.
        /// </summary>
        public virtual void GetState(XmlTextWriter writer)
        {
            // Writes the element that FolderFromSettings reads, for example <lmstarget
            // folder="..."/> for prefix "lms".
            writer.WriteStartElement(target.Prefix + "target");
            writer.WriteAttributeString("folder", Folder);
            writer.WriteEndElement();
        }

        public void ShowProgress(bool show)
        {
            // Showing or hiding always starts again from zero with no text.
            progressBar.Value = 0;
            progressBar.Visible = show;
            labelProgress.Visible = show;
            labelProgress.Text = string.Empty;
            // Update repaints at once, so the change shows even while the publish run keeps the UI
            // thread busy.
            Update();
        }

        public void SetProgressPercent(float percent)
        {
            // Truncated and clamped to the bar's range, for example 42.9 gives 42, 150 gives 100
            // and -3 gives 0.
            progressBar.Value = Math.Max(0, Math.Min(100, (int)percent));
            progressBar.Update();
        }

        public void SetProgressText(string text)
        {
            labelProgress.Text = text;
            labelProgress.Update();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the current folder, and the folder changes only on OK.
                dialog.SelectedPath = Folder;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Folder = dialog.SelectedPath;
            }
        }
    }
}
