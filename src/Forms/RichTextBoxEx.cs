using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for RichTextBoxEx.
	/// </summary>
	public class RichTextBoxEx : Zaldaren.Windows.Forms.Spelling.RichTextBoxEx
	{
		/// <summary>
		/// Spelling-aware rich text box kept under this namespace for the designer.
		/// </summary>
		public RichTextBoxEx()
		{

		}
	}
}
