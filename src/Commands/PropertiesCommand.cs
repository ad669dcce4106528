using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Commands;

using StockImages = Zaldaren.Quizmaker.Shared.Resources.SharedImages;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Edit the properties of the project.
	/// </summary>
	public class PropertiesCommand : BaseCommand
	{
		#region Constructor

		internal PropertiesCommand()
		{
			this.Text = "Quiz &Properties";
			this.Tooltip = "Quiz Properties|Edit the properties of this quiz.";
			this.Shortcut = Shortcut.None;
			this.Enabled = false;
			this.Visible = true;
			this.Events = ProjectEvent.ProjectLoaded | ProjectEvent.ProjectChanged;
			this.Image = Shared.Resources.GetSharedImage(StockImages.QuizProperties);
			this.TrackChanges = false;
		}

		#endregion

		#region OnExecute

		/// <summary>
		/// A leading int argument opens the dialog on that tab and leaves the remembered default
		/// unchanged; otherwise the last tab the user left open is stored for next time.
		/// </summary>
		protected override void OnExecute(params object[] values)
		{
			// Get the quiz tab index
			int tabIndex = Shared.QMSettings.DefaultQuizPropertiesTabIndex;
			bool saveIndex = true;
			if(values != null && values.Length > 0 && values[0] is int)
			{
				saveIndex = false;
				tabIndex = (int)values[0];
			}
			
			// Show the properties dialog
			Forms.Properties.ShowPropertiesDialog(Quizmaker.Quiz, ref tabIndex);

			if(saveIndex)
			{
				Shared.QMSettings.DefaultQuizPropertiesTabIndex = tabIndex;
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
			this.Enabled = Quizmaker.Quiz != null;
			// Hidden on the start view, and disabled whenever no quiz is loaded.
			this.Visible = BaseCommand.View != Views.Start;
		}

		#endregion
	}
}
