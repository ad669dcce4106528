/*
 * Puts the selected questions, or a whole selected group, on the clipboard as one ArrayList stored
 * under the Question clipboard format. Cut is built on top of Copy. In group mode the list starts
 * with a CopyGroupData record that keeps the group's title, include count and randomize flag. Each
 * question is followed by its assets, and each asset is followed by its buffer. Cut runs the
 * command registered as "CopyQuestion" first, then "DeleteQuestionGroup" or "DeleteQuestion"
 * depending on the selection mode, so the clipboard is filled before anything is removed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Zaldaren;
using Zaldaren.Windows.Forms;
using Zaldaren.Resources;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Serializable so that it can be stored in the clipboard list along with the question objects.
	/// </summary>
	[Serializable()]
	public class CopyGroupData
	{
		public string Title = string.Empty;
		public int IncludeCount = 0;
		public bool Randomize = false;
	}

	public class CopyQuestionCommand : BaseCommand
	{
		/// <summary>
		/// Registered under the Question type's full name; the copied list is stored under this
		/// format's name.
		/// </summary>
		public static DataFormats.Format Format = DataFormats.GetFormat(typeof(Question).FullName);
		public static DataFormats.Format FormatAsset = DataFormats.GetFormat(typeof(Asset).FullName);

		public CopyQuestionCommand()
		{
			this.Text = "&Copy";
			this.Shortcut = Shortcut.CtrlC;
			this.Image = StockResources.GetSharedImage(StockImages.EditCopy);
			this.TrackChanges = false;
		}

		protected override void OnExecute(params object[] values)
		{
			// Any other selection mode copies nothing.
			switch (RibbonChunkEdit.QuestionListMode)
			{
				case (RibbonChunkEdit.SelectionMode.Group):
				case (RibbonChunkEdit.SelectionMode.Question):
				case (RibbonChunkEdit.SelectionMode.Questions):
						ArrayList questions = new ArrayList();
						QuestionGroup group = null;
						// Copied into a new list because in group mode it is cleared and refilled
						// with the group's questions.
						ArrayList selectedQuestions = new ArrayList(Quizmaker.MainForm.QuestionListSelectedQuestions);
						if (RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Group)
						{
							group = Quizmaker.MainForm.QuestionList.SelectedGroup as QuestionGroup;
							// With no group selected, the copy falls back to the selected
							// questions.
							if (group != null)
							{
								CopyGroupData data = new CopyGroupData();
								data.IncludeCount = group.IncludeCount;
								data.Randomize = group.Randomize;
								data.Title = group.Title;
								questions.Add(data);
								selectedQuestions.Clear();
								selectedQuestions.AddRange(group.Questions);
							}
						}
						// Resulting order, for example: a question A with assets X and Y adds A,
						// X, X's buffer, Y, Y's buffer after any group record.
						foreach (Question question in selectedQuestions)
						{
							questions.Add(question);
							foreach (Asset asset in question.GetAssets())
							{
								questions.Add(asset);
								questions.Add(asset.GetBuffer());
							}
						}
						// An empty list leaves the clipboard unchanged.
						if (questions.Count > 0)
						{
							IDataObject dataObject = new DataObject();
							dataObject.SetData(CopyQuestionCommand.Format.Name, false, questions);
							ClipboardEx.SetDataObject(dataObject, true);
						}
				break;
				default:
				break;
			}
		}

		protected override void OnUpdate()
		{
			this.Enabled = (Quizmaker.Quiz != null && !Quizmaker.Quiz.InDialogMode);

			if (this.Enabled)
			{
				switch (RibbonChunkEdit.QuestionListMode)
				{
					case RibbonChunkEdit.SelectionMode.Question:
					case RibbonChunkEdit.SelectionMode.Questions:
						// In Group mode the command stays enabled without a selection check;
						// OnExecute then copies the selected questions if no group is found.
						this.Enabled = (Quizmaker.MainForm.QuestionListSelectedQuestions.Length > 0);
						break;
					default:
					break;
				}
			}
		}
	}

	public class CutQuestionCommand : BaseCommand
	{
		public CutQuestionCommand()
		{
			this.Text = "Cu&t";
			this.Shortcut = Shortcut.CtrlX;
			this.Image = StockResources.GetSharedImage(StockImages.EditCut);
			this.TransactionName = "Cut Questions";
		}

		protected override void OnExecute(params object[] values)
		{
			// Copy must run before the delete so the items are on the clipboard before they
			// disappear.
			Command.GetCommand("CopyQuestion").Execute();

			if (RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Group)
				Command.GetCommand("DeleteQuestionGroup").Execute(true);
			else
				Command.GetCommand("DeleteQuestion").Execute(true);
		}

		protected override void OnUpdate()
		{
			// Same enabling rule as Copy, so Cut is never available when Copy is not.
			this.Enabled = (Quizmaker.Quiz != null && Quizmaker.Quiz.InDialogMode == false);

			if (this.Enabled)
			{
				switch (RibbonChunkEdit.QuestionListMode)
				{
					case RibbonChunkEdit.SelectionMode.Question:
					case RibbonChunkEdit.SelectionMode.Questions:
						this.Enabled = (Quizmaker.MainForm.QuestionListSelectedQuestions.Length > 0);
					break;
					default:
						break;
				}
			}
		}
	}
}
