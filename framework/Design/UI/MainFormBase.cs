using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Windows.Forms;
using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI
{
    /// <summary>
    /// Base of the design program's main windows (the main form and the question editor): the
    /// current view, the slide view, the status bar with its progress bar, the caption, and
    /// making or opening the project, and the ribbon with its application menu, made from XML:
    /// &lt;ribbon&gt;&lt;appmenu&gt;&lt;menuitem groupname="..."&gt;Command&lt;/menuitem&gt;...&lt;/appmenu&gt;
    /// &lt;tabs&gt;&lt;Home command="TabCommand"&gt;chunks (see RibbonTab.AddChunks)&lt;/Home&gt;...&lt;/tabs&gt;&lt;/ribbon&gt;.
    /// The window's place, the ribbon's state and the workspace settings are kept between runs.
    /// </summary>
    public class MainFormBase : BaseForm
    {
        private static MainFormBase current;

        private Views view = Views.Start;
        private SlideView slideView;
        private PreviewView previewView;
        private int suspendCount;
        private readonly StatusStrip statusStrip;
        private readonly ToolStripStatusLabel statusLabel;
        private readonly StatusProgressBar progressBar;
        private readonly SR.Ribbon ribbon;

        /// <summary>The bottom group of the application menu with the button that ends the program.</summary>
        protected readonly Control exitbuttongroup;

        public MainFormBase()
        {
            ribbon = new SR.Ribbon();
            ribbon.ApplicationMenu.OptionsButtonClick += delegate { ShowOptions(); };
            ribbon.ApplicationMenu.ExitButtonClick += delegate { Close(); };
            FlowLayoutPanel group = new FlowLayoutPanel();
            group.AutoSize = true;
            Button exit = new Button();
            exit.Text = "Exit " + Application.ProductName;
            exit.AutoSize = true;
            exit.Click += delegate { Application.Exit(); };
            group.Controls.Add(exit);
            exitbuttongroup = group;
            Controls.Add(ribbon);
            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            statusLabel.Spring = true;
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            progressBar = new StatusProgressBar();
            progressBar.Visible = false;
            statusStrip.Items.Add(statusLabel);
            statusStrip.Items.Add(progressBar);
            Controls.Add(statusStrip);
            if (current == null)
                current = this;
        }

        /// <summary>The form commands work on: the main form, or the editor while it is open.</summary>
        public static MainFormBase Current
        {
            get { return current; }
            set
            {
                if (current == value)
                    return;
                current = value;
                // The commands that follow the view now follow this form's.
                Command.Notify(ProjectEvent.ViewChanged);
            }
        }

        /// <summary>The view shown; setting it updates the commands that follow the view.</summary>
        public virtual Views View
        {
            get { return view; }
            set
            {
                if (view == value)
                    return;
                view = value;
                if (slideView != null)
                    slideView.Visible = view == Views.Slide || view == Views.Master;
                if (previewView != null)
                    previewView.Visible = view == Views.Preview;
                Command.Notify(ProjectEvent.ViewChanged);
            }
        }

        /// <summary>The slide view, made on first use by CreateSlideViewInstance.</summary>
        public SlideView SlideView
        {
            get
            {
                if (slideView == null)
                {
                    slideView = CreateSlideViewInstance();
                    slideView.Visible = view == Views.Slide || view == Views.Master;
                    Controls.Add(slideView);
                    slideView.BringToFront();
                }
                return slideView;
            }
        }

        /// <summary>The view that plays the preview, made on first use; shown in the Preview view.</summary>
        public PreviewView PreviewView
        {
            get
            {
                if (previewView == null)
                {
                    previewView = new PreviewView();
                    previewView.Dock = DockStyle.Fill;
                    previewView.Visible = view == Views.Preview;
                    Controls.Add(previewView);
                    previewView.BringToFront();
                }
                return previewView;
            }
        }

        protected virtual SlideView CreateSlideViewInstance()
        {
            return new SlideView();
        }

        /// <summary>The progress bar of the status bar; hidden until a long task shows it.</summary>
        public StatusProgressBar ProgressBar
        {
            get { return progressBar; }
        }

        /// <summary>The text at the left of the status bar.</summary>
        public string StatusText
        {
            get { return statusLabel.Text; }
            set { statusLabel.Text = value; }
        }

        /// <summary>Stops layout and drawing until the matching Resume (calls nest).</summary>
        public virtual void Suspend()
        {
            if (suspendCount++ == 0)
                SuspendLayout();
        }

        public virtual void Resume()
        {
            if (suspendCount == 0)
                return;
            if (--suspendCount == 0)
            {
                ResumeLayout(true);
                Invalidate(true);
            }
        }

        /// <summary>Shows the project's file name and the program's name in the caption.</summary>
        public virtual void UpdateCaption()
        {
            ProjectFile file = ProjectFile.Current;
            if (file == null)
            {
                Text = Application.ProductName;
                return;
            }
            string name = string.IsNullOrEmpty(file.FileName) ? "Untitled" : Path.GetFileNameWithoutExtension(file.FileName);
            Text = name + (file.IsDirty ? "*" : string.Empty) + " - " + Application.ProductName;
        }

        /// <summary>Makes the project file the program works on; the framework has none of its own.</summary>
        protected virtual ProjectFile CreateProjectFile()
        {
            throw new NotSupportedException("The program must say which project file it makes.");
        }

        /// <summary>Makes a new project of the given slide size, with no unsaved changes yet, and makes it current.</summary>
        public virtual bool NewProject(Size size)
        {
            ProjectFile file = CreateProjectFile();
            if (!file.Create())
                return false;
            file.Project.Size = size;
            file.IsDirty = false;
            return SetProject(file);
        }

        /// <summary>Makes a new project from the project or template file at the path.</summary>
        public virtual bool NewProject(string path)
        {
            ProjectFile file = CreateProjectFile();
            if (!file.Create() || !file.LoadFromFile(path))
                return false;
            return SetProject(file);
        }

        /// <summary>Opens the project file at the path and makes it current.</summary>
        public virtual bool OpenProject(string path)
        {
            ProjectFile file = CreateProjectFile();
            if (!file.LoadFromFile(path, true))
            {
                ShowOpenError(path);
                return false;
            }
            return SetProject(file);
        }

        /// <summary>Tells the user that the file at the path could not be opened.</summary>
        protected virtual void ShowOpenError(string path)
        {
            MessageBox.Show(this, string.Format("The file {0} could not be opened.", path), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Closes the current project; the window then shows none.</summary>
        public virtual void CloseProject()
        {
            if (ProjectFile.Current != null)
                ProjectFile.Current.Close();
            View = Views.Start;
            UpdateCaption();
            Command.UpdateAll();
        }

        private bool SetProject(ProjectFile file)
        {
            if (ProjectFile.Current != null && ProjectFile.Current != file)
                ProjectFile.Current.Dispose();
            ProjectFile.Current = file;
            if (file.Project.Scenes.Count > 0)
                Project.CurrentScene = file.Project.Scenes[0];
            UpdateCaption();
            Command.Notify(ProjectEvent.Projects | ProjectEvent.ProjectOpened | ProjectEvent.ProjectLoaded);
            return true;
        }

        /// <summary>Shows the application options (the application menu's Options button).</summary>
        public void ShowOptions()
        {
            OnShowOptions(EventArgs.Empty);
        }

        protected virtual void OnShowOptions(EventArgs e)
        {
            Options.AppOptions.Show(new Options.AppOptions(ProjectFile.Current != null ? ProjectFile.Current.Project : null));
        }

        /// <summary>The caption of the window.</summary>
        public string WindowText
        {
            get { return Text; }
            set { Text = value; }
        }

        public SR.ApplicationMenu ApplicationMenu
        {
            get { return ribbon.ApplicationMenu; }
        }

        public bool RibbonMinimized
        {
            get { return ribbon.Minimized; }
            set { ribbon.Minimized = value; }
        }

        /// <summary>The ribbon's XML (see the class summary); null for a window without a ribbon.</summary>
        protected virtual XmlDocument GetRibbonXml()
        {
            return null;
        }

        /// <summary>Adds a tab for each child element of the node, named by its "command" attribute.</summary>
        protected virtual void PopulateRibbonTabs(XmlNode node)
        {
            foreach (XmlNode tabNode in node.ChildNodes)
            {
                XmlAttribute name = tabNode.Attributes == null ? null : tabNode.Attributes["command"];
                CommandBase command = name == null ? null : Command.GetCommand(name.Value);
                if (command == null)
                    continue;
                RibbonTab tab = new RibbonTab(command);
                AddChunksAfterCloseChunk(tab, tabNode);
                DoPopulateRibbonChunks(tab, tabNode);
                AddChunksBeforePreviewChunk(tab, tabNode);
                ribbon.Tabs.Add(tab);
            }
        }

        /// <summary>Lets a window put chunks of its own before a tab's chunks.</summary>
        protected virtual void AddChunksAfterCloseChunk(RibbonTab tab, XmlNode node)
        {
        }

        /// <summary>Lets a window put chunks of its own after a tab's chunks.</summary>
        protected virtual void AddChunksBeforePreviewChunk(RibbonTab tab, XmlNode node)
        {
        }

        protected void DoPopulateRibbonChunks(RibbonTab tab, XmlNode node)
        {
            tab.AddChunks(node);
        }

        /// <summary>Adds a menu item for each "menuitem" element; a new groupname starts a new group.</summary>
        protected virtual void PopulateApplicationMenu(XmlNode node)
        {
            foreach (XmlNode item in node.SelectNodes("menuitem"))
            {
                CommandBase command = Command.GetCommand(item.InnerText.Trim());
                if (command == null)
                    continue;
                XmlAttribute groupName = item.Attributes["groupname"];
                RibbonMenuItem menuItem = new RibbonMenuItem(command);
                menuItem.GroupName = groupName == null ? string.Empty : groupName.Value;
                ApplicationMenu.Items.Add(menuItem);
            }
            ApplicationMenu.SpecialItems.Add(exitbuttongroup);
        }

        private string StateFile
        {
            get
            {
                string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zaldaren"), Application.ProductName);
                return Path.Combine(folder, GetType().Name + ".xml");
            }
        }

        /// <summary>Restores the window's place and the ribbon's state; xd is null on the first run.</summary>
        protected virtual void SetState(XmlDocument xd)
        {
            if (xd == null)
                return;
            XmlNode bounds = Zaldaren.Xml.XmlHelper.GetChildNode(xd.DocumentElement, "bounds");
            if (bounds != null)
            {
                string[] b = bounds.InnerText.Split(',');
                if (b.Length == 4)
                    Bounds = new Rectangle(int.Parse(b[0]), int.Parse(b[1]), int.Parse(b[2]), int.Parse(b[3]));
            }
            XmlNode state = Zaldaren.Xml.XmlHelper.GetChildNode(xd.DocumentElement, "windowstate");
            if (state != null && state.InnerText == FormWindowState.Maximized.ToString())
                WindowState = FormWindowState.Maximized;
            XmlNode minimized = Zaldaren.Xml.XmlHelper.GetChildNode(xd.DocumentElement, "ribbonminimized");
            if (minimized != null)
                RibbonMinimized = minimized.InnerText != "0";
        }

        private void SaveState()
        {
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<state/>");
            doc.DocumentElement.AppendChild(doc.CreateElement("bounds")).InnerText = string.Format("{0},{1},{2},{3}", bounds.X, bounds.Y, bounds.Width, bounds.Height);
            doc.DocumentElement.AppendChild(doc.CreateElement("windowstate")).InnerText = WindowState.ToString();
            doc.DocumentElement.AppendChild(doc.CreateElement("ribbonminimized")).InnerText = RibbonMinimized ? "1" : "0";
            Directory.CreateDirectory(Path.GetDirectoryName(StateFile));
            doc.Save(StateFile);
        }

        protected override void OnLoad(EventArgs e)
        {
            // A dialog shown again (the question editor) loads again; its ribbon is made once.
            XmlDocument ribbonXml = ribbon.Tabs.Count == 0 ? GetRibbonXml() : null;
            if (ribbonXml != null)
            {
                XmlNode menu = ribbonXml.DocumentElement.SelectSingleNode("appmenu");
                if (menu != null)
                    PopulateApplicationMenu(menu);
                XmlNode tabs = ribbonXml.DocumentElement.SelectSingleNode("tabs");
                if (tabs != null)
                    PopulateRibbonTabs(tabs);
            }
            ribbon.Visible = ribbon.Tabs.Count > 0;
            Command.UpdateAll();
            XmlDocument state = null;
            if (File.Exists(StateFile))
            {
                try
                {
                    state = new XmlDocument();
                    state.Load(StateFile);
                }
                catch (XmlException)
                {
                    state = null;
                }
            }
            SetState(state);
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            try
            {
                SaveState();
                Workspace.Settings.Save();
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            base.OnClosed(e);
        }

        /// <summary>Runs the command of a shortcut key, except the editing keys of a text box and the Delete key of a grid that has the focus.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (base.ProcessCmdKey(ref msg, keyData))
                return true;
            Control focused = ActiveControl;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                focused = ((ContainerControl)focused).ActiveControl;
            Keys[] editing = { Keys.Delete, Keys.Control | Keys.Z, Keys.Control | Keys.Y, Keys.Control | Keys.X, Keys.Control | Keys.C, Keys.Control | Keys.V, Keys.Control | Keys.A };
            if ((focused is TextBoxBase && Array.IndexOf(editing, keyData) >= 0) || (focused is GridList && keyData == Keys.Delete))
                return false;
            return Command.ExecuteShortcut(keyData);
        }

        /// <summary>Redraws the window and its controls in the current colors.</summary>
        protected void UpdateRegion()
        {
            Invalidate(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (current == this)
                current = null;
            base.Dispose(disposing);
        }
    }
}
