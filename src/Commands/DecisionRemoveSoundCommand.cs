/*
 * Removes the question's sound from the current slide, stopping it first if it is playing, under
 * the transaction name "Remove Sound". The command shows only while the question has a sound.
 * Update runs at the end whether or not a sound was found, so the button state is recalculated
 * either way.
 */
using System.Collections.Generic;

using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes;
using Zaldaren.Design;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionRemoveSoundCommand : BaseMediaCommand
	{
		public DecisionRemoveSoundCommand()
		{
			Text = "&Remove Sound";
			Tooltip = "Remove the sound from this question.";
            Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.Delete);
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
            this.TransactionName = "Remove Sound";
            // In one transaction, so the menus update after the sound is gone.
            this.TrackChanges = true;
		}

		protected override void OnUpdate()
		{
			Visible = HasSound;
			Enabled = true;
		}

		protected override void OnExecute(params object[] values)
		{
            CommitGridList();
			Sound sound = BaseMediaCommand.GetCurrentSound();
			if (sound != null)
			{
				if (sound.IsPlaying)
				{
					sound.Stop();
				}
				
				Zaldaren.Design.Project.CurrentSlide.Shapes.Remove(sound);
			}

            Update();
		}
	}
}
