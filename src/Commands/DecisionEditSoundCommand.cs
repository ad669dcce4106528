/*
 * Opens the question's sound in the audio editor. When the editor reports through its out flag
 * that the sound was deleted, the shape is removed from the current slide. The command shows only
 * while the question has a sound; with no current sound OnExecute only commits the grid list.
 */
using System.Collections.Generic;

using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionEditSoundCommand : BaseMediaCommand
	{
		public DecisionEditSoundCommand()
		{
			Text = "&Edit Sound";
			Tooltip = "Open the sound in the audio editor";
            Image = Zaldaren.Resources.StockResources.GetSharedImage(Zaldaren.Resources.StockImages.Edit);
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
			// A deletion in the editor is one undo step, and the menus update after it.
			TrackChanges = true;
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
				sound.Select();
				bool deleted = false;
				sound.Edit(out deleted);
				if (deleted)
				{
					Zaldaren.Design.Project.CurrentSlide.Shapes.Remove(sound);
				}
			}
		}
	}
}
