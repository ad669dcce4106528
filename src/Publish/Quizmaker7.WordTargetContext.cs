/*
 * Turns the open Quizmaker project into a Word document, either as a full printout that shows
 * correct answers, settings and feedback, or as a question sheet with blank answer space. Publish
 * reads the mode from the publish dialog's properties and calls FullPublish or QuestionOnly. Both
 * walk every non-results scene and its slides in order, typing headings, a slide thumbnail and a
 * body chosen by question type and built by the Add* helpers. The helpers write through the shared
 * Word object into tables whose rows and columns are 1-based and sized when created, so the row
 * count passed to AddTable must cover every row the helper later fills. Progress is shown on the
 * publishing UI during the loop and hidden again in a finally block.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

using Zaldaren.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Publish;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Runtime.Remoting;
using Zaldaren.Design.Shapes;
using Zaldaren.Resources;

namespace Zaldaren.Quizmaker.Publish
{
    /// <summary>
    /// Word publish target for quiz projects; it adds its content after the base target's own
    /// Publish step and supplies the project title as the content name.
    /// </summary>
    public class qmWordTargetContext : WordTargetContext
    {
        protected override void Publish(Word word)
        {
            // The base publish runs first, so everything typed here comes after whatever it
            // writes.
            base.Publish(word);
            // The cast assumes the UI carries qmPublishToWordProperties; any other properties type
            // throws InvalidCastException here.
            qmPublishToWordProperties properties = (qmPublishToWordProperties)base.UI.Properties;

            // Index 0 selects the full printout; every other index falls through to the
            // question-only sheet.
            if (properties.ComboIndex == 0)
                FullPublish(word);
            else
                QuestionOnly(word);
        }

        /// <summary>
        /// Writes the title, a settings table and then every question with its correct answers,
        /// feedback and notes, scene by scene.
        /// </summary>
        private void FullPublish(Word word)
        {
            word.TypeText(String.Format("{0}\n", Quizmaker.Quiz.Quizproject.Title), WordStyles.Heading1);
            word.TypeTextBold("Quiz Settings\n");
            
            try
            {
                // The matching ShowProgress(false) is in the finally block, so the progress
                // display is hidden even when a step below throws.
                base.UI.ShowProgress(true);
                base.UI.SetProgressPercent(0);
                
                AddQuizSettings(word);

                base.UI.SetProgressText("Adding Quiz settings");

                word.StartNewPage();

                word.TypeText("Questions\n", WordStyles.Heading1);

                // Cleared only by the switch's default case, and it decides whether an extra
                // paragraph is added after each question's notes.
                bool newpar = true;

                foreach (QuestionGroup group in Quizmaker.Quiz.Quizproject.Scenes)
                {
                    // Results scenes hold the pass, fail and survey result slides and are left out
                    // of the question listing.
                    if (group.IsResultsGroup)
                        continue;

                    word.TypeText(String.Format("{0}\n", group.Name), WordStyles.Heading1);

                    // Numbering restarts at 1 in each scene, so the numbers and progress are per
                    // scene, not for the whole quiz.
                    int i = 1;
                    foreach (Question question in group.Slides)
                    {
                        // Integer division happens before the float cast: the 3rd of 8 slides
                        // gives 300 / 8 = 37, shown as 37 rather than 37.5.
                        base.UI.SetProgressPercent((float)((i * 100) / group.Slides.Count));
                        base.UI.SetProgressText(String.Format(StockResources.GetString(StockStrings.PublishToFlashPublishProgressSlide), i, group.Slides.Count));

                        word.TypeTextBold(String.Format("{0}.  {1}\n", i, question.DisplayName));

                        // Unlimited is the default text; One gets the singular form, and any other
                        // value prints the enum's integer value as the count.
                        String attempts = "unlimited attempts permitted";
                        if (question.Decision.Attempts == DecisionAttempts.One) attempts = "1 attempt permitted";
                        else if (question.Decision.Attempts != DecisionAttempts.Unlimited) attempts = String.Format("{0} attempts permitted", (int)question.Decision.Attempts);

                        word.TypeTextItalic(String.Format("  ({0}, {1} points, {2})\n", question.QuestionTypeDescription, question.Decision.Points, attempts));
                        word.NewParagraph(String.Empty);
                        i++;

                        // Passing true makes the thumbnail paint with every correct answer marked.
                        AddMedia(word, question, true);

                        switch (question.QuestionType)
                        {
                            case QuestionTypes.TrueFalse:
                            case QuestionTypes.MultipleChoice:
                            case QuestionTypes.MultipleResponse:
                            case QuestionTypes.WordBank:
                                // Choice-level feedback adds a third column with each choice's own
                                // feedback text.
                                if (question.FeedbackType == FeedbackType.ChoiceLevel)
                                    AddResultTable(word, question, new string[3] { "Correct", "Choice", "Feedback" });
                                else
                                    AddResultTable(word, question, new string[2] { "Correct", "Choice" });
                                break;
                            
                            case QuestionTypes.FillBlank:
                            case QuestionTypes.PickOne:
                            case QuestionTypes.PickMany:
                            case QuestionTypes.WhichWord:
                            case QuestionTypes.RankingDragDrop:
                            case QuestionTypes.RankingDropDown:
                                // A single-column table lists the choices as text, with no correct
                                // mark.
                                AddResultTable(word, question, new string[1] { "Choice" });
                                break;
                            
                            case QuestionTypes.Numeric:
                                // Graded numeric questions show their accepted values; survey
                                // numerics get blank lines instead.
                                if (question.IsSurvey == false)
                                    AddResultTable(word, question, new string[2] { "Acceptable numeric values", "" });
                                else
                                    word.TypeText("\n\n\n\n\n");
                                break;
                            
                            case QuestionTypes.ShortAnswer:
                            case QuestionTypes.HowMany:
                                word.TypeText("\n\n\n\n\n"); // blank answer space
                                break;
                            
                            case QuestionTypes.Essay:
                                word.TypeText("\n\n\n\n\n"); // blank answer space
                                word.TypeText("\n\n\n\n\n"); // blank answer space
                                break;
                            
                            case QuestionTypes.MatchingDragDrop:
                            case QuestionTypes.MatchingDropDown:
                                // The matching branch in AddResultTable puts each choice in column
                                // 1 and its paired answer in column 2.
                                AddResultTable(word, question, new string[2] { "Correct", "Choice" });
                                break;
                            
                            case QuestionTypes.SequenceDragDrop:
                            case QuestionTypes.SequenceDropDown:
                                // One column makes AddResultTable list the choices in their stored
                                // order, whereas QuestionOnly sorts them.
                                AddResultTable(word, question, new string[1] { "Correct Order" });
                                break;

                            case QuestionTypes.Hotspot:
                                // Passing true draws each hotspot area onto the picture.
                                AddHotSpotImage(word, question, true);
                                break;
                            
                            case QuestionTypes.Likert:
                                AddLikertScale(word, question);
                                break;
                            
                            case QuestionTypes.Explanation:
                                AddBlankSlide(word, question);
                                break;

                            default:
                                newpar = false;
                                break;
                        }

                        word.NewParagraph();

                        // Graded questions print both correct and incorrect feedback; surveys
                        // print only the correct text, labelled as plain feedback, and both only
                        // when feedback is per question.
                        if (question.IsSurvey == false)
                        {
                            if (question.FeedbackType == FeedbackType.Correctness)
                            {
                                word.TypeText(String.Format("Feedback when correct: {0}\n", GetPlainText(question.Decision.CorrectFeedbackText)));
                                word.TypeText(String.Format("Feedback when incorrect: {0}\n", GetPlainText(question.Decision.IncorrectFeedbackText)));
                            }

                            word.TypeText("\n");
                        }
                        else
                        {
                            if (question.FeedbackType == FeedbackType.Correctness)
                            {
                                word.TypeText(String.Format("Feedback: {0}\n", GetPlainText(question.Decision.CorrectFeedbackText)));
                            }

                            word.TypeText("\n");
                        }

                        // Notes are typed after conversion from RTF, only when present.
                        if (!String.IsNullOrEmpty(question.Note))
                        {
                            word.TypeTextBold("Notes");
                            word.TypeText("\n");
                            word.TypeText(GetPlainText(question.Note));
                            word.TypeText("\n");
                        }
                         if (newpar)
                            word.NewParagraph();
                    }
                }
            }
            finally
            {
                ((BaseTarget)base.UI).ShowProgress(false);
            }
        }

        /// <summary>
        /// Returns an empty string for null or empty input; values with an RTF header are converted
        /// to their plain text through a RichTextBox, and anything else is returned unchanged.
        /// </summary>
        private static string GetPlainText(string value)
        {
            if (String.IsNullOrEmpty(value)) return String.Empty;

            string text;
            if (value.StartsWith(@"{\rtf1") || value.StartsWith("{\rtf1"))
            {
                // The control is disposed straight after the text is read, as it is only used to
                // parse the RTF.
                using (RichTextBox rb = new RichTextBox())
                {
                    rb.Rtf = value;
                    text = rb.Text;
                }
            }
            else
                return value;

            return text;
        }

        /// <summary>
        /// Writes a two-column Property/Setting table; rows are written through the pre-incremented
        /// row counter, so the row count fixed below must cover every row the method writes.
        /// </summary>
        private static void AddQuizSettings(Word word)
        {
            QMPlayerTemplate template = (QMPlayerTemplate)Quizmaker.Quiz.Quizproject.PlayerTemplate;
            // Starts from a base of 11 rows, adds 2 when the project is not a survey, and adds one
            // row for every scene beyond the second.
            int rows = 11;

            if (Quizmaker.Quiz.Quizproject.Properties.IsSurvey == false)
               rows += 2;

            // For example, 5 scenes add 5 - 2 = 3 rows, giving 11 + 2 + 3 = 16 rows for a quiz.
            if (Quizmaker.Quiz.Quizproject.Scenes.Count > 2) rows += (Quizmaker.Quiz.Quizproject.Scenes.Count) - 2;


            int row = 1;
            // Rows and columns are 1-based; row 1 holds the header.
            object table = word.AddTable(rows, 2);
            Word.SetTableBorders(table);
          
            word.AddValueToTable(table, row, 1, "Property", WordStyles.Default | WordStyles.Bold);
            word.AddValueToTable(table, row, 2, "Setting", WordStyles.Default | WordStyles.Bold);

            word.AddValueToTable(table, ++row, 1, "Passing Score", WordStyles.Default | WordStyles.Bold);
            // The pass percent is printed with a percent sign, so 80 becomes "80%".
            word.AddValueToTable(table, row, 2, String.Format("{0}%", Quizmaker.Quiz.Quizproject.Properties.PassPercent), WordStyles.Default | WordStyles.Bold);
            
            word.AddValueToTable(table, ++row, 1, "Display Point Value", WordStyles.Default | WordStyles.Bold);
            word.AddValueToTable(table, row, 2, String.Format("{0}", template.DisplayQuestionPointValue ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);

            word.AddValueToTable(table, ++row, 1, "Randomize Questions", WordStyles.Default | WordStyles.Bold);

            // One indented row per non-results scene, under the "Randomize Questions" row, showing
            // whether that scene shuffles its slides.
            foreach (QuestionGroup group in Quizmaker.Quiz.Quizproject.Scenes)
            {
                if (group.IsResultsGroup) continue;

                word.AddValueToTable(table, ++row, 1, String.Format("\t{0}", group.Name), WordStyles.Default | WordStyles.Bold);
                word.AddValueToTable(table, row, 2, String.Format("{0}", group.Randomize ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);
            }

            word.AddValueToTable(table, ++row, 1, "Total Number of Questions", WordStyles.Default | WordStyles.Bold);
            word.AddValueToTable(table, row, 2, String.Format("{0}", Quizmaker.Quiz.Quizproject.PublishQuestionCount), WordStyles.Default | WordStyles.Bold);
            
            word.AddValueToTable(table, ++row, 1, "Total Number of Questions to Ask", WordStyles.Default | WordStyles.Bold);
            // Shows "All" when every question is asked, otherwise the number shown, for example
            // "10" when only 10 of 20 are displayed.
            word.AddValueToTable(table, row, 2, String.Format("{0}", (Quizmaker.Quiz.Quizproject.QuestionCount == Quizmaker.Quiz.Quizproject.QuestionDisplayedCount) ? "All" : Quizmaker.Quiz.Quizproject.QuestionDisplayedCount.ToString()), WordStyles.Default | WordStyles.Bold);

            word.AddValueToTable(table, ++row, 1, "Display User Score", WordStyles.Default | WordStyles.Bold);
            word.AddValueToTable(table, row, 2, String.Format("{0}", template.DisplayQuestionCumulativeScore ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);

            word.AddValueToTable(table, ++row, 1, "Display Passing Score", WordStyles.Default | WordStyles.Bold);
            // This row is read from the pass results slide's decision for both quizzes and
            // surveys.
            word.AddValueToTable(table, row, 2, String.Format("{0}", (Quizmaker.Quiz.Quizproject.ResultsQuestionPass.Decision as ResultsDecision).DisplayPassingScore ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);

            // Surveys get two result rows from the survey results slide; quizzes get four, split
            // between the pass and fail results slides.
            if (Quizmaker.Quiz.Quizproject.Properties.IsSurvey == true)
            {
                word.AddValueToTable(table, ++row, 1, "Display Pass/Fail Messages", WordStyles.Default | WordStyles.Bold);
                word.AddValueToTable(table, row, 2, String.Format("{0}", Quizmaker.Quiz.Quizproject.ResultsQuestionSurvey.DisplaySlide ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);
                
                word.AddValueToTable(table, ++row, 1, "Email recipient", WordStyles.Default | WordStyles.Bold);
                word.AddValueToTable(table, row, 2, String.Format("{0}", (Quizmaker.Quiz.Quizproject.ResultsQuestionSurvey.Decision as ResultsDecision).AllowEmail ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);
            }
            else
            {
                word.AddValueToTable(table, ++row, 1, "Display Pass Messages", WordStyles.Default | WordStyles.Bold);
                word.AddValueToTable(table, row, 2, String.Format("{0}", Quizmaker.Quiz.Quizproject.ResultsQuestionPass.DisplaySlide ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);

                word.AddValueToTable(table, ++row, 1, "Display Fail Messages", WordStyles.Default | WordStyles.Bold);
                word.AddValueToTable(table, row, 2, String.Format("{0}", Quizmaker.Quiz.Quizproject.ResultsQuestionFail.DisplaySlide ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);
                
                word.AddValueToTable(table, ++row, 1, "Pass Email recipient", WordStyles.Default | WordStyles.Bold);
                word.AddValueToTable(table, row, 2, String.Format("{0}", (Quizmaker.Quiz.Quizproject.ResultsQuestionPass.Decision as ResultsDecision).AllowEmail ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);
                
                word.AddValueToTable(table, ++row, 1, "Fail Email recipient", WordStyles.Default | WordStyles.Bold);
                word.AddValueToTable(table, row, 2, String.Format("{0}", (Quizmaker.Quiz.Quizproject.ResultsQuestionFail.Decision as ResultsDecision).AllowEmail ? "Yes" : "No"), WordStyles.Default | WordStyles.Bold);
            }
        } 
        
        /// <summary>
        /// Writes the title and every question with blank answer areas, without settings, correct
        /// marks, feedback or notes.
        /// </summary>
        private void QuestionOnly(Word word)
        {
            word.TypeText(String.Format("{0}\n", Quizmaker.Quiz.Quizproject.Title), WordStyles.Heading1);
            word.StartNewPage();
            word.TypeText("Questions\n", WordStyles.Heading1);
            
            try
            {
                // Unlike FullPublish, progress starts only after the title and headings are typed.
                base.UI.ShowProgress(true);
                base.UI.SetProgressPercent(0);

                foreach (QuestionGroup group in Quizmaker.Quiz.Quizproject.Scenes)
                {
                    if (group.IsResultsGroup)
                        continue;

                    word.TypeText(String.Format("{0}\n", group.Name), WordStyles.Heading1);

                    int i = 1;
                    foreach (Question question in group.Slides)
                    {
                        base.UI.SetProgressPercent((float)((i * 100) / group.Slides.Count));
                        base.UI.SetProgressText(String.Format(StockResources.GetString(StockStrings.PublishToFlashPublishProgressSlide), i, group.Slides.Count));

                        word.TypeTextBold(String.Format("{0}.  {1}\n", i, question.DisplayName));
                        word.TypeTextItalic(String.Format("  ({0}, {1} points)\n", question.QuestionTypeDescription, question.Decision.Points));
                        word.NewParagraph(String.Empty);
                        i++;

                        // Passing false paints the thumbnail without correct answers marked.
                        AddMedia(word, question, false);

                        // Reset for each question, so only a question of an unhandled type skips
                        // its trailing paragraph.
                        bool newpar = true;

                        switch (question.QuestionType)
                        {
                            case QuestionTypes.TrueFalse:
                            case QuestionTypes.MultipleChoice:
                            case QuestionTypes.MultipleResponse:
                            case QuestionTypes.WordBank:
                            case QuestionTypes.PickOne:
                            case QuestionTypes.PickMany:
                            case QuestionTypes.WhichWord:
                                // Single- and multiple-answer types become a two-column grid of
                                // choices with bubbles or boxes to tick.
                                AddTableAndChoices(word, question);
                                break;

                            case QuestionTypes.FillBlank:
                            case QuestionTypes.Numeric:
                            case QuestionTypes.ShortAnswer:
                            case QuestionTypes.HowMany:
                                word.TypeText("Answer:____________________________________________________________________");
                                break;

                            case QuestionTypes.Essay:
                                word.TypeText("Answer:\n");
                                word.TypeText("____________________________________________________________________________\n");
                                word.TypeText("____________________________________________________________________________\n");
                                word.TypeText("____________________________________________________________________________\n");
                                word.TypeText("____________________________________________________________________________\n");
                                word.TypeText("______________________________________\n");
                                break;

                            case QuestionTypes.MatchingDragDrop:
                            case QuestionTypes.MatchingDropDown:
                                AddMatching(word, question);
                                break;

                            case QuestionTypes.SequenceDragDrop:
                            case QuestionTypes.SequenceDropDown:
                                // Choices are sorted alphabetically and the order column is left
                                // blank for the reader.
                                AddTwoColumnTable(word, question, "Choice", "Correct Order");
                                break;

                            case QuestionTypes.RankingDragDrop:
                            case QuestionTypes.RankingDropDown:
                                // Ranking keeps the stored choice order.
                                AddTwoColumnTable(word, question, "Choice", "Your Order", false); // no sorting
                                break;

                            case QuestionTypes.Hotspot:
                                // With false, hotspot areas are not drawn onto the picture.
                                AddHotSpotImage(word, question, false);
                                break;

                            case QuestionTypes.Likert:
                                AddLikertScale(word, question);
                                break;

                            case QuestionTypes.Explanation:
                                AddBlankSlide(word, question);
                                break;

                            default:
                                newpar = false;
                                break;
                        }
                        if (newpar)
                            word.NewParagraph();
                    }
                }

            }
            finally
            {
                ((BaseTarget)base.UI).ShowProgress(false);
            }

        }

        /// <summary>
        /// Types each choice's plain text on its own line, used for explanation slides in both
        /// modes.
        /// </summary>
        private static void AddBlankSlide(Word word, Question question) 
        {
            foreach (IChoice choice in question.Decision.Choices)
            {
                word.TypeText(String.Format("{0}\n", choice.PlainText), WordStyles.Default);
            }
        }

        private static void AddMedia(Word word, Question question, bool showcorrect)
        {
            // AllCorrect shows answers marked for the full printout; AllThesisOnly is used for the
            // question sheet.
            Zaldaren.Drawing.Imaging.PaintState pstate = showcorrect ? Zaldaren.Drawing.Imaging.PaintState.AllCorrect : Zaldaren.Drawing.Imaging.PaintState.AllThesisOnly; 
            
            // The thumbnail is requested at 576 by 432 pixels and disposed once it has been added
            // to the document.
            using (Bitmap scr = question.GetThumbnail(new Size(576, 432), pstate))
            {
                // add a border
                word.NewParagraph("\n");
                // Width - 1 and Height - 1 are needed because DrawRectangle covers one pixel past
                // its width and height, so this keeps the border on the bitmap's last row and
                // column.
                using (Graphics g = Graphics.FromImage(scr))
                    g.DrawRectangle(Pens.LightGray, 0, 0, scr.Width - 1, scr.Height - 1);
               
                word.AddImage(scr);
                word.NewParagraph();
            }
        }

        //
        // Draw a metafile on a bitmap image
        //
        private static string DrawMetafileOnImage(Image img, Image mf, float hsleft, float hstop, Shape shape)
        {
            // Draws the metafile onto the image at its natural size, offset from the picture's
            // corner, and returns text describing the drawn area.
            string areax;
            int x;
            int y;

            using (Graphics g = Graphics.FromImage(img))
            {
                // Shape positions are in slide coordinates; subtracting the picture's left and top
                // gives picture-relative pixels, truncated to int. A shape at left 150 over a
                // picture at left 100 is drawn at x 50.
                x = (int)(shape.Left - hsleft);
                y = (int)(shape.Top - hstop);
                g.DrawImage(mf, new Rectangle(x, y,
                       mf.Width, mf.Height),
                       0, 0, mf.Width, mf.Height, GraphicsUnit.Pixel);
                areax = String.Format("Hotspot location: Top:{0}, Left:{1}, Width:{2}, Height:{3}", x, y, mf.Width, mf.Height);
            }
            return areax;
        }

        /// <summary>
        /// Adds the hotspot question's picture, optionally with its hotspot areas painted on; a
        /// paragraph is opened before and after even when the picture is missing.
        /// </summary>
        private static void AddHotSpotImage(Word word, Question question, bool showlocation)
        {
            ArrayList ar = new ArrayList();

            word.NewParagraph("\n");
            Zaldaren.Design.Shapes.Decisions.Hotspot dec = (Zaldaren.Design.Shapes.Decisions.Hotspot)question.Decision;
            if (dec.Picture != null && dec.Picture.Image != null)
            {
                // One set of paint arguments serves every shape on the slide, with its state
                // picked from showlocation.
                Zaldaren.Drawing.Imaging.MetafileEventArgs args = new Zaldaren.Drawing.Imaging.MetafileEventArgs(dec.Slide, string.Empty);
                
                if (showlocation)
                    args.State = Zaldaren.Drawing.Imaging.PaintState.AreasOnly | Zaldaren.Drawing.Imaging.PaintState.AreaAlphaBlend;
                else
                    args.State = Zaldaren.Drawing.Imaging.PaintState.ThesisOnly | Zaldaren.Drawing.Imaging.PaintState.LostFocus | Zaldaren.Drawing.Imaging.PaintState.AreaNone;
                
                // The bitmap is scaled to the picture's size on the slide so that the
                // picture-relative shape offsets line up with it.
                using (Image scr = new Bitmap(dec.Picture.Image, (int)dec.Picture.Width, (int)dec.Picture.Height))
                {
                    // Only ovals, rectangles and polygons produce a metafile; other shapes among
                    // the choices are passed over.
                    foreach (Shape shape in dec.Choices)
                    {
                        Zaldaren.Drawing.Imaging.EnhMetafile metafile = null;

                        if (shape is Zaldaren.Design.Shapes.Controls.HotspotOval)
                        {
                            Zaldaren.Design.Shapes.Controls.HotspotOval oval = shape as Zaldaren.Design.Shapes.Controls.HotspotOval;
                            metafile = oval.GetEnhMetafile(args);

                            if (showlocation)
                                ar.Add(DrawMetafileOnImage(scr, metafile.Metafile, dec.Picture.Left, dec.Picture.Top, shape));
                        }
                        else if (shape is Zaldaren.Design.Shapes.Controls.HotspotRectangle)
                        {
                            Zaldaren.Design.Shapes.Controls.HotspotRectangle rect = shape as Zaldaren.Design.Shapes.Controls.HotspotRectangle;
                            metafile = rect.GetEnhMetafile(args);

                            if (showlocation)
                                ar.Add(DrawMetafileOnImage(scr, metafile.Metafile, dec.Picture.Left, dec.Picture.Top, shape));
                        }
                        else if (shape is Zaldaren.Design.Shapes.Controls.HotspotPolygon)
                        {
                            Zaldaren.Design.Shapes.Controls.HotspotPolygon polygon = shape as Zaldaren.Design.Shapes.Controls.HotspotPolygon;
                            metafile = polygon.GetEnhMetafile(args);
                            
                            if (showlocation)
                                ar.Add(DrawMetafileOnImage(scr, metafile.Metafile, dec.Picture.Left, dec.Picture.Top, shape));
                        }

                        // Each metafile is disposed within its own iteration once it has been
                        // drawn.
                        if (metafile != null)
                        {
                            metafile.Dispose();
                            metafile = null;
                        }
                    }

                    word.AddImage(scr);
                }
            }
            word.NewParagraph();
        }

        /// <summary>
        /// Defaults to sorting the choice texts.
        /// </summary>
        private static void AddTwoColumnTable(Word word, Question question, string column1name, string column2name)
        {
            AddTwoColumnTable(word, question, column1name, column2name, true);
        }

        /// <summary>
        /// Builds a table with a header row and one row per choice; only column 1 is filled, and
        /// column 2 stays empty.
        /// </summary>
        private static void AddTwoColumnTable(Word word, Question question, string column1name, string column2name, bool dosort)
        {
            
            object table = word.AddTable(question.Decision.Choices.Count + 1, 2);
            Word.SetTableBorders(table);
            word.AddValueToTable(table, 1, 1, column1name, WordStyles.Default | WordStyles.Bold);
            word.AddValueToTable(table,1, 2, column2name, WordStyles.Default | WordStyles.Bold);
            
            ArrayList array = new ArrayList();

            try
            {
                foreach (IChoice choice in question.Decision.Choices) 
                {
                    array.Add(choice.PlainText);
                }

                // ArrayList.Sort uses the default comparer, so the strings are ordered by
                // culture-aware string comparison.
                if (dosort) array.Sort();

                for (int i = 0; i < array.Count; i++)
                {
                    // Data starts at row 2 because row 1 holds the headers.
                    word.AddValueToTable(table, i + 2, 1, String.Format("{0}", array[i].ToString()), WordStyles.Default);
                }
            }
            finally
            {
                array.Clear();
            }
        }

        /// <summary>
        /// Builds a grid with one row per statement and one column per scale item; the rating cells
        /// are left empty. The decision must be a Likert, since the as cast yields null otherwise
        /// and the next line would throw.
        /// </summary>
        private static void AddLikertScale(Word word, Question question)
        {
            Zaldaren.Design.Shapes.Decisions.Likert likert = question.Decision as Zaldaren.Design.Shapes.Decisions.Likert;

            int scaleitems = likert.LikertScale.ScaleItems.Count;

            // With 5 scale items and 4 statements this makes 5 rows by 6 columns.
            object table = word.AddTable(question.Decision.Choices.Count + 1, scaleitems + 1);

            float[] colwidths = new float[scaleitems + 1];
            for (int i = 0; i < scaleitems + 1; i++)
            {
                colwidths[i] = 0.8f;
            }
            // The statement column is set to 3 and each rating column to 0.8, so 5 scale items
            // give widths {3, 0.8, 0.8, 0.8, 0.8, 0.8}.
            colwidths[0] = 3;

            Word.SetTableColumnWidths(table, colwidths);
            Word.SetTableBorders(table);

            word.AddValueToTable(table, 1, 1, "Statement", WordStyles.Default | WordStyles.Bold);

            int j=2;
            // Scale labels fill the header row from column 2 onward.
            foreach (Answer scale in likert.LikertScale.ScaleItems)
            {
               
                word.AddValueToTable(table, 1, j, scale.PlainText, WordStyles.Default | WordStyles.Bold);
                j++;
            }

            j= 2;
            foreach (IChoice answer in question.Decision.Choices)
            {
                word.AddValueToTable(table, j, 1, String.Format("{0}", answer.PlainText), WordStyles.Default);
                j++;
            }
        }

        /// <summary>
        /// Builds a Choice / Correct Match / Match table; the Correct Match column is left empty
        /// and the Match column lists the answers alphabetically, so they are not lined up with
        /// their choices.
        /// </summary>
        private static void AddMatching(Word word, Question question)
        {
            object table = word.AddTable(question.Decision.Choices.Count + 1, 3);
            Word.SetTableBorders(table);
            word.AddValueToTable(table, 1, 1, "Choice", WordStyles.Default | WordStyles.Bold);
            word.AddValueToTable(table, 1, 2, "Correct Match", WordStyles.Default | WordStyles.Bold);
            word.AddValueToTable(table, 1, 3, "Match", WordStyles.Default | WordStyles.Bold);
            
            int index = 2;
            ArrayList ar = new ArrayList();

            try
            {
                foreach (IChoice choice in question.Decision.Choices)
                {
                    word.AddValueToTable(table, index, 1, String.Format("{0}", choice.PlainText), WordStyles.Default);

                    // The answer list is taken once from the first choice that has answers, and
                    // sorted.
                    if (ar.Count == 0)
                    {
                        IMatchingChoice match = (IMatchingChoice)choice;

                        foreach (IChoice a in match.Answers)
                        {
                            ar.Add(a.PlainText);
                        }

                        ar.Sort();
                    }

                    // Row n (from 2) takes sorted answer n - 2, so the first choice's answer list
                    // needs at least as many entries as there are choices.
                    word.AddValueToTable(table, index, 3, String.Format("{0}", ar[index - 2].ToString()), WordStyles.Default);
                    index++;
                }
            }
            finally
            {
                ar.Clear();
            }
        }

        /// <summary>
        /// Gives the number of data rows AddResultTable will fill; for numeric questions answers of
        /// type None are left out, matching the rows that are skipped when the table is filled.
        /// </summary>
        private static int GetNumericRowCount(Question question)
        {
            int realrowcount = question.Decision.Choices.Count;

            // make sure we don't add any extra rows for empty items...found in excel numeric questions sometimes...
            if (question.QuestionType == QuestionTypes.Numeric)
            {
                realrowcount = 0;
                foreach (INumericAnswer numeric in question.Decision.Choices)
                {
                    if (numeric.ValueType != NumericAnswerValueType.None)
                        realrowcount++;
                }
            }

            return realrowcount;
        }

        /// <summary>
        /// Looks up the enum field's DescriptionAttribute by reflection and returns its text,
        /// falling back to the enum name when it has none.
        /// </summary>
        private static string NumericAnswerValueDescription(NumericAnswerValueType type)
        {
            FieldInfo fieldInfo = type.GetType().GetField(type.ToString());
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;

            return type.ToString();
        }

        /// <summary>
        /// True when any numeric answer is a range, which needs a third column for its second
        /// bound.
        /// </summary>
        private static bool HasBetween(Question question)
        {
            foreach (INumericAnswer numeric in question.Decision.Choices)
            {
                if ((numeric.ValueType == NumericAnswerValueType.Between) || (numeric.ValueType == NumericAnswerValueType.NotBetween))
                    return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Fills a correct-answer table for the full printout; columnsname gives the header labels
        /// and the number of columns, and a null or empty list writes nothing.
        /// </summary>
        private static void AddResultTable(Word word, Question question, string[] columnsname)
        {
            if ((columnsname == null) || (columnsname.Length == 0)) return;

            // One header row plus one row per listed answer; for example 3 numeric answers with
            // one of type None give 2 + 1 = 3 rows.
            int rows = GetNumericRowCount(question) + 1;

            int columns = columnsname.Length;
            if (question.QuestionType == QuestionTypes.Numeric)
                columns = HasBetween(question) ? columns + 1 : columns;


            object table = word.AddTable(rows, columns);


            for (int i = 0; i < columnsname.Length; i++)
            {
                word.AddValueToTable(table, 1, i + 1, String.Format("{0}", columnsname[i]), WordStyles.Default | WordStyles.Bold);
            }

            if (columnsname.Length > 1)
            {
                switch (question.QuestionType)
                {
                    case QuestionTypes.MatchingDragDrop:
                    case QuestionTypes.MatchingDropDown:
                    case QuestionTypes.Numeric:
                        break;

                    default:
                        // The mark column is kept narrow at 0.8; with three columns the remaining
                        // 5.28 is split into two columns of 2.64.
                        float[] colwidth = new float[2] {0.8f, 5.28f};
                        if (columnsname.Length == 3) colwidth = new float[3] {0.8f, 2.64f, 2.64f};
                        Word.SetTableColumnWidths(table, colwidth);
                        break;
                }
            }

            Word.SetTableBorders(table);

            // Starts at 1 and is pre-incremented on each write, so the first data row is 2.
            int index = 1;
            int j = 0;
            foreach (IChoice choice in question.Decision.Choices)
            {
                switch (question.QuestionType)
                {
                    case QuestionTypes.MatchingDragDrop:
                    case QuestionTypes.MatchingDropDown:
                        word.AddValueToTable(table, ++index, 1, choice.PlainText, WordStyles.Default | WordStyles.Bold);
                        // j follows the choice's position, so the nth choice is shown with entry n
                        // of its own answer list.
                        word.AddValueToTable(table, index, 2, ((IChoice)((IMatchingChoice)choice).Answers[j]).PlainText, WordStyles.Default);
                        j++;
                        break;

                    case QuestionTypes.Numeric:

                        INumericAnswer a = (INumericAnswer)choice;
                        // Answers of type None consume no row, which keeps the index in step with
                        // GetNumericRowCount.
                        if (a.ValueType != NumericAnswerValueType.None)
                        {
                            word.AddValueToTable(table, ++index, 1, NumericAnswerValueDescription(a.ValueType), WordStyles.Default | WordStyles.Bold);
                            word.AddValueToTable(table, index, 2, a.NumberA.ToString(), WordStyles.Default);

                            if (a.ValueType == NumericAnswerValueType.Between || a.ValueType == NumericAnswerValueType.NotBetween)
                                word.AddValueToTable(table, index, 3, a.NumberB.ToString(), WordStyles.Default);
                        }
                        break;

                    case QuestionTypes.SequenceDragDrop:
                    case QuestionTypes.SequenceDropDown:
                    default:
                        if (columnsname.Length > 1)
                        {
                            // Choices must implement IAnswer here; correct ones get an "X", others
                            // a blank.
                            word.AddValueToTable(table, ++index, 1, ((IAnswer)choice).Correct ? "X" : " ", WordStyles.Default | WordStyles.Bold);
                            word.AddValueToTable(table, index, 2, choice.PlainText, WordStyles.Default);

                            if (question.FeedbackType == FeedbackType.ChoiceLevel && columnsname.Length > 2)
                                word.AddValueToTable(table, index, 3, GetPlainText((choice as IAnswer).FeedbackText), WordStyles.Default);
                        }
                        else
                        {
                            // Single-column tables list the choice text only, with no correct
                            // mark.
                            word.AddValueToTable(table, ++index, 1, choice.PlainText, WordStyles.Default);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Lays the choices out two per row, left to right, each prefixed with a bubble or a box.
        /// </summary>
        private static void AddTableAndChoices(Word word, Question question)
        {
            // calc rows and columns
            int rowcount = question.Decision.Choices.Count / 2;
            int columncount = 2;

            // Rounds the row count up: 5 choices give 5 / 2 = 2, plus 1 for the odd one, making 3
            // rows; the minimum of 1 keeps a table even with no choices.
            if (question.Decision.Choices.Count % 2 != 0)
                rowcount++;

            rowcount = Math.Max(rowcount, 1);

            object table = word.AddTable(rowcount, columncount);
            int rowindex = 1;
            int columnindex = 1;
            int rowstart = 1;

            string value;
            foreach (IChoice choice in question.Decision.Choices)
            {
                value = string.Empty;

                switch (question.QuestionType)
                {
                    case QuestionTypes.TrueFalse:
                    case QuestionTypes.MultipleChoice:
                    case QuestionTypes.WordBank:
                    case QuestionTypes.PickOne:
                        // Single-answer types get "(  )", multiple-answer types "[  ]"; a leading
                        // tab indents the mark in its cell.
                        value = String.Format("\t(  ){0}", choice.PlainText);
                        break;

                    case QuestionTypes.MultipleResponse:
                    case QuestionTypes.PickMany:
                    case QuestionTypes.WhichWord:
                        value = String.Format("\t[  ]{0}", choice.PlainText);
                        break;
                    
                    default:
                        value = String.Format("{0}", choice.PlainText);
                        break;
                }

                if (table != null)
                {
                    word.AddValueToTable(table, rowindex, columnindex, value, WordStyles.Default, false);

                    columnindex++;

                    // After column 2 the next choice wraps to column 1 of the next row, so choices
                    // 1, 2 and 3 land at (1,1), (1,2) and (2,1).
                    if (columnindex > columncount)
                    {
                        columnindex = 1;
                        rowstart++;
                        rowindex = rowstart;
                    }
                }
                else
                    word.TypeText(value);
            }
        }

        public override string ContentName
        {
            get
            {
                // The project title names the content when the quiz, its project and a non-empty
                // title are all present; otherwise the base name is used.
                if ((Quizmaker.Quiz != null) && (Quizmaker.Quiz.Quizproject != null) && (!string.IsNullOrEmpty(Quizmaker.Quiz.Quizproject.Title))) return Quizmaker.Quiz.Quizproject.Title;

                return base.ContentName;
            }
        }
    }
}
