/*
 * Holds the settings of a published quiz player, and turns them into the player frame that
 * publishing emits. Every public setter routes through SetValue, which raises a dirty flag only
 * when the value actually changes. Author texts sit in a hashtable keyed by PlayerTemplateStrings,
 * and GetTemplateString falls back to a built-in default table. The same field set is written by
 * GetObjectData and read back by SetObjectData. SetObjectData serves both deserialization and undo
 * via Restore, so it must stay the single place that applies saved values.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Zaldaren.Chico;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Publish.Player
{
    /// <summary>
    /// The look and behaviour of the player a project is published with: its frame, font, colours,
    /// texts, navigation, timer and sounds. Saved with the project; setters mark the template dirty when the
    /// value changes.
    /// </summary>
    [Serializable]
    public class PlayerTemplate : IHistoryData, ISerializable
    {
        /// <summary>Extension of template files.</summary>
        public const string FileExtension = ".qpt";

        /// <summary>
        /// Default texts, looked up by the numeric value of a PlayerTemplateStrings key. The table
        /// has 50 entries (positions 0 to 49), so a key's default is whichever entry sits at its
        /// number, and inserting or reordering here shifts the default of every later key.
        /// </summary>
        private static readonly string[] defaultStrings = new string[]
        {
            "Information", "Previous", "Next", "Question", "Points", "Correct", "Incorrect", "Submit", "Finish",
            "Review Quiz", "Submit All", "of", "Select", "Survey Result", "Reviewing", "Retake Quiz",
            "Submit All Answers", "You have not answered every question. Submit your answers anyway?",
            "Points Awarded", "Point Value", "Your Score", "Time Remaining", "Status", "Yes", "No", "OK",
            "Please answer every question before you finish.", "Submit all your answers now?", "Time is up",
            "The time allowed for this quiz has passed.", "Nothing Selected", "Please make a selection before you submit.",
            "Unanswered", "Answered", "Skipped", "Slide", "Your Score:", "Passing Score:", "Print Results",
            "Review Question", "Passed", "Review Survey", "Close Window", "Failed", "Email Results", "Quiz",
            "Feedback", "Reviewing Survey", "Retake Survey", "Please enter your name:"
        };

        /// <summary>Names of the player's colours, in the order GetColor and SetColor number them.</summary>
        public static readonly string[] ColorNames = { "Frame", "Background", "Text", "Buttons" };

        private string name = "Default";
        private string fileName = string.Empty;
        private string fontName = "Arial";
        private bool forceDecisionScroll;
        private SoundEffects soundEffects = SoundEffects.On;
        private TimeFormat timeFormat = TimeFormat.RemainingMinutesSeconds;
        private bool displayTimer = true;
        private AnswerSubmission answerSubmission = AnswerSubmission.OneAtATime;
        private bool allowFinishWithoutAnsweringAll;
        private bool resume;
        private bool ignoreResumeFlashCookie;
        private bool useLikertTooltips = true;
        private int showLikertTooltipsAfter = 500;
        private Hashtable strings = new Hashtable();
        /// <summary>
        /// ARGB values parallel to ColorNames: index 0 frame, 1 background, 2 text, 3 buttons.
        /// Stored as ints so the array serializes as a plain int[].
        /// </summary>
        private int[] colors = { Color.SteelBlue.ToArgb(), Color.White.ToArgb(), Color.Black.ToArgb(), Color.LightSteelBlue.ToArgb() };
        /// <summary>
        /// Not serialized and never written by GetObjectData, so a loaded or restored template
        /// keeps whatever dirty state the instance already had.
        /// </summary>
        [NonSerialized]
        private bool isDirty;

        public PlayerTemplate()
        {
        }

        /// <summary>
        /// Reads a saved template; the values are applied by SetObjectData, which derived templates extend.
        /// </summary>
        protected PlayerTemplate(SerializationInfo info, StreamingContext context)
        {
            // Field initializers have already run before this body, and SetObjectData passes each
            // current field as the fallback, so an entry missing from an older file keeps its
            // initializer default. Because the call is virtual, a derived override runs before the
            // derived constructor's own body.
            SetObjectData(info, context);
        }

        /// <summary>
        /// Returns a new template of the given type, named after the type's default template file in the
        /// templates folder.
        /// </summary>
        public static PlayerTemplate GetDefaultTemplate(Type type)
        {
            // The true argument lets Activator use a non-public parameterless constructor. The
            // type must derive from PlayerTemplate, or the cast throws InvalidCastException.
            PlayerTemplate template = (PlayerTemplate)Activator.CreateInstance(type, true);
            // Fields are assigned directly rather than through the setters so that no change
            // tracking happens. For example, "Default.qpt" gives the file name ...\Zaldaren\Player
            // Templates\Default.qpt and the name "Default".
            template.fileName = Path.Combine(template.TemplatesLocalPath, template.DefaultTemplateFile);
            template.name = Path.GetFileNameWithoutExtension(template.DefaultTemplateFile);
            template.isDirty = false;
            return template;
        }

        /// <summary>File name of the default template of this type.</summary>
        protected virtual string DefaultTemplateFile
        {
            get { return "Default" + FileExtension; }
        }

        /// <summary>File name of the frame movie the player shows around the slides.</summary>
        public virtual string Frame
        {
            get { return "frame.swf"; }
        }

        /// <summary>Folder of the user's own templates.</summary>
        public string TemplatesLocalPath
        {
            // Recomputed on every read: the per-user application data folder, then Zaldaren, then
            // Player Templates.
            get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zaldaren"), "Player Templates"); }
        }

        /// <summary>
        /// SetValue and SetTemplateString only ever set this flag to true, so clearing it after a
        /// save is up to the caller through this setter.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        public string Name
        {
            get { return name; }
            set { SetValue(ref name, value); }
        }

        public string FileName
        {
            get { return fileName; }
            set { SetValue(ref fileName, value); }
        }

        /// <summary>Font of the player's texts.</summary>
        public string FontName
        {
            get { return fontName; }
            set { SetValue(ref fontName, value); }
        }

        /// <summary>The learner must scroll through a long question before answering.</summary>
        public bool ForceDecisionScroll
        {
            get { return forceDecisionScroll; }
            set { SetValue(ref forceDecisionScroll, value); }
        }

        public SoundEffects SoundEffects
        {
            get { return soundEffects; }
            set { SetValue(ref soundEffects, value); }
        }

        public TimeFormat TimeFormat
        {
            get { return timeFormat; }
            set { SetValue(ref timeFormat, value); }
        }

        public bool DisplayTimer
        {
            get { return displayTimer; }
            set { SetValue(ref displayTimer, value); }
        }

        public AnswerSubmission AnswerSubmission
        {
            get { return answerSubmission; }
            set { SetValue(ref answerSubmission, value); }
        }

        /// <summary>With all-at-once submission, the learner may finish with questions unanswered.</summary>
        public bool AllowFinishWithoutAnsweringAll
        {
            get { return allowFinishWithoutAnsweringAll; }
            set { SetValue(ref allowFinishWithoutAnsweringAll, value); }
        }

        /// <summary>The player offers to resume where the learner left off.</summary>
        public bool Resume
        {
            get { return resume; }
            set { SetValue(ref resume, value); }
        }

        /// <summary>Resume from the LMS only, not from the player's own cookie.</summary>
        public bool IgnoreResumeFlashCookie
        {
            get { return ignoreResumeFlashCookie; }
            set { SetValue(ref ignoreResumeFlashCookie, value); }
        }

        public bool UseLikertTooltips
        {
            get { return useLikertTooltips; }
            set { SetValue(ref useLikertTooltips, value); }
        }

        /// <summary>Delay before a Likert tooltip shows, in milliseconds.</summary>
        public int ShowLikertTooltipsAfter
        {
            get { return showLikertTooltipsAfter; }
            set { SetValue(ref showLikertTooltipsAfter, value); }
        }

        /// <summary>The player colour of the index in ColorNames.</summary>
        public Color GetColor(int index)
        {
            return Color.FromArgb(colors[index]);
        }

        public void SetColor(int index, Color value)
        {
            // Passes the array element by reference, so the change lands in colors directly. An
            // index outside 0 to 3 throws IndexOutOfRangeException.
            SetValue(ref colors[index], value.ToArgb());
        }

        /// <summary>
        /// Uses static object.Equals, so strings compare by content and value types compare after
        /// boxing. Setting Name from "Default" to "Default" leaves isDirty unchanged, while any
        /// real change sets it; the field is assigned either way.
        /// </summary>
        private void SetValue<T>(ref T field, T value)
        {
            if (!Equals(field, value))
                isDirty = true;
            field = value;
        }

        /// <summary>
        /// Returns the author's text for the player text, or its default.
        /// </summary>
        public string GetTemplateString(PlayerTemplateStrings key)
        {
            // Only an explicitly set text is found here; the as-cast yields null for a missing
            // key, which sends the lookup on to the defaults.
            string text = strings[key] as string;
            if (text != null)
                return text;
            int index = (int)key;
            // A key whose number is negative, or 50 or more, has no table entry and shows its enum
            // name instead.
            return index >= 0 && index < defaultStrings.Length ? defaultStrings[index] : key.ToString();
        }

        public void SetTemplateString(PlayerTemplateStrings key, string value)
        {
            // Compares against the effective text, which includes the default. Storing a value
            // equal to the default therefore stores it without marking the template dirty.
            if (GetTemplateString(key) != value)
                isDirty = true;
            strings[key] = value;
        }

        /// <summary>
        /// Builds the player frame: its colours and behaviour from this template's settings, its controls
        /// with their texts from this template and their state from its settings.
        /// </summary>
        public virtual ccFrame GetFrameObject()
        {
            ccFrame frame = new ccFrame();
            frame.Movie = Frame;
            // Colours are sent as HTML strings. Because FromArgb gives an unnamed colour,
            // ColorTranslator.ToHtml yields the #RRGGBB form with alpha dropped; for example,
            // SteelBlue becomes #4682B4.
            for (int i = 0; i < colors.Length; i++)
                frame.Colors.Add(new ccColor(ColorNames[i], ColorTranslator.ToHtml(GetColor(i))));
            frame.Resume = resume;
            frame.IgnoreResumeCookie = ignoreResumeFlashCookie;
            frame.ForceDecisionScroll = forceDecisionScroll;
            frame.AllowFinishWithoutAnsweringAll = allowFinishWithoutAnsweringAll;
            frame.SoundEffects = soundEffects == SoundEffects.On;
            frame.UseLikertTooltips = useLikertTooltips;
            frame.ShowLikertTooltipsAfter = showLikertTooltipsAfter;
            frame.Controls.Add(new ccFrameControl("previous", GetTemplateString(PlayerTemplateStrings.Previous)));
            frame.Controls.Add(new ccFrameControl("next", GetTemplateString(PlayerTemplateStrings.Next)));
            ccFrameControl submit = new ccFrameControl("submit_btn", GetTemplateString(PlayerTemplateStrings.Submit));
            // Exactly one of submit and submit-all is enabled when answerSubmission is OneAtATime
            // or AllAtOnce. Any other value leaves both off.
            submit.Enabled = answerSubmission == AnswerSubmission.OneAtATime;
            frame.Controls.Add(submit);
            ccFrameControl submitAll = new ccFrameControl("submitall_btn", GetTemplateString(PlayerTemplateStrings.SubmitAll));
            submitAll.Enabled = answerSubmission == AnswerSubmission.AllAtOnce;
            frame.Controls.Add(submitAll);
            ccNavPane navPane = new ccNavPane();
            navPane.Text = GetTemplateString(PlayerTemplateStrings.Information);
            navPane.BlankSlideText = GetTemplateString(PlayerTemplateStrings.BlankSlide);
            frame.Controls.Add(navPane);
            ccQuestionPoints points = new ccQuestionPoints();
            points.Text = GetTemplateString(PlayerTemplateStrings.QuestionPoints);
            frame.Controls.Add(points);
            frame.Controls.Add(new ccFrameControl("question_status", GetTemplateString(PlayerTemplateStrings.Status)));
            ccCumulativeScore score = new ccCumulativeScore();
            score.Text = GetTemplateString(PlayerTemplateStrings.CumulativeScore);
            frame.Controls.Add(score);
            ccTimelimit timer = new ccTimelimit();
            // The timer receives the enum name of timeFormat, for example
            // "RemainingMinutesSeconds", rather than a text from the strings table.
            timer.Text = timeFormat.ToString();
            timer.ShowTime = displayTimer;
            frame.Controls.Add(timer);
            // The order of Add calls matters: every control added from here on is switched off by
            // the loop below, so a control that must start enabled has to be added before
            // reviewText.
            ccReviewText reviewText = new ccReviewText();
            reviewText.Text = GetTemplateString(PlayerTemplateStrings.ReviewText);
            frame.Controls.Add(reviewText);
            ccReviewQuiz reviewQuiz = new ccReviewQuiz();
            reviewQuiz.Text = GetTemplateString(PlayerTemplateStrings.ReviewQuiz);
            frame.Controls.Add(reviewQuiz);
            ccEmailResults email = new ccEmailResults();
            email.Text = GetTemplateString(PlayerTemplateStrings.EmailResults);
            frame.Controls.Add(email);
            frame.Controls.Add(new ccFrameControl("print_results", GetTemplateString(PlayerTemplateStrings.PrintResults)));
            frame.Controls.Add(new ccFrameControl("finish", GetTemplateString(PlayerTemplateStrings.Finish)));
            frame.Controls.Add(new ccFrameControl("retake_quiz", GetTemplateString(PlayerTemplateStrings.RetakeQuiz)));
            // The review and result controls, added last, start off: a result slide turns on those it offers.
            for (int i = frame.Controls.IndexOf(reviewText); i < frame.Controls.Count; i++)
                ((ccFrameControl)frame.Controls[i]).Enabled = false;
            return frame;
        }

        #region IHistoryData
        public HistoryState Save()
        {
            return HistoryState.FromISerializable(this);
        }

        public void Restore(HistoryState state)
        {
            // Applies the snapshot to this existing instance. Values absent from the state keep
            // their current ones, and isDirty is not touched.
            SetObjectData(state.Info, new StreamingContext(StreamingContextStates.Other));
        }
        #endregion

        #region Serialization
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", name);
            info.AddValue("fileName", fileName);
            info.AddValue("fontName", fontName);
            info.AddValue("forceDecisionScroll", forceDecisionScroll);
            // Enums are stored as ints and cast back in SetObjectData, so renumbering
            // SoundEffects, TimeFormat or AnswerSubmission changes how saved templates load.
            info.AddValue("soundEffects", (int)soundEffects);
            info.AddValue("timeFormat", (int)timeFormat);
            info.AddValue("displayTimer", displayTimer);
            info.AddValue("answerSubmission", (int)answerSubmission);
            info.AddValue("allowFinishWithoutAnsweringAll", allowFinishWithoutAnsweringAll);
            info.AddValue("resume", resume);
            info.AddValue("ignoreResumeFlashCookie", ignoreResumeFlashCookie);
            info.AddValue("useLikertTooltips", useLikertTooltips);
            info.AddValue("showLikertTooltipsAfter", showLikertTooltipsAfter);
            info.AddValue("colors", colors);
            // The hashtable is flattened into two parallel arrays: the enum name of each key and
            // its text, paired by position. Only explicitly set texts are saved, so defaults never
            // reach the file.
            string[] keys = new string[strings.Count];
            string[] values = new string[strings.Count];
            int i = 0;
            foreach (DictionaryEntry entry in strings)
            {
                keys[i] = entry.Key.ToString();
                values[i++] = (string)entry.Value;
            }
            info.AddValue("stringKeys", keys);
            info.AddValue("stringValues", values);
        }

        public virtual void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            name = Serialization.GetString(info, "name", name);
            fileName = Serialization.GetString(info, "fileName", fileName);
            fontName = Serialization.GetString(info, "fontName", fontName);
            forceDecisionScroll = Serialization.GetBoolean(info, "forceDecisionScroll", forceDecisionScroll);
            soundEffects = (SoundEffects)Serialization.GetInt32(info, "soundEffects", (int)soundEffects);
            timeFormat = (TimeFormat)Serialization.GetInt32(info, "timeFormat", (int)timeFormat);
            displayTimer = Serialization.GetBoolean(info, "displayTimer", displayTimer);
            answerSubmission = (AnswerSubmission)Serialization.GetInt32(info, "answerSubmission", (int)answerSubmission);
            allowFinishWithoutAnsweringAll = Serialization.GetBoolean(info, "allowFinishWithoutAnsweringAll", allowFinishWithoutAnsweringAll);
            resume = Serialization.GetBoolean(info, "resume", resume);
            ignoreResumeFlashCookie = Serialization.GetBoolean(info, "ignoreResumeFlashCookie", ignoreResumeFlashCookie);
            useLikertTooltips = Serialization.GetBoolean(info, "useLikertTooltips", useLikertTooltips);
            showLikertTooltipsAfter = Serialization.GetInt32(info, "showLikertTooltipsAfter", showLikertTooltipsAfter);
            colors = (int[])Serialization.GetValue(info, "colors", colors);
            // The string arrays are optional. When either is missing, the current strings table is
            // kept rather than cleared.
            string[] keys = Serialization.GetValue(info, "stringKeys", (object)null) as string[];
            string[] values = Serialization.GetValue(info, "stringValues", (object)null) as string[];
            if (keys != null && values != null)
            {
                strings = new Hashtable();
                // Pairs are taken up to the shorter array. Enum.Parse throws ArgumentException on
                // a key name that is no longer a PlayerTemplateStrings member.
                for (int i = 0; i < keys.Length && i < values.Length; i++)
                    strings[(PlayerTemplateStrings)Enum.Parse(typeof(PlayerTemplateStrings), keys[i])] = values[i];
            }
        }
        #endregion
    }
}
