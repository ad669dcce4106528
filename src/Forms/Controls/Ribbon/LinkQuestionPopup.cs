/*
 * Builds a ribbon popup headed "Lock Question" whose one menu holds five link commands, each
 * looked up by name through Command.GetCommand. Disposing the popup also frees that menu.
 */
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Quizmaker.Forms.Controls.Ribbon
{
	/// <summary>
	/// Summary description for LinkQuestionPopup.
	/// </summary>
	public class LinkQuestionPopup : RibbonPopup
	{
		private RibbonMenu moveMenu;
		
		public LinkQuestionPopup()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Items.Add(new RibbonPopupHeading("Lock Question"));
			moveMenu = new RibbonMenu();
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("LinkQuestionAbove")));
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("LinkQuestionBelow")));
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("LinkTopGroup")));
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("LinkBottomGroup")));
			moveMenu.Items.Add (new RibbonMenuItem(Command.GetCommand("RemoveLink")));
			Items.Add(moveMenu);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
			
			if( disposing && moveMenu != null )
			{
				moveMenu.Dispose();
				// Clearing the field makes a repeated Dispose call skip the menu that was already
				// disposed.
				moveMenu = null;
			}
		}
	}
}
