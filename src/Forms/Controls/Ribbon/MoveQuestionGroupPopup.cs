/*
 * Builds a ribbon popup headed "Move Question Group" with one menu holding the move group up and
 * move group down commands, looked up by name. Disposing the popup also frees the menu.
 */
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Quizmaker.Forms.Controls.Ribbon
{
	/// <summary>
	/// Summary description for MoveQuestionGroupPopup.
	/// </summary>
	public class MoveQuestionGroupPopup : RibbonPopup
	{
		private RibbonMenu moveMenu;
		
		public MoveQuestionGroupPopup()
		{
			InitializeComponent();
		}
		
		#region designer
		private void InitializeComponent()
		{
			this.Items.Add(new RibbonPopupHeading("Move Question Group"));
			moveMenu = new RibbonMenu();
			
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("MoveGroupUp")));
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("MoveGroupDown")));
			
			Items.Add(moveMenu);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
			
			if( disposing && moveMenu != null )
			{
				moveMenu.Dispose();
				// Nulling the field lets a second Dispose call pass over the menu instead of
				// disposing it twice.
				moveMenu = null;
			}
		}
		#endregion
	}
}
