/*
 * Publishes a small three-question quiz through the publish service and through each publish
 * target, then reads what they produce. That covers the content object model, the written content
 * and manifest files, the Word document and the saved publish settings. NewQuiz titles the quiz,
 * sets a passing score of 80 and fills the first group with a multiple-choice, a true/false and a
 * matching question, each with its last choice correct. Output goes to a fresh, randomly named
 * folder, which Target hands to a target's UI and Close deletes afterwards. Several tests change
 * quiz properties or add questions before publishing and then check the matching output.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Zaldaren.Chico;
using Zaldaren.Design.Publish;
using Zaldaren.Design.Publish.Services;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Ribbon.Popups;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services.UploadService;
using DocumentFormat.OpenXml.Packaging;
using Command = Zaldaren.Design.Commands.Command;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Publish;

namespace Zaldaren.Quizmaker.Tests
{
    public class PublishTests : MainFormTest
    {
        /// <summary>
        /// Reassigned in every SetUp but not created there; only the publishing code or a test that
        /// writes into it first makes the folder.
        /// </summary>
        private string folder;

        /// <summary>A new quiz with a multiple-choice, a true/false and a matching question, passing score 80.</summary>
        [SetUp]
        public void NewQuiz()
        {
            QuizProject quiz = Quizmaker.Quiz.Quizproject;
            quiz.Properties.Title = "Sky Quiz";
            quiz.Properties.PassingScore = 80;
            QuestionGroup group = (QuestionGroup)quiz.QuestionGroups[0];
            // Choices are given as text; for matching questions a pair such as France=Paris sets
            // the left text and its match.
            Add(new MultipleChoiceQuestion(group), "Which colour is the sky?", "Red", "Blue");
            Add(new TrueFalseQuestion(group), "Water is wet.", "False", "True");
            Add(new MatchingDragDropQuestion(group), "Match the capitals.", "France=Paris", "Italy=Rome");
            // A GUID in N format keeps each test's folder apart from the others under the temp
            // path.
            folder = Path.Combine(Path.GetTempPath(), "publishtests_" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>Gives the question its text and, as the editors do, its choices: the last one correct, or matched.</summary>
        private static void Add(Question question, string text, params string[] choices)
        {
            // DoDecisionInit comes first; the loop below reuses the choices already in the
            // decision and adds only the missing ones.
            question.DoDecisionInit();
            question.QuestionText = text;
            for (int i = 0; i < choices.Length; i++)
            {
                // Existing choices are taken by index and only those past the end are added; with
                // one existing choice and two texts, Choices[0] takes the first text and one Add
                // makes the second, and only the last text is marked correct.
                IChoice choice = i < question.Decision.Choices.Count ? question.Decision.Choices[i] : question.Decision.Choices.Add();
                string[] pair = choices[i].Split('=');
                choice.Text = pair[0];
                // Only text containing '=' has a second part, and only then is the choice cast to
                // IMatchingChoice, a cast that throws for other choice types.
                if (pair.Length > 1)
                    ((IMatchingChoice)choice).Match.Text = pair[1];
                ((IAnswer)choice).Correct = i == choices.Length - 1;
            }
        }

        [TearDown]
        public void Close()
        {
            // Checked first, because some tests never create the folder.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// Finds a target by its Name, points its UI at the test folder and returns it; an unknown
        /// name throws ArgumentException carrying the name.
        /// </summary>
        private IPublishTarget Target(qmPublishTargets targets, string name)
        {
            for (int i = 0; i < targets.Count; i++)
                if (targets[i].Name == name)
                {
                    targets[i].UI.Folder = folder;
                    return targets[i];
                }
            throw new ArgumentException(name);
        }

        [Test]
        public void ContentObjectHoldsTheQuestionsScoringAndResultBranching()
        {
            // Run returns the content object model, and the content file it writes into folder is
            // read back at the end of the test.
            ccContent content = new PublishService(Quizmaker.Quiz.Project, folder, PublishType.Publish, PublishParts.All).Run("Sky Quiz");
            // Scene 0 holds exactly the three questions in order; the result slides are not among
            // them, as the length of 3 shows.
            ccSlide[] slides = (ccSlide[])((ccScene)content.Scenes[0]).Slides.ToArray(typeof(ccSlide));
            Assert.That(slides.Length, Is.EqualTo(3));
            Assert.That(slides[0].Interaction.Type, Is.EqualTo(InteractionType.choice));
            Assert.That(slides[1].Interaction.Type, Is.EqualTo(InteractionType.trueFalse));
            Assert.That(slides[2].Interaction.Type, Is.EqualTo(InteractionType.matching));
            ccResponse blue = (ccResponse)slides[0].Interaction.Responses[1];
            // Text and Correct joined give "BlueTrue": the last choice of the first question is
            // Blue, and it is the correct one.
            Assert.That(blue.Text + blue.Correct, Is.EqualTo("BlueTrue"));
            Assert.That(((ccResponse)slides[0].Interaction.Responses[0]).Correct, Is.False);
            Assert.That(((ccResponse)slides[2].Interaction.Responses[0]).Match, Is.EqualTo("Paris"));
            // 10 points are expected though NewQuiz sets none, so this is the value a new question
            // carries by default.
            Assert.That(slides[0].Interaction.Points, Is.EqualTo(10));
            Assert.That(content.ResultInfo.PassPercent, Is.EqualTo(80));
            // After the last question the summary goes to the pass or the fail slide by the result.
            ccActionGroup summary = (ccActionGroup)content.ActionGroups[content.ActionGroups.Count - 1];
            Assert.That(summary.Name, Is.EqualTo("_SummaryActions"));
            // The last action of the last action group jumps to the fail slide when the compared
            // value is _FailStatus.
            ccActGotoAndPlay toFail = (ccActGotoAndPlay)summary.Actions[summary.Actions.Count - 1];
            Assert.That(toFail.ObjRef, Is.EqualTo(content.ResultInfo.FailSlideId));
            Assert.That(((ccCompare)toFail.Condition.Statement).ValueB, Is.EqualTo("_FailStatus"));
            // The written XML must hold the question text and the match as an attribute.
            string xml = File.ReadAllText(Path.Combine(folder, PublishService.ContentFile));
            StringAssert.Contains("Which colour is the sky?", xml);
            StringAssert.Contains("Match=\"Paris\"", xml);
        }

        /// <summary>
        /// Finds the published slide whose Id is the question's Guid in hyphenated D format, or
        /// returns null, so a question's slide is found whatever its position.
        /// </summary>
        private static ccSlide Slide(ccContent content, Question question)
        {
            foreach (ccSlide slide in ((ccScene)content.Scenes[0]).Slides)
                if (slide.Id == question.Guid.ToString("D"))
                    return slide;
            return null;
        }

        [Test]
        public void ContentCarriesWhatEachQuestionTypeSets()
        {
            QuestionGroup group = (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0];
            Question choice = (Question)group.Questions[0];
            // Settings on the first two questions reach their interactions: shuffle, choice-level
            // feedback as a string, and a Sum score type.
            choice.ShuffleAnswers = true;
            choice.FeedbackType = FeedbackType.ChoiceLevel;
            Question trueFalse = (Question)group.Questions[1];
            trueFalse.ScoreType = ScoreType.Sum;
            // A looping video is made on the choice question; it is found later as the stage
            // object named by its Guid.
            Zaldaren.Design.Shapes.Controls.Video movie = new Zaldaren.Design.Shapes.Controls.Video(choice);
            movie.Loop = true;
            Question numeric = new NumericQuestion(group);
            numeric.DoDecisionInit();
            // The numeric question's first range is set to Between 3 and 7.5, which is published
            // as "Between 3 7.5"; its evaluation mode All is published as MatchAll.
            INumericAnswer range = (INumericAnswer)numeric.Decision.Choices[0];
            range.ValueType = NumericAnswerValueType.Between;
            range.NumberA = 3;
            range.NumberB = 7.5;
            ((Zaldaren.Design.Shapes.Decisions.FillInBlank)numeric.Decision).NumericEval = Zaldaren.Design.Shapes.Decisions.FillInBlank.NumericEvalType.All;
            // A fill-in-the-blank question set up as a survey essay carries its 321-character
            // limit into MaxChars.
            FillBlankQuestion essay = new FillBlankQuestion(group);
            essay.DoDecisionInit();
            essay.IsSurvey = true;
            essay.IsEssay = true;
            essay.MaxEssayChars = 321;
            // The Likert question gets two items from Add, while its published scale has five
            // points, the last of them "Strongly Agree".
            LikertQuestion likert = new LikertQuestion(group);
            likert.IsSurvey = true;
            Add(likert, "Rate these.", "Tea", "Coffee");

            ccContent content = new PublishService(Quizmaker.Quiz.Project, folder, PublishType.Publish, PublishParts.All).Run("Sky Quiz");
            ccInteraction interaction = Slide(content, choice).Interaction;
            Assert.That(interaction.Shuffle, Is.True);
            Assert.That(interaction.FeedbackType, Is.EqualTo("ChoiceLevel"));
            Assert.That(Slide(content, trueFalse).Interaction.ScoreType, Is.EqualTo("Sum"));
            ccPlayback playback = null;
            foreach (ccStageObject o in Slide(content, choice).StageObjects)
                if (o.Name == movie.Guid.ToString("D"))
                    playback = o.Data.Playback;
            // If no stage object has the video's name, playback stays null and this assertion
            // throws.
            Assert.That(playback.Loop && playback.AutoStart, Is.True);
            interaction = Slide(content, numeric).Interaction;
            ccResponse answer = (ccResponse)interaction.Responses[0];
            Assert.That(answer.Compare + " " + answer.NumberA + " " + answer.NumberB, Is.EqualTo("Between 3 7.5"));
            Assert.That(interaction.MatchAll, Is.True);
            Assert.That(Slide(content, essay).Interaction.MaxChars, Is.EqualTo(321));
            interaction = Slide(content, likert).Interaction;
            Assert.That(interaction.Scale.Count, Is.EqualTo(5));
            Assert.That(((ccResponse)interaction.Scale[4]).Text, Is.EqualTo("Strongly Agree"));
        }

        [Test]
        public void ResultControlsWaitForTheResultSlidesWhichSetTheReview()
        {
            ((ResultsDecision)Quizmaker.Quiz.Quizproject.ResultsQuestionFail.Decision).ShowReviewResponses = false;
            // Only the fail slide's review is turned off, so ResultInfo must report the review
            // shown when passed and hidden when failed.
            ccContent content = new PublishService(Quizmaker.Quiz.Project, folder, PublishType.Publish, PublishParts.All).Run("Sky Quiz");
            // On the questions the result buttons are off; a result slide turns on those it offers.
            foreach (ccFrameControl control in content.Display.Frame.Controls)
                if (control.Name == "finish" || control.Name == "review_quiz" || control.Name == "retake_quiz")
                    Assert.That(control.Enabled, Is.False, control.Name);
            Assert.That(content.ResultInfo.ShowReviewResponsesWhenPassed, Is.True);
            Assert.That(content.ResultInfo.ShowReviewResponsesWhenFailed, Is.False);
        }

        [Test]
        public void TimeLimitHoldsWithTheClockHidden()
        {
            // The 600000 limit comes back unchanged as Duration; with the template's timer display
            // off, ShowTime is False while the limit stays enabled.
            Quizmaker.Quiz.Quizproject.Properties.HasTimeLimit = true;
            Quizmaker.Quiz.Quizproject.Properties.TimeLimit = 600000;
            Quizmaker.Quiz.Project.PlayerTemplate.DisplayTimer = false;
            ccContent content = new PublishService(Quizmaker.Quiz.Project, folder, PublishType.Publish, PublishParts.All).Run("Sky Quiz");
            foreach (ccFrameControl control in content.Display.Frame.Controls)
            {
                // Only frame controls of type ccTimelimit are checked; if none exists, the test
                // asserts nothing.
                ccTimelimit limit = control as ccTimelimit;
                if (limit != null)
                    Assert.That(limit.Enabled + " " + limit.Duration + " " + limit.ShowTime, Is.EqualTo("True 600000 False"));
            }
        }

        [Test]
        public void WebAndLmsPublishWriteTheirFolders()
        {
            // Every publish inside this block writes to the same folder, so each check reads the
            // file that the latest publish wrote.
            using (qmPublishTargets targets = new qmPublishTargets(Quizmaker.Quiz.Project))
            {
                // The web publish writes content.xml, an index page, the player movie and more
                // than three PNG images.
                Assert.That(Target(targets, "Web").Publish(), Is.True);
                StringAssert.Contains("Which colour is the sky?", File.ReadAllText(Path.Combine(folder, "content.xml")));
                Assert.That(File.Exists(Path.Combine(folder, "index.html")) && File.Exists(Path.Combine(folder, "ccsmoothframe.swf")), Is.True);
                Assert.That(Directory.GetFiles(folder, "*.png").Length, Is.GreaterThan(3));

                IPublishTarget lms = Target(targets, "LMS");
                ((LmsTarget)lms.UI).LmsType = LmsType.Scorm12;
                // SCORM 1.2 writes the quiz title, and the passing score of 80 as the mastery
                // score, into imsmanifest.xml.
                Assert.That(lms.Publish(), Is.True);
                string manifest = File.ReadAllText(Path.Combine(folder, "imsmanifest.xml"));
                StringAssert.Contains("<schemaversion>1.2</schemaversion>", manifest);
                StringAssert.Contains("<title>Sky Quiz</title>", manifest);
                StringAssert.Contains("<adlcp:masteryscore>80</adlcp:masteryscore>", manifest);
                // Each package of the page, and the settings it keeps, carry one course identifier.
                string course = ((LmsTarget)lms.UI).Lms.Course.Identifier;
                StringAssert.Contains("identifier=\"" + course + "\"", manifest);
                ((LmsTarget)lms.UI).LmsType = LmsType.Scorm2004;
                Assert.That(lms.Publish(), Is.True);
                // SCORM 2004 states the pass mark as a fraction: 80 becomes 0.8.
                StringAssert.Contains("<imsss:minNormalizedMeasure>0.8</imsss:minNormalizedMeasure>", File.ReadAllText(Path.Combine(folder, "imsmanifest.xml")));
                ((LmsTarget)lms.UI).LmsType = LmsType.AICC;
                Assert.That(lms.Publish(), Is.True);
                // AICC writes a file named by the course identifier that holds the quoted values
                // 100 and 80 in sequence.
                StringAssert.Contains("\"100\",\"80\",", File.ReadAllText(Path.Combine(folder, course + ".au")));
                // SaveState writes the LMS page's settings into PublishSettings, which must then
                // name AICC and the course.
                targets.SaveState(lms);
                StringAssert.Contains("type=\"AICC\"", Quizmaker.Quiz.Project.PublishSettings);
                StringAssert.Contains(course, Quizmaker.Quiz.Project.PublishSettings);
                // A survey has no passing score for the LMS to go by.
                Quizmaker.Quiz.Quizproject.Properties.IsSurvey = true;
                // As a survey, the AICC field after 100 is empty, and both SCORM manifests leave
                // out their pass mark entirely.
                Assert.That(lms.Publish(), Is.True);
                StringAssert.Contains("\"100\",\"\",", File.ReadAllText(Path.Combine(folder, ((LmsTarget)lms.UI).Lms.Course.Identifier + ".au")));
                ((LmsTarget)lms.UI).LmsType = LmsType.Scorm2004;
                Assert.That(lms.Publish(), Is.True);
                StringAssert.DoesNotContain("minNormalizedMeasure", File.ReadAllText(Path.Combine(folder, "imsmanifest.xml")));
                ((LmsTarget)lms.UI).LmsType = LmsType.Scorm12;
                Assert.That(lms.Publish(), Is.True);
                StringAssert.DoesNotContain("masteryscore", File.ReadAllText(Path.Combine(folder, "imsmanifest.xml")));
            }
        }

        [Test]
        public void WordDocumentHoldsTheQuestionsAndChoices()
        {
            // A hotspot question on a clear picture, its area in the middle.
            HotspotQuestion hotspot = new HotspotQuestion((QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]);
            // The decision is initialised before its picture and choices are set.
            hotspot.DoDecisionInit();
            Directory.CreateDirectory(folder);
            string picture = Path.Combine(folder, "clear.png");
            // A blank 300 by 200 PNG becomes the hotspot picture; the 100 by 100 oval placed 100
            // across and 50 down from its corner covers the centre pixel at 150, 100.
            using (System.Drawing.Bitmap clear = new System.Drawing.Bitmap(300, 200))
                clear.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            Zaldaren.Design.Shapes.Decisions.Hotspot decision = (Zaldaren.Design.Shapes.Decisions.Hotspot)hotspot.Decision;
            decision.Picture = new Zaldaren.Design.Shapes.Controls.HotspotPicture(hotspot, picture);
            Zaldaren.Design.Shapes.Controls.HotspotOval oval = new Zaldaren.Design.Shapes.Controls.HotspotOval(decision);
            oval.Location = new System.Drawing.RectangleF(decision.Picture.Left + 100, decision.Picture.Top + 50, 100, 100);
            decision.Choices.Add(oval);
            using (qmPublishTargets targets = new qmPublishTargets(Quizmaker.Quiz.Project))
                Assert.That(Target(targets, "Word").Publish(), Is.True);
            string text;
            System.Drawing.Color middle = System.Drawing.Color.Empty;
            // The document is opened read-only from folder by the name Sky Quiz.docx.
            using (WordprocessingDocument doc = WordprocessingDocument.Open(Path.Combine(folder, "Sky Quiz.docx"), false))
            {
                text = doc.MainDocumentPart.Document.Body.InnerText;
                // Only an image part of exactly 300 by 200 is sampled at its centre; a new Bitmap
                // starts with every pixel transparent black, so a red value above zero there shows
                // the area was drawn onto the picture.
                foreach (ImagePart part in doc.MainDocumentPart.ImageParts)
                    using (Stream stream = part.GetStream())
                    using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(stream))
                        if (image.Size == new System.Drawing.Size(300, 200))
                            middle = image.GetPixel(150, 100);
            }
            Assert.That(middle.R, Is.GreaterThan(0), "the area drawn on the hotspot picture");
            StringAssert.Contains("Quiz Settings", text);
            StringAssert.Contains("Which colour is the sky?", text);
            StringAssert.Contains("Blue", text);
            StringAssert.Contains("Match the capitals.", text);
            // Feedback by question, as the Options tab offers it, is printed with the question.
            StringAssert.Contains("Feedback when correct:", text);
        }

        [Test]
        public void SurveyWordDocumentHoldsItsSettings()
        {
            // Publishing as a survey adds an "Email recipient" entry to the printed settings.
            Quizmaker.Quiz.Quizproject.Properties.IsSurvey = true;
            using (qmPublishTargets targets = new qmPublishTargets(Quizmaker.Quiz.Project))
                Assert.That(Target(targets, "Word").Publish(), Is.True);
            using (WordprocessingDocument doc = WordprocessingDocument.Open(Path.Combine(folder, "Sky Quiz.docx"), false))
                StringAssert.Contains("Email recipient", doc.MainDocumentPart.Document.Body.InnerText);
        }

        [Test]
        public void OnlineServiceAndPresentationReceiveThePublishedContent()
        {
            using (qmPublishTargets targets = new qmPublishTargets(Quizmaker.Quiz.Project))
            {
                // Directories named publish_* under the temp path are listed before and after, and
                // the single new one is taken as this target's output; Single throws if none or
                // several appeared.
                string[] before = Directory.GetDirectories(Path.GetTempPath(), "publish_*");
                Assert.That(Target(targets, "AP").Publish(), Is.True);
                string inserted = Directory.GetDirectories(Path.GetTempPath(), "publish_*").Except(before).Single();
                Assert.That(File.Exists(Path.Combine(inserted, "content.xml")), Is.True);
                IPublishTarget ao = Target(targets, "AO");
                // The page's user box is found by name among its direct controls and filled before
                // publishing; signing in as the same user with UploadClient then gives the folder
                // where the content landed.
                ao.UI.Controls.Find("textBoxUser", false)[0].Text = "ann";
                Assert.That(ao.Publish(), Is.True);
                UploadClient client = new UploadClient();
                client.SignIn("ann");
                Assert.That(File.Exists(Path.Combine(client.UploadFolder, "Sky Quiz", "content.xml")), Is.True);
                // Both folders lie outside folder, which Close removes, so they are deleted here.
                Directory.Delete(client.UploadFolder, true);
                Directory.Delete(inserted, true);
            }
        }

        [Test]
        public void WordKeepsItsFolderForTheNextPublish()
        {
            // The publish dialog keeps the pages' settings when it closes.
            using (qmPublishTargets targets = new qmPublishTargets(Quizmaker.Quiz.Project))
                targets.SaveState(Target(targets, "Word"));
            // A second qmPublishTargets over the same project reads the saved state, and its last
            // target, the Word page, comes back with the test folder.
            using (qmPublishTargets targets = new qmPublishTargets(Quizmaker.Quiz.Project))
                Assert.That(targets[targets.Count - 1].UI.Folder, Is.EqualTo(folder));
        }

        [Test]
        public void CdQualityDialogOpensOnTheQualityItsLinkShows()
        {
            using (qmPublishTargets targets = new qmPublishTargets(Quizmaker.Quiz.Project))
            {
                // The quality link is searched for recursively in the CD page's controls, and its
                // text is kept for comparison.
                System.Windows.Forms.Control link = Target(targets, "CD").UI.Controls.Find("linkLabelQuality", true)[0];
                string shown = link.Text;
                // The quality dialog taken as it opens.
                Behind.When(delegate(System.Windows.Forms.Form f) { return f.Text == "Audio Quality"; },
                    delegate(System.Windows.Forms.Form f) { f.AcceptButton.PerformClick(); });
                // OnClick is protected, so it is invoked through reflection to act as a click; the
                // handler above accepts the dialog unchanged, so the link must show the same text,
                // which mentions CD.
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(link, new object[] { EventArgs.Empty });
                Assert.That(link.Text, Is.EqualTo(shown).And.Contains("CD"));
            }
        }

        [Test]
        public void QuizWithOnlyItsResultSlidesCannotBePublished()
        {
            // The same event args are passed to both calls; the first leaves Cancel false while
            // the quiz has questions.
            CancelPublishEventArgs e = new CancelPublishEventArgs(false);
            Quizmaker.Quiz.Project.OnPublish(e);
            Assert.That(e.Cancel, Is.False);
            QuestionGroup group = (QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0];
            // Every slide is removed from group 0, leaving only the result slides, and publishing
            // is then cancelled.
            while (group.Slides.Count > 0)
                group.Slides.RemoveAt(0);
            Quizmaker.Quiz.Project.OnPublish(e);
            Assert.That(e.Cancel, Is.True);
        }

        [Test]
        public void PreviewOfAQuestionPlaysFromIt()
        {
            // The second question is previewed through the Preview Question popup, with
            // CurrentSlide cleared first.
            Question second = (Question)((QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]).Questions[1];
            // The question chosen in the popup of the Preview Question button, with no question selected.
            Design.Project.CurrentSlide = null;
            ((PreviewSelectRibbonPopup)((IRibbonPopupCommand)Command.GetCommand("RibbonPreviewSelectSlide")).Popup).Preview(second);
            // The window switches to preview on that question, and the player's movie file must
            // exist on disk.
            Assert.That(form.View, Is.EqualTo(Views.Preview));
            Assert.That(PreviewView.Current.CurrentSlide, Is.SameAs(second));
            Assert.That(File.Exists(((AxShockwaveFlashObjects.AxShockwaveFlash)PreviewView.Current.Controls[0]).Movie), Is.True);
            // The general Preview command then starts from the first question.
            Command.GetCommand("Preview").Execute();
            Assert.That(PreviewView.Current.CurrentSlide, Is.SameAs(((QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0]).Questions[0]));
        }
    }
}
