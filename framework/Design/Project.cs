using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using Zaldaren.Chico;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Publish;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms.Spelling;

namespace Zaldaren.Design
{
    /// <summary>
    /// The content of a project file: its scenes of slides, slide size, player template, publish
    /// settings and quiz settings. The current scene and slide are shared by the whole program.
    /// </summary>
    [Serializable]
    public abstract class Project : ISerializable, IDeserializationCallback, IHistoryData, IDisposable
    {
        /// <summary>Slide size of a new project.</summary>
        public static readonly Size DefaultSize = new Size(720, 540);

        private static Scene currentScene;
        private static Slide currentSlide;

        [NonSerialized]
        private ProjectFile projectFile;
        private Scenes scenes;
        private string title = string.Empty;
        private Size size = DefaultSize;
        private Scene primary;
        private PlayerTemplate playerTemplate;
        private string publishSettings = PublishSetting.DefaultXml;
        private int passPercent = 80;
        private int timeLimit;
        private bool hasTimeLimit;
        private string promptFontName = "Arial";
        private string reportingName = string.Empty;
        [NonSerialized]
        private Theme defaultTheme;

        protected Project(ProjectFile projectFile)
        {
            this.projectFile = projectFile;
            scenes = CreateScenesInstance();
            SetDefaultTheme();
        }

        /// <summary>New slides of the project follow the first theme the program accepted.</summary>
        private void SetDefaultTheme()
        {
            Theme[] themes = Themes.Resolved;
            defaultTheme = themes.Length > 0 ? themes[0] : null;
        }

        protected Project(SerializationInfo info, StreamingContext context)
        {
            SetObjectData(info);
        }

        private void SetObjectData(SerializationInfo info)
        {
            scenes = (Scenes)info.GetValue("scenes", typeof(Scenes));
            title = info.GetString("title");
            size = (Size)info.GetValue("size", typeof(Size));
            primary = (Scene)info.GetValue("primary", typeof(Scene));
            playerTemplate = (PlayerTemplate)info.GetValue("playertemplate", typeof(PlayerTemplate));
            publishSettings = info.GetString("publishsettings");
            passPercent = info.GetInt32("passpercent");
            timeLimit = info.GetInt32("timelimit");
            hasTimeLimit = info.GetBoolean("hastimelimit");
            promptFontName = info.GetString("promptfontname");
            reportingName = info.GetString("reportingname");
        }

        #region Current scene and slide

        /// <summary>The scene the user works in; setting it notifies the commands.</summary>
        public static Scene CurrentScene
        {
            get { return currentScene; }
            set
            {
                if (currentScene == value)
                    return;
                currentScene = value;
                if (currentSlide != null && currentSlide.Scene != value)
                    currentSlide = null;
                Command.Notify(ProjectEvent.Scenes | ProjectEvent.GroupSelected);
                Command.NotifyCurrentSlideChanged();
            }
        }

        /// <summary>The slide the user works on; setting it also makes its scene current.</summary>
        public static Slide CurrentSlide
        {
            get { return currentSlide; }
            set
            {
                if (currentSlide == value)
                    return;
                currentSlide = value;
                if (value != null && value.Scene != null)
                    currentScene = value.Scene;
                Command.NotifyCurrentSlideChanged();
            }
        }

        /// <summary>Colours of the current slide's theme (or the default theme).</summary>
        public static ThemeColors CurrentThemeColors
        {
            get { return ThemeColors.Default; }
        }

        #endregion

        /// <summary>The file the project is published to by default: the project file's path with the player's extension; empty while unsaved.</summary>
        public string FullOutputPath
        {
            get { return projectFile == null || projectFile.IsNew ? string.Empty : System.IO.Path.ChangeExtension(projectFile.FileName, ".swf"); }
        }

        public ProjectFile ProjectFile
        {
            get { return projectFile; }
        }

        internal void SetProjectFile(ProjectFile file)
        {
            projectFile = file;
        }

        public History History
        {
            get { return projectFile.History; }
        }

        public Scenes Scenes
        {
            get { return scenes; }
        }

        protected virtual Scenes CreateScenesInstance()
        {
            return new Scenes(this);
        }

        public Assets Assets
        {
            get { return projectFile.Assets; }
        }

        public int SlideCount
        {
            get
            {
                int count = 0;
                foreach (Scene scene in scenes)
                    count += scene.Slides.Count;
                return count;
            }
        }

        public virtual string Title
        {
            get { return title; }
            set
            {
                if (title == value)
                    return;
                History.Add(this, "Change Title");
                title = value;
                MakeDirty();
            }
        }

        /// <summary>The scene the player starts with.</summary>
        public virtual Scene Primary
        {
            get { return primary != null ? primary : (scenes.Count > 0 ? scenes[0] : null); }
            set { primary = value; }
        }

        /// <summary>Slide size in pixels.</summary>
        public Size Size
        {
            get { return size; }
            set
            {
                if (size == value)
                    return;
                size = value;
                MakeDirty();
            }
        }

        /// <summary>The theme new slides take their master slide from.</summary>
        public Theme DefaultTheme
        {
            get { return defaultTheme; }
            set { defaultTheme = value; }
        }

        public PlayerTemplate PlayerTemplate
        {
            get
            {
                if (playerTemplate == null)
                    playerTemplate = CreatePlayerTemplateInstance();
                return playerTemplate;
            }
            set
            {
                playerTemplate = value;
                MakeDirty();
            }
        }

        protected abstract PlayerTemplate CreatePlayerTemplateInstance();

        /// <summary>The publish settings as XML.</summary>
        public string PublishSettings
        {
            get { return publishSettings; }
            set
            {
                if (publishSettings == value)
                    return;
                publishSettings = value;
                MakeDirty();
            }
        }

        /// <summary>The publish settings, read from PublishSettings.</summary>
        public PublishSetting PublishSetting
        {
            get { return new PublishSetting(publishSettings); }
        }

        public int PassPercent
        {
            get { return passPercent; }
            set { Set(ref passPercent, value, "Change Passing Score"); }
        }

        /// <summary>Time limit in milliseconds; used when HasTimeLimit is set.</summary>
        public int TimeLimit
        {
            get { return timeLimit; }
            set { Set(ref timeLimit, value, "Change Time Limit"); }
        }

        public bool HasTimeLimit
        {
            get { return hasTimeLimit; }
            set
            {
                if (hasTimeLimit == value)
                    return;
                History.Add(this, "Change Time Limit");
                hasTimeLimit = value;
                MakeDirty();
            }
        }

        /// <summary>Font of the player's prompts and feedback.</summary>
        public string PromptFontName
        {
            get { return promptFontName; }
            set
            {
                if (promptFontName == value)
                    return;
                History.Add(this, "Change Font");
                promptFontName = value;
                MakeDirty();
            }
        }

        /// <summary>Name the results are reported under to a learning management system.</summary>
        public string ReportingName
        {
            get { return string.IsNullOrEmpty(reportingName) ? Title : reportingName; }
            set { reportingName = value; }
        }

        private void Set(ref int field, int value, string name)
        {
            if (field == value)
                return;
            History.Add(this, name);
            field = value;
            MakeDirty();
        }

        public void MakeDirty()
        {
            if (projectFile != null)
                projectFile.MakeDirty();
        }

        /// <summary>Whether any decision, or a choice of one, branches to the end instead of going on in order.</summary>
        public bool HasBranching
        {
            get
            {
                foreach (Scene scene in scenes)
                {
                    foreach (Slide slide in scene.Slides)
                    {
                        IDecision d = slide.Decision;
                        if (d == null)
                            continue;
                        if (d.CorrectFeedbackBranch.OverrideGotoEnd || d.IncorrectFeedbackBranch.OverrideGotoEnd)
                            return true;
                        foreach (IChoice c in d.Choices)
                        {
                            if (c is Shapes.Controls.ButtonBase && ((Shapes.Controls.ButtonBase)c).Branch.OverrideGotoEnd)
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        public virtual bool Supports(ProjectFeature feature)
        {
            return feature != ProjectFeature.None;
        }

        #region Layouts and content

        /// <summary>Number of slides that use the layout (or master slide).</summary>
        protected virtual int GetLayoutUseCount(BaseLayout layout, UseCountReason reason)
        {
            int count = 0;
            foreach (Scene scene in scenes)
            {
                foreach (Slide slide in scene.Slides)
                {
                    if (slide.Layout == layout || slide.MasterSlide == layout)
                        count++;
                }
            }
            return count;
        }

        public virtual bool CanAddContent(Placeholder placeHolder, PlaceholderType placeHolderType)
        {
            return placeHolder != null && placeHolder.PlaceholderType == placeHolderType;
        }

        /// <summary>Fills a placeholder with a picture or movie from a file the user picks.</summary>
        public virtual void AddContent(Placeholder placeHolder, PlaceholderType placeHolderType)
        {
            Slide slide = placeHolder.Slide;
            string path = Commands.Ribbon.RibbonInsertFileCommand.ChooseFile("Insert " + placeHolderType, "Pictures and Movies|*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.swf;*.flv|All Files (*.*)|*.*",
                "picture or movie", delegate (byte[] data) { return Commands.Ribbon.RibbonInsertFileCommand.IsPicture(data) || Commands.Ribbon.RibbonMovieFromFileCommand.IsMovie(data); });
            if (path == null)
                return;
            Shape shape = Commands.Ribbon.RibbonInsertFileCommand.IsPicture(System.IO.File.ReadAllBytes(path)) ? new Picture(slide, path) : Commands.Ribbon.RibbonMovieFromFileCommand.AddVideo(slide, path, false);
            shape.Placeholder = placeHolder.Placeholder;
            shape.Center(placeHolder.Location);
            if (placeHolder.Owner != null)
                placeHolder.Owner = null;
            shape.Select();
        }

        /// <summary>Fills a decision placeholder; a project whose slides offer one overrides it (a quiz's do not).</summary>
        public virtual void AddDecision(Placeholder placeHolder)
        {
        }

        #endregion

        #region Spelling

        /// <summary>The texts of the project to check, in order.</summary>
        public BlockCollection GetSpellingBlocks()
        {
            BlockCollection blocks = new BlockCollection();
            AddBlocksToSpellCheck(blocks);
            return blocks;
        }

        protected virtual void AddBlocksToSpellCheck(BlockCollection blocks)
        {
            foreach (Scene scene in Scenes)
                foreach (Slide slide in scene.Slides)
                    AddBlocksToSpellCheck(blocks, slide, SpellingLinkClicked);
        }

        /// <summary>
        /// A block for each text box (question text, choices: the text as typed, without fields
        /// filled in), each answer (matches, scale labels) and the correct and incorrect feedback
        /// of the slide. Following its link calls linkClicked with the text's owner, and reads the
        /// text again when it was edited; a correction in the block is written into the text.
        /// </summary>
        public void AddBlocksToSpellCheck(BlockCollection blocks, Slide slide, Action<object, SpellingLinkClickedEventArgs> linkClicked)
        {
            ArrayList answers = new ArrayList();
            foreach (Shape shape in slide.Shapes)
            {
                Shapes.Controls.TextBoxBase box = shape as Shapes.Controls.TextBoxBase;
                if (box != null)
                    AddSpellingBlock(blocks, slide, box, delegate { return box.Text; }, delegate(string text) { box.Text = text; }, linkClicked);
                IChoice choice = shape as IChoice;
                Shapes.Controls.LikertScale scale = shape as Shapes.Controls.LikertScale;
                AnswerCollection list = choice != null ? choice.Answers : scale != null ? scale.ScaleItems : null;
                if (list == null)
                    continue;
                foreach (Answer a in list)
                    if (!answers.Contains(a))
                    {
                        answers.Add(a);
                        AddSpellingBlock(blocks, slide, a, delegate { return a.Text; }, delegate(string text) { a.Text = text; }, linkClicked);
                    }
            }
            // A survey question has the one feedback, in the correct feedback's place.
            Shapes.DecisionBase d = slide.Decision as Shapes.DecisionBase;
            if (d == null || d.FeedbackType == FeedbackType.None)
                return;
            AddSpellingBlock(blocks, slide, new DecisionFeedback(d, true), delegate { return d.CorrectFeedbackText; }, delegate(string text) { d.CorrectFeedbackText = text; }, linkClicked);
            if (d.Type != DecisionType.Survey)
                AddSpellingBlock(blocks, slide, new DecisionFeedback(d, false), delegate { return d.IncorrectFeedbackText; }, delegate(string text) { d.IncorrectFeedbackText = text; }, linkClicked);
        }

        /// <summary>A block over the plain text of the (RTF) text that read gives and write takes.</summary>
        private static void AddSpellingBlock(BlockCollection blocks, Slide slide, object context, Func<string> read, Action<string> write, Action<object, SpellingLinkClickedEventArgs> linkClicked)
        {
            StringTextBlock block = new StringTextBlock(Answer.GetPlainText(read()));
            block.Link = slide.SpellingContextLinkText;
            block.OnLinkClicked += delegate(object sender, SpellingLinkClickedEventArgs e)
            {
                linkClicked(context, e);
                if (e.Recheck)
                    block.TextToSpellCheck = Answer.GetPlainText(read());
            };
            // A correction replaced the range of the mistake; the same range of the text takes the
            // new word, in the formatting around it. A block read again from its text is no correction.
            block.OnChanged += delegate
            {
                int start = 0, length = 0;
                block.GetRange(ref start, ref length);
                string text = read();
                string plain = Answer.GetPlainText(text);
                if (block.TextToSpellCheck == plain)
                    return;
                string word = block.TextToSpellCheck.Substring(start, length + block.TextToSpellCheck.Length - plain.Length);
                if (!text.StartsWith(@"{\rtf"))
                {
                    write(text.Remove(start, length).Insert(start, word));
                    return;
                }
                using (RichTextBoxEx box = new RichTextBoxEx())
                {
                    box.Rtf = text;
                    box.Select(start, length);
                    Font font = box.SelectionFont;
                    Color color = box.SelectionColor;
                    box.SelectedText = word;
                    // Mono's box gives the new text the formatting before it.
                    box.Select(start, word.Length);
                    box.SelectionFont = font;
                    box.SelectionColor = color;
                    write(box.Rtf);
                }
            };
            blocks.Add(block);
        }

        /// <summary>The user clicked the link of a misspelling; its slide becomes current.</summary>
        public virtual void SpellingLinkClicked(object context, SpellingLinkClickedEventArgs e)
        {
            Slide slide = context as Slide;
            Shape shape = context is DecisionFeedback ? ((DecisionFeedback)context).Decision : context as Shape;
            if (shape != null)
                slide = shape.Slide;
            if (slide != null)
                CurrentSlide = slide;
        }

        #endregion

        #region Publishing

        public virtual void OnPublish(CancelPublishEventArgs e)
        {
        }

        public virtual bool ShowReviewResponsesWhenPassed
        {
            get { return true; }
        }

        public virtual bool ShowReviewResponsesWhenFailed
        {
            get { return true; }
        }

        /// <summary>Quiz settings for publishing; null when the project is no quiz.</summary>
        public virtual IQuizData QuizData
        {
            get { return null; }
        }

        /// <summary>Fills the properties handed to an automating program.</summary>
        public virtual void SetAutomationProperties(Hashtable props)
        {
            props["title"] = Title;
        }

        /// <summary>The whole project's description for the player.</summary>
        public virtual ccContent GetContentObject(IPublishService service)
        {
            ccContent content = service.Content;
            content.Title = Title;
            content.Display.Frame = PlayerTemplate.GetFrameObject();
            foreach (Scene scene in scenes)
                content.Scenes.Add(scene.GetSceneObject(service));
            return content;
        }

        #endregion

        #region Serialization

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("scenes", scenes);
            info.AddValue("title", title);
            info.AddValue("size", size);
            info.AddValue("primary", primary);
            info.AddValue("playertemplate", playerTemplate);
            info.AddValue("publishsettings", publishSettings);
            info.AddValue("passpercent", passPercent);
            info.AddValue("timelimit", timeLimit);
            info.AddValue("hastimelimit", hasTimeLimit);
            info.AddValue("promptfontname", promptFontName);
            info.AddValue("reportingname", reportingName);
        }

        public virtual void OnDeserialization(object sender)
        {
            scenes.Project = this;
            SetDefaultTheme();
        }

        public HistoryState Save()
        {
            return HistoryState.FromISerializable(this);
        }

        /// <summary>Puts back the project's own settings (the scenes and the player template keep their own history).</summary>
        public void Restore(HistoryState state)
        {
            PlayerTemplate template = playerTemplate;
            SetObjectData(state.Info);
            playerTemplate = template;
            MakeDirty();
        }

        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (scenes.Contains(currentScene))
                    CurrentScene = null;
            }
        }
    }
}
