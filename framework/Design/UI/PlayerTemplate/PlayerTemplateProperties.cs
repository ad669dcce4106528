using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Resources;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;
using Template = Zaldaren.Design.Publish.Player.PlayerTemplate;

namespace Zaldaren.Design.UI.PlayerTemplate
{
    /// <summary>
    /// The player template properties dialog: a page for each part of the template. Changes apply as
    /// they are made; Cancel puts the template back as it was.
    /// </summary>
    public class PlayerTemplateProperties : DisposableBase, ITabs
    {
        private static int lastTabIndex;
        private readonly TabCollection tabs = new TabCollection();
        private int activeTabIndex = lastTabIndex;
        private PlayerTemplatePreview templatePreview;
        protected Template template;

        /// <summary>
        /// Shows the template's pages; true when the user accepts the changes.
        /// </summary>
        public bool ShowDialog(Template playerTemplate, IBlock spellingBlock)
        {
            template = playerTemplate;
            HistoryState before = playerTemplate.Save();
            LoadTabs(spellingBlock);
            ITab tab = null;
            bool ok = TabDialog.ShowDialog(this, null, "Player Template Properties", string.Empty, string.Empty,
                playerTemplate.Name, "Change how the player looks and behaves.", ref tab, new Size(800, 620), -1);
            if (!ok)
                playerTemplate.Restore(before);
            return ok;
        }

        /// <summary>Adds the pages; programs list their own.</summary>
        protected virtual void LoadTabs(IBlock spellingBlock)
        {
            AddTab("Layout", typeof(LayoutTab), typeof(Tab), StockResources.GetImage(StockImages.PlayerProperties16), "", null, template, spellingBlock);
            AddTab("Navigation", typeof(NavigationTab), typeof(Tab), StockResources.GetImage(StockImages.Stack16), "", null, template, spellingBlock);
            AddTab("Text Labels", typeof(TextLabelsTab), typeof(Tab), StockResources.GetImage(StockImages.Text16), "", null, template, spellingBlock);
            AddTab("Colors and Effects", typeof(ColorsTab), typeof(Tab), StockResources.GetImage(StockImages.Color16), "", null, template, spellingBlock);
            AddTab("Other", typeof(OtherTab), typeof(Tab), StockResources.GetImage(StockImages.Other16), "", null, template, spellingBlock);
        }

        /// <summary>
        /// Adds a page of type tabType showing a PlayerTemplateTab of type tabUI for the template.
        /// </summary>
        protected Tab AddTab(string name, Type tabUI, Type tabType, Image image, string rtf, Image thumb, Template playerTemplate, IBlock spellingBlock)
        {
            Tab tab = (Tab)Activator.CreateInstance(tabType);
            tab.Name = name;
            tab.Icon = image;
            PlayerTemplateTab page = (PlayerTemplateTab)Activator.CreateInstance(tabUI);
            page.Dock = DockStyle.Fill;
            page.Properties = this;
            page.Template = playerTemplate;
            tab.UserControl = page;
            tabs.Add(tab);
            return tab;
        }

        /// <summary>The preview that shows the template as it is edited.</summary>
        public PlayerTemplatePreview TemplatePreview
        {
            get
            {
                if (templatePreview == null)
                    templatePreview = CreateTemplatePreviewInstance();
                return templatePreview;
            }
        }

        protected virtual PlayerTemplatePreview CreateTemplatePreviewInstance()
        {
            return new PlayerTemplatePreview();
        }

        public TabCollection Tabs
        {
            get { return tabs; }
        }

        public int ActiveTabIndex
        {
            get { return activeTabIndex; }
            set { activeTabIndex = value; }
        }

        public bool CanClose
        {
            get { return true; }
        }

        /// <summary>Remembers the page shown last, to open there next time.</summary>
        public void SaveState()
        {
            lastTabIndex = activeTabIndex;
        }

        protected override void DisposeManagedResources()
        {
            foreach (Tab tab in tabs)
            {
                if (tab.UserControl != null)
                    tab.UserControl.Dispose();
            }
            if (templatePreview != null)
                templatePreview.Dispose();
        }

        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
