using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI;
using Zaldaren.Windows.Forms;

using StockImages = Zaldaren.Quizmaker.Shared.Resources.SharedImages;
using SandRibbon = Divelements.SandRibbon;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Undo the last change made by the user.
	/// </summary>
	public class UndoCommand : Zaldaren.Design.Commands.UndoCommand
	{

  #region OnExecute

		/// <summary>
		/// Override this method to supply execution
		/// functionality.
		/// </summary>
		protected override void OnExecute(params object[] values)
		{
			// When undoing a results-view edit inside an open transaction, pending grid-list edits
			// are committed first, unless a rich text box owns the undo binding.
			if(BaseCommand.View==Views.Results && Quizmaker.Quiz.InDialogMode && BaseCommand.History.InTransaction)
			{ 
				PlainRichTextBox Control = Zaldaren.Design.UI.Ribbon.FormatterContext.UndoRedoBinding as PlainRichTextBox;
				if(Control==null)
					Quizmaker.MainForm.EditQuestionForm.EditControl.CommitGridList();
			}

			base.OnExecute (values);

			// The question list is redrawn after undo so it shows the restored state.
			if(BaseCommand.View == Views.Results)
				Quizmaker.MainForm.UpdateQuestionList();
		}

		#endregion
	}

	/// <summary>
	/// Redo the last action, if possible.
	/// </summary>
	public class RedoCommand : Zaldaren.Design.Commands.RedoCommand
	{
		#region OnExecute

		/// <summary>
		/// Override this method to supply execution
		/// functionality.
		/// </summary>
		protected override void OnExecute(params object[] values)
		{
			base.OnExecute (values);
			// The question list is redrawn after redo, as it is after undo.
			if(BaseCommand.View == Views.Results)
				Quizmaker.MainForm.UpdateQuestionList();
		}

		#endregion
	}

}
