/*
 * Toggles playback of the question's sound. OnUpdate sets the Play or Stop text and icon from
 * IsPlaying. OnExecute stops a playing sound, or subscribes to Stopped, starts playback and
 * refreshes the button so it shows Stop. When playback ends, s_Stopped refreshes the button and
 * unsubscribes.
 */
using System;

using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionPlaySoundCommand : BaseMediaCommand
	{
		public DecisionPlaySoundCommand()
		{
			Text = "&Play Sound";
			ShowF1 = true;
			Tooltip = "Play the sound associated with this question";
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Play);
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
		}

		protected override void OnUpdate()
		{
			Visible = HasSound;
			Enabled = true;
			// With no current sound, the text and icon keep their last values.
			Sound sound = BaseMediaCommand.GetCurrentSound();
			if (sound != null)
			{
				if (sound.IsPlaying)
				{
					Text = "Sto&p Sound";
                    Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Stop);
				}
				else
				{
					Text = "&Play Sound";
                    Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Play);
				}
			}
		}

		protected override void OnExecute(params object[] values)
		{
			Sound sound = BaseMediaCommand.GetCurrentSound();
			if (sound != null)
			{
				if (sound.IsPlaying)
				{
					sound.Stop();
				}
				else
				{
					// Subscribed before Play; s_Stopped removes the handler again, so repeated
					// plays do not stack handlers.
					sound.Stopped += new EventHandler(s_Stopped);
					sound.Play();
                    Update();
				}
			}
		}

		public static void StopSound()
		{
			Sound sound = BaseMediaCommand.GetCurrentSound();
			if (sound != null)
			{
				if (sound.IsPlaying)
				{
					sound.Stop();
				}
			}
		}

		private void s_Stopped(object sender, System.EventArgs e)
		{
            Update();
            Sound sound = sender as Sound;
            if (sound != null)
            {
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added in OnExecute.
                sound.Stopped -= new EventHandler(s_Stopped);
            }
		}
	}
}
