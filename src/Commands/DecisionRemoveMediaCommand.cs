/*
 * Removes the question's media and returns the question to the normal layout inside one "Remove
 * Media" transaction, then refreshes "DecisionMediaImage". A shape is removed only when the
 * question has no Movie placeholder. In that case the removed shape is the first one whose
 * placeholder type is Movie.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;

using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Commands;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionRemoveMediaCommand : BaseMediaCommand
	{
		public DecisionRemoveMediaCommand()
		{
			Text = "&Remove Media";
			Tooltip = "Remove Media|Remove the media from this question.";
            Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.Delete);
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
			this.TrackChanges = false;
		}

		protected override void OnUpdate()
		{
			Visible = HasMedia;
			Enabled = true;
		}

		protected override void OnExecute(params object[] values)
		{
			Placeholder placeholder = Quizmaker.CurrentQuestion.GetPlaceholder(PlaceholderType.Movie);
			Shape shape = null;
			// When the placeholder lookup succeeds, shape stays null and only the layout mode
			// changes.
			if (placeholder == null)
			{
				foreach (Shape tempShape in Quizmaker.CurrentQuestion.Shapes)
				{
					if (tempShape.PlaceholderType == PlaceholderType.Movie)
					{
						shape = tempShape;
						break;
					}
				}
			}
			
            CommitGridList();
            Zaldaren.Design.Commands.BaseCommand.History.BeginTransaction("Remove Media");
            try
            {
				if (shape != null)
				{
					placeholder = shape.Placeholder;
					Quizmaker.CurrentQuestion.Shapes.Remove(shape);
				}

				// Runs whether or not a shape was removed.
				Quizmaker.CurrentQuestion.LayoutMode = QuestionLayoutMode.Normal;
            }
            finally
            {
                Zaldaren.Design.Commands.BaseCommand.History.Commit();
            }
            Command.GetCommand("DecisionMediaImage").Update();
		}
	}
}
