using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for CheckBoxEx.
	/// </summary>
	public class CheckBoxEx : Zaldaren.Windows.Forms.CheckBoxEx
	{
		/// <summary>
		/// Check box wrapper kept under this namespace for the designer.
		/// </summary>
		public CheckBoxEx()
		{

		}
	}
}
