/*
 * Publishes for a learning management system: after the shared publishing steps, WritePackage adds
 * either a SCORM manifest or four AICC course files to the content folder. Which one it writes
 * depends on the LMS settings, which come from the dialog page when one is shown and otherwise
 * from the project's saved publish settings. A tracked quiz's passing percentage goes into the
 * package as the mastery score.
 */
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services;

namespace Zaldaren.Design.Publish
{
    /// <summary>
    /// Publishes a package for a learning management system: the web content plus the SCORM manifest
    /// or the AICC course files, after the project's LMS settings.
    /// </summary>
    public class LmsTargetContext : PublishTarget
    {
        public override string Prefix
        {
            // Settings elements for this target are named with this prefix, for example
            // "lmstarget".
            get { return "lms"; }
        }

        /// <summary>The LMS settings, with the standard chosen on the page.</summary>
        private LmsData Lms
        {
            // Each read builds the value again, so WritePackage reads it once into a local
            // variable.
            get { return UI is LmsTarget ? ((LmsTarget)UI).Lms : Project.PublishSetting.GetLms(Project.QuizData); }
        }

        protected override PublishType PublishType
        {
            get
            {
                PublishType type = PublishType.Publish | PublishType.LMS;
                // Every standard other than AICC also adds the SCORM flag.
                if (Lms.Lms != LmsType.AICC)
                    type |= PublishType.SCORM;
                return type;
            }
        }

        protected override void WritePackage(PublishService service)
        {
            LmsData lms = Lms;
            // A quiz whose results are not tracked (a survey) has no passing score to give.
            int? masteryScore = Project.QuizData.Track ? Project.QuizData.PassPercent : (int?)null;
            if (lms.Lms == LmsType.AICC)
                WriteAicc(service.ContentFolder, lms, masteryScore);
            else
                WriteManifest(service.ContentFolder, lms, masteryScore);
        }

        /// <summary>Writes the manifest; the LMS takes masteryScore (the passing percentage), if any, as the lesson's mastery score.</summary>
        private static void WriteManifest(string folder, LmsData lms, int? masteryScore)
        {
            // Any standard other than SCORM 2004 gets the SCORM 1.2 namespace, schema version and
            // attribute spelling.
            bool scorm2004 = lms.Lms == LmsType.Scorm2004;
            using (XmlTextWriter w = new XmlTextWriter(Path.Combine(folder, "imsmanifest.xml"), new UTF8Encoding(false)))
            {
                w.Formatting = Formatting.Indented;
                w.WriteStartDocument();
                w.WriteStartElement("manifest", "http://www.imsglobal.org/xsd/imscp_v1p1");
                w.WriteAttributeString("identifier", lms.Course.Identifier);
                // A course with no version is written as "1.0".
                w.WriteAttributeString("version", lms.Course.Version.Length > 0 ? lms.Course.Version : "1.0");
                w.WriteAttributeString("xmlns", "adlcp", null, scorm2004 ? "http://www.adlnet.org/xsd/adlcp_v1p3" : "http://www.adlnet.org/xsd/adlcp_rootv1p2");
                w.WriteStartElement("metadata");
                w.WriteElementString("schema", "ADL SCORM");
                w.WriteElementString("schemaversion", scorm2004 ? "2004 3rd Edition" : "1.2");
                w.WriteEndElement();
                w.WriteStartElement("organizations");
                w.WriteAttributeString("default", "ORG-1");
                w.WriteStartElement("organization");
                w.WriteAttributeString("identifier", "ORG-1");
                w.WriteElementString("title", lms.Course.Title);
                w.WriteStartElement("item");
                w.WriteAttributeString("identifier", lms.Lesson.Identifier);
                w.WriteAttributeString("identifierref", "RES-1");
                w.WriteElementString("title", lms.Lesson.Title);
                // Example: a pass percentage of 80 is written for SCORM 2004 as a
                // minNormalizedMeasure of 0.8, using invariant culture so the decimal point is
                // always a dot, and for SCORM 1.2 as a masteryscore of 80; with no score, neither
                // element is written.
                if (scorm2004 && masteryScore.HasValue)
                {
                    const string imsss = "http://www.imsglobal.org/xsd/imsss";
                    w.WriteStartElement("imsss", "sequencing", imsss);
                    w.WriteStartElement("imsss", "objectives", imsss);
                    w.WriteStartElement("imsss", "primaryObjective", imsss);
                    w.WriteAttributeString("objectiveID", "PRIMARYOBJ");
                    w.WriteAttributeString("satisfiedByMeasure", "true");
                    w.WriteElementString("imsss", "minNormalizedMeasure", imsss, (masteryScore.Value / 100m).ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                else if (masteryScore.HasValue)
                    w.WriteElementString("adlcp", "masteryscore", null, masteryScore.ToString());
                // Closes item, organization and organizations.
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("resources");
                w.WriteStartElement("resource");
                w.WriteAttributeString("identifier", "RES-1");
                w.WriteAttributeString("type", "webcontent");
                w.WriteAttributeString("adlcp", scorm2004 ? "scormType" : "scormtype", null, "sco");
                w.WriteAttributeString("href", PublishService.PlayerPage);
                // Only files at the top of the content folder are listed, and the list includes
                // imsmanifest.xml itself, which the writer has already created.
                foreach (string file in Directory.GetFiles(folder))
                {
                    w.WriteStartElement("file");
                    w.WriteAttributeString("href", Path.GetFileName(file));
                    w.WriteEndElement();
                }
                // Closes resource, resources and manifest.
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }

        /// <summary>
        /// Writes the course, unit, description and structure files, each named after the course
        /// identifier.
        /// </summary>
        private static void WriteAicc(string folder, LmsData lms, int? masteryScore)
        {
            string id = lms.Course.Identifier;
            File.WriteAllText(Path.Combine(folder, id + ".crs"),
                "[Course]\r\nCourse_Creator=" + lms.Course.Creator + "\r\nCourse_ID=" + id + "\r\nCourse_System=AICC\r\nCourse_Title=" + lms.Course.Title +
                "\r\nLevel=1\r\nMax_Fields_CST=2\r\nTotal_AUs=1\r\nTotal_Blocks=0\r\nVersion=" + lms.Course.Version + "\r\n[Course_Behavior]\r\nMax_Normal=1\r\n[Course_Description]\r\n" + lms.Course.Description + "\r\n");
            File.WriteAllText(Path.Combine(folder, id + ".au"),
                "\"System_ID\",\"Type\",\"Command_Line\",\"File_Name\",\"Max_Score\",\"Mastery_Score\",\"Max_Time_Allowed\",\"Time_Limit_Action\",\"System_Vendor\",\"Core_Vendor\",\"Web_Launch\",\"AU_Password\"\r\n" +
                "\"A1\",\"\",\"\",\"" + PublishService.PlayerPage + "\",\"100\",\"" + masteryScore + "\",\"\",\"\",\"\",\"\",\"\",\"\"\r\n");
            File.WriteAllText(Path.Combine(folder, id + ".des"),
                "\"System_ID\",\"Developer_ID\",\"Title\",\"Description\"\r\n\"A1\",\"" + lms.Lesson.Identifier + "\",\"" + lms.Lesson.Title + "\",\"" + lms.Course.Description + "\"\r\n");
            // The one block, root, holds the unit A1, the same System_ID used in the .au and .des
            // files.
            File.WriteAllText(Path.Combine(folder, id + ".cst"), "\"Block\",\"Member\"\r\n\"root\",\"A1\"\r\n");
        }
    }
}
