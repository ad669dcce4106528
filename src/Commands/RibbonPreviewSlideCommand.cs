/*
 * Wraps the single-slide preview with the same preparation as the scene preview. Slide view edits
 * are committed first. In dialog mode the edit form's decision must validate before anything else
 * happens. When the edit form is in the slide view, it is notified of the view change.
 * PreviewInstantCommand builds on this with F11 and a label that follows its enabled state. It is
 * shown only outside group selection mode, the exact opposite of PreviewGroupCommand's rule, so
 * only one of the two is ever visible.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI;


namespace Zaldaren.Quizmaker.Commands
{
 /// <summary>
	/// Override the base functionality for preview, prompting for save, etc.
	/// </summary>
	public class RibbonPreviewSlideCommand : Zaldaren.Design.Commands.Ribbon.RibbonPreviewSlideCommand
	{
		protected override void OnExecute(params object[] values)
		{
			if ( Zaldaren.Design.Commands.BaseCommand.SlideView != null)
				Zaldaren.Design.Commands.BaseCommand.SlideView.Commit();

			if(Quizmaker.Quiz.InDialogMode)
			{
				if(!Quizmaker.MainForm.EditQuestionForm.ValidateDecision())
					return;
				// Unlike the scene preview, this checks the slide view and does not test
				// EditControl for null first.
				if(((MainFormBase)Quizmaker.MainForm.EditQuestionForm).View == Views.Slide)
					Quizmaker.MainForm.EditQuestionForm.NotifyViewChanging();
			}
			base.OnExecute (values);
		}
	}

	public class PreviewInstantCommand : RibbonPreviewSlideCommand
	{
		internal PreviewInstantCommand()
		{
			base.Text = @"Preview &Current Question";
			base.Tooltip = @"Preview Current Question (F11)|Preview and go directly to this question.";
			base.Shortcut = System.Windows.Forms.Shortcut.F11;
			base.Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Preview);
			this.Enabled = false;
			this.Visible = true;
			// The OR keeps the events set by the base class and adds slide change and slide
			// property events, so the enabled state and label refresh when the selected question
			// changes.
			this.Events |= Zaldaren.Design.Commands.ProjectEvent.SlideChange | Zaldaren.Design.Commands.ProjectEvent.SlidePropertiesChanged;
		}

		protected override void OnUpdate()
		{
			base.OnUpdate ();
			if(this.Enabled)
			{
				this.Text = "P&review Question";
		}
			else
			{
				// When disabled, the label itself prompts the user to pick a question.
				this.Text = "Select a Question to Preview";
			}
			this.Visible = (RibbonChunkEdit.QuestionListMode != RibbonChunkEdit.SelectionMode.Group);
		}
	}
}
