using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for ComboBoxEx.
	/// </summary>
	public class ComboBoxEx : Zaldaren.Windows.Forms.ComboBoxEx
	{
		/// <summary>
		/// Combo box wrapper kept under this namespace for the designer.
		/// </summary>
		public ComboBoxEx()
		{

		}
	}
}
