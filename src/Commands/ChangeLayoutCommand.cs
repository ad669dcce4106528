using Zaldaren.Design;
using Zaldaren.Design.Commands;

using StockImages = Zaldaren.Quizmaker.Shared.Resources.SharedImages;
using SandRibbon = Divelements.SandRibbon;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Layout changing is switched off for quizzes: hidden, disabled, and the execute step does
	/// nothing.
	/// </summary>
	public class ChangeLayoutCommand : Zaldaren.Design.Commands.ChangeLayoutCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeLayoutCommand"/> class.
		/// </summary>
		protected ChangeLayoutCommand()
		{

		}

  /// <summary>
		/// Executes the command.
		/// </summary>
		protected override void OnExecute(params object[] values)
		{
		}

		public override bool GetVisible(object context)
		{
			return false;
		}

		protected override void OnUpdate()
		{
			this.Enabled = false;
			this.Visible = false;
		}

	}
}
