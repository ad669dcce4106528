using System;

namespace Zaldaren.Design.UI.Options
{
    /// <summary>
    /// One entry of the options dialog: its title, description and the page that shows it.
    /// </summary>
    public class OptionTab
    {
        private readonly string title;
        private readonly string description;
        private readonly Type pageType;
        private OptionPage page;

        public OptionTab(string imageName, string title, string description, Type pageType)
        {
            this.title = title;
            this.description = description;
            this.pageType = pageType;
        }

        public string Title
        {
            get { return title; }
        }

        public string Description
        {
            get { return description; }
        }

        public Type PageType
        {
            get { return pageType; }
        }

        /// <summary>The page, made on first use with this tab passed to its constructor.</summary>
        public OptionPage Page
        {
            get
            {
                if (page == null)
                    page = (OptionPage)Activator.CreateInstance(pageType, new object[] { this });
                return page;
            }
        }

        public override string ToString()
        {
            return title;
        }
    }
}
