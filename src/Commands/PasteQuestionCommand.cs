/*
 * Pastes questions copied to the clipboard in the copy command's format into the current question
 * group, and enables itself only while that format is on the clipboard. OnExecute filters the
 * clipboard list for questions and asks ConfirmAddingQuestions whether they may enter the quiz. It
 * then picks an insertion index from the question list's selection mode and clones each question
 * into the group. A CopyGroupData entry makes it create a new group first and copy that group's
 * settings at the end. Asset and byte-array entries are paired by position and added through
 * AddAsset.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Zaldaren;
using Zaldaren.Collections;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Resources;
using Zaldaren.Web;
using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Represents a command that pastes a question into Quizmaker.
	/// </summary>
	public class PasteQuestionCommand : BaseCommand
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="PasteQuestionCommand"/> class.
        /// </summary>
        public PasteQuestionCommand() 
        {
	        this.Text = "&Paste";
	        this.Shortcut = Shortcut.CtrlV;
            this.Events |= ProjectEvent.QuestionCreatedEvent;
			this.Image = StockResources.GetSharedImage(StockImages.Paste);
            this.TransactionName = "Paste";
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			try
			{
				IDataObject data = ClipboardEx.GetDataObject();

				if (data.GetDataPresent(CopyQuestionCommand.Format.Name))
				{
					ArrayList items = (ArrayList) data.GetData(CopyQuestionCommand.Format.Name);
					ArrayList questions = new ArrayList();

					foreach (object item in items)
					{
						Question q = item as Question;
						if (q != null)
							questions.Add(q);
					}

					// Confirmation runs before any change, so answering No leaves the project
					// untouched.
					if (!ConfirmAddingQuestions((Question[]) questions.ToArray(typeof(Question))))
						return;

					int index = 0;

					// Group mode inserts at the top; Question mode inserts after the current
					// question (current index 3 gives 4); Questions mode inserts after the last
					// selected question.
					switch (RibbonChunkEdit.QuestionListMode)
					{
						case RibbonChunkEdit.SelectionMode.Group:
							index = 0;
							break;
						case RibbonChunkEdit.SelectionMode.Question:
							if (Quizmaker.CurrentQuestion != null)
								index = Quizmaker.CurrentQuestion.Index + 1;
							break;
						case RibbonChunkEdit.SelectionMode.Questions:
							index = Quizmaker.MainForm.QuestionListSelectedQuestions[Quizmaker.MainForm.QuestionListSelectedQuestions.Length-1].Index + 1;
							break;
					}

					Question currentQuestion = Quizmaker.CurrentQuestion;

					// Falls back to the first group so the steps below always have a group to
					// insert into.
					if (Quizmaker.CurrentQuestionGroup == null)
						Quizmaker.CurrentQuestionGroup = Quizmaker.Quiz.Quizproject.QuestionGroups[0] as QuestionGroup;

					ArrayList assets = new ArrayList();
					ArrayList bytesList = new ArrayList();
					GridListItemCollection questionsAndGroups = new GridListItemCollection();

					// Unlink the existing slide.
					if (index > 0)
					{
						// The question just before the insertion point loses its Child link, so
						// the pasted block does not hang off its chain.
						Question existingQuestion = Quizmaker.CurrentQuestionGroup.Questions[index-1] as Question;
						if (existingQuestion != null)
							existingQuestion.Link &= ~GridListItemLinkType.Child; // Turn off the last child link.
					}

					CopyGroupData copy = null;

					// See if this is a group of copied questions.  If it is, create a new group.
					foreach (object item in items)
					{
						CopyGroupData cg = item as CopyGroupData;
						if (cg != null)
						{
							copy = cg;
							QuestionGroup group = new QuestionGroup();
							Quizmaker.Quiz.Quizproject.QuestionGroups.Add(group);
							int i = Quizmaker.Quiz.Quizproject.QuestionGroups.Count-2;
							if (Quizmaker.CurrentQuestionGroup != null && Quizmaker.CurrentQuestionGroup.Index != Quizmaker.Quiz.Quizproject.QuestionGroups.Count-1)
								i = Quizmaker.CurrentQuestionGroup.Index+1;
							
							group.Index = i;
							
							Quizmaker.CurrentQuestionGroup = group;
							index = 0;
							break;
						}
					}

					Question lastQuestion = null;

					int cnt = 0;

					foreach (object item in items)
					{
						Question q = item as Question;
						if (q != null) 
						{
							// Clones take consecutive indexes from the insertion point. Outside a
							// group paste, the first clone drops its Parent link.
							Question newQuestion = (Question) q.Clone();
							Quizmaker.CurrentQuestionGroup.Questions.Add(newQuestion);
							newQuestion.Index = index++;
							if (cnt == 0 && copy == null)
								newQuestion.Link &= ~GridListItemLinkType.Parent;

							cnt++;

							questionsAndGroups.Add(newQuestion);
							currentQuestion = newQuestion;
							lastQuestion = newQuestion;
						}
						else
						{
							Asset a = item as Asset;
							if (a != null) 
								assets.Add(a);
							else
							{
								byte[] bytes = item as byte[];
								if (bytes != null)
									bytesList.Add(bytes);
							}
						}

					}

					// The last pasted question drops its Child link, so the pasted chain ends
					// there.
					if (lastQuestion != null && copy == null)
						lastQuestion.Link &= ~GridListItemLinkType.Child; // Turn off the last child link.
					
					// Link the next slide, if needed.
					if (index < Quizmaker.CurrentQuestionGroup.Questions.Count && copy == null)
					{
						Question existingQuestion = Quizmaker.CurrentQuestionGroup.Questions[index] as Question;
						if (existingQuestion != null)
							existingQuestion.Link &= ~GridListItemLinkType.Parent; // Turn off the last parent link.
					}

					// The i-th byte array is used as the buffer of the i-th asset, so pairing
					// relies on clipboard order.
					for (int i = 0; i < bytesList.Count; i++)
					{
						byte[] bytes = bytesList[i] as byte[];
						AddAsset(assets[i] as Asset, ref bytes);
					}
					
					if (copy != null)
					{
						Quizmaker.CurrentQuestionGroup.Randomize = copy.Randomize;
						Quizmaker.CurrentQuestionGroup.IncludeCount = copy.IncludeCount;
						Quizmaker.CurrentQuestionGroup.Title = copy.Title;
					}
					
					Quizmaker.CurrentQuestion = currentQuestion;

					Quizmaker.MainForm.QuestionList.UpdateGrid();

					// The last pasted question becomes the focused item, then every pasted item is
					// selected.
					if (questionsAndGroups.Count > 0)
						Quizmaker.MainForm.QuestionList.SelectedItem = questionsAndGroups[questionsAndGroups.Count-1];

					Quizmaker.MainForm.QuestionList.SelectedItems = questionsAndGroups;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Confirms that the questions are surveys if the current quiz is a survey.
		/// </summary>
		/// <param name="questions"></param>
		/// <returns></returns>
		private static bool ConfirmAddingQuestions(Question[] questions)
		{
			// In a survey quiz, the first non-survey question prompts once. No cancels the paste;
			// Yes clears the quiz's survey flag and accepts every question.
			if (Quizmaker.Quiz.Quizproject.Properties.IsSurvey)
			{
				foreach (Question q in questions)
				{
					if (!q.IsSurvey)
					{
						string warning = Shared.Resources.GetString(Shared.Resources.SharedStrings.ConfirmSaveSurveyType);
						DialogResult result = MessageBoxEx.ShowWarning(warning, MessageBoxButtons.YesNo);
						if (result == DialogResult.No)
							return false;

						Quizmaker.Quiz.Quizproject.Properties.IsSurvey = false;
						return true;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Adds an asset to the current project.
		/// </summary>
		private static void AddAsset(Asset asset, ref byte[] bytes)
		{
			// The clone is added to the project's asset files before its buffer is set.
			Asset a = asset.Clone() as Asset;
			Quizmaker.Quiz.Assets.Files.Add(a);
			a.SetBuffer(ref bytes);
		}

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			if (Quizmaker.Quiz == null)
				this.Enabled = false;
			else
				this.Enabled = !Quizmaker.Quiz.InDialogMode;

			// Requires an open quiz outside dialog mode plus clipboard data in the copy format;
			// any clipboard error disables the command.
			if (this.Enabled)
			{
				try
				{
					IDataObject data = ClipboardEx.GetDataObject();
					this.Enabled = data != null && data.GetDataPresent(CopyQuestionCommand.Format.Name);

					if (!this.Enabled && data != null)
						this.Enabled = data.GetDataPresent(CopyQuestionCommand.Format.Name);
				}
				catch
				{
					this.Enabled = false;
				}
			}
		}
	}
}
