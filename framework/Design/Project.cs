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

        /// <summary>Whether any slide branches to another one instead of going on in order.</summary>
        public bool HasBranching
        {
            get { return false; } // PENDING(job 22): branches of decisions and triggers.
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

        /// <summary>True when the layout is used by no slide and may be purged.</summary>
        public bool IsLayoutUnused(BaseLayout layout)
        {
            return GetLayoutUseCount(layout, UseCountReason.Purge) <= 0;
        }

        public virtual bool CanAddContent(Placeholder placeHolder, PlaceholderType placeHolderType)
        {
            return placeHolder != null && placeHolder.PlaceholderType == placeHolderType;
        }

        /// <summary>Fills a placeholder with new content of the given type.</summary>
        public virtual void AddContent(Placeholder placeHolder, PlaceholderType placeHolderType)
        {
            // PENDING(job 10): the media dialogs that make the content.
        }

        public virtual void AddDecision(Placeholder placeHolder)
        {
            // PENDING(job 5): the decision gallery.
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
            // PENDING(job 20): the slides' text blocks.
        }

        /// <summary>The user clicked the link of a misspelling; its slide becomes current.</summary>
        public virtual void SpellingLinkClicked(object context, SpellingLinkClickedEventArgs e)
        {
            Slide slide = context as Slide;
            Shape shape = context as Shape;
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
        }

        public HistoryState Save()
        {
            return HistoryState.FromISerializable(this);
        }

        /// <summary>Puts back the project's own settings (the scenes keep their own history).</summary>
        public void Restore(HistoryState state)
        {
            SetObjectData(state.Info);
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
