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
			"<layout direction=\"Vertical\"><button>RibbonDeleteItem</button><button>RibbonMoveItem</button><button>RibbonConnectQuestion</button></layout></Edit>" +
			"<Group command=\"RibbonChunkRandomize\"><button>RibbonShuffleQuestions</button>" +
			"<layout direction=\"Vertical\"><button>RibbonIncludeCountLabel</button><custom>RibbonIncludeCount</custom><button>RibbonMoveQuestionGroup</button></layout></Group>" +
			"<Results command=\"RibbonChunkResults\"><button>RibbonShowResults</button>" +
			"<layout direction=\"Vertical\"><button>RibbonEditPassResult</button><button>RibbonEditFailResult</button><button>RibbonEditSurveyResult</button></layout></Results>" +
			"<Quiz command=\"RibbonChunkQuiz\"><button>RibbonQuizProperties</button><button>RibbonPreview</button><button>RibbonPublish</button></Quiz>" +
			"<Proofing command=\"RibbonChunkMainFormProofing\"><button>RibbonSpelling</button></Proofing>" +
			"</Home></tabs></ribbon>";

		private quizView quizView;
		private EditQuestionForm editQuestionForm;
		private DecisionBase editControl;
		private ProjectFile projectFile;
		private bool freeze;
		private bool importing;

		public QMMainForm()
		{
			InitializeComponent();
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
			this.ClientSize = new Size(800, 600);
			this.Name = "QMMainForm";
			this.Text = Application.ProductName;
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				WatchProjectFile(null);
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
		/// Rebuilds the question list from the current quiz, unless the form is frozen.
		/// </summary>
		public void UpdateQuestionList()
		{
			if (!freeze)
				quizView.UpdateQuestionList();
		}

		public override void UpdateCaption()
		{
			if (!importing)
				base.UpdateCaption();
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
				WatchProjectFile(ProjectFile.Current);
				UpdateCaption();
				UpdateQuestionList();
			}
			return success;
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
	}
}
