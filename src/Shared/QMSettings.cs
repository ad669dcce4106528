using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Shared
{
	/// <summary>
	/// The program's settings. The static defaults read and write the settings object installed
	/// in Workspace.Settings, or a private one while none is installed.
	/// </summary>
	[System.Serializable]
	public class QMSettings : WorkspaceSettings
	{
		private static readonly QMSettings fallback = new QMSettings();

		private bool showAttemptsColumn = true;
		private Views editFormView = Views.FormView;
		private int newQuizTabIndex;
		private int quizPropertiesTabIndex;
		private int gradedQuestionTabIndex;
		private int surveyQuestionTabIndex;

		private static QMSettings Current
		{
			get
			{
				QMSettings settings = Workspace.Settings as QMSettings;
				return settings != null ? settings : fallback;
			}
		}

		/// <summary>Whether the question list shows the Attempts column for graded quizzes.</summary>
		public static bool DefaultShowAttemptsColumn
		{
			get { return Current.showAttemptsColumn; }
			set { Current.showAttemptsColumn = value; }
		}

		/// <summary>The view the question editor opens in.</summary>
		public static Views DefaultEditFormView
		{
			get { return Current.editFormView; }
			set { Current.editFormView = value; }
		}

		/// <summary>The tab last chosen in the New Quiz dialog: 0 graded quiz, 1 survey.</summary>
		public static int DefaultNewQuizTabIndex
		{
			get { return Current.newQuizTabIndex; }
			set { Current.newQuizTabIndex = value; }
		}

		/// <summary>The tab last shown in the quiz properties dialog.</summary>
		public static int DefaultQuizPropertiesTabIndex
		{
			get { return Current.quizPropertiesTabIndex; }
			set { Current.quizPropertiesTabIndex = value; }
		}

		/// <summary>The question type last chosen in the new graded question dialog.</summary>
		public static int DefaultGradedQuestionTabIndex
		{
			get { return Current.gradedQuestionTabIndex; }
			set { Current.gradedQuestionTabIndex = value; }
		}

		/// <summary>The question type last chosen in the new survey question dialog.</summary>
		public static int DefaultSurveyQuestionTabIndex
		{
			get { return Current.surveyQuestionTabIndex; }
			set { Current.surveyQuestionTabIndex = value; }
		}
	}
}
