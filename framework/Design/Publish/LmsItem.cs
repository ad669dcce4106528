/*
 * Holds eight text fields describing a course or lesson, and every setter turns null into an empty
 * string. No field is ever null, so LmsData can write each one as an attribute and callers can
 * test Length without a null check.
 */
namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Catalogue data of a course or lesson as the LMS lists it.
    /// </summary>
    public class LmsItem
    {
        /// <summary>
        /// All fields start empty, not null.
        /// </summary>
        private string identifier = string.Empty;
        private string title = string.Empty;
        private string description = string.Empty;
        private string duration = string.Empty;
        private string keywords = string.Empty;
        private string version = string.Empty;
        private string creator = string.Empty;
        private string url = string.Empty;

        public string Identifier
        {
            get { return identifier; }
            set { identifier = value ?? string.Empty; }
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? string.Empty; }
        }

        public string Description
        {
            get { return description; }
            set { description = value ?? string.Empty; }
        }

        public string Duration
        {
            get { return duration; }
            set { duration = value ?? string.Empty; }
        }

        public string Keywords
        {
            get { return keywords; }
            set { keywords = value ?? string.Empty; }
        }

        public string Version
        {
            get { return version; }
            set { version = value ?? string.Empty; }
        }

        public string Creator
        {
            get { return creator; }
            set { creator = value ?? string.Empty; }
        }

        public string Url
        {
            get { return url; }
            set { url = value ?? string.Empty; }
        }
    }
}
