/*
 * Overrides deletion and the format painter for the quiz editor. Deletion applies only in the
 * slide and master views, and it is all-or-nothing at the check stage: if any selected shape
 * cannot be deleted, a warning names it and nothing is removed. Otherwise unlocked shapes are
 * removed, except for a decision's title box, which is emptied instead. The format painter shows
 * in every view except Results and takes its enabled state from the edit form while in dialog
 * mode.
 */
using System.Windows.Forms;
using Zaldaren.Design.Commands;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;
using SandRibbon = Divelements.SandRibbon;

namespace Zaldaren.Quizmaker.Commands
{
	public class DeleteCommand : Zaldaren.Design.Commands.DeleteCommand
	{

		#region OnExecute

		protected override void OnExecute(params object[] values)
		{
			if(BaseCommand.View == Views.Slide || BaseCommand.View == Views.Master)
			{
				Slide slide = Design.Project.CurrentSlide;
				Shape[] shapes = slide.SelectedShapes;

				// The first pass only validates, so a single undeletable shape stops the whole
				// delete before anything is changed.
				foreach(Shape shape in shapes)
				{
					if(!slide.CanDelete(shape))
					{
						MessageBoxEx.Show(string.Format(Zaldaren.Resources.StockResources.GetString("cantdelete"), shape.Name), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				}

				bool delete;
				foreach(Shape shape in shapes)
				{
					// Locked shapes are skipped without any message, so a mixed selection loses
					// only its unlocked shapes.
					if(!shape.Locked && slide.CanDelete(shape))
					{
						delete = true;
						DecisionBase db = slide.Decision as DecisionBase;
						// The decision's title box stays on the slide and only its text is
						// cleared, unless the current question is an ExplanationQuestion, where
						// the title box is removed like any other shape.
						if(db != null && db.TitleBox == shape && !(Quizmaker.CurrentQuestion is Project.ExplanationQuestion) )
						{
							db.TitleBox.Text = string.Empty;
							delete = false;
						}

						if(delete)
							slide.Shapes.Remove(shape);
					}
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Copy the Format of the selected object. 
	/// </summary>
	public class RibbonFormatPainterCommand : Zaldaren.Design.Commands.Ribbon.RibbonFormatPainterCommand
	{
		public RibbonFormatPainterCommand()
		{
		}

		protected override void OnUpdate()
		{
			// In the slide view the base update decides; in dialog mode enabling follows whether
			// the edit form can copy; in any other case Enabled keeps its previous value.
			if(BaseCommand.View == Views.Slide)
			{
				base.OnUpdate ();
			}
			else if(Quizmaker.Quiz != null && Quizmaker.Quiz.InDialogMode)
			{
				this.Enabled = Quizmaker.MainForm.EditQuestionForm.CanCopy;
			}
			this.Visible = (BaseCommand.View != Views.Results);
		}

	}
}
