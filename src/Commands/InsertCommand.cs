/*
 * Shows an insert context menu at the mouse pointer. The menu object is created once in the
 * constructor and reused on every run. Execution requires a current question and takes the
 * anchoring control as its first argument. The command is enabled and shown only with a quiz open
 * in the slide or results view, and it refreshes on slide changes.
 */
using System.Windows.Forms;

using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Commands
{
	public class InsertCommand : BaseCommand
	{
		#region Private Variables

		private Zaldaren.Windows.Forms.CommandContextMenu menu;

		#endregion

		#region Constructor

		internal InsertCommand()
		{
			this.Text = "&Insert";
			this.Tooltip = "Insert an object";
			this.Shortcut = Shortcut.None;
			this.Events = ProjectEvent.SlideChange;

			this.menu = new Zaldaren.Windows.Forms.CommandContextMenu();
		}

		#endregion

		#region OnExecute

		protected override void OnExecute(params object[] values)
		{
			if(Quizmaker.CurrentQuestion != null)
			{
				// The first argument must be the control the menu is shown against.
				Control sender = values[0] as Control;

				Command.ShowCommandContextMenu(menu, sender);
			}
		}

		#endregion

		#region OnUpdate

		protected override void OnUpdate()
		{
			this.Enabled = Quizmaker.Quiz != null && (Quizmaker.View == Views.Slide || Quizmaker.View == Views.Results);
			this.Visible = this.Enabled;
		}

		#endregion

	}
}
