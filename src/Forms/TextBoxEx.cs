using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for TextBoxEx.
	/// </summary>
	public class TextBoxEx : Zaldaren.Windows.Forms.Spelling.TextBoxEx
	{
		/// <summary>
		/// Spelling-aware text box kept under this namespace for the designer.
		/// </summary>
		public TextBoxEx()
		{

		}
	}
}
