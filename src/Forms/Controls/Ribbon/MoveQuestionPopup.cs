/*
 * Builds a ribbon popup, with no heading, whose one menu holds the commands for moving questions
 * up and down, looked up by name. Disposing the popup frees the menu too.
 */
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Quizmaker.Forms.Controls.Ribbon
{
	/// <summary>
	/// Summary description for MoveQuestionPopup.
	/// </summary>
	public class MoveQuestionPopup : RibbonPopup
	{
		private RibbonMenu moveMenu;
		
		public MoveQuestionPopup()
		{
			InitializeComponent();
		}
		
		#region designer
		private void InitializeComponent()
		{
			moveMenu = new RibbonMenu();
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("MoveQuestionsUp")));
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("MoveQuestionsDown")));
			
			Items.Add(moveMenu);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
			
			if( disposing && moveMenu != null )
			{
				moveMenu.Dispose();
				// Once the field is null, a later Dispose call leaves the menu alone.
				moveMenu = null;
			}
		}
		#endregion
	}
}
