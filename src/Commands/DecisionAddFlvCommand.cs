/*
 * Adds a movie to the question, or opens the properties of the movie already there. OnUpdate only
 * swaps the tooltip, depending on whether GetCurrentVideo finds a video. OnExecute looks for a
 * Video shape bound to a Movie placeholder. If one exists it hands off to
 * "DecisionMediaProperties"; otherwise it runs "RibbonMovie" inside a "Change Media" transaction.
 */
using System.Windows.Forms;

using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;

using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionAddFLVCommand : BaseMediaCommand
	{
		public DecisionAddFLVCommand()
		{
			Text = "&Flash Movie...";
			Tooltip = "Flash from File|Insert flash movie into the question.";
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Flash);
		}

		protected override void OnUpdate()
		{
            if (BaseMediaCommand.GetCurrentVideo() == null)
                Tooltip = "Flash from File|Insert flash movie into the question.";
			else
                Tooltip = "Flash Properties|Edit the properties of this flash object.";

			Visible = true;
			Enabled = true;
		}

		protected override void OnExecute(params object[] values)
		{
            // Check if a movie exists, if so, just show the properties
            Video video = null;
            // There is no break, so when several shapes match the last one wins; any match is
            // enough to take the properties path.
            foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
            {
                if (shape.Placeholder != null && shape.PlaceholderType == PlaceholderType.Movie && !(shape is Picture) && shape is Video)
                {
                    video = shape as Video;
                }
            }

            if (video != null)
            {
                Command.GetCommand("DecisionMediaProperties").Execute();
                return;
            }

			CommitGridList();
            BaseCommand.History.BeginTransaction("Change Media");
            try
            {
                // The true argument makes RibbonMovieCommand in this document place the new video
                // in the media placeholder whatever the question's layout mode is.
                Command.GetCommand("RibbonMovie").Execute(true);
            }
            finally
            {
                BaseCommand.History.Commit();
            }
		}
	}
}
