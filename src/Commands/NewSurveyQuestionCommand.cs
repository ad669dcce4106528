/*
 * Adds a survey question. The survey type dialog picks one of the existing question classes, which
 * is then flagged as a survey, and some types also set an extra flag: multiple response for
 * PickMany and essay for Essay. The decision's skip permission is taken from the project's
 * default. The question is then positioned next to the current one and made current.
 * isSurveyCommand is set so the base OnExecute does not treat a survey project as needing
 * conversion.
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
	public class NewSurveyQuestionCommand : NewQuestionCommand
	{
		internal NewSurveyQuestionCommand()
		{
			this.Text = "New &Survey Question...";
			this.Tooltip = "New Survey Question|Add a survey question to the quiz.";
			this.isSurveyCommand = true;
		}

		protected override Question DoAddQuestion()
		{
			Question question = null;
			// Likert is the preset type passed into the dialog.
			QuestionTypes questionType = QuestionTypes.Likert;

			int selectedTabIndex = QMSettings.DefaultSurveyQuestionTabIndex;
			if (NewSurveyQuestionDialog.ShowNewSurveyQuestionDialog(ref questionType, ref selectedTabIndex))
			{
				Quizmaker.MainForm.Refresh();
				QMSettings.DefaultSurveyQuestionTabIndex = selectedTabIndex;

				switch (questionType)
				{
					// Survey types reuse graded classes: PickOne and PickMany use multiple choice,
					// ShortAnswer and Essay use fill-in-the-blank, and HowMany uses numeric.
					case (QuestionTypes.PickOne):
						question = new MultipleChoiceQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						break;
					case (QuestionTypes.PickMany):
						question = new MultipleChoiceQuestion(Quizmaker.CurrentQuestionGroup);
						(question as MultipleChoiceQuestion).IsMultipleResponse = true;
						question.IsSurvey = true;
						break;
					case (QuestionTypes.ShortAnswer):
						question = new FillBlankQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						break;
					case (QuestionTypes.Essay):
						question = new FillBlankQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						(question as FillBlankQuestion).IsEssay = true;
						break;
					case (QuestionTypes.Explanation):
						question = new ExplanationQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						break;
					case (QuestionTypes.RankingDropDown):
						question = new SequenceDropDownQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						break;
					case (QuestionTypes.HowMany):
						question = new NumericQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						break;
					case (QuestionTypes.WhichWord):
						question = new WordBankQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						break;
					case (QuestionTypes.RankingDragDrop):
						question = new SequenceDragDropQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						break;
					case (QuestionTypes.Likert):
						question = new LikertQuestion(Quizmaker.CurrentQuestionGroup);
						question.IsSurvey = true;
						break;
					// An unrecognized type yields a true/false question, and this branch alone
					// leaves IsSurvey unset.
					default:
						question = new TrueFalseQuestion(Quizmaker.CurrentQuestionGroup);
						break;
				}
				(question.Decision as DecisionBase).UserMaySkip = Quizmaker.Quiz.Quizproject.Properties.DefaultAllowSkip;
			// Reached only after a confirmed dialog; on cancel the method returns null without
			// positioning anything.
			SetProperIndex(question);

			Quizmaker.CurrentQuestion = question;
			}
			
			// Null here makes the base OnExecute roll back the "New Question" transaction.
			return question;
		}
	}
}
