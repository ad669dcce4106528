/*
 * Adds a blank slide to the quiz as an ExplanationQuestion marked as a survey, without showing any
 * type dialog. The slide is placed relative to the current question and then made current. Because
 * isSurveyCommand is set, the inherited OnExecute neither warns nor turns a survey project back
 * into a quiz.
 */
using System.Windows.Forms;

using Zaldaren;
using Zaldaren.Web;
using Zaldaren.Drawing;

using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI;

using Zaldaren.Windows.Forms;

using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Forms;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Commands
{
	public class NewBlankSlideCommand : NewQuestionCommand
	{
		internal NewBlankSlideCommand()
		{
			this.Text = "New &Blank Slide...";
			this.Tooltip = "New Blank Slide|Add a blank slide to the quiz.";
			this.isSurveyCommand = true;
		}

		protected override Question DoAddQuestion()
		{
			Question question = null;

			Quizmaker.MainForm.Refresh();
			// Created in the current group, which the base OnExecute has already moved off the
			// last group.
			question = new ExplanationQuestion(Quizmaker.CurrentQuestionGroup);
			question.IsSurvey = true;
			SetProperIndex(question);

			Quizmaker.CurrentQuestion = question;

			return question;
		}
	}
}
