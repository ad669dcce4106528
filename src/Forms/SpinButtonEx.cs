using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for SpinButtonEx.
	/// </summary>
	public class SpinButtonEx : Zaldaren.Windows.Forms.SpinButtonEx
	{
		/// <summary>
		/// Spin button wrapper kept under this namespace for the designer.
		/// </summary>
		public SpinButtonEx()
		{

		}
	}
}
