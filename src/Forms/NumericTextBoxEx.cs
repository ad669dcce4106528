using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for NumericTextBoxEx.
	/// </summary>
	public class NumericTextBoxEx : Zaldaren.Windows.Forms.NumericTextBox
	{
		/// <summary>
		/// Numeric text box wrapper kept under this namespace for the designer.
		/// </summary>
		public NumericTextBoxEx()
		{

		}
	}
}
