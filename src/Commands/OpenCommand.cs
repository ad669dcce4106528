using Zaldaren.Design.Commands;

namespace Zaldaren.Quizmaker.Commands
{
	public class OpenCommand : Zaldaren.Design.Commands.OpenCommand
	{
		#region OnUpdate

		/// <summary>
		/// Override this method to provide updates for
		/// the enabled and visible properties.
		/// </summary>
		protected override void OnUpdate()
		{
			base.OnUpdate ();
			// Opening another quiz is blocked while a question edit dialog is open.
			if(this.Enabled && Quizmaker.Quiz != null)
				this.Enabled = !Quizmaker.Quiz.InDialogMode ;
		}

		#endregion
	}
}
