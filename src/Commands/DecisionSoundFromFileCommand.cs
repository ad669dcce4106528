/*
 * Sound-from-file item of the sound popup. It copies its text, tooltip and image from
 * "RibbonSoundFromFile", shows only while the question has no sound, and on execute commits the
 * grid list and runs that command.
 */
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Commands;
using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker.Commands;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionSoundFromFileCommand : BaseMediaCommand
	{
		public DecisionSoundFromFileCommand()
		{
			CommandBase command = Command.GetCommand("RibbonSoundFromFile") as CommandBase;
			Text = command.Text;
			Tooltip = command.Tooltip;
			Image = command.Image;
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
		}

		protected override void OnUpdate()
		{
			Visible = !HasSound;
			Enabled = true;
		}

		protected override void OnExecute(params object[] values)
		{
            CommitGridList();
			Command.GetCommand("RibbonSoundFromFile").Execute();
		}
	}
}
