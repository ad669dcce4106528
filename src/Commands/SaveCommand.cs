using Zaldaren.Design;
using Zaldaren.Design.Commands;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Save the current project to disk.
	/// </summary>
	public class SaveCommand : Zaldaren.Design.Commands.SaveCommand
	{
		protected override void OnExecute(params object[] values)
		{
			// In dialog mode, the edit form's flags are flushed first, then the pending history is
			// committed and the question is recorded as one "Edit Question" entry before saving.
			if(Quizmaker.Quiz.InDialogMode)
			{
				if(View != Views.Slide)
					Quizmaker.MainForm.EditControl.NotifyViewChanging(); // To save the flags
				Quizmaker.Quiz.MainHistory.Commit();
				Quizmaker.Quiz.MainHistory.Add(Quizmaker.CurrentQuestion, "Edit Question");
			}
			base.OnExecute (values);
		}
	}
}
