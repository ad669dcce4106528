/*
 * Adds a new graded question. The user picks a type in a dialog, a matching question object is
 * created in the current group, it is positioned next to the current question, and it is made
 * current before the editor opens. OnExecute wraps the whole add in a "New Question" history
 * transaction. It commits only when the editor reports success; otherwise it restores the previous
 * current question, the layout view and the dirty flag. Subclasses override DoAddQuestion and set
 * isSurveyCommand, which decides whether a survey project gets the conversion warning.
 */
using System;
using System.Text;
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
	public class NewQuestionCommand : BaseCommand
	{
		/// <summary>
		/// False means that adding into a survey project asks for confirmation and then clears the
		/// project's survey flag.
		/// </summary>
		protected bool isSurveyCommand = false;

		internal NewQuestionCommand()
		{
			this.Text = "New &Graded Question...";
			this.Tooltip = "New Graded Question|Add a graded question to the quiz.";
			this.Events |= Design.Commands.ProjectEvent.CurrentSlideChanged | Design.Commands.ProjectEvent.ProjectOpened;
			this.TrackChanges = false;
			this.TrackChanges = false;
		}

		protected virtual Question DoAddQuestion()
		{
			Question question = null;
			QuestionTypes questionType = QuestionTypes.FillBlank;

			// The last used dialog tab is preselected and saved back only when the dialog is
			// confirmed.
			int selectedTabIndex = QMSettings.DefaultGradedQuestionTabIndex;
			// A cancelled dialog returns null, which OnExecute treats as a failed add.
			if (NewGradedQuestionDialog.ShowNewGradedQuestionDialog(ref questionType, ref selectedTabIndex))
			{
				Quizmaker.MainForm.Refresh();
				QMSettings.DefaultGradedQuestionTabIndex = selectedTabIndex;

				// While dialog mode is on, the Copy and Cut commands disable themselves; the
				// finally block ends it on every path.
				Quizmaker.Quiz.BeginDialogMode();
				try
				{
					switch (questionType)
					{
						case (QuestionTypes.TrueFalse):
							question = new TrueFalseQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						case (QuestionTypes.MultipleChoice):
							question = new MultipleChoiceQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						// Multiple response reuses the multiple choice class with
						// IsMultipleResponse set.
						case (QuestionTypes.MultipleResponse):
							question = new MultipleChoiceQuestion(Quizmaker.CurrentQuestionGroup);
							(question as MultipleChoiceQuestion).IsMultipleResponse = true;
							break;
						case (QuestionTypes.FillBlank):
							question = new FillBlankQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						case (QuestionTypes.SequenceDropDown):
							question = new SequenceDropDownQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						case (QuestionTypes.MatchingDropDown):
							question = new MatchingDropDownQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						case (QuestionTypes.Numeric):
							question = new NumericQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						case (QuestionTypes.WordBank):
							question = new WordBankQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						case (QuestionTypes.SequenceDragDrop):
							question = new SequenceDragDropQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						case (QuestionTypes.MatchingDragDrop):
							question = new MatchingDragDropQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						case (QuestionTypes.Hotspot):
							question = new HotspotQuestion(Quizmaker.CurrentQuestionGroup);
							break;
						// Any type not listed here falls back to a true/false question.
						default:
							question = new TrueFalseQuestion(Quizmaker.CurrentQuestionGroup);
							break;
					}

					SetProperIndex(question);

					Quizmaker.CurrentQuestion = question;
				}
				catch (Exception exc)
				{
					// The exception is caught and not rethrown; question keeps whatever was
					// assigned before the failure, possibly null.
					string.Concat(exc.Message, exc.StackTrace);
				}
				finally
				{
					Quizmaker.Quiz.EndDialogMode();
				}
			}
			return question;
		}

		protected override void OnExecute(params object[] values)
		{
			// Ensure the current group is not the last group.
			if (
				(Quizmaker.CurrentQuestionGroup == null &&
				Quizmaker.Quiz.Quizproject.QuestionGroups.Count > 1) ||
				(Quizmaker.CurrentQuestionGroup != null &&
				Quizmaker.CurrentQuestionGroup.Index == Quizmaker.Quiz.Quizproject.QuestionGroups.Count - 1))
			{
				// Example: with 4 groups and the current group at index 3, the current group
				// becomes the one at index 2; the same applies when no group is current and there
				// are at least 2 groups.
				Quizmaker.CurrentQuestionGroup = Quizmaker.Quiz.Quizproject.QuestionGroups[
						Quizmaker.Quiz.Quizproject.QuestionGroups.Count - 2]
					as QuestionGroup;
			}

			// With no current group, nothing is added.
			if (Quizmaker.CurrentQuestionGroup != null)
			{
				if ((isSurveyCommand == false) && (Quizmaker.Quiz.Quizproject.Properties.IsSurvey == true))
				{
					string s = Zaldaren.Quizmaker.Shared.Resources.GetString(Zaldaren.Quizmaker.Shared.Resources.SharedStrings.ConvertToSurveyWarning);
					DialogResult result = Zaldaren.Windows.Forms.MessageBoxEx.ShowWarning(s,MessageBoxButtons.YesNo);
					if (result == DialogResult.No)
					{
						return;
					}

				}

				// Saved so that a failed add can restore the dirty flag after rollback.
				bool dirty = Quizmaker.Quiz.IsDirty;

				History.BeginTransaction("New Question");

				// The group's slides are registered with the transaction before any change is
				// made.
				History.Add(Quizmaker.CurrentQuestionGroup.Slides);

				//this will convert from a survey back to a quiz.
				if ((isSurveyCommand == false) && (Quizmaker.Quiz.Quizproject.Properties.IsSurvey == true))
					Quizmaker.Quiz.Quizproject.Properties.IsSurvey = false;

				bool bSuccess = false;
				// Kept so that a failed or cancelled add can restore the previous selection.
				Question lastQuestion = Quizmaker.CurrentQuestion;
				Question question = null;
				try
				{
					question = DoAddQuestion();

					if (question != null)
					{
						question.DoDecisionInit();

						Quizmaker.MainForm.QuestionList.SuspendUpdates = true;
						// bSuccess stays false if no question was created, the editor returns
						// false, or an exception is thrown; each of these leads to a rollback.
						bSuccess = Quizmaker.EditQuestion(true);
					}
				}
				catch (Exception ex)
				{
					string.Concat(ex.Message, ex.StackTrace);
				}

				if (bSuccess)
				{
					History.Commit();
					Quizmaker.CurrentQuestion = question;
				}
				else
				{
					Quizmaker.CurrentQuestion = lastQuestion;
					View = Design.Views.Layout;
					History.Rollback();

					Quizmaker.Quiz.IsDirty = dirty;

				}
				// List updates are resumed on both branches, then the list is rebuilt once.
				Quizmaker.MainForm.QuestionList.SuspendUpdates = false;
				Quizmaker.MainForm.UpdateQuestionList();

				// Checked only after the transaction has ended, so the delete runs as a separate
				// command.
				if (Quizmaker.RequestDelete)
				{
					Command.GetCommand("DeleteQuestion").Execute(true);
				}

				Command.NotifyCurrentSlideChanged();
			}
		}

		protected override void OnUpdate()
		{
			this.Enabled = (Quizmaker.Quiz != null);
			this.Visible = true;
		}

		/// <summary>
		/// Places the new question right after the current question and clears lock flags that
		/// would otherwise tie its neighbours across it. Example: with the current index at 2, the
		/// new index is 3 and q1 is the entry at 2. If q1 is forward-locked and 3 equals q1's scene
		/// slide count minus 1, the index drops back to 2; otherwise q1 loses ForwardLocked. If
		/// there is no current question, the index is left unchanged.
		/// </summary>
		internal static void SetProperIndex(Question question)
		{
			if (Quizmaker.CurrentQuestion != null)
			{
				int currIndex = Quizmaker.CurrentQuestion.Index;

				//by default the referenced question should link forward
				question.Index = currIndex + 1;

				if (question.Index > 0)
				{
					Question q1 = question.QuestionGroup.Questions[question.Index - 1] as Question;

					if (((q1.Link & GridListItemLinkType.ForwardLocked) > 0) && (question.Index == q1.Scene.Slides.Count - 1))
					{
						//can't link to a forward-locked referenced question at the end of a scene, so add it before
						question.Index = currIndex;
					}
					else
					{
						q1.Link &= ~GridListItemLinkType.ForwardLocked;
					}
				}

				//we need to check the question after the referenced question.  If it is 
				//backward-linked, we need to uncheck it, since the new question is 
				//inserted between it and the referenced question.
				if (question.Index < question.QuestionGroup.Questions.Count - 1)
					(question.QuestionGroup.Questions[question.Index + 1] as Question).Link &= ~GridListItemLinkType.BackwardLocked;
			}
		}
	}
}
