using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Forms;
using StockImages = Zaldaren.Quizmaker.Shared.Resources.SharedImages;
using CoreCommand = Zaldaren.Design.Commands.Command;

namespace Zaldaren.Quizmaker.Commands
{
	public class NewCommand : BaseCommand
	{
		#region Constructor

		internal NewCommand()
		{
			this.Text = "&New...";
			this.Tooltip = "New (Ctrl+N)|Create a new quiz.";
			this.Shortcut = Shortcut.CtrlN;
			this.Image = Shared.Resources.GetSharedImage(StockImages.New);
			this.TrackChanges = false;
		}

		#endregion

		#region OnExecute

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">The values.</param>
		protected override void OnExecute(params object[] values)
		{
			// A non-empty string argument skips the dialog and creates the quiz from that path.
			// Otherwise the dialog supplies the path, size, tab and title, and a cancel aborts.
			string path = string.Empty;
			string title = string.Empty;
			Size size = Workspace.Settings.DefaultProjectSize;

			int newQuizTab = Shared.QMSettings.DefaultNewQuizTabIndex;
			// Get the path from the parameters, if available
			if(values == null || values.Length == 0 || !(values[0] is string) || values[0].ToString().Length == 0)
			{
				// Must select path / size
				if(!NewQuizDialog.ShowNewQuizDialog(ref path, ref size, ref newQuizTab, ref title))
					return;
			}
			else // Use the path
			{
				path = values[0].ToString();
			}

			// Save new tab page
			Shared.QMSettings.DefaultNewQuizTabIndex = newQuizTab;

			// Update the form so that the dialog is out of sight
			Quizmaker.MainForm.Refresh();

			// Save existing project if there is one.
			if(CoreCommand.Save())
			{
				// The old project file is released before the new project replaces it.
				if(ProjectFile.Current != null)
				{
					ProjectFile.Current.Dispose();
					ProjectFile.Current = null;
        }
				bool success = false;

				// Create the project using the size parameter
				if( path.Length == 0)
					success = BaseCommand.MainForm.NewProject(size);
				// Create using the path
				else
					success = BaseCommand.MainForm.NewProject(path);
              
				if(success)
				{
					// Tab 1 of the new-quiz dialog means survey. Surveys start with feedback
					// turned off.
					Quizmaker.Quiz.Quizproject.Properties.IsSurvey = (newQuizTab == 1);
					if(title.Length > 0)
						Quizmaker.Quiz.Quizproject.Properties.Title = title;
					if(Quizmaker.Quiz.Quizproject.Properties.IsSurvey)
						Quizmaker.Quiz.Quizproject.Properties.DefaultProvideFeedback = false;
					// These settings make the new quiz: no undo step, no unsaved change.
					Quizmaker.Quiz.MainHistory.Clear();
					Quizmaker.Quiz.IsDirty = false;
					Quizmaker.View = Views.Results;
				}
			}
		}

		#endregion

		#region OnUpdate

		/// <summary>
		/// Override this method to provide updates for
		/// the enabled and visible properties.
		/// </summary>
		protected override void OnUpdate()
		{
			// Disabled when automated, and while a question edit dialog is open; hidden whenever
			// disabled.
			this.Enabled = !Automated;
			// If we're in dialog mode, don't let them make a new quiz!
			if( Quizmaker.Quiz != null && Quizmaker.Quiz.InDialogMode)
				this.Enabled = false;

			this.Visible = this.Enabled;
		}

		#endregion
	}
}
