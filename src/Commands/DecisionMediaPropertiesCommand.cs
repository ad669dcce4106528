/*
 * Shows the movie options of the question's video, falling back to the picture command. OnExecute
 * opens MovieOptions for the current video. With no video but a current picture it runs
 * "DecisionAddPicture", which in this document runs "DecisionChangePicture" for an existing
 * picture. With neither, it does nothing.
 */
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;


namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionMediaPropertiesCommand : BaseMediaCommand
	{
		public DecisionMediaPropertiesCommand()
		{
			Text = "&Flash Properties";
			Tooltip = "Flash Properties|Edit the properties of this flash object."; 
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.FlashProperties);
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
		}

		protected override void OnUpdate()
		{
			// Visible only when HasMedia is true and that media is a video.
			bool visible = HasMedia;
			if (HasMedia)
			{
				visible = BaseMediaCommand.GetCurrentVideo() != null;
			}

			Visible = visible;
			Enabled = true;
		}

		protected override void OnExecute(params object[] values)
		{
            CommitGridList();
            Video video = BaseMediaCommand.GetCurrentVideo();
			if (video != null)
			{
				Zaldaren.Design.UI.MovieOptions.Show(video);
			}
            else
            {
                Zaldaren.Design.Shapes.Picture picture = BaseMediaCommand.GetCurrentPicture();
				if(picture != null)
                    Command.GetCommand("DecisionAddPicture").Execute();
            }
		}
	}
}
