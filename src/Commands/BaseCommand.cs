using System.Windows.Forms;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Base abstract command object
	/// </summary>
	public abstract class BaseCommand : Zaldaren.Design.Commands.BaseCommand
	{
		/// <summary>
		/// Quiz-specific base for commands built on the design library's command base.
		/// </summary>
		protected BaseCommand()
		{
		}
	}
}
