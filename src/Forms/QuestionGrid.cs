using System.Windows.Forms;

using Zaldaren.Windows.Forms;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Summary description for QuestionGrid.
	/// </summary>
	public class QuestionGrid : GridList
	{
		/// <summary>
		/// Adds no behaviour to GridList.
		/// </summary>
		public QuestionGrid()
		{
		}
	}
}
