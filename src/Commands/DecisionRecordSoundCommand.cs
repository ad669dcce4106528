/*
 * Record-sound item of the sound popup. It copies its text, tooltip and image from
 * "RibbonSoundRecord", shows only while the question has no sound, and on execute commits the grid
 * list and runs that command.
 */
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Commands;
using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker.Commands;

namespace Zaldaren.Quizmaker.Commands
{
	public class DecisionRecordSoundCommand : BaseMediaCommand
	{
		public DecisionRecordSoundCommand()
		{
			// "RibbonSoundRecord" must already be registered as a CommandBase, or the next line
			// throws.
			CommandBase command = Command.GetCommand("RibbonSoundRecord") as CommandBase;
			Text = command.Text;
			Tooltip = command.Tooltip;
			Image = command.Image;
			Events = ProjectEvent.DecisionChange|ProjectEvent.TemplateChange;
		}

		protected override void OnUpdate()
		{
			Visible = HasSound == false;
			Enabled = true;
		}

		protected override void OnExecute(params object[] values)
		{
            CommitGridList();
			Command.GetCommand("RibbonSoundRecord").Execute();
		}
	}
}
