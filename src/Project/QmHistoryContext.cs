/*
 * Derives from HistoryContext and adds only an empty public constructor.
 */
using Zaldaren.Design;
using Zaldaren.Quizmaker.Forms;

namespace Zaldaren.Quizmaker.Project
{
	public class QmHistoryContext : HistoryContext
	{
		public QmHistoryContext()
		{
		}
	}
}
