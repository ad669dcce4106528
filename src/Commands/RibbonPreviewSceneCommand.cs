/*
 * Wraps the scene preview so that pending edits are handled first. The open slide view commits its
 * edits. In dialog mode the edit form must also pass decision validation, or nothing is previewed.
 * In the results view the edit form is told the view is changing before the base preview runs.
 * PreviewGroupCommand reuses this path and is visible only while the question list is in group
 * selection mode.
 */
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI;
using Zaldaren.Design;
using StockResources = Zaldaren.Resources.StockResources;
using StockImages = Zaldaren.Resources.StockImages;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Override the base functionality for preview, prompting for save, etc.
	/// </summary>
	public class RibbonPreviewSceneCommand : Zaldaren.Design.Commands.Ribbon.RibbonPreviewSceneCommand
	{
     protected override void OnExecute(params object[] values)
     {
			if (Zaldaren.Design.Commands.BaseCommand.SlideView != null)
				Zaldaren.Design.Commands.BaseCommand.SlideView.Commit();

			if(Quizmaker.Quiz.InDialogMode)
			{
				// A failed validation cancels the preview entirely, including the base behaviour.
				if(!Quizmaker.MainForm.EditQuestionForm.ValidateDecision())
					return;
				if(Quizmaker.MainForm.EditQuestionForm.EditControl != null && ( (MainFormBase)Quizmaker.MainForm.EditQuestionForm).View == Views.Results)
					Quizmaker.MainForm.EditQuestionForm.NotifyViewChanging();
			}
			base.OnExecute(values);
     }
	}

	public class PreviewGroupCommand : RibbonPreviewSceneCommand
	{
		internal PreviewGroupCommand()
		{
			this.Text = "P&review Group";
			this.Image = StockResources.GetSharedImage(StockImages.Preview);
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			// The label is set again after the base update, so the group label remains whatever
			// that update leaves.
			this.Text = "P&review Group";
			this.Visible = RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Group;
		}
	}
}
