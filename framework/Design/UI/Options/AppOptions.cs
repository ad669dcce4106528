using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Options
{
    /// <summary>
    /// The application options dialog: a list of option pages at the left, the chosen page at the
    /// right. The pages' states are kept in "options.xml" in the user's application data folder.
    /// </summary>
    public class AppOptions : BaseDialogForm
    {
        private readonly Project project;
        private readonly ListBox list;
        private readonly Panel pagePanel;

        public AppOptions(Project project)
        {
            this.project = project;
            Text = "Options";
            ClientSize = new Size(640, 560);
            list = new ListBox();
            list.Dock = DockStyle.Left;
            list.Width = 160;
            list.IntegralHeight = false;
            list.SelectedIndexChanged += delegate { ShowPage(); };
            pagePanel = new Panel();
            pagePanel.Dock = DockStyle.Fill;
            pagePanel.AutoScroll = true;
            Controls.Add(pagePanel);
            Controls.Add(list);
            // The list docks under the information band, beside the page.
            list.BringToFront();
            pagePanel.BringToFront();
            LoadOptions();
            if (list.Items.Count > 0)
                list.SelectedIndex = 0;
        }

        /// <summary>The project open when the dialog was asked for; may be null.</summary>
        public Project Project
        {
            get { return project; }
        }

        /// <summary>Adds the option pages; a program replaces them with its own.</summary>
        protected virtual void LoadOptions()
        {
            AddOption("AppIcon", "General", "General application options", typeof(GeneralOptions));
        }

        /// <summary>Adds a page; pageType derives from OptionPage and takes an OptionTab.</summary>
        protected void AddOption(string imageName, string title, string description, Type pageType)
        {
            list.Items.Add(new OptionTab(imageName, title, description, pageType));
        }

        private void ShowPage()
        {
            OptionTab tab = list.SelectedItem as OptionTab;
            if (tab == null)
                return;
            Title = tab.Title;
            Content = tab.Description;
            pagePanel.Controls.Clear();
            pagePanel.Controls.Add(tab.Page);
        }

        private static string StateFile
        {
            get
            {
                string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zaldaren"), Application.ProductName);
                return Path.Combine(folder, "options.xml");
            }
        }

        private void LoadStates()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(StateFile))
            {
                try
                {
                    doc.Load(StateFile);
                }
                catch (XmlException)
                {
                    doc = new XmlDocument();
                }
            }
            foreach (OptionTab tab in list.Items)
            {
                XmlNode node = doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode("page[@type='" + tab.PageType.FullName + "']");
                tab.Page.SetState(node != null ? node.InnerXml : string.Empty);
            }
        }

        private void SaveStates()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StateFile));
            using (XmlTextWriter writer = new XmlTextWriter(StateFile, System.Text.Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("options");
                foreach (OptionTab tab in list.Items)
                {
                    writer.WriteStartElement("page");
                    writer.WriteAttributeString("type", tab.PageType.FullName);
                    tab.Page.GetState(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>Shows the dialog; on OK the pages' states are kept. True when OK was chosen.</summary>
        public static bool Show(AppOptions options)
        {
            using (options)
            {
                options.LoadStates();
                if (options.ShowDialog() != DialogResult.OK)
                    return false;
                options.SaveStates();
                return true;
            }
        }
    }
}
