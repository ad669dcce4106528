#region usings

using System.Windows.Forms;

#endregion

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Plain ListBox kept as its own type for question lists.
	/// </summary>
	public class QuestionList : ListBox
	{
		#region contructor

		/// <summary>
		/// Initializes a new instance of the <see cref="QuestionList"/> class.
		/// </summary>
		public QuestionList()
		{
		}

		#endregion
	}
}
