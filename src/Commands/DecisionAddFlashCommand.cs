/*
 * Inserts a Flash (SWF) file into the question and places it in the question's media placeholder.
 * OnExecute records the SWF shapes already on the current slide, runs "RibbonSwfFromFile" inside a
 * "Change Media" history transaction, and takes the first SWF not in that list as the new one.
 * That shape is attached to the placeholder, centred on it, brought to front, selected and shown
 * in the movie options dialog. "DecisionMediaImage" is refreshed afterwards.
 */
using System;
using System.Collections;

using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Shapes;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionAddFlashCommand : BaseMediaCommand
	{
		public DecisionAddFlashCommand()
		{
			Text = "&Flash...";
			Tooltip = "Insert a swf from a file";
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Flash);
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
			this.TrackChanges = false;
		}

		protected override void OnUpdate()
		{
			// The button shows only while the question has no media.
			this.Visible = !HasMedia;
			this.Enabled = true;
		}

		protected override void OnExecute(params object[] values)
		{
			ArrayList existingFlashes = new ArrayList();
			foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
			{
				if (shape is SWF)
				{
					existingFlashes.Add(shape);
				}
			}

			CommitGridList();
            Zaldaren.Design.Commands.BaseCommand.History.BeginTransaction("Change Media");
            try
            {
                Command.GetCommand("RibbonSwfFromFile").Execute();

				SWF newSwf = null;
				// Shapes are compared by reference against the earlier list, so if no SWF was
				// added nothing else changes.
				foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
				{
					if (shape is SWF && !existingFlashes.Contains(shape))
					{
						newSwf = shape as SWF;
						break;
					}
				}

				if (newSwf != null)
				{			
					Placeholder placeholder = BaseMediaCommand.GetPlaceHolder();
					newSwf.Placeholder = placeholder.Placeholder;
					newSwf.Center(placeholder.Location);
					newSwf.BringToFront();
					newSwf.Select();
					Zaldaren.Design.UI.MovieOptions.Show(newSwf);
					placeholder.Owner = null;
				}
            }
            finally
            {
                // Commit is in finally, so the transaction is closed even when the insert or the
                // dialog throws.
                Zaldaren.Design.Commands.BaseCommand.History.Commit();
            }
            Command.GetCommand("DecisionMediaImage").Update();
		}
	}
}
