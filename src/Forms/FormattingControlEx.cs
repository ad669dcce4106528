using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Represents a FormattingControlEx.
	/// </summary>
	public class FormattingControlEx : Zaldaren.Design.UI.Decision.FormattingControlEx
	{
		/// <summary>
		/// Formatting control wrapper kept under this namespace for the designer.
		/// </summary>
		public FormattingControlEx()
		{
		}
    }
}
