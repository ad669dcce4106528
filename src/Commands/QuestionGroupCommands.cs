using System;
using System.Windows.Forms;
using Zaldaren.Collections;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Resources;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Represents a command that adds a new question group to Quizmaker.
	/// </summary>
	public class NewQuestionGroupCommand : BaseCommand
	{
		#region Constructors

		internal NewQuestionGroupCommand()
		{
			this.Text = "Question G&roup";
			this.Tooltip = "New Question Group|Add a new question group to this quiz.";
            this.Events |= ProjectEvent.QuizOpenEvent | ProjectEvent.QuizCloseEvent;
            this.TransactionName = "New Group";
		}

		#endregion

		private static QuestionGroup DoAddGroup()
		{
			QuestionGroup group = new QuestionGroup();
			Quizmaker.Quiz.Quizproject.QuestionGroups.Add(group);
			// Count-2 places the new group just before the last group, which always stays at the
			// end.
			group.Index = Quizmaker.Quiz.Quizproject.QuestionGroups.Count-2;
			Quizmaker.CurrentQuestionGroup = group;
			// A newly added group has no questions, so the current question is cleared.
			Quizmaker.CurrentQuestion = null;
			return group;
		}

		#region Methods

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			if (Quizmaker.Quiz != null)
			{
				DoAddGroup();
                Quizmaker.MainForm.UpdateQuestionList();
			}
		}

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			this.Enabled = Quizmaker.Quiz != null;
			this.Visible = true;
		}

		#endregion
	}

    #region Renaming commands

    /// <summary>
    /// Represents a command that renames a question group.
    /// </summary>
    public class RenameQuestionGroupCommand : BaseCommand
    {
        internal RenameQuestionGroupCommand()
        {
            this.Text = "Re&name Group";
        }

        protected override void OnUpdate()
        {
            // This command is always enabled. It is shown only while a group is selected in the
            // question list.
            this.Enabled = true;
            this.Visible = RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Group;
        }

        protected override void OnExecute(params object[] values)
        {
            Quizmaker.MainForm.QuestionList.EditSelectedGroupHeader();
        }
    }

    #endregion

    #region Delete Commands

    public class DeleteQuestionGroupCommand : BaseCommand
    {
        #region Constructors

        internal DeleteQuestionGroupCommand()
        {
            this.Text = "Delete G&roup";
            this.Tooltip = "Delete Group|Delete the current question group.";
            // Here Events is assigned, not combined with |=, so any events set by the base class
            // are replaced.
            this.Events = ProjectEvent.QuestionGroupDeletedEvent;
            this.TransactionName = "Delete Group";
        }

        #endregion
        #region Methods

        private static void DoDeleteGroup()
        {
            QuestionGroup questionGroup = Quizmaker.CurrentQuestionGroup;
            Quizmaker.Quiz.Quizproject.QuestionGroups.Remove(questionGroup);
            // Once the group is removed, no group is current.
            Quizmaker.CurrentQuestionGroup = null;
            questionGroup = null;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="values">A list of parameters.</param>
        protected override void OnExecute(params object[] values)
        {
            if (Quizmaker.Quiz != null)
            {
                // Deleting is refused unless more than two groups exist. This matches OnUpdate,
                // which disables the command for the last group.
                if (Quizmaker.Quiz.Quizproject.QuestionGroups.Count > 2)
                {
                    // Confirmation is asked only when the group holds questions. Empty groups are
                    // deleted without a prompt.
                    if (Quizmaker.CurrentQuestionGroup.Questions.Count > 0)
                    {
                        string warning = Shared.Resources.GetString(Shared.Resources.SharedStrings.ConfirmDeleteGroup);
                        if (!DontShowAgainMessageBox.ShowWarningOKCancel(warning, DontShowAgainSetting.ConfirmQuestionGroupDeletion))
                            return;
                    }

                    DoDeleteGroup();
                    Quizmaker.MainForm.UpdateQuestionList();
                }
                else
                {
                    string warning = Shared.Resources.GetString(Shared.Resources.SharedStrings.CantDeleteLastGroup);
                    MessageBoxEx.ShowWarning(warning, MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Updates the command.
        /// </summary>
        protected override void OnUpdate()
        {
            // The last group in the list can never be deleted, so the command is disabled whenever
            // it is the current group.
            this.Enabled = (Quizmaker.Quiz != null && Quizmaker.CurrentQuestionGroup != null && Quizmaker.CurrentQuestionGroup.Index != Quizmaker.Quiz.Quizproject.QuestionGroups.Count - 1);
            this.Visible = true;
        }

        #endregion
    }	
	
	/// <summary>
	/// Represents a command that deletes a question from a question group.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("DeleteQuestion");
	/// </example>
	public class DeleteQuestionCommand : BaseCommand
	{
		#region Constructors

		internal DeleteQuestionCommand()
		{
			this.Text = "De&lete Question";
			this.Tooltip = "Delete|Delete the selected question.";
			this.Events = ProjectEvent.QuizOpenEvent | ProjectEvent.QuestionDeletedEvent | ProjectEvent.QuestionSelectedEvent;
			this.Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.Delete);
            // Changes are not tracked automatically. Execute opens and commits its own history
            // transaction.
            this.TrackChanges = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			if (Quizmaker.CurrentQuestionGroup != null && Quizmaker.CurrentQuestion != null)
			{
				bool confirm = true;

				// A true first argument means the caller has already confirmed, so the prompt is
				// skipped. A false value or no argument shows it.
				if (values != null && values.Length > 0 && values[0] is bool)
					confirm = !(bool) values[0]; // Invert for appropriate confirm.
				
				if (confirm)
				{
					string question = Shared.Resources.GetString(Shared.Resources.SharedStrings.ConfirmQuestionDeletion);
					if (!DontShowAgainMessageBox.ShowWarningOKCancel(question, DontShowAgainSetting.ConfirmQuestionDeletion))
						return;
				}
				
				History.BeginTransaction("Delete Question");

				try
				{
					if (Quizmaker.View == Views.Outline)
					{
						Question[] questions = Quizmaker.MainForm.QuestionListSelectedQuestions;

                        // The next question is worked out before removal, while the selected
                        // questions' indexes still hold.
                        Question nextQuestion = GetNextQuestion(questions);

						foreach (Question question in questions)
							question.QuestionGroup.Questions.Remove(question, true);

						// The question chosen may have been selected, and so deleted, too; then
						// none is current.
						Quizmaker.CurrentQuestion = nextQuestion != null && nextQuestion.QuestionGroup != null ? nextQuestion : null;
					}
					else
					{
						Quizmaker.CurrentQuestionGroup.Questions.Remove(Quizmaker.CurrentQuestion, true);
						Quizmaker.CurrentQuestion = null;
					}
				}
				finally
				{
					// The commit runs in finally, so the transaction closes even if removal
					// throws.
					History.Commit();
				}

				Quizmaker.MainForm.UpdateQuestionList();
			}
		}

        private static Question GetNextQuestion(Question[] questions)
        {
            Question nextQuestion = null;

            if (questions.Length > 0)
            {
                Question lastQuestion = questions[questions.Length - 1];
                // The question after the last selected one is preferred. If the last selected
                // question ends the group, the nearest unselected one before it is used. In a
                // single-question group the result is null.
                if (lastQuestion.Index < lastQuestion.QuestionGroup.Questions.Count - 1)
                    nextQuestion = lastQuestion.QuestionGroup.Questions[lastQuestion.Index + 1] as Question;
                else
                {
                    for (int i = lastQuestion.Index - 1; i >= 0 && nextQuestion == null; i--)
                    {
                        Question candidate = lastQuestion.QuestionGroup.Questions[i] as Question;
                        if (Array.IndexOf(questions, candidate) < 0)
                            nextQuestion = candidate;
                    }
                }
            }

            return nextQuestion;
        }

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			this.Enabled = (Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && !(Quizmaker.CurrentQuestion is ResultsQuestion));
			this.Visible = true;
		}

		#endregion
	}

	/// <summary>
	/// Represents a context menu command that deletes a question from a question group.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("DeleteQuestionContext");
	/// </example>
	public class DeleteQuestionContextCommand : DeleteQuestionCommand
	{
		protected override void OnUpdate()
		{
			base.OnUpdate ();
			// In the context menu this item is hidden whenever it is disabled.
			this.Visible = this.Enabled;
		}
	}

	/// <summary>
	/// Represents a context menu command that deletes a question group.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("DeleteQuestionGroupContext");
	/// </example>
	public class DeleteQuestionGroupContextCommand : DeleteQuestionGroupCommand
	{
        public DeleteQuestionGroupContextCommand()
        {
            this.Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.Delete);
            this.Text = "Delete &Group";
        }

		protected override void OnUpdate()
		{
			base.OnUpdate ();
			// The context variant also needs group selection mode before it is enabled or shown.
			if (this.Enabled && RibbonChunkEdit.QuestionListMode != RibbonChunkEdit.SelectionMode.Group)
				this.Enabled = false;
			this.Visible = this.Enabled;
		}
	}
	#endregion

	/// <summary>
	/// Represents a command that duplicates a question in Quizmaker.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("DuplicateQuestion");
	/// </example>
	public class DuplicateSlideCommand : BaseCommand
	{
		#region Constructors

		internal DuplicateSlideCommand()
		{
			this.Text = "D&uplicate Question";
			this.Tooltip = "Duplicate|Duplicate the selected question.";
			this.Shortcut = Shortcut.CtrlD;
			this.Events = ProjectEvent.QuizOpenEvent | ProjectEvent.QuestionSelectedEvent;
			this.Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.Duplicate);
            this.TrackChanges = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			if (Quizmaker.CurrentQuestionGroup != null && Quizmaker.CurrentQuestion != null)
			{
				History.BeginTransaction("Duplicate Question");

				try
				{
					int index = Quizmaker.CurrentQuestion.Index;

					Question newQuestion = (Question) Quizmaker.CurrentQuestion.Clone();

					Quizmaker.CurrentQuestionGroup.Questions.Add(newQuestion);
                    // Once in the group (the change dirties its quiz), the clone drops its links, so
                    // it stands apart from the original question's chain.
                    newQuestion.Link = GridListItemLinkType.None;
					// The copy goes right after the original. With the original at 2, the copy
					// takes 3, and the old next question moves to 4.
					newQuestion.Index = index+1;

					// The original loses its child link, and the question now at index+2 loses its
					// parent link, so the copy sits between two separate chains.
					Quizmaker.CurrentQuestion.Link &= ~GridListItemLinkType.Child;
                    
					// Don't do this if the question is the last in the group.
					if (index+2 < Quizmaker.CurrentQuestionGroup.Questions.Count)
					{
						Question next = Quizmaker.CurrentQuestionGroup.Questions[index+2] as Question;
						if (next != null)
							next.Link &= ~GridListItemLinkType.Parent;
					}

					Quizmaker.CurrentQuestion = newQuestion;
				}
				catch (Exception)
				{
				}
				finally
				{
					History.Commit();
				}

				Quizmaker.MainForm.UpdateQuestionList();
			}
		}

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			// Duplicating is allowed only in the Outline view, in single-question mode, outside
			// dialog mode and never for a ResultsQuestion.
			base.Enabled = (Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && !(Quizmaker.CurrentQuestion is ResultsQuestion) && View == Views.Outline && !Quizmaker.Quiz.InDialogMode);
			base.Visible = (RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Question);
		}

		#endregion
	}

	#region Move Commands

	/// <summary>
	/// Represents a command that can move a question in the Quizmaker interface.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("MoveQuestion");
	/// </example>
	public class MoveQuestionsCommand : BaseCommand
	{
		#region Member Variables

		private CommandContextMenu menu;
		private CommandMenuItem up;
		private CommandMenuItem down;
		#endregion

		#region Constructors

		internal MoveQuestionsCommand()
		{
			this.Text = "&Move Question";
			this.Tooltip = "Move Question|Move the selected question or questions.";
			this.Events = ProjectEvent.QuizOpenEvent | ProjectEvent.QuestionSelectedEvent;
			this.Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.MoveQuestion);
		}

		#endregion

		#region Methods

		/// <summary>
		/// The menu is built once, on first use, and then reused.
		/// </summary>
		private void CreateMenu()
		{
			if (this.menu == null)
			{
				this.menu = new CommandContextMenu();
				up = new CommandMenuItem(Command.MoveQuestionsUp);
				down = new CommandMenuItem(Command.MoveQuestionsDown);
				this.menu.MenuItems.AddRange(new CommandMenuItem[2] { up, down });
			}
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			// The first argument is expected to be the control that anchors the menu.
			Control button = values[0] as Control;
			CreateMenu();
			Command.ShowCommandContextMenu(menu, button);
		}

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			// This stays enabled while the selection can move in at least one direction.
			base.Enabled = (Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && Quizmaker.View == Views.Outline && (Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(true) || Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(false)));
			base.Visible = RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Question || RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Questions;
		}

		#endregion
	}

	#region Up/Down Commands

	/// <summary>
	/// Represents a command that can move a question up in the Quizmaker interface.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("MoveQuestionsUp");
	/// </example>
	public class MoveQuestionsUpCommand : BaseCommand
	{
		#region Constructors

		internal MoveQuestionsUpCommand()
		{
			this.Text = "&Up";
			this.Tooltip = "Move Question(s) Up|Move the selected question or questions up.";
			this.Events = ProjectEvent.QuizOpenEvent | ProjectEvent.QuestionSelectedEvent;
			this.Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.TriangleUp);
            this.TrackChanges = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			switch (RibbonChunkEdit.QuestionListMode)
			{
				case RibbonChunkEdit.SelectionMode.Question:
				case RibbonChunkEdit.SelectionMode.Questions:
					History.BeginTransaction("Move Questions");
					// The whole scene is recorded so undo can restore sibling questions, whose
					// links and indexes change when the selection moves.
					History.Add(Zaldaren.Design.Project.CurrentScene); // Just adding the slide won't work.  We need to add the entire question group history data, so we can update sibling questions.
					Quizmaker.MainForm.QuestionList.MoveSelectedItems(true);
					History.Commit();
					break;
				case RibbonChunkEdit.SelectionMode.Group:
					History.BeginTransaction("Move Group");
					// The whole group collection is recorded, because a move changes the indexes
					// of neighbouring groups as well.
					History.Add(Quizmaker.Quiz.Quizproject.QuestionGroups, "Move Group");
					Quizmaker.MainForm.QuestionList.MoveSelectedGroup(true);
					History.Commit();
					break;
			}
		}

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			// The tooltip wording follows the selection mode so it names questions or a group. If
			// no mode case matches, the previous Enabled and Tooltip values stay.
			switch (RibbonChunkEdit.QuestionListMode)
			{
				case RibbonChunkEdit.SelectionMode.Question:
					this.Enabled = Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(true);
					this.Tooltip = "Move Question Up|Move the selected question up.";
					break;
				case RibbonChunkEdit.SelectionMode.Questions:
					this.Enabled = Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(true);
					this.Tooltip = "Move Questions Up|Move the selected questions up.";
					break;
				case RibbonChunkEdit.SelectionMode.Group:
					this.Enabled = Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(true);
					this.Tooltip = "Move Group Up|Move the selected group up.";
					break;
				case RibbonChunkEdit.SelectionMode.None:
					this.Enabled = false;
					this.Tooltip = "Move Question Up|Move the selected question up.";
					break;
			}
		}

		#endregion
	}

	/// <summary>
	/// Represents a command that can move a question down in the Quizmaker interface.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("MoveQuestionsDown");
	/// </example>
	public class MoveQuestionsDownCommand : BaseCommand
	{
		#region Constructors

		internal MoveQuestionsDownCommand()
		{
			this.Text = "&Down";
			this.Tooltip = "Move Question(s) Down|Move the selected question or questions down.";
			this.Events = ProjectEvent.QuizOpenEvent | ProjectEvent.QuestionSelectedEvent;
			this.Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.TriangleDown);
            this.TrackChanges = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			switch (RibbonChunkEdit.QuestionListMode)
			{
				case RibbonChunkEdit.SelectionMode.Question:
				case RibbonChunkEdit.SelectionMode.Questions:
					History.BeginTransaction("Move Questions");
					History.Add(Zaldaren.Design.Project.CurrentScene); // Just adding the slide won't work.  We need to add the entire question group history data, so we can update sibling questions.
					Quizmaker.MainForm.QuestionList.MoveSelectedItems(false);
					History.Commit();
					break;
				case RibbonChunkEdit.SelectionMode.Group:
					History.BeginTransaction("Move Group");
					History.Add(Quizmaker.Quiz.Quizproject.QuestionGroups, "Move Group");
					Quizmaker.MainForm.QuestionList.MoveSelectedGroup(false);
					History.Commit();
					break;
			}
		}

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			switch (RibbonChunkEdit.QuestionListMode)
			{
				case RibbonChunkEdit.SelectionMode.Question:
					this.Enabled = Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(false);
					this.Tooltip = "Move Question Down|Move the selected question down.";
					break;
				case RibbonChunkEdit.SelectionMode.Questions:
					this.Enabled = Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(false);
					this.Tooltip = "Move Questions Down|Move the selected questions down.";
					break;
				case RibbonChunkEdit.SelectionMode.Group:
					this.Enabled = Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(false);
					this.Tooltip = "Move Group Down|Move the selected group down.";
					break;
				case RibbonChunkEdit.SelectionMode.None:
					this.Enabled = false;
					this.Tooltip = "Move Question Down|Move the selected question down.";
					break;
			}
		}

		#endregion
	}

	#endregion

	#endregion

	#region Move Group Commands

	/// <summary>
	/// Represents a command that can move a question group in the Quizmaker interface.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("MoveGroup");
	/// </example>
	public class MoveGroupCommand : BaseCommand
	{
		#region Member Variables

		private CommandContextMenu menu;
		private CommandMenuItem up;
		private CommandMenuItem down;
		#endregion

		#region Constructors

		internal MoveGroupCommand()
		{
			this.Text = "&Move Group";
			this.Tooltip = "Move Group|Move the selected group.";
			this.Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.MoveQuestion);
			this.Events = ProjectEvent.QuizOpenEvent | ProjectEvent.QuestionSelectedEvent;
		}

		#endregion

		#region Methods

		/// <summary>
		/// As in MoveQuestionsCommand, the menu is built once, on first use, and then reused.
		/// </summary>
		private void CreateMenu()
		{
			if (this.menu == null)
			{
				this.menu = new CommandContextMenu();
				up = new CommandMenuItem(Command.MoveGroupUp);
				down = new CommandMenuItem(Command.MoveGroupDown);
				this.menu.MenuItems.AddRange(new CommandMenuItem[2] { up, down });
			}
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			CreateMenu();
			Command.ShowCommandContextMenu(menu, values[0] as Control);
		}

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			// This stays enabled while the selected group can move up or down.
			base.Enabled = (Quizmaker.Quiz != null && Quizmaker.View == Views.Outline && (Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(true) || Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(false)));
			base.Visible = base.Visible = RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Group;
		}

		#endregion
	}
	#region Up/Down Commands

	/// <summary>
	/// Represents a command that can move a question group up in the Quizmaker interface.
	/// </summary>
	/// <example>
	/// Quizmaker.ExecuteCommand("MoveGroupUp");
	/// </example>
	public class MoveGroupUpCommand : BaseCommand
	{
		#region Constructors

		internal MoveGroupUpCommand()
		{
			this.Text = "&Up";
			this.Tooltip = "Move Group Up|Move the selected group up.";
			this.Events = ProjectEvent.QuizOpenEvent | ProjectEvent.QuestionSelectedEvent;
			this.Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.TriangleUp);
            this.TrackChanges = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="values">A list of parameters.</param>
		protected override void OnExecute(params object[] values)
		{
			History.BeginTransaction("Move Group");
			History.Add(Quizmaker.Quiz.Quizproject.QuestionGroups, "Move Group");
			Quizmaker.MainForm.QuestionList.MoveSelectedGroup(true);
			History.Commit();
		}

		/// <summary>
		/// Updates the command.
		/// </summary>
		protected override void OnUpdate()
		{
			// Group moves are allowed only in the Outline view.
			base.Enabled = (Quizmaker.Quiz != null && Quizmaker.View == Views.Outline && Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(true));
			base.Visible = true;
		}

		#endregion
	}

#endregion

#endregion
}
