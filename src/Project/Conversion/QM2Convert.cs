/*
 * Converts a quiz file from a line-based text format into a new Quiz project. The first line holds
 * '~'-separated quiz-wide settings, eleven more header lines each hold a small XML fragment, an
 * optional "<aoinfo>" line may follow, and every remaining line is one tab-separated question.
 * ConvertFile drives the whole run: it creates the project, prepares the LMS data, calls the
 * header readers in file order, adds each question, and finally writes the LMS data back into the
 * project's publish settings. The readers share state through static fields. The hasIntro flag
 * decides which QuestionGroups index holds the intro, main and results groups. The lmsdata and
 * publishsettings fields collect publishing data that is written at the end. CreatePublishLmsData
 * must run before the header readers, and ReadLine1 must run before any question is added.
 */
using Zaldaren.Collections;
using Zaldaren.Design;
using Zaldaren.Design.Publish;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing;
using Zaldaren.Windows.Forms;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Zaldaren.Quizmaker.Project.Conversion
{
    public sealed class QM2Convert
    {
        /// <summary>
        /// Set by ReadLine1 when the file asks for an intro page. When it is true, every group
        /// index shifts by one: the intro group is at 0, the main group at 1 and the results group
        /// at 2. Without an intro, the main group is at 0 and the results group at 1.
        /// </summary>
        private static bool hasIntro;
        /// <summary>
        /// Built by CreatePublishLmsData and filled in by ReadLine6, ReadLine7 and ReadLine8.
        /// ConvertFile serializes it into the "lms" element once all lines are read.
        /// </summary>
        private static LmsData lmsdata;
        /// <summary>
        /// Parsed copy of the project's PublishSettings. ConvertFile replaces its "lms" child and
        /// stores its OuterXml back into the project.
        /// </summary>
        private static XmlDocument publishsettings;
        private static double version = 0.0;
        /// <summary>
        /// Path of the file being converted. MediaFolder derives the picture folder from it, so it
        /// must be set before any picture or question is added.
        /// </summary>
        private static string currentfile = string.Empty;
        /// <summary>
        /// Target of AddString, which takes no Quiz parameter. ConvertFile sets it before the
        /// header lines are read.
        /// </summary>
        private static Quiz quiz;

        /// <summary>
        /// Every member is static, so the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private QM2Convert()
        {
        }

        public static bool ConvertFile(string aqmFile, bool forImport)
        {
            if (forImport)
            {
                // When importing, a fresh Quiz becomes the current project file directly instead
                // of going through the main form's new-project flow; it is created first, so the
                // commands that update on the change already see its project.
                Quiz created = new Quiz();
                if (!created.Create())
                    return false;
                Zaldaren.Design.ProjectFile.Current = created;
            }
            else if (!Quizmaker.MainForm.NewProject())
                return false;
            // Undo history stays suspended for the whole conversion. The outer finally commits and
            // resumes it even when the inner block returns false, so the transaction begun below
            // is always closed.
            Zaldaren.Design.ProjectFile.Current.History.Suspend();
            try
            {
                Zaldaren.Design.ProjectFile.Current.History.BeginTransaction(string.Empty);
                // Marks the project as converted and records the source path before any content is
                // read.
                Quizmaker.Quiz.IsConverted = true;
                Quizmaker.Quiz.OriginalFileName = aqmFile;
                // Must come before CreatePublishLmsData and the readers, because MediaFolder reads
                // this field whenever a picture is added.
                QM2Convert.currentfile = aqmFile;
                // Must run before ReadLine6 through ReadLine8, which write into lmsdata. It reads
                // the current project's PublishSettings, so the project has to exist first.
                QM2Convert.CreatePublishLmsData();
                Quiz quiz = Quizmaker.Quiz;
                QM2Convert.quiz = quiz;
                // A fresh QMPlayerTemplate is installed before ReadLine1. ReadLine1 names it and
                // gives it a file name, and several readers cast PlayerTemplate to
                // QMPlayerTemplate, which would throw for another template type.
                quiz.Quizproject.PlayerTemplate = new QMPlayerTemplate();
                FileStream fileStream = null;
                try
                {
                    // The progress bar runs from 0 to 100 and starts at 1 while the header lines
                    // are read.
                    Cursor.Current = Cursors.WaitCursor;
                    Zaldaren.Design.UI.MainFormBase.Current.ProgressBar.Visible = true;
                    Zaldaren.Design.UI.MainFormBase.Current.ProgressBar.Text = "Converting Project...";
                    Zaldaren.Design.UI.MainFormBase.Current.ProgressBar.Minimum = 0;
                    Zaldaren.Design.UI.MainFormBase.Current.ProgressBar.Maximum = 100;
                    Zaldaren.Design.UI.MainFormBase.Current.ProgressBar.Value = 1;
                    // A missing or locked file throws here, which leads to the catch and a false
                    // result.
                    fileStream = new FileStream(aqmFile, FileMode.Open, FileAccess.Read);
                    if (fileStream.CanRead)
                    {
                        // StreamReader uses its default encoding with byte-order-mark detection.
                        // The reader is positioned line by line, so the call order below is the
                        // file layout.
                        StreamReader streamReader = new StreamReader(fileStream);
                        // ReadLine1 splits the line without checking for null, so a file with no
                        // lines aborts the conversion. The XML readers catch their own parse
                        // errors, which keeps a malformed settings line from stopping the rest.
                        QM2Convert.ReadLine1(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine2(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine3(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine4(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine5(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine6(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine7(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine8(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine9(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine10(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine11(streamReader.ReadLine(), quiz);
                        QM2Convert.ReadLine12(streamReader.ReadLine(), quiz);
                        // The first line after the twelve header lines is either the optional
                        // thirteenth header or the first question.
                        string line = streamReader.ReadLine();
                        // This line counts as a header only when the version is above 2.0 and the
                        // line starts with "<aoinfo>" in any letter case. Otherwise it is kept and
                        // converted as a question line.
                        if (QM2Convert.version > 2.0 && line != null && line.ToLower().StartsWith("<aoinfo>"))
                        {
                            QM2Convert.ReadLine13(line, quiz);
                            line = streamReader.ReadLine();
                        }
                        // The remaining lines are collected first so the total count is known for
                        // the progress calculation.
                        ArrayList lines = new ArrayList();
                        while (line != null)
                        {
                            lines.Add(line);
                            line = streamReader.ReadLine();
                        }
                        string[] questionLines = (string[])lines.ToArray(typeof(string));
                        int count = 0;
                        foreach (string questionLine in questionLines)
                        {
                            // Progress is count divided by total times 100, then truncated. With 3
                            // lines it goes 33, 66, 100. With 250 lines the first step gives 0.4,
                            // which truncates to 0 and is then raised to 1.
                            int progress = (int)((float)(++count) / (float)questionLines.Length * 100f);
                            if (progress < 1)
                                progress = 1;
                            Zaldaren.Design.UI.MainFormBase.Current.ProgressBar.Value = progress;
                            ((Control)Zaldaren.Design.UI.MainFormBase.Current).Update();
                            // Messages are pumped so the window repaints during a long conversion,
                            // and the wait cursor is set again after each pump.
                            Application.DoEvents();
                            Cursor.Current = Cursors.WaitCursor;
                            // A bad question line is skipped silently and the loop continues with
                            // the next one.
                            try
                            {
                                QM2Convert.AddQuestion(questionLine, quiz);
                            }
                            catch
                            {
                            }
                        }
                        // The LMS XML is parsed into its own document. Its root's children and
                        // attributes are then copied into a new element owned by publishsettings,
                        // because a node from one XmlDocument cannot be appended to another
                        // without importing it. The copy is always named "lms", whatever root name
                        // ToXml produces.
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(QM2Convert.lmsdata.ToXml());
                        XmlNode element = QM2Convert.publishsettings.CreateElement("lms");
                        element.InnerXml = xmlDocument.DocumentElement.InnerXml;
                        foreach (XmlAttribute sourceAttribute in xmlDocument.DocumentElement.Attributes)
                        {
                            XmlAttribute copiedAttribute = QM2Convert.publishsettings.CreateAttribute(sourceAttribute.Name);
                            copiedAttribute.Value = sourceAttribute.Value;
                            element.Attributes.Append(copiedAttribute);
                        }
                        // SelectSingleNode("lms") finds only a direct child of the root. Removing
                        // it first leaves exactly one "lms" element after the append.
                        XmlNode oldLms = QM2Convert.publishsettings.DocumentElement.SelectSingleNode("lms");
                        if (oldLms != null)
                            QM2Convert.publishsettings.DocumentElement.RemoveChild(oldLms);
                        QM2Convert.publishsettings.DocumentElement.AppendChild(element);
                        // The edited settings go back to the project as a string; publishsettings
                        // itself is not stored.
                        Quizmaker.Quiz.Project.PublishSettings = QM2Convert.publishsettings.OuterXml;
                        // Quizmaker.History is cleared once the whole file has been applied.
                        Quizmaker.History.Clear();
                    }
                }
                catch
                {
                    // Returning here still runs the finally below and the outer finally, so the
                    // stream closes, the progress bar hides and the history is committed.
                    return false;
                }
                finally
                {
                    // The stream is null when the constructor threw, so it is closed only when it
                    // was opened.
                    if (fileStream != null)
                        fileStream.Close();
                    Zaldaren.Design.UI.MainFormBase.Current.ProgressBar.Visible = false;
                    Zaldaren.Design.UI.MainFormBase.Current.UpdateCaption();
                    Cursor.Current = Cursors.Default;
                }
            }
            finally
            {
                // This runs on success and on failure alike, so a partly converted project keeps
                // whatever was applied before the error.
                Zaldaren.Design.ProjectFile.Current.History.Commit();
                Zaldaren.Design.ProjectFile.Current.History.Resume();
            }
            // Also reached when the stream reports CanRead as false; in that case nothing was read
            // and the result is still true.
            return true;
        }

        /// <summary>
        /// Builds lmsdata from the "lms" node of the project's current PublishSettings, or creates
        /// a new one when no such node exists. The target LMS chosen in the registry then overrides
        /// its Lms type. Finally, publishsettings is loaded from the same settings string, or from
        /// an empty "state" root when the string is empty.
        /// </summary>
        private static void CreatePublishLmsData()
        {
            string publishSettings = Quizmaker.Quiz.Project.PublishSettings;
            QM2Convert.lmsdata = null;
            if (publishSettings.Length > 0)
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(publishSettings);
                XmlNode xmlNode = xmlDocument.DocumentElement.SelectSingleNode("lms");
                if (xmlNode != null)
                    QM2Convert.lmsdata = LmsData.FromXml(Quizmaker.Quiz.Project.QuizData, xmlNode.OuterXml);
            }
            // lmsdata is static, so it is cleared above and a project with no "lms" node starts
            // from a new LmsData.
            if (QM2Convert.lmsdata == null)
                QM2Convert.lmsdata = new LmsData(Quizmaker.Quiz.Project.QuizData);
            // An Unknown target matches no case and leaves the Lms type as it was loaded or
            // created.
            switch (QM2Convert.TargetLms)
            {
                case LmsTarget.Scorm12:
                    QM2Convert.lmsdata.Lms = LmsType.Scorm12;
                    break;
                case LmsTarget.Scorm2004:
                    QM2Convert.lmsdata.Lms = LmsType.Scorm2004;
                    break;
                case LmsTarget.AICC:
                    QM2Convert.lmsdata.Lms = LmsType.AICC;
                    break;
            }
            // The root loaded here is the element under which ConvertFile later appends the new
            // "lms" child.
            QM2Convert.publishsettings = new XmlDocument();
            if (!string.IsNullOrEmpty(publishSettings))
                QM2Convert.publishsettings.LoadXml(publishSettings);
            else
                QM2Convert.publishsettings.LoadXml("<state></state>");
        }

        /// <summary>
        /// Reads the string value "LMSIndex" from a per-user options key, opened read-only. "0",
        /// "1" and "2" select the three targets. A missing key, a missing value, a value that is
        /// not a string (for example a DWORD, for which the "as string" cast gives null) or any
        /// other text yields Unknown.
        /// </summary>
        private static LmsTarget TargetLms
        {
            get
            {
                LmsTarget lmsTarget = LmsTarget.Unknown;
                RegistryKey subKey = Registry.CurrentUser.OpenSubKey("Software\\VB and VBA Program Settings\\Zaldaren Quizmaker\\Options", false);
                if (subKey != null)
                {
                    string str = subKey.GetValue("LMSIndex") as string;
                    if (str != null)
                    {
                        switch (str)
                        {
                            case "0":
                                lmsTarget = LmsTarget.Scorm12;
                                break;
                            case "1":
                                lmsTarget = LmsTarget.Scorm2004;
                                break;
                            case "2":
                                lmsTarget = LmsTarget.AICC;
                                break;
                        }
                    }
                }
                return lmsTarget;
            }
        }

        /// <summary>
        /// Applies quiz-wide settings from the first line. Each field is taken by a fixed index, up
        /// to 54, so a line with fewer than 55 '~'-separated fields throws and aborts the
        /// conversion. Fields 11–13, 19, 20, 24–26, 30, 32, 35, 36 and 47 are not read.
        /// </summary>
        private static void ReadLine1(string s, Quiz q)
        {
            // No tilde unescaping is applied here, so a field cannot itself contain a '~'.
            string[] fields = s.Split('~');
            string title = fields[0];
            string introText = fields[1];
            string defaultPoints = fields[2];
            string attemptsMode = fields[3];
            string attempts = fields[4];
            string provideFeedback = fields[5];
            string displaySlide = fields[6];
            string displayUserScore = fields[7];
            string displayPassingScore = fields[8];
            string randomizeResults = fields[9];
            string enableQuizReview = fields[10];
            string passText = fields[14];
            string failText = fields[15];
            string passingScore = fields[16];
            string shuffleAnswers = fields[17];
            string introPicture = fields[18];
            string correctFeedback = fields[43];
            string incorrectFeedback = fields[44];
            string soundEffects = fields[46];
            string showIntro = fields[48];
            string passAction = fields[49];
            string passUrl = fields[50];
            string failAction = fields[51];
            string failUrl = fields[52];
            string surveyAction = fields[53];
            string surveyUrl = fields[54];
            // The title names both the quiz and the player template.
            q.Quizproject.Title = title;
            q.Project.PlayerTemplate.Name = title;
            // The template path is the templates folder plus the title with invalid file-name
            // characters stripped, plus the template extension. That path is then passed to
            // GetUniqueFileName.
            string withoutExtension = Path.Combine(q.Project.PlayerTemplate.TemplatesLocalPath, Zaldaren.IO.FileHelper.StipInvalidChars(title) + PlayerTemplate.FileExtension);
            q.Project.PlayerTemplate.FileName = Zaldaren.IO.FileHelper.GetUniqueFileName(withoutExtension);
            // Reset on every conversion because the field is static and would otherwise keep the
            // previous file's answer.
            QM2Convert.hasIntro = false;
            // Only "1" creates the intro page. Any other value leaves the main group at index 0.
            if (showIntro == "1")
            {
                QM2Convert.hasIntro = true;
                QuestionGroup introGroup = new QuestionGroup();
                // The group is added and then given Index 0 so it sits before the main and results
                // groups. GetIntroGroup, used on the next lines, relies on both this position and
                // hasIntro having been set above.
                q.Quizproject.QuestionGroups.Add((Scene)introGroup);
                introGroup.Title = "Instructions";
                ((CollectionItem)introGroup).Index = 0;
                ExplanationQuestion explanationQuestion = new ExplanationQuestion(QM2Convert.GetIntroGroup(q));
                explanationQuestion.QuestionText = "Instructions";
                explanationQuestion.IsSurvey = true;
                // Middle dots in the intro text become line breaks. The text is then inserted into
                // the question's default body RTF, so it takes that font and formatting.
                explanationQuestion.BodyText = QM2Convert.SubstituteRtfFont(QM2Convert.FixString(introText), explanationQuestion.BodyText);
                explanationQuestion.Link = (GridListItemLinkType)2;
                // The intro picture is added only when the field is non-empty and the file exists
                // in the media folder, which AddPicture checks.
                if (introPicture.Length > 0)
                    QM2Convert.AddPicture(explanationQuestion, introPicture);
            }
            // int.Parse throws on non-numeric text, which aborts the whole conversion rather than
            // just this setting.
            q.Quizproject.Properties.DefaultPoints = int.Parse(defaultPoints);
            // Only mode "2" takes the count from field 4. Any other mode stores 10000, the same
            // value AddQuestion uses when its attempts mode is "0".
            if (attemptsMode == "2")
                q.Quizproject.Properties.DefaultAttempts = (DecisionAttempts)int.Parse(attempts);
            else
                q.Quizproject.Properties.DefaultAttempts = (DecisionAttempts)10000;
            if (provideFeedback == "1")
                q.Quizproject.Properties.DefaultProvideFeedback = true;
            else
                q.Quizproject.Properties.DefaultProvideFeedback = false;
            // Depends on hasIntro set above, because the results group index shifts when an intro
            // exists.
            QM2Convert.GetResultsGroup(q).Randomize = randomizeResults == "1";
            // The same display flags go to the pass, fail and survey results decisions. The "as"
            // casts skip any decision that is not a ResultsDecision instead of throwing.
            foreach (ResultsDecision resultsDecision in new ResultsDecision[3] { Quizmaker.Quiz.Quizproject.ResultsQuestionPass.Decision as ResultsDecision, Quizmaker.Quiz.Quizproject.ResultsQuestionFail.Decision as ResultsDecision, Quizmaker.Quiz.Quizproject.ResultsQuestionSurvey.Decision as ResultsDecision })
            {
                if (resultsDecision != null)
                {
                    resultsDecision.DisplayUserScore = displayUserScore == "1";
                    resultsDecision.DisplayPassingScore = displayPassingScore == "1";
                    resultsDecision.EnableQuizReview = enableQuizReview == "1";
                    resultsDecision.DisplaySlide = displaySlide == "1";
                    // Only the pass and fail decisions receive message text; the survey decision
                    // keeps its default text.
                    if (resultsDecision.ResultQuestionType == ResultQuestionType.pass)
                        resultsDecision.Decision.Text = passText;
                    else if (resultsDecision.ResultQuestionType == ResultQuestionType.fail)
                        resultsDecision.Decision.Text = failText;
                }
            }
            q.Quizproject.Properties.PassingScore = int.Parse(passingScore);
            q.Quizproject.Properties.DefaultShuffleAnswers = shuffleAnswers == "1";
            // Each call stores one field as a player template string under a fixed id. Field 41 is
            // stored under two ids, and so is field 42.
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)45, fields[21]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)36, fields[22]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)46, fields[23]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)0, fields[27]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)2, fields[28]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)11, fields[29]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)5, fields[31]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)6, fields[33]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)7, fields[34]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)39, fields[37]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)8, fields[38]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)9, fields[39]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)49, fields[40]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)47, fields[41]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)14, fields[41]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)48, fields[42]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)15, fields[42]);
            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)42, fields[45]);
            // Middle dots in the default feedback become line breaks.
            q.Quizproject.Properties.DefaultCorrectFeedback = QM2Convert.FixString(correctFeedback);
            q.Quizproject.Properties.DefaultIncorrectFeedback = QM2Convert.FixString(incorrectFeedback);
            if (soundEffects == "1")
                q.Quizproject.PlayerTemplate.SoundEffects = (SoundEffects)0;
            else
                q.Quizproject.PlayerTemplate.SoundEffects = (SoundEffects)1;
            // The comparison ignores letter case. Any action other than "goes to url" closes the
            // window, and the matching URL field is then ignored.
            if (passAction.ToLower() == "goes to url")
            {
                ((ResultsDecision)q.Quizproject.ResultsQuestionPass.Decision).ResultFinishAction = ResultFinishAction.openUrl;
                ((ResultsDecision)q.Quizproject.ResultsQuestionPass.Decision).FinishUrl = passUrl;
            }
            else
                ((ResultsDecision)q.Quizproject.ResultsQuestionPass.Decision).ResultFinishAction = ResultFinishAction.closeWindow;
            if (failAction.ToLower() == "goes to url")
            {
                ((ResultsDecision)q.Quizproject.ResultsQuestionFail.Decision).ResultFinishAction = ResultFinishAction.openUrl;
                ((ResultsDecision)q.Quizproject.ResultsQuestionFail.Decision).FinishUrl = failUrl;
            }
            else
                ((ResultsDecision)q.Quizproject.ResultsQuestionFail.Decision).ResultFinishAction = ResultFinishAction.closeWindow;
            if (surveyAction.ToLower() == "goes to url")
            {
                ((ResultsDecision)q.Quizproject.ResultsQuestionSurvey.Decision).ResultFinishAction = ResultFinishAction.openUrl;
                ((ResultsDecision)q.Quizproject.ResultsQuestionSurvey.Decision).FinishUrl = surveyUrl;
            }
            else
                ((ResultsDecision)q.Quizproject.ResultsQuestionSurvey.Decision).ResultFinishAction = ResultFinishAction.closeWindow;
        }

        /// <summary>
        /// Reads the quiz type and the format version. The line must parse as XML and its root's
        /// children must all be elements: a text or comment child throws an InvalidCastException
        /// inside the foreach, and the catch ends this line, keeping whatever was already applied.
        /// </summary>
        private static void ReadLine2(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    string lower = childNode.Name.ToLower();
                    if (lower != null)
                    {
                        if (!(lower == "quiztype"))
                        {
                            if (lower == "version")
                                QM2Convert.version = double.Parse(childNode.InnerText, (IFormatProvider)CultureInfo.InvariantCulture);
                        }
                        else
                            q.Quizproject.Properties.IsSurvey = childNode.InnerText == "1";
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads display, shuffle and e-mail options. Several recognized names are skipped on
        /// purpose with continue. Like the other XML readers, any exception ends the line silently.
        /// </summary>
        private static void ReadLine3(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    string lower = childNode.Name.ToLower();
                    if (lower != null)
                    {
                        switch (lower)
                        {
                            case "fadertype":
                                continue;
                            case "subject":
                                continue;
                            case "message":
                                continue;
                            case "schemename":
                                continue;
                            case "schemeenabled":
                                continue;
                            // Points to the player template, which ConvertFile has already made a
                            // QMPlayerTemplate.
                            case "showscoresofar":
                                ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).DisplayQuestionCumulativeScore = childNode.InnerText == "1";
                                continue;
                            // One flag turns e-mailing on or off for the fail, pass and survey
                            // decisions alike.
                            case "emailresults":
                                ((ResultsDecision)q.Quizproject.ResultsQuestionFail.Decision).AllowEmail = childNode.InnerText == "1";
                                ((ResultsDecision)q.Quizproject.ResultsQuestionPass.Decision).AllowEmail = childNode.InnerText == "1";
                                ((ResultsDecision)q.Quizproject.ResultsQuestionSurvey.Decision).AllowEmail = childNode.InnerText == "1";
                                continue;
                            case "showpointvalue":
                                ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).DisplayQuestionPointValue = childNode.InnerText == "1";
                                continue;
                            case "themecolor":
                                continue;
                            // Values "0" to "3" select the four numbering styles. Any other text,
                            // including an empty element, turns numbering off.
                            case "questiondisplay":
                                if (childNode.InnerText == "0")
                                {
                                    ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).QuestionNumberingStyle = QuestionNumberingStyle.questionXofY;
                                    continue;
                                }
                                if (childNode.InnerText == "1")
                                {
                                    ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).QuestionNumberingStyle = QuestionNumberingStyle.questionX;
                                    continue;
                                }
                                if (childNode.InnerText == "2")
                                {
                                    ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).QuestionNumberingStyle = QuestionNumberingStyle.XofY;
                                    continue;
                                }
                                if (childNode.InnerText == "3")
                                {
                                    ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).QuestionNumberingStyle = QuestionNumberingStyle.X;
                                    continue;
                                }
                                ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).QuestionNumberingStyle = QuestionNumberingStyle.none;
                                continue;
                            // GetMainGroup relies on hasIntro, which ReadLine1 has already set for
                            // this file.
                            case "shufflequestion":
                                QM2Convert.GetMainGroup(q).Randomize = childNode.InnerText == "1";
                                continue;
                            // "0" stores -1 as IncludeCount, while any other number is parsed as
                            // the count, for example "10" gives 10. Non-numeric text throws and
                            // ends the line.
                            case "shufflenumber":
                                if (childNode.InnerText == "0")
                                {
                                    QM2Convert.GetMainGroup(q).IncludeCount = -1;
                                    continue;
                                }
                                QM2Convert.GetMainGroup(q).IncludeCount = int.Parse(childNode.InnerText);
                                continue;
                            // FirstChild is null for an empty element, so a blank address throws
                            // here and stops the rest of this line.
                            case "recipient_email":
                                ((ResultsDecision)q.Quizproject.ResultsQuestionPass.Decision).EmailAddress = childNode.FirstChild.Value;
                                ((ResultsDecision)q.Quizproject.ResultsQuestionFail.Decision).EmailAddress = childNode.FirstChild.Value;
                                ((ResultsDecision)q.Quizproject.ResultsQuestionSurvey.Decision).EmailAddress = childNode.FirstChild.Value;
                                continue;
                            default:
                                continue;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps result and prompt captions to player template strings. Only LoadXml is guarded. The
        /// foreach sits outside the try, so a non-element child throws out of this method and makes
        /// ConvertFile return false.
        /// </summary>
        private static void ReadLine4(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
            }
            catch
            {
                return;
            }
            foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
            {
                string lower = childNode.Name.ToLower();
                if (lower != null)
                {
                    switch (lower)
                    {
                        // Names with a bare continue are recognized but not converted.
                        case "summarypoints":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)4, childNode.InnerText);
                            continue;
                        case "summarycorrectanswer":
                            continue;
                        case "summaryyouranswer":
                            continue;
                        case "summaryyourscore":
                            continue;
                        case "summarypassingscore":
                            continue;
                        case "summaryresult":
                            continue;
                        case "summarybuttonemail":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)44, childNode.InnerText);
                            continue;
                        case "nothingselecteda":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)30, childNode.InnerText);
                            continue;
                        case "nothingselectedb":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)31, childNode.InnerText);
                            continue;
                        case "dropdownselecttext":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)12, childNode.InnerText);
                            continue;
                        case "summarysurveyresult":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)13, childNode.InnerText);
                            continue;
                        case "summarysurveyreviewquizbutton":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)41, childNode.InnerText);
                            continue;
                        case "summarysurveytitle":
                            continue;
                        case "surveyresult":
                            continue;
                        case "surveyfeedback":
                            continue;
                        case "summaryprintbutton":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)38, childNode.InnerText);
                            continue;
                        case "questionsubmitallbutton":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)10, childNode.InnerText);
                            continue;
                        case "surveyquestion":
                            continue;
                        case "errornothingselectedtitle":
                            continue;
                        case "captionquestionimagezoomwndtitle":
                            continue;
                        case "captiondialogquestionyes":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)23, childNode.InnerText);
                            continue;
                        case "captiondialogquestionno":
                            QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)24, childNode.InnerText);
                            continue;
                        default:
                            continue;
                    }
                }
            }
        }

        private static void ReadLine5(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies SCORM course and lesson metadata into lmsdata. FixUnescapedXml is called before
        /// the try, so a null line throws out of the method.
        /// </summary>
        private static void ReadLine6(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            // Every '&' is escaped before parsing, so bare ampersands load. For example "R&D"
            // becomes "R&amp;D", whose InnerText is "R&D" again. Text that already holds an entity
            // such as "&lt;" comes through as the literal "&lt;".
            string xmlString = QM2Convert.FixUnescapedXml(s);
            try
            {
                // A parse error ends the line quietly, leaving lmsdata as CreatePublishLmsData
                // built it.
                xmlDocument.LoadXml(xmlString);
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    switch (childNode.Name.ToLower())
                    {
                        case "scormdesc":
                            QM2Convert.lmsdata.Course.Description = childNode.InnerText;
                            break;
                        case "scormduration":
                            QM2Convert.lmsdata.Course.Duration = childNode.InnerText;
                            break;
                        case "scormid":
                            QM2Convert.lmsdata.Course.Identifier = childNode.InnerText;
                            break;
                        case "scormidentifier":
                            QM2Convert.lmsdata.Lesson.Identifier = childNode.InnerText;
                            break;
                        case "scorminfo":
                            QM2Convert.lmsdata.Lesson.Title = childNode.InnerText;
                            break;
                        case "scormsubject":
                            QM2Convert.lmsdata.Course.Keywords = childNode.InnerText;
                            break;
                        case "scormtitle":
                            QM2Convert.lmsdata.Course.Title = childNode.InnerText;
                            break;
                        case "scormversion":
                            QM2Convert.lmsdata.Course.Version = childNode.InnerText;
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies AICC metadata, with the same ampersand escaping as ReadLine6. Because ReadLine6
        /// runs first, its SCORM description, identifier and title take precedence.
        /// </summary>
        private static void ReadLine7(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            string xmlString = QM2Convert.FixUnescapedXml(s);
            try
            {
                xmlDocument.LoadXml(xmlString);
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    string lower = childNode.Name.ToLower();
                    if (lower != null)
                    {
                        switch (lower)
                        {
                            // The description is kept from the SCORM line when that line set one;
                            // only an empty description is filled from here.
                            case "aiccdesc":
                                if (!string.IsNullOrEmpty(QM2Convert.lmsdata.Course.Description))
                                    continue;
                                QM2Convert.lmsdata.Course.Description = childNode.InnerText;
                                continue;
                            // Creator and URL have no SCORM counterpart, so they are always
                            // overwritten.
                            case "aicccreator":
                                QM2Convert.lmsdata.Course.Creator = childNode.InnerText;
                                continue;
                            case "aiccidentifier":
                                if (!string.IsNullOrEmpty(QM2Convert.lmsdata.Course.Identifier))
                                    continue;
                                QM2Convert.lmsdata.Course.Identifier = childNode.InnerText;
                                continue;
                            case "aiccurl":
                                QM2Convert.lmsdata.Course.Url = childNode.InnerText;
                                continue;
                            case "aicctitle":
                                if (string.IsNullOrEmpty(QM2Convert.lmsdata.Course.Title))
                                    QM2Convert.lmsdata.Course.Title = childNode.InnerText;
                                continue;
                            default:
                                continue;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Derives LMS reporting from two flags. An element that is missing or not "1" counts as
        /// false, so a line with neither flag gives None. When LoadXml fails, Reporting keeps its
        /// earlier value.
        /// </summary>
        private static void ReadLine8(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
                bool reportPass = false;
                bool reportFail = false;
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    string lower = childNode.Name.ToLower();
                    if (lower != null)
                    {
                        if (!(lower == "lmspass"))
                        {
                            if (lower == "lmsfail")
                                reportFail = childNode.InnerText == "1";
                        }
                        else
                            reportPass = childNode.InnerText == "1";
                    }
                }
                // The four branches cover every pair of flags: neither gives None, fail only gives
                // Fail, pass only gives Pass, and both give PassFail.
                if (!reportPass && !reportFail)
                    QM2Convert.lmsdata.Reporting = LmsReporting.None;
                else if (!reportPass && reportFail)
                    QM2Convert.lmsdata.Reporting = LmsReporting.Fail;
                else if (reportPass && !reportFail)
                    QM2Convert.lmsdata.Reporting = LmsReporting.Pass;
                else if (reportPass && reportFail)
                    QM2Convert.lmsdata.Reporting = LmsReporting.PassFail;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the Likert tooltip options; the text, background and border entries are skipped.
        /// </summary>
        private static void ReadLine9(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    string lower = childNode.Name.ToLower();
                    if (lower != null)
                    {
                        switch (lower)
                        {
                            case "text":
                                continue;
                            case "background":
                                continue;
                            case "border":
                                continue;
                            case "enabled":
                                q.Project.PlayerTemplate.UseLikertTooltips = childNode.InnerText == "1";
                                continue;
                            // The delay is stored as the parsed integer; non-numeric text throws
                            // and ends the line.
                            case "delay":
                                q.Project.PlayerTemplate.ShowLikertTooltipsAfter = int.Parse(childNode.InnerText);
                                continue;
                            default:
                                continue;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads answer-submission behaviour, navigation panel flags and dialog captions.
        /// </summary>
        private static void ReadLine10(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    string lower = childNode.Name.ToLower();
                    if (lower != null)
                    {
                        switch (lower)
                        {
                            case "navbuttons":
                                continue;
                            // "1" stores AnswerSubmission value 1; any other text stores value 0.
                            case "submitallenabled":
                                if (childNode.InnerText == "1")
                                    ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).AnswerSubmission = (AnswerSubmission)1;
                                else
                                    ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).AnswerSubmission = (AnswerSubmission)0;
                                continue;
                            case "btnlocation":
                                continue;
                            case "submitunanswered":
                                ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).AllowFinishWithoutAnsweringAll = childNode.InnerText == "1";
                                continue;
                            case "wndsubmitalltitle":
                                QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)16, childNode.InnerText);
                                continue;
                            case "wndsubmitallbody":
                                QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)27, childNode.InnerText);
                                continue;
                            case "wndincompletetitle":
                                continue;
                            case "wndincompletebody":
                                QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)26, childNode.InnerText);
                                continue;
                            case "wndsubmitincompletetitle":
                                continue;
                            case "wndsubmitincompletebody":
                                QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)17, childNode.InnerText);
                                continue;
                            case "navpaneenabled":
                                ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).DisplayNavPanel = childNode.InnerText == "1";
                                continue;
                            case "icons":
                                ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).DisplayNavPanelIcons = childNode.InnerText == "1";
                                continue;
                            case "ptvalue":
                                ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).DisplayNavPanelPointValue = childNode.InnerText == "1";
                                continue;
                            case "ptaward":
                                ((QMPlayerTemplate)q.Quizproject.PlayerTemplate).DisplayNavPanelPointsAwarded = childNode.InnerText == "1";
                                continue;
                            case "question":
                                QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)3, childNode.InnerText);
                                continue;
                            case "pointvalue":
                                continue;
                            case "pointsawarded":
                                continue;
                            default:
                                continue;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the time limit, the timer display and the time-up dialog captions.
        /// </summary>
        private static void ReadLine11(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    string lower = childNode.Name.ToLower();
                    if (lower != null)
                    {
                        switch (lower)
                        {
                            case "enabled":
                                q.Quizproject.Properties.HasTimeLimit = childNode.InnerText == "1";
                                continue;
                            // The duration is multiplied by 1000 before storing, for example "90"
                            // becomes 90000.
                            case "duration":
                                q.Quizproject.Properties.TimeLimit = int.Parse(childNode.InnerText) * 1000;
                                continue;
                            // Values "0" to "3" are stored as the same number. Unlike the
                            // numbering style in ReadLine3, any other value leaves the current
                            // format unchanged.
                            case "timeformat":
                                if (childNode.InnerText == "0")
                                {
                                    q.Quizproject.PlayerTemplate.TimeFormat = (Zaldaren.Design.Publish.Player.TimeFormat)0;
                                    continue;
                                }
                                if (childNode.InnerText == "1")
                                {
                                    q.Quizproject.PlayerTemplate.TimeFormat = (Zaldaren.Design.Publish.Player.TimeFormat)1;
                                    continue;
                                }
                                if (childNode.InnerText == "2")
                                {
                                    q.Quizproject.PlayerTemplate.TimeFormat = (Zaldaren.Design.Publish.Player.TimeFormat)2;
                                    continue;
                                }
                                if (!(childNode.InnerText == "3"))
                                    continue;
                                q.Quizproject.PlayerTemplate.TimeFormat = (Zaldaren.Design.Publish.Player.TimeFormat)3;
                                continue;
                            case "showclock":
                                q.Quizproject.PlayerTemplate.DisplayTimer = childNode.InnerText == "1";
                                continue;
                            case "wndtimeuptitle":
                                QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)28, childNode.InnerText);
                                continue;
                            case "wndtimeupbody":
                                QM2Convert.AddString((Zaldaren.Design.Publish.Player.PlayerTemplateStrings)29, childNode.InnerText);
                                continue;
                            case "colorselapsed":
                                continue;
                            case "colorsremaining":
                                continue;
                            case "colorsborder":
                                continue;
                            default:
                                continue;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the print options; the title and body entries are skipped.
        /// </summary>
        private static void ReadLine12(string s, Quiz q)
        {
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
            try
            {
                xmlDocument.LoadXml(s);
                foreach (XmlElement childNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    string lower = childNode.Name.ToLower();
                    if (lower != null)
                    {
                        switch (lower)
                        {
                            case "title":
                                continue;
                            case "body":
                                continue;
                            // Both flags are applied to the pass, fail and survey decisions alike.
                            case "promptname":
                                bool promptName = childNode.InnerText == "1";
                                ((ResultsDecision)q.Quizproject.ResultsQuestionPass.Decision).IncludePrintName = promptName;
                                ((ResultsDecision)q.Quizproject.ResultsQuestionFail.Decision).IncludePrintName = promptName;
                                ((ResultsDecision)q.Quizproject.ResultsQuestionSurvey.Decision).IncludePrintName = promptName;
                                continue;
                            case "print":
                                bool allowPrint = childNode.InnerText == "1";
                                ((ResultsDecision)q.Quizproject.ResultsQuestionPass.Decision).AllowPrint = allowPrint;
                                ((ResultsDecision)q.Quizproject.ResultsQuestionFail.Decision).AllowPrint = allowPrint;
                                ((ResultsDecision)q.Quizproject.ResultsQuestionSurvey.Decision).AllowPrint = allowPrint;
                                continue;
                            default:
                                continue;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private static void ReadLine13(string s, Quiz q)
        {
        }

        /// <summary>
        /// The media folder sits next to the source file and is named after it. For example, a file
        /// "Unit1.dat" in folder D gives "D/Unit1 - media".
        /// </summary>
        private static string MediaFolder
        {
            get
            {
                FileInfo fileInfo = new FileInfo(QM2Convert.currentfile);
                return Path.Combine(fileInfo.DirectoryName, Path.GetFileNameWithoutExtension(fileInfo.Name) + " - media");
            }
        }

        /// <summary>
        /// Puts a picture or movie into the question's media placeholder. Nothing happens when the
        /// file is not in the media folder. The new shape takes the placeholder's Placeholder value
        /// and is centred on its location. The placeholder is then detached by clearing its Owner,
        /// so the shape takes its place.
        /// </summary>
        private static void AddPicture(Question question, string imagePath)
        {
            if (QM2Convert.MediaFolder.Length <= 0)
                return;
            string path = Path.Combine(QM2Convert.MediaFolder, imagePath);
            if (!File.Exists(path))
                return;
            question.LayoutMode = QuestionLayoutMode.Media;
            Placeholder placeholder = question.GetPlaceholder((PlaceholderType)6);
            Shape shape = null;
            // The ".swf" test ignores letter case. Such files are added as video, and every other
            // file is added as a picture.
            if (path.ToLower().EndsWith(".swf"))
                shape = Zaldaren.Design.Commands.Ribbon.RibbonMovieFromFileCommand.AddVideo((Slide)question, path, false);
            else
                shape = new Zaldaren.Design.Shapes.Picture((Slide)question, path);
            shape.Placeholder = ((Shape)placeholder).Placeholder;
            shape.Center(((Shape)placeholder).Location);
            placeholder.Owner = null;
        }

        /// <summary>
        /// Turns each middle dot (U+00B7) into CRLF; for example "a·b" becomes "a\r\nb".
        /// AddQuestion applies it to the whole line before splitting, so every field is affected.
        /// </summary>
        private static string FixString(string s)
        {
            return s.Replace("\u00B7", "\r\n");
        }

        private static string FixUnescapedXml(string xmlString)
        {
            return xmlString.Replace("&", "&amp;");
        }

        /// <summary>
        /// Works on the given array in place and returns the same array. It removes one trailing
        /// CRLF, which appears when a field ended with a middle dot. It then turns "&amp;#126;"
        /// back into '~'. This runs after splitting on '~', so encoded tildes survive as text:
        /// "a&amp;#126;b~c·" ends up as "a~b" and "c".
        /// </summary>
        private static string[] FixTildes(string[] s)
        {
            for (int index = 0; index < s.Length; ++index)
            {
                if (s[index].EndsWith("\r\n"))
                    s[index] = s[index].Remove(s[index].Length - 2);
                s[index] = s[index].Replace("&#126;", "~");
            }
            return s;
        }

        /// <summary>
        /// Builds one question from a tab-separated line and adds it to the main group. An unknown
        /// type leaves question null, and the common settings at the end are then skipped.
        /// Exceptions from bad numbers or short lists propagate to ConvertFile, which skips the
        /// line.
        /// </summary>
        private static void AddQuestion(string s, Quiz q)
        {
            // An empty media folder disables hotspot images when the folder does not exist.
            string mediaFolder = QM2Convert.MediaFolder;
            if (!Directory.Exists(mediaFolder))
                mediaFolder = string.Empty;
            s = QM2Convert.FixString(s);
            char[] tabSeparator = new char[1] { '\t' };
            string[] fields = s.Split(tabSeparator);
            // Lines with fewer than 19 tab-separated fields are skipped without error.
            if (fields.Length < 19)
                return;
            // Fields 0–2, 15 and 16 are not read.
            string typeText = fields[3];
            string questionText = fields[4];
            string choiceText = fields[5];
            string answerText = fields[6];
            string feedbackText = fields[7];
            string choiceFeedbackText = fields[8];
            string feedbackType = fields[9];
            string shuffle = fields[10];
            string picture = fields[11];
            string points = fields[12];
            string attemptsMode = fields[13];
            string attempts = fields[14];
            string extraText = fields[17];
            string showNumbers = fields[18];
            // Choices, answers, feedback, per-choice feedback and extras are each '~'-separated
            // lists.
            char[] tildeSeparator = new char[1] { '~' };
            string[] choices = QM2Convert.FixTildes(choiceText.Split(tildeSeparator));
            string[] answers = QM2Convert.FixTildes(answerText.Split(tildeSeparator));
            string[] feedback = QM2Convert.FixTildes(feedbackText.Split(tildeSeparator));
            string[] choiceFeedback = QM2Convert.FixTildes(choiceFeedbackText.Split(tildeSeparator));
            string[] extras = QM2Convert.FixTildes(extraText.Split(tildeSeparator));
            Question question = null;
            // The type names match in any letter case.
            string questionType = typeText.ToLower();
            switch (questionType)
            {
                // The line needs at least two choices. An answer of "0" marks the first choice
                // correct; any other answer marks the second correct.
                case "true/false":
                    question = new TrueFalseQuestion(QM2Convert.GetMainGroup(q));
                    Zaldaren.Design.Shapes.Decisions.SingleResponse decision1 = (Zaldaren.Design.Shapes.Decisions.SingleResponse)question.Decision;
                    decision1.Choices[0].Text = choices[0];
                    decision1.Choices[1].Text = choices[1];
                    if (answers[0] == "0")
                    {
                        ((IAnswer)decision1.Choices[0]).Correct = true;
                        ((IAnswer)decision1.Choices[1]).Correct = false;
                        break;
                    }
                    ((IAnswer)decision1.Choices[0]).Correct = false;
                    ((IAnswer)decision1.Choices[1]).Correct = true;
                    break;
                case "multiple choice":
                case "pick one":
                case "pick many":
                case "multiple response":
                case "word bank":
                case "which word":
                    // Word bank and which word become WordBankQuestion. The other four types
                    // become MultipleChoiceQuestion, which allows several answers only for
                    // "multiple response" and "pick many".
                    if (questionType == "word bank" || questionType == "which word")
                    {
                        question = new WordBankQuestion(QM2Convert.GetMainGroup(q));
                    }
                    else
                    {
                        question = new MultipleChoiceQuestion(QM2Convert.GetMainGroup(q));
                        ((MultipleChoiceQuestion)question).IsMultipleResponse = questionType == "multiple response" || questionType == "pick many";
                    }
                    // The "pick" and "which word" types are surveys, so none of their choices is
                    // marked correct in the loop below.
                    question.IsSurvey = questionType == "pick one" || questionType == "pick many" || questionType == "which word";
                    Zaldaren.Design.Shapes.Decisions.SingleResponse decision2 = (Zaldaren.Design.Shapes.Decisions.SingleResponse)question.Decision;
                    // Each choice is appended and then read back by the same index. Missing
                    // answers or feedback entries leave the choice's defaults in place.
                    for (int index = 0; index < choices.Length; ++index)
                    {
                        QM2Convert.AddChoice(decision2, choices[index]);
                        IAnswer answer = (IAnswer)decision2.Choices[index];
                        // "yes" in any letter case marks a choice correct. For example, answers
                        // "Yes~no" make only the first choice correct.
                        if (index < answers.Length)
                            answer.Correct = !question.IsSurvey && answers[index].ToLower() == "yes";
                        if (index < choiceFeedback.Length)
                            answer.FeedbackText = choiceFeedback[index];
                    }
                    break;
                // Blank answers are stored as plain text, so they are not wrapped in RTF like
                // other choices.
                case "fill in the blank":
                    question = new FillBlankQuestion(QM2Convert.GetMainGroup(q));
                    Zaldaren.Design.Shapes.Decisions.FillInBlank decision3 = (Zaldaren.Design.Shapes.Decisions.FillInBlank)question.Decision;
                    for (int index = 0; index < choices.Length; ++index)
                        QM2Convert.AddChoice((Zaldaren.Design.Shapes.DecisionBase)decision3, choices[index], true);
                    break;
                case "short answer":
                    question = new FillBlankQuestion(QM2Convert.GetMainGroup(q))
                    {
                        IsSurvey = true
                    };
                    break;
                // The character limit comes from the first choice; non-numeric text throws.
                case "essay":
                    question = new FillBlankQuestion(QM2Convert.GetMainGroup(q))
                    {
                        IsSurvey = true,
                        IsEssay = true,
                        MaxEssayChars = int.Parse(choices[0])
                    };
                    break;
                case "how many":
                    question = new NumericQuestion(QM2Convert.GetMainGroup(q))
                    {
                        IsSurvey = true
                    };
                    break;
                // Each choice sets the first number. The per-choice feedback field, when
                // non-empty, sets the second number. The answer code "1" to "8" picks the
                // comparison, and any other code leaves the comparison unchanged.
                case "numeric":
                    NumericQuestion numericQuestion = new NumericQuestion(QM2Convert.GetMainGroup(q));
                    for (int i = 0; i < choices.Length; ++i)
                    {
                        ((INumericAnswer)numericQuestion.Decision.Choices[i]).NumberA = float.Parse(choices[i]);
                        if (choiceFeedback[i].Length > 0)
                            ((INumericAnswer)numericQuestion.Decision.Choices[i]).NumberB = float.Parse(choiceFeedback[i]);
                        switch (answers[i])
                        {
                            case "1":
                                ((INumericAnswer)numericQuestion.Decision.Choices[i]).ValueType = NumericAnswerValueType.EqualTo;
                                continue;
                            case "2":
                                ((INumericAnswer)numericQuestion.Decision.Choices[i]).ValueType = NumericAnswerValueType.GreaterThan;
                                continue;
                            case "3":
                                ((INumericAnswer)numericQuestion.Decision.Choices[i]).ValueType = NumericAnswerValueType.GreaterThanOrEqualTo;
                                continue;
                            case "4":
                                ((INumericAnswer)numericQuestion.Decision.Choices[i]).ValueType = NumericAnswerValueType.LessThan;
                                continue;
                            case "5":
                                ((INumericAnswer)numericQuestion.Decision.Choices[i]).ValueType = NumericAnswerValueType.LessThanOrEqualTo;
                                continue;
                            case "6":
                                ((INumericAnswer)numericQuestion.Decision.Choices[i]).ValueType = NumericAnswerValueType.NotEqualTo;
                                continue;
                            case "7":
                                ((INumericAnswer)numericQuestion.Decision.Choices[i]).ValueType = NumericAnswerValueType.Between;
                                continue;
                            case "8":
                                ((INumericAnswer)numericQuestion.Decision.Choices[i]).ValueType = NumericAnswerValueType.NotBetween;
                                continue;
                            default:
                                continue;
                        }
                    }
                    question = numericQuestion;
                    break;
                // Plain "matching" becomes a drop-down question, and "matching drag and drop"
                // becomes a drag-and-drop question.
                case "matching":
                case "matching drag and drop":
                    question = !(questionType == "matching") ? (Question)new MatchingDragDropQuestion(QM2Convert.GetMainGroup(q)) : (Question)new MatchingDropDownQuestion(QM2Convert.GetMainGroup(q));
                    Zaldaren.Design.Shapes.Decisions.Matching decision4 = (Zaldaren.Design.Shapes.Decisions.Matching)question.Decision;
                    // Each choice is created from the answer at the same index, or from empty text
                    // when there are fewer answers. Then the choice texts are written into the
                    // Answers list of the first choice at matching indexes.
                    for (int index = 0; index < choices.Length; ++index)
                    {
                        string match = string.Empty;
                        if (index < answers.Length)
                            match = answers[index];
                        QM2Convert.AddChoice((Zaldaren.Design.Shapes.DecisionBase)decision4, match);
                    }
                    for (int index = 0; index < choices.Length; ++index)
                        decision4.Choices[0].Answers[index].Text = choices[index];
                    break;
                // "ranking" and "rankings" become drop-down questions, and the drag-and-drop
                // variants become drag-and-drop questions. Only the plural forms are surveys.
                case "ranking":
                case "ranking drag and drop":
                case "rankings":
                case "rankings drag and drop":
                    question = !(questionType == "ranking") && !(questionType == "rankings") ? (Question)new SequenceDragDropQuestion(QM2Convert.GetMainGroup(q)) : (Question)new SequenceDropDownQuestion(QM2Convert.GetMainGroup(q));
                    question.IsSurvey = questionType == "rankings drag and drop" || questionType == "rankings";
                    Zaldaren.Design.Shapes.Decisions.Sequence decision5 = (Zaldaren.Design.Shapes.Decisions.Sequence)question.Decision;
                    for (int index = 0; index < choices.Length; ++index)
                        QM2Convert.AddChoice((Zaldaren.Design.Shapes.DecisionBase)decision5, choices[index]);
                    break;
                // The image name is the first choice and is looked up in the media folder. Without
                // a picture, no hotspot rectangle is added, but layout still runs.
                case "hotspot":
                    question = new HotspotQuestion(QM2Convert.GetMainGroup(q));
                    Zaldaren.Design.Shapes.Decisions.Hotspot decision6 = (Zaldaren.Design.Shapes.Decisions.Hotspot)question.Decision;
                    string imageName = choices[0];
                    if (imageName.Length > 0 && mediaFolder.Length > 0)
                    {
                        string imagePath = Path.Combine(mediaFolder, imageName);
                        if (File.Exists(imagePath))
                            decision6.Picture = new Zaldaren.Design.Shapes.Controls.HotspotPicture((Slide)question, imagePath);
                    }
                    if (decision6.Picture != null)
                    {
                        // Scale is the shown width divided by the image's own width. For example,
                        // a 400-pixel-wide image shown 200 wide gives 0.5.
                        float scale = ((Shape)decision6.Picture).Width / decision6.Picture.ImageBounds.Width;
                        Zaldaren.Design.Shapes.Controls.HotspotRectangle hotspotRectangle = new Zaldaren.Design.Shapes.Controls.HotspotRectangle((Zaldaren.Design.Shapes.DecisionBase)decision6);
                        ((Zaldaren.Design.Shapes.DecisionBase)decision6).Choices.Add((IChoice)hotspotRectangle);
                        // The extras are top, left, width and height in image units. With scale
                        // 0.5 and extras "10~20~100~50", the rectangle sits 5 below and 10 right
                        // of the picture and measures 50 by 25. With fewer than four extras, the
                        // rectangle keeps its default bounds.
                        if (extras.Length > 3)
                        {
                            ((Shape)hotspotRectangle).Top = ((Shape)decision6.Picture).Top + float.Parse(extras[0]) * scale;
                            ((Shape)hotspotRectangle).Left = ((Shape)decision6.Picture).Left + float.Parse(extras[1]) * scale;
                            ((Shape)hotspotRectangle).Width = float.Parse(extras[2]) * scale;
                            ((Shape)hotspotRectangle).Height = float.Parse(extras[3]) * scale;
                        }
                    }
                    ((Shape)decision6).PerformLayout(((Shape)decision6).Location);
                    break;
                // The choices become the statements. The extras replace the scale items entirely,
                // and UpdateScale is called after the items and the numbering flag are set.
                case "likert":
                    LikertQuestion likertQuestion = new LikertQuestion(QM2Convert.GetMainGroup(q));
                    likertQuestion.IsSurvey = true;
                    Zaldaren.Design.Shapes.Decisions.Likert decision7 = (Zaldaren.Design.Shapes.Decisions.Likert)likertQuestion.Decision;
                    for (int index = 0; index < choices.Length; ++index)
                        QM2Convert.AddChoice((Zaldaren.Design.Shapes.DecisionBase)decision7, choices[index]);
                    decision7.LikertScale.ScaleItems.Clear();
                    for (int index = 0; index < extras.Length; ++index)
                    {
                        Answer answer = new Answer();
                        answer.Text = extras[index];
                        decision7.LikertScale.ScaleItems.Add(answer);
                    }
                    decision7.LikertScale.ShowNumbers = showNumbers == "1";
                    decision7.LikertScale.UpdateScale();
                    question = likertQuestion;
                    break;
                // An explanation page shows text with links, so its feedback type is forced to
                // "0", which selects Immediate below.
                case "explanation":
                    ExplanationQuestion explanationQuestion = new ExplanationQuestion(QM2Convert.GetMainGroup(q));
                    feedbackType = "0";
                    string bodyText = string.Empty;
                    // Only indexes present in both the choices and the answers contribute. Each
                    // answer is followed by a blank line, for example answers "A~BB" give
                    // "A\r\n\r\nBB\r\n\r\n".
                    for (int index = 0; index < choices.Length; ++index)
                    {
                        if (index < answers.Length)
                            bodyText = bodyText + answers[index] + "\r\n\r\n";
                    }
                    explanationQuestion.BodyText = bodyText;
                    Zaldaren.Design.Shapes.TextBox txtBody = explanationQuestion.BodyTextBox;
                    // A hidden rich text box applies the hyperlink formatting, and its RTF is then
                    // copied back into the body.
                    Zaldaren.Windows.Forms.Spelling.RichTextBoxEx richTextBoxEx = new Zaldaren.Windows.Forms.Spelling.RichTextBoxEx();
                    try
                    {
                        // The body RTF is loaded first, then the plain text replaces its content.
                        richTextBoxEx.RtfText = explanationQuestion.BodyText;
                        ((Control)richTextBoxEx).Text = bodyText;
                        int position = 0;
                        for (int index = 0; index < choices.Length; ++index)
                        {
                            if (index < answers.Length)
                            {
                                // The length is passed by reference to SetHyperlink, and the value
                                // it leaves is what the selection and the position advance use.
                                int length = answers[index].Length;
                                if (index < choiceFeedback.Length)
                                {
                                    int newId = txtBody.Hyperlinks.NextId();
                                    TextHyperlink textHyperlink = new TextHyperlink(newId, answers[index], position, length);
                                    richTextBoxEx.SetHyperlink(newId, answers[index], answers[index], position, ref length, Zaldaren.Design.Project.CurrentThemeColors.Hyperlink);
                                    ((TextBoxBase)richTextBoxEx).SelectionStart = position;
                                    ((TextBoxBase)richTextBoxEx).SelectionLength = length;
                                    richTextBoxEx.SelectionFontColor = Zaldaren.Design.Project.CurrentThemeColors.Hyperlink;
                                    richTextBoxEx.SelectionUnderlined = true;
                                    ((HyperlinkBase)textHyperlink).Enabled = true;
                                    ((HyperlinkBase)textHyperlink).Link = choiceFeedback[index];
                                    txtBody.Hyperlinks.Add(newId, textHyperlink);
                                    // RichTextBox stores each CRLF as a single newline, so a blank
                                    // line counts as 2 characters. With "A" at 0 and length 1, the
                                    // next answer starts at 3.
                                    position += length + 2;
                                }
                            }
                        }
                        explanationQuestion.BodyText = richTextBoxEx.RtfText;
                    }
                    finally
                    {
                        if (richTextBoxEx != null)
                            richTextBoxEx.Dispose();
                    }
                    question = explanationQuestion;
                    break;
            }
            // Settings common to every question type. They are applied only when a question was
            // created.
            if (question != null)
            {
                // The question text is inserted into the question's default RTF so it takes that
                // formatting.
                question.QuestionText = QM2Convert.SubstituteRtfFont(questionText, question.QuestionText);
                // "0", "1" and "2" select Immediate, Exam and End. Any other value keeps the
                // question's default.
                switch (feedbackType)
                {
                    case "0":
                        question.FeedbackType = FeedbackType.Immediate;
                        break;
                    case "1":
                        question.FeedbackType = FeedbackType.Exam;
                        break;
                    case "2":
                        question.FeedbackType = FeedbackType.End;
                        break;
                }
                // The first feedback entry is for a correct answer and the second, when present,
                // for an incorrect one.
                question.QuestionCorrectFeedback = feedback[0];
                if (feedback.Length > 1)
                    question.QuestionIncorrectFeedback = feedback[1];
                // The shuffle flag is applied only to question types that support shuffling.
                if (question.SupportsShuffle)
                    question.ShuffleAnswers = shuffle == "1";
                if (picture.Length > 0)
                    QM2Convert.AddPicture(question, picture);
                // Points are set only when the field starts with a digit. For example, "10" gives
                // 10, while "" and "-5" leave the default.
                if (!string.IsNullOrEmpty(points) && char.IsNumber(points, 0))
                    question.Points = int.Parse(points);
                // Attempts mode "0" stores 10000. Otherwise a count starting with a digit is
                // applied; any other value keeps the default.
                if (attemptsMode == "0")
                    question.Attempts = (DecisionAttempts)10000;
                else if (!string.IsNullOrEmpty(attempts) && char.IsNumber(attempts, 0))
                    question.Attempts = (DecisionAttempts)int.Parse(attempts);
                ((TimeManagerCollectionItem)question).ClearSelection();
                // Layout runs after all content and the picture are set.
                question.LayoutQuestion(true, null);
                object thumbnail = question.Thumbnail;
            }
        }

        /// <summary>
        /// Appends a new choice to the decision. Plain text is stored as given. Otherwise, a new
        /// choice with empty text gets RTF built with the decision's default font and the choice
        /// colour. A choice that already has RTF gets the text inserted into it, keeping its
        /// formatting.
        /// </summary>
        private static void AddChoice(Zaldaren.Design.Shapes.DecisionBase d, string text, bool plainText)
        {
            IChoice choice = d.Choices.Add();
            string choiceText = text;
            if (!plainText)
                choiceText = choice.Text.Length <= 0 ? Answer.GetRTF(text, ((Shape)d).DefaultFont, ZaldarenColors.ChoiceForeColor) : QM2Convert.SubstituteRtfFont(text, choice.Text);
            choice.Text = choiceText;
        }

        /// <summary>
        /// Shorthand for a formatted (RTF) choice.
        /// </summary>
        private static void AddChoice(Zaldaren.Design.Shapes.DecisionBase d, string text)
        {
            QM2Convert.AddChoice(d, text, false);
        }

        /// <summary>
        /// Writes to the template of the quiz stored by ConvertFile, so it must not be called
        /// before that field is set.
        /// </summary>
        private static void AddString(Zaldaren.Design.Publish.Player.PlayerTemplateStrings name, string val)
        {
            QM2Convert.quiz.Project.PlayerTemplate.SetTemplateString(name, val);
        }

        /// <summary>
        /// Loads the template RTF into a throwaway RichTextBox and replaces its current selection
        /// with s. The new text takes the formatting at the selection, and the resulting RTF is
        /// returned. The control is disposed when the using block ends.
        /// </summary>
        public static string SubstituteRtfFont(string s, string emptyRtf)
        {
            using (RichTextBox richTextBox = new RichTextBox())
            {
                richTextBox.Rtf = emptyRtf;
                richTextBox.SelectedText = s;
                return richTextBox.Rtf;
            }
        }

        /// <summary>
        /// Sets the value of the first item value whose DataID matches. Later duplicates are left
        /// alone, and nothing changes when no value matches.
        /// </summary>
        public static void SetItemValue(IGridListItem item, string dataID, object val)
        {
            foreach (GridListItemValue itemValue in (SynchronizedCollectionBase)item.Values)
            {
                if (itemValue.DataID == dataID)
                {
                    itemValue.Value = val;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null when the file has no intro; otherwise returns the group at index 0, which
        /// ReadLine1 placed there.
        /// </summary>
        private static QuestionGroup GetIntroGroup(Quiz q)
        {
            QuestionGroup questionGroup = null;
            if (QM2Convert.hasIntro)
                questionGroup = (QuestionGroup)q.Quizproject.QuestionGroups[0];
            return questionGroup;
        }

        /// <summary>
        /// Index 1 when an intro exists, index 0 otherwise; valid only after ReadLine1 has set
        /// hasIntro.
        /// </summary>
        private static QuestionGroup GetMainGroup(Quiz q)
        {
            if (QM2Convert.hasIntro)
                return (QuestionGroup)q.Quizproject.QuestionGroups[1];
            else
                return (QuestionGroup)q.Quizproject.QuestionGroups[0];
        }

        /// <summary>
        /// The results group follows the main group: index 2 with an intro, index 1 without.
        /// </summary>
        private static QuestionGroup GetResultsGroup(Quiz q)
        {
            if (QM2Convert.hasIntro)
                return (QuestionGroup)q.Quizproject.QuestionGroups[2];
            else
                return (QuestionGroup)q.Quizproject.QuestionGroups[1];
        }
    }
}
