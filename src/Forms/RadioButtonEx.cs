using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for RadioButtonEx.
	/// </summary>
	public class RadioButtonEx : Zaldaren.Windows.Forms.RadioButtonEx
	{
		/// <summary>
		/// Radio button wrapper kept under this namespace for the designer.
		/// </summary>
		public RadioButtonEx()
		{

		}
	}
}
