using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for ButtonEx.
	/// </summary>
	public class ButtonEx : Zaldaren.Windows.Forms.ZaldarenButton
	{
		/// <summary>
		/// Button wrapper kept under this namespace for the designer.
		/// </summary>
		public ButtonEx()
		{

		}
	}
}
