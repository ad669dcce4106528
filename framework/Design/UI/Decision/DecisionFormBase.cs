using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Design.UI.Decision
{
    /// <summary>
    /// The question editor window: a ribbon with a Close chunk (OK, Cancel) first and a Preview
    /// chunk last on every tab, and the editor of the current question (EditControl) in Form
    /// view or the slide in Slide view. It is shown as a dialog; OK keeps the changes, Cancel
    /// gives DialogResult.Cancel so the caller can revert them.
    /// </summary>
    public class DecisionFormBase : MainFormBase
    {
        private const string CloseChunkXml = "<chunks><Close command='DecisionFormCloseChunk'><layout direction='Vertical'><button>AcceptChangesAndCloseItem</button><button>CancelChangesAndCloseItem</button></layout></Close></chunks>";
        private const string PreviewChunkXml = "<chunks><Preview command='DecisionFormPreviewChunk'><button>RibbonPreview</button></Preview><Proofing command='DecisionFormProofingChunk'><button>RibbonEditFormSpelling</button></Proofing></chunks>";
        private const string RibbonXml = "<ribbon><appmenu/><tabs><Home command='RibbonTabHome'/><Insert command='RibbonTabInsert'><Media command='RibbonChunkMedia'><button>RibbonPicture</button><button>RibbonMovie</button></Media></Insert><Design command='RibbonTabDesign'/></tabs></ribbon>";
        private const string SlideChecksXml = "<layout direction='Vertical'><checkbox>RibbonIncludeSlideInCount</checkbox><checkbox>RibbonShowSlideInReview</checkbox></layout>";
        private const string PropertiesTabXml = "<Properties command='RibbonTabProperties'>"
            + "<EditFormPropertiesDisplayGraded command='RibbonChunkEditFormPropertiesDisplayGraded'><layout direction='Vertical'><custom>RibbonFeedbackType</custom><custom>RibbonScoreType</custom><custom>RibbonShuffleType</custom></layout>" + SlideChecksXml + "</EditFormPropertiesDisplayGraded>"
            + "<EditFormPropertiesDisplaySurvey command='RibbonChunkEditFormPropertiesDisplaySurvey'><layout direction='Vertical'><custom>RibbonFeedbackTypeSurvey</custom><custom>RibbonShuffleTypeSurvey</custom><custom>RibbonUserMaySkipCombo</custom></layout>" + SlideChecksXml + "</EditFormPropertiesDisplaySurvey>"
            + "<EditFormPropertiesAttempts command='RibbonChunkEditFormPropertiesAttempts'><custom>RibbonAttempts</custom></EditFormPropertiesAttempts>"
            + "<EditFormPropertiesChoices command='RibbonChunkEditFormPropertiesChoices'><layout direction='Vertical'><button>RibbonAddChoiceOptions</button><button>RibbonRemoveChoiceOptions</button><button>RibbonAddHotspotChoice</button></layout></EditFormPropertiesChoices>"
            + "</Properties>";

        private static DecisionFormBase instance;

        private readonly Panel formPanel;
        private readonly ArrayList populatedTabs = new ArrayList();
        private DecisionBase editControl;
        private Stage stage;
        private bool isNew;

        public DecisionFormBase()
        {
            instance = this;
            formPanel = new Panel();
            formPanel.Dock = DockStyle.Fill;
            formPanel.AutoScroll = true;
            Controls.Add(formPanel);
            formPanel.BringToFront();
            Size = new Size(1220, 720);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
        }

        /// <summary>The editor window last made.</summary>
        public static DecisionFormBase Instance
        {
            get { return instance; }
        }

        /// <summary>Ends the grid edits in progress in the editor window, if there is one.</summary>
        public static void CommitGridList()
        {
            if (instance != null && instance.editControl != null)
                instance.editControl.CommitGridList();
        }

        /// <summary>The editor of the current question, shown in Form view; the previous one is disposed.</summary>
        public virtual DecisionBase EditControl
        {
            get { return editControl; }
            set
            {
                if (editControl == value)
                    return;
                if (editControl != null)
                {
                    editControl.MediaClick -= EditControlMediaClick;
                    formPanel.Controls.Remove(editControl);
                    editControl.Dispose();
                }
                editControl = value;
                if (editControl == null)
                    return;
                editControl.Dock = DockStyle.Fill;
                editControl.MediaClick += EditControlMediaClick;
                formPanel.Controls.Add(editControl);
                // The thumbnail follows the question's media as its command is updated.
                if (MediaCommand != null)
                {
                    MediaCommand.Changed -= MediaCommandChanged;
                    MediaCommand.Changed += MediaCommandChanged;
                }
                UpdateDecision();
            }
        }

        private void MediaCommandChanged(object sender, EventArgs e)
        {
            CommandBase media = (CommandBase)sender;
            if (editControl != null)
                editControl.SetMedia(media.Visible ? media.Image : null);
        }

        /// <summary>The command that shows the question's media thumbnail in the editor and runs when it is clicked.</summary>
        protected virtual CommandBase MediaCommand
        {
            get { return null; }
        }

        private void EditControlMediaClick(object sender, EventArgs e)
        {
            if (MediaCommand != null)
                MediaCommand.Execute();
        }

        /// <summary>Whether the question being edited was just inserted.</summary>
        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        /// <summary>Whether the focused text box has selected text to copy.</summary>
        public bool CanCopy
        {
            get
            {
                TextBoxBase box = ActiveControl as TextBoxBase;
                Control control = ActiveControl;
                while (box == null && control is ContainerControl)
                {
                    control = ((ContainerControl)control).ActiveControl;
                    box = control as TextBoxBase;
                }
                return box != null && box.SelectionLength > 0;
            }
        }

        /// <summary>The canvas of the Slide view; it shows the slide the slide view is given.</summary>
        public Stage Stage
        {
            get
            {
                if (stage == null)
                {
                    stage = new Stage();
                    stage.Dock = DockStyle.Fill;
                    stage.Slide = SlideView.Slide;
                    SlideView.Controls.Add(stage);
                    SlideView.Invalidated += delegate { if (stage.Slide != SlideView.Slide) stage.Slide = SlideView.Slide; };
                }
                return stage;
            }
        }

        /// <summary>Reloads the editor from the current question.</summary>
        public void UpdateDecision()
        {
            UpdateDecision(null);
        }

        /// <summary>Reloads the editor and the media thumbnail after a change in the history.</summary>
        public void UpdateDecision(HistoryEventArgs e)
        {
            if (editControl == null)
                return;
            editControl.UpdateDecision(e);
            CommandBase media = MediaCommand;
            if (media != null)
            {
                media.Update();
                editControl.SetMedia(media.Visible ? media.Image : null);
            }
        }

        /// <summary>Saves what is being edited before the view changes or the project is saved.</summary>
        public void NotifyViewChanging()
        {
            if (editControl != null)
                editControl.NotifyViewChanging();
            if (View == Views.Slide)
                SlideView.Commit();
        }

        /// <summary>The editor's caption names the question it edits (the program sets it), not the project file.</summary>
        public override void UpdateCaption()
        {
        }

        /// <summary>Checks the current decision; on a problem tells the user, shows the place and returns false.</summary>
        public bool ValidateDecision()
        {
            NotifyViewChanging();
            Slide slide = Project.CurrentSlide;
            IDecision decision = slide != null ? slide.Decision : null;
            if (decision == null)
                return true;
            DecisionValidationResult result = decision.Validate();
            if (result == DecisionValidationResult.Ok)
                return true;
            MessageBoxEx.ShowWarning(GetValidationMessage(decision, result));
            if (View != Views.FormView)
                View = Views.FormView;
            if (editControl != null)
                editControl.PerformValidationAction(result);
            return false;
        }

        /// <summary>The decision words its own failure (a results slide asks for its e-mail address).</summary>
        private static string GetValidationMessage(IDecision decision, DecisionValidationResult result)
        {
            Shapes.DecisionBase d = decision as Shapes.DecisionBase;
            if (result == DecisionValidationResult.NoChoices || d == null)
                return "Please enter at least one choice.";
            return d.ValidationNoCorrectChoice;
        }

        /// <summary>Keeps the changes and closes the editor; with validate, only when the question is complete.</summary>
        public virtual void DoOK(bool validate)
        {
            if (validate)
            {
                if (!ValidateDecision())
                    return;
            }
            else
            {
                NotifyViewChanging();
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shows the editor as a dialog. Shown again while its dialog is still open (a new question
        /// from the editor's menu when the question kept fails its check), it runs again inside
        /// that dialog, as Mono refuses a second ShowDialog of a form; that dialog then goes on.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            if (!Modal)
                return base.ShowDialog(owner);
            DialogResult closing = DialogResult;
            Control ownerControl = owner as Control;
            if (ownerControl != null)
                ownerControl.Enabled = false;
            DialogResult = DialogResult.None;
            Visible = true;
            while (DialogResult == DialogResult.None && Visible)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            if (ownerControl != null)
                ownerControl.Enabled = true;
            DialogResult result = DialogResult;
            DialogResult = closing;
            return result;
        }

        /// <summary>Closes the editor with DialogResult.Cancel; the caller reverts the changes.</summary>
        public virtual void DoCancel()
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>Form view shows the editor; the other views show the slide view.</summary>
        public override Views View
        {
            get { return base.View; }
            set
            {
                base.View = value;
                formPanel.Visible = value == Views.FormView;
                if (value == Views.FormView)
                    formPanel.BringToFront();
                else if (value == Views.Slide)
                    Stage.Parent.BringToFront();
            }
        }

        protected override XmlDocument GetRibbonXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(RibbonXml);
            return doc;
        }

        /// <summary>The XML of the decision's Properties tab (feedback, score, shuffle, attempts, choices).</summary>
        protected XmlDocument GetPropertiesTabXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(PropertiesTabXml);
            return doc;
        }

        protected override void PopulateRibbonTabs(XmlNode node)
        {
            base.PopulateRibbonTabs(node);
            foreach (RibbonTab tab in populatedTabs)
                DoPopulateRibbonChunks(tab, LoadChunks(PreviewChunkXml));
            populatedTabs.Clear();
        }

        /// <summary>Puts the Close chunk first on the tab; the Preview and Proofing chunks are put last once the tab is complete.</summary>
        protected override void AddChunksAfterCloseChunk(RibbonTab tab, XmlNode node)
        {
            int count = tab.Chunks.Count;
            DoPopulateRibbonChunks(tab, LoadChunks(CloseChunkXml));
            if (tab.Chunks.Count > count)
                tab.Chunks.SetChildIndex(tab.Chunks[tab.Chunks.Count - 1], 0);
            populatedTabs.Add(tab);
            base.AddChunksAfterCloseChunk(tab, node);
        }

        private static XmlNode LoadChunks(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK && editControl != null)
                editControl.NotifyViewChanging();
            base.OnClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (instance == this)
                instance = null;
            base.Dispose(disposing);
        }
    }
}
