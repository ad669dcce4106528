/*
 * Holds the learning management system settings of a quiz and converts them to and from an "lms"
 * XML element. The constructor fills in defaults from the quiz, FromXml lays any saved values over
 * those defaults, and ToXml writes every value back. PassStatus and FailStatus turn the reporting
 * choice into the status strings sent to the LMS.
 */
using System;
using System.Xml;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// The LMS settings of a quiz: the standard, what is reported, and the course and lesson data the
    /// package describes itself with. Kept as the "lms" part of the project's publish settings.
    /// </summary>
    public class LmsData
    {
        /// <summary>
        /// SCORM 1.2 is the standard until a saved setting or the caller picks another.
        /// </summary>
        private LmsType lms = LmsType.Scorm12;
        private LmsReporting reporting;
        private readonly LmsItem course = new LmsItem();
        private readonly LmsItem lesson = new LmsItem();

        /// <summary>
        /// New settings for the quiz: titles from its reporting name, pass and fail reported when it is tracked.
        /// </summary>
        public LmsData(IQuizData quiz)
        {
            // A null quiz counts as tracked, so pass and fail are reported.
            reporting = quiz == null || quiz.Track ? LmsReporting.PassFail : LmsReporting.None;
            string name = quiz != null && !string.IsNullOrEmpty(quiz.ReportingName) ? quiz.ReportingName : "Quiz";
            course.Title = name;
            // Each new instance gets new identifiers in Guid "N" form, which is 32 hex digits
            // without hyphens; FromXml keeps them only when the saved XML has none.
            course.Identifier = "Course_" + Guid.NewGuid().ToString("N");
            lesson.Title = name;
            lesson.Identifier = "Lesson_" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Reads settings written by ToXml; values missing from the XML keep the quiz's defaults.
        /// </summary>
        public static LmsData FromXml(IQuizData quiz, string xml)
        {
            LmsData data = new LmsData(quiz);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Malformed XML throws, and no partial result is returned.
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;
            string type = root.GetAttribute("type");
            if (type.Length > 0)
                data.lms = (LmsType)Enum.Parse(typeof(LmsType), type, true);
            string reporting = root.GetAttribute("reporting");
            if (reporting.Length > 0)
                data.reporting = (LmsReporting)Enum.Parse(typeof(LmsReporting), reporting, true);
            // A missing course or lesson element leaves that item's defaults unchanged.
            ReadItem(root.SelectSingleNode("course") as XmlElement, data.course);
            ReadItem(root.SelectSingleNode("lesson") as XmlElement, data.lesson);
            return data;
        }

        private static void ReadItem(XmlElement element, LmsItem item)
        {
            if (element == null)
                return;
            // An attribute that is present but empty sets an empty value, while an absent one
            // keeps the default.
            if (element.HasAttribute("identifier")) item.Identifier = element.GetAttribute("identifier");
            if (element.HasAttribute("title")) item.Title = element.GetAttribute("title");
            if (element.HasAttribute("description")) item.Description = element.GetAttribute("description");
            if (element.HasAttribute("duration")) item.Duration = element.GetAttribute("duration");
            if (element.HasAttribute("keywords")) item.Keywords = element.GetAttribute("keywords");
            if (element.HasAttribute("version")) item.Version = element.GetAttribute("version");
            if (element.HasAttribute("creator")) item.Creator = element.GetAttribute("creator");
            if (element.HasAttribute("url")) item.Url = element.GetAttribute("url");
        }

        private static void WriteItem(XmlWriter writer, string name, LmsItem item)
        {
            writer.WriteStartElement(name);
            // Every attribute is written, even when empty, so an empty value survives a round trip
            // through ReadItem.
            writer.WriteAttributeString("identifier", item.Identifier);
            writer.WriteAttributeString("title", item.Title);
            writer.WriteAttributeString("description", item.Description);
            writer.WriteAttributeString("duration", item.Duration);
            writer.WriteAttributeString("keywords", item.Keywords);
            writer.WriteAttributeString("version", item.Version);
            writer.WriteAttributeString("creator", item.Creator);
            writer.WriteAttributeString("url", item.Url);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The settings as an "lms" element.
        /// </summary>
        public string ToXml()
        {
            using (System.IO.StringWriter text = new System.IO.StringWriter())
            {
                // No document start is written, so the result is a bare element with no XML
                // declaration.
                using (XmlTextWriter writer = new XmlTextWriter(text))
                {
                    writer.WriteStartElement("lms");
                    writer.WriteAttributeString("type", lms.ToString());
                    writer.WriteAttributeString("reporting", reporting.ToString());
                    WriteItem(writer, "course", course);
                    WriteItem(writer, "lesson", lesson);
                    writer.WriteEndElement();
                }
                return text.ToString();
            }
        }

        public LmsType Lms
        {
            get { return lms; }
            set { lms = value; }
        }

        public LmsReporting Reporting
        {
            get { return reporting; }
            set { reporting = value; }
        }

        public LmsItem Course
        {
            get { return course; }
        }

        public LmsItem Lesson
        {
            get { return lesson; }
        }

        /// <summary>Status reported when the learner passes.</summary>
        public string PassStatus
        {
            // Pass and PassFail report "passed"; any other choice reports "completed".
            get { return reporting == LmsReporting.Pass || reporting == LmsReporting.PassFail ? "passed" : "completed"; }
        }

        /// <summary>Status reported when the learner fails.</summary>
        public string FailStatus
        {
            // Fail and PassFail report "failed"; any other choice reports "incomplete".
            get { return reporting == LmsReporting.Fail || reporting == LmsReporting.PassFail ? "failed" : "incomplete"; }
        }
    }
}
