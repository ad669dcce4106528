using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Design;
using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Quizmaker.Forms;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker
{
	/// <summary>
	/// The main window: the ribbon above the question list (quizView). It makes the quizzes, and
	/// keeps the question editor and its edit control between editing sessions.
	/// </summary>
	public class QMMainForm : MainFormBase
	{
		/// <summary>
		/// The main window's ribbon: the application menu and the Home tab.
		/// </summary>
		private const string RibbonXml =
			"<ribbon><appmenu>" +
			"<menuitem groupname=\"file\">New</menuitem><menuitem groupname=\"file\">Open</menuitem>" +
			"<menuitem groupname=\"file\">Save</menuitem><menuitem groupname=\"file\">SaveAs</menuitem>" +
			"<menuitem groupname=\"file\">Close</menuitem>" +
			"<menuitem groupname=\"quiz\">RibbonQuizProperties</menuitem><menuitem groupname=\"quiz\">RibbonPublish</menuitem>" +
			"</appmenu><tabs><Home command=\"RibbonTabHome\">" +
			"<Insert command=\"RibbonChunkInsert\"><button>RibbonInsertGraded</button><button>RibbonInsertSurvey</button>" +
			"<layout direction=\"Vertical\"><button>RibbonInsertBlankSlide</button><button>RibbonInsertQuestionGroup</button><button>RibbonImportQuestions</button></layout></Insert>" +
			"<Edit command=\"RibbonChunkEdit\"><button>RibbonEditQuestion</button>" +
			"<layout direction=\"Vertical\"><button>RibbonDeleteItem</button><button>RibbonMoveItem</button><button>RibbonConnectQuestion</button></layout><layout direction=\"Vertical\"><button>Undo</button><button>Redo</button></layout></Edit>" +
			"<Group command=\"RibbonChunkRandomize\"><button>RibbonShuffleQuestions</button>" +
			"<layout direction=\"Vertical\"><button>RibbonIncludeCountLabel</button><custom>RibbonIncludeCount</custom><button>RibbonMoveQuestionGroup</button></layout></Group>" +
			"<Results command=\"RibbonChunkResults\"><dropdown command=\"RibbonShowResults\">" +
			"<button>RibbonEditPassResult</button><button>RibbonEditFailResult</button><button>RibbonEditSurveyResult</button></dropdown></Results>" +
			"<Quiz command=\"RibbonChunkQuiz\"><button>RibbonQuizProperties</button><layout direction=\"Vertical\"><button>RibbonPreview</button><button>RibbonPreviewSelectSlide</button></layout><button>RibbonPublish</button></Quiz>" +
			"<Proofing command=\"RibbonChunkMainFormProofing\"><button>RibbonSpelling</button></Proofing>" +
			"</Home></tabs></ribbon>";

		private quizView quizView;
		private EditQuestionForm editQuestionForm;
		private DecisionBase editControl;
		private ProjectFile projectFile;
		private bool freeze;
		private bool importing;

		private Windows.Forms.CommandBase slideNumber;

		public QMMainForm()
		{
			InitializeComponent();
			// The status text shows the SlideNumber command's text.
			slideNumber = Design.Commands.Command.GetCommand("SlideNumber");
			if (slideNumber != null)
				slideNumber.Changed += new EventHandler(slideNumber_Changed);
		}

		private void slideNumber_Changed(object sender, EventArgs e)
		{
			StatusText = slideNumber.Visible ? slideNumber.Text : string.Empty;
		}

		private void InitializeComponent()
		{
			this.quizView = new quizView();
			this.SuspendLayout();
			this.quizView.Dock = DockStyle.Fill;
			this.quizView.Name = "quizView";
			this.Controls.Add(this.quizView);
			// In front, so the ribbon and status bar dock first and the list fills the rest.
			this.quizView.BringToFront();
			this.ClientSize = new Size(1180, 720);
			this.Name = "QMMainForm";
			this.Text = Application.ProductName;
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				WatchProjectFile(null);
				if (slideNumber != null)
					slideNumber.Changed -= new EventHandler(slideNumber_Changed);
				if (editQuestionForm != null)
				{
					editQuestionForm.Dispose();
					editQuestionForm = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The question editor; made on first use by Quizmaker.EditQuestion and kept hidden between
		/// sessions.
		/// </summary>
		public EditQuestionForm EditQuestionForm
		{
			get { return editQuestionForm; }
			set { editQuestionForm = value; }
		}

		/// <summary>
		/// The editor for the current question's type, made by Quizmaker.CreateControl.
		/// </summary>
		public DecisionBase EditControl
		{
			get { return editControl; }
			set { editControl = value; }
		}

		/// <summary>
		/// While frozen the question list is not rebuilt; unfreezing rebuilds it once.
		/// </summary>
		public bool Freeze
		{
			get { return freeze; }
			set
			{
				if (freeze == value)
					return;
				freeze = value;
				if (!freeze)
					UpdateQuestionList();
			}
		}

		/// <summary>
		/// True while questions are imported: the source quiz is then briefly the current project,
		/// and the caption keeps showing the quiz being edited.
		/// </summary>
		public bool Importing
		{
			get { return importing; }
			set { importing = value; }
		}

		public GridList QuestionList
		{
			get { return quizView.QuestionList; }
		}

		/// <summary>
		/// The questions selected in the list; an empty array when none is.
		/// </summary>
		public Question[] QuestionListSelectedQuestions
		{
			get { return quizView.SelectedQuestions; }
		}

		/// <summary>
		/// Rebuilds the question list from the current quiz, unless the form is frozen; the
		/// commands that follow the list's selection are updated.
		/// </summary>
		public void UpdateQuestionList()
		{
			if (freeze)
				return;
			quizView.UpdateQuestionList();
			Design.Commands.Command.NotifyCurrentSlideChanged();
		}

		public override void UpdateCaption()
		{
			if (!importing)
				base.UpdateCaption();
		}

		/// <summary>
		/// An unsaved quiz is offered for saving first; Cancel keeps the window open.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!e.Cancel && !Design.Commands.Command.Save())
				e.Cancel = true;
			base.OnFormClosing(e);
		}

		protected override ProjectFile CreateProjectFile()
		{
			return new Quiz();
		}

		/// <summary>
		/// Makes a new quiz of the default slide size.
		/// </summary>
		public bool NewProject()
		{
			return NewProject(Workspace.Settings.DefaultProjectSize);
		}

		public override bool NewProject(Size size)
		{
			return ProjectChanged(base.NewProject(size));
		}

		public override bool NewProject(string path)
		{
			return ProjectChanged(base.NewProject(path));
		}

		public override bool OpenProject(string path)
		{
			return ProjectChanged(base.OpenProject(path));
		}

		/// <summary>
		/// After a quiz was made or opened: the caption follows its unsaved changes, and the list
		/// shows it.
		/// </summary>
		private bool ProjectChanged(bool success)
		{
			if (success)
			{
				View = Views.Edit;
				WatchProjectFile(ProjectFile.Current);
				UpdateCaption();
				UpdateQuestionList();
				// Every command, as the project events went out before the view and the list followed.
				Design.Commands.Command.UpdateAll();
			}
			return success;
		}

		/// <summary>
		/// A file that is no quiz is refused with the program's own message.
		/// </summary>
		protected override void ShowOpenError(string path)
		{
			MessageBoxEx.ShowWarning(string.Format(Shared.Resources.GetString(Shared.Resources.SharedStrings.Msg_QuizCannotBeOpened), path));
		}

		/// <summary>
		/// After the quiz is closed the list is empty.
		/// </summary>
		public override void CloseProject()
		{
			base.CloseProject();
			WatchProjectFile(null);
			UpdateQuestionList();
			Design.Commands.Command.Notify(Design.Commands.ProjectEvent.QuizCloseEvent);
		}

		private void WatchProjectFile(ProjectFile file)
		{
			if (projectFile != null)
				projectFile.DirtyChanged -= new EventHandler(projectFile_DirtyChanged);
			projectFile = file;
			if (projectFile != null)
				projectFile.DirtyChanged += new EventHandler(projectFile_DirtyChanged);
		}

		private void projectFile_DirtyChanged(object sender, EventArgs e)
		{
			UpdateCaption();
		}

		protected override XmlDocument GetRibbonXml()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(RibbonXml);
			return doc;
		}

		/// <summary>The application menu's Options show the program's own options.</summary>
		protected override void OnShowOptions(EventArgs e)
		{
			Forms.Options.AppOptions.Show(ProjectFile.Current != null ? ProjectFile.Current.Project : null);
		}
	}
}
