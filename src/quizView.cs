/*
 * Hosts a question grid that shows the current quiz's questions and groups, and keeps the grid
 * selection in step with Quizmaker's current question and group. UpdateQuestionList pushes the
 * quiz into the grid while updatingList is set. questionGrid_SelectedItemChanged pushes the
 * selection back while selectionChanging is set. Each flag makes the other path return early, so
 * the two directions cannot feed back into each other. A drag drop opens a history transaction in
 * questionGrid_MoveBeginning and sets dropping; questionGrid_ItemsMoved then commits both that
 * transaction and its own. The context menu, double-click, Return and Delete all dispatch to
 * shared Commands.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zaldaren;
using Zaldaren.Drawing;
using Zaldaren.Drawing.Text;
using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker.Forms;


namespace Zaldaren.Quizmaker
{
	public class quizView : BaseUserControl
	{
		private QuestionGrid questionGrid;
		private System.ComponentModel.Container components = null;
		private CommandContextMenu contextMenu;

		public quizView()
		{
			InitializeComponent();

			// The handlers are wired after InitializeComponent, because questionGrid only exists
			// once that call has run.
			questionGrid.SelectedItemChanged += new EventHandler(questionGrid_SelectedItemChanged);
            questionGrid.DoubleClick += new EventHandler(questionGrid_DoubleClick);
			questionGrid.MoveBeginning += new EventHandler(questionGrid_MoveBeginning);
            questionGrid.ItemsMoved += new GridList.ItemsMovedEventHandler(questionGrid_ItemsMoved);
			questionGrid.GroupMoved += new GridList.GroupMovedEventHandler(questionGrid_GroupMoved);
            
            // These settings override designer values: row height 36 becomes 51, to fit the 65x40
            // question thumbnails, and the Numeric numbering becomes Outline below.
            questionGrid.RowHeight = 51;
            questionGrid.Appearance.AlternateRowColors = false;
            // Keeps the appearance's current font name and only forces the size to 8 points.
            questionGrid.Appearance.ItemFont = Fonts.CreateDefaultFont(questionGrid.Appearance.ItemFont.Name, 8.0F);
            GridListColumn questionCol = new GridListColumn("Question", "questionText", GridListItemDisplayType.Image, 100, true);
            questionCol.CustomImageSize = new Size(65, 40);
            questionCol.DrawImageBorder = true;
            GridListColumn attemptsCol = new GridListColumn("Attempts", "questionAttempts", GridListItemDisplayType.Number, 83, false);
            GridListColumn pointsCol = new GridListColumn("Points", "questionPoints", GridListItemDisplayType.Decimal, 83, false);
            attemptsCol.CenterText = true;
            pointsCol.CenterText = true;
			questionGrid.NumberingStyle = GridListNumberingStyle.Outline;
			questionGrid.DeletePressed += new EventHandler(questionGrid_DeletePressed);

            BackColor = Color.FromArgb(234, 237, 243);
            
            // Column positions matter: SetColumnVisibility reaches Attempts as Columns[1] and
            // Points as Columns[2] by index, so reordering this array changes which columns it
            // hides.
            questionGrid.Columns = new GridListColumn[] {questionCol, attemptsCol, pointsCol};

			AddContextMenu();
		}

		// clean up allocated resources
		protected override void Dispose(bool disposing) 
		{
			

			if (disposing)     
			{
                if (components != null)
                {
                    components.Dispose();
                }

			}
			// allow inherited classes to release resources
			base.Dispose(disposing);
		}


		#region WinFormsDesignerGenerated
		private void InitializeComponent()
		{
            this.questionGrid = new Zaldaren.Quizmaker.Forms.QuestionGrid();
            this.SuspendLayout();
            // 
            // questionGrid
            // 
            this.questionGrid.AllowDragDrop = true;
            this.questionGrid.AllowDrop = true;
            this.questionGrid.AllowMultiSelect = true;
            this.questionGrid.Columns = null;
            this.questionGrid.DisplayCountMode = Zaldaren.Windows.Forms.GridListDisplayCount.Column;
            this.questionGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.questionGrid.DockPadding.All = 2;
            this.questionGrid.FixedRowCount = 0;
            this.questionGrid.Font = new System.Drawing.Font("Tahoma", 8F);
            this.questionGrid.Group = null;
            this.questionGrid.LastGroupLocked = false;
            this.questionGrid.Location = new System.Drawing.Point(10, 10);
            this.questionGrid.LockedLastGroupCheckText = "Display Quiz Results";
            this.questionGrid.Name = "questionGrid";
            this.questionGrid.NumberingStyle = Zaldaren.Windows.Forms.GridListNumberingStyle.Numeric;
            this.questionGrid.Project = null;
            this.questionGrid.RowHeight = 36;
            this.questionGrid.SelectedGroup = null;
            this.questionGrid.SelectedItem = null;
            this.questionGrid.ShowGroupIncludeCombo = false;
            this.questionGrid.ShowGroupIncludeOption = false;
            this.questionGrid.ShowHeader = true;
            this.questionGrid.ShowItemLinks = true;
            this.questionGrid.ShowScrollbar = true;
            this.questionGrid.Size = new System.Drawing.Size(612, 380);
            this.questionGrid.SmallListMode = false;
            this.questionGrid.SuspendUpdates = false;
            this.questionGrid.TabIndex = 1;
            this.questionGrid.UseFixedRowCount = false;
            // 
            // quizView
            // 
            this.Controls.Add(this.questionGrid);
            this.DockPadding.All = 14;
            this.DockPadding.Bottom = 16;
            this.DockPadding.Top = 13;
            this.Name = "quizView";
            this.Size = new System.Drawing.Size(632, 400);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds the grid's right-click menu. Move and connect commands are grouped under root
		/// items with submenus, and each submenu item copies its command's Text explicitly.
		/// </summary>
		private void AddContextMenu() 
		{
			contextMenu = new CommandContextMenu();
            CommandMenuItem previewInstant = new CommandMenuItem(Commands.Command.PreviewInstant);
            CommandMenuItem previewGroup = new CommandMenuItem(Design.Commands.Command.GetCommand("PreviewGroup"));
            CommandMenuItem editQuestionGroup = new CommandMenuItem(Design.Commands.Command.GetCommand("EditSlideMenu"));
            CommandMenuItem deleteQuestion = new CommandMenuItem(Design.Commands.Command.GetCommand("DeleteQuestionContext"));
            CommandMenuItem deleteQuestionGroup = new CommandMenuItem(Design.Commands.Command.GetCommand("DeleteQuestionGroupContext"));
            CommandMenuItem renameQuestionGroup = new CommandMenuItem(Design.Commands.Command.GetCommand("RenameQuestionGroup"));
            CommandMenuItem duplicateQuestion = new CommandMenuItem(Commands.Command.DuplicateQuestion);
            CommandMenuItem convertQuestion = new CommandMenuItem(Commands.Command.ConvertQuestion);
            CommandMenuItem cutQuestion = new CommandMenuItem(Design.Commands.Command.GetCommand("CutQuestion"));
            CommandMenuItem copyQuestion = new CommandMenuItem(Design.Commands.Command.GetCommand("CopyQuestion"));
            CommandMenuItem pasteQuestion = new CommandMenuItem(Design.Commands.Command.GetCommand("PasteQuestion"));
            CommandMenuItem separator1 = new CommandMenuItem("-");
            CommandMenuItem separator2 = new CommandMenuItem("-");
            CommandMenuItem separator3 = new CommandMenuItem("-");
            CommandMenuItem separator4 = new CommandMenuItem("-");
            CommandMenuItem moveQuestionRoot = new CommandMenuItem(Commands.Command.MoveQuestions);
            CommandMenuItem moveQuestionsUpSub = new CommandMenuItem(Commands.Command.MoveQuestionsUp);
            moveQuestionsUpSub.Text = Commands.Command.MoveQuestionsUp.Text;
            CommandMenuItem moveQuestionsDownSub = new CommandMenuItem(Commands.Command.MoveQuestionsDown);
            moveQuestionsDownSub.Text = Commands.Command.MoveQuestionsDown.Text;
            moveQuestionRoot.MenuItems.Add(moveQuestionsUpSub);
            moveQuestionRoot.MenuItems.Add(moveQuestionsDownSub);
            CommandMenuItem moveQuestionGroupRoot = new CommandMenuItem(Commands.Command.MoveQuestionGroup);
            CommandMenuItem moveGroupUpSub = new CommandMenuItem(Commands.Command.MoveGroupUp);
            moveGroupUpSub.Text = Commands.Command.MoveGroupUp.Text;
            CommandMenuItem moveGroupDownSub = new CommandMenuItem(Commands.Command.MoveGroupDown);
            moveGroupDownSub.Text = Commands.Command.MoveGroupDown.Text;
            moveQuestionGroupRoot.MenuItems.Add(moveGroupUpSub);
            moveQuestionGroupRoot.MenuItems.Add(moveGroupDownSub);

            CommandMenuItem connectQuestionRoot = new CommandMenuItem(Commands.Command.ConnectQuestion);
            CommandMenuItem linkTopGroup = new CommandMenuItem(Commands.Command.LinkTopGroup);
            linkTopGroup.Text = linkTopGroup.Command.Text;
            CommandMenuItem linkQuestionAbove = new CommandMenuItem(Commands.Command.LinkQuestionAbove);
            linkQuestionAbove.Text = linkQuestionAbove.Command.Text;
            CommandMenuItem linkQuestionBelow = new CommandMenuItem(Commands.Command.LinkQuestionBelow);
            linkQuestionBelow.Text = linkQuestionBelow.Command.Text;
            CommandMenuItem linkBottomGroup = new CommandMenuItem(Commands.Command.LinkBottomGroup);
            linkBottomGroup.Text = linkBottomGroup.Command.Text;
            CommandMenuItem disconnect = new CommandMenuItem(Commands.Command.LinkRemove);
            disconnect.Text = disconnect.Command.Text;
            CommandMenuItem separator5 = new CommandMenuItem("-");
            CommandMenuItem separator6 = new CommandMenuItem("-");
            // Within the connect submenu, question links come first, then group links, then the
            // remove command, with separators between the three sets.
            connectQuestionRoot.MenuItems.Add(linkQuestionAbove);
            connectQuestionRoot.MenuItems.Add(linkQuestionBelow);
            connectQuestionRoot.MenuItems.Add(separator5);
            connectQuestionRoot.MenuItems.Add(linkTopGroup);
            connectQuestionRoot.MenuItems.Add(linkBottomGroup);
            connectQuestionRoot.MenuItems.Add(separator6);
            connectQuestionRoot.MenuItems.Add(disconnect);

			// The array order is the menu order. Each "-" item is a separator; four are created
			// for the top level because each one is a separate item.
			contextMenu.MenuItems.AddRange(new CommandMenuItem[]
                {
                    cutQuestion,
                    copyQuestion,
                    pasteQuestion,
                    separator1, 
                    duplicateQuestion, 
                    deleteQuestion,
                    deleteQuestionGroup,
                    renameQuestionGroup, 
                    separator2,
                    editQuestionGroup, 
                    convertQuestion, 
                    separator3, 
                    previewInstant, 
                    previewGroup, 
                    separator4, 
                    moveQuestionRoot, 
                    moveQuestionGroupRoot,
                    connectQuestionRoot
                }
			);
			// The Popup handler runs every time the menu opens; see contextMenu_Popup.
			contextMenu.Popup += new EventHandler(contextMenu_Popup);

			questionGrid.ContextMenu = contextMenu;
		}

		/// <summary>
		/// Sets column visibility from the quiz type. A survey hides both Attempts and Points. A
		/// quiz always shows Points and shows Attempts only when DefaultShowAttemptsColumn is on;
		/// for example, a quiz with that setting off shows Points but not Attempts. With no quiz
		/// loaded, the current visibility is left as it is.
		/// </summary>
		private void SetColumnVisibility()
		{
			if(Quizmaker.Quiz != null)
			{
				bool isQuiz = !Quizmaker.Quiz.Quizproject.Properties.IsSurvey;

				bool showAttempts = (isQuiz && Shared.QMSettings.DefaultShowAttemptsColumn);

				questionGrid.Columns[1].Visible = showAttempts;
				questionGrid.Columns[2].Visible = isQuiz;
			}
		}
		
		/// <summary>
		/// selectionChanging is true while a grid selection is being copied into Quizmaker;
		/// updatingList is true while Quizmaker's state is being copied into the grid.
		/// </summary>
		private bool selectionChanging = false;
		private bool updatingList = false;
		/// <summary>
		/// Reloads the grid from Quizmaker.Quiz and reselects the current question or group. It
		/// does nothing if called from inside the selection handler, because that would push the
		/// half-applied selection straight back into the grid.
		/// </summary>
		public void UpdateQuestionList()
		{
			if(selectionChanging)
				return;

			updatingList = true;
			questionGrid.SuspendLayout();
			// The previous SuspendUpdates value is saved so a nested call restores the caller's
			// state instead of turning updates back on too early.
			bool suspend = questionGrid.SuspendUpdates;
			questionGrid.SuspendUpdates = true;
			try
			{
				SetColumnVisibility();

				// The object casts force a reference comparison, so the project is reassigned only
				// when a different instance is loaded; when no quiz is loaded the grid is
				// detached.
				if(Quizmaker.Quiz != null && (object)Quizmaker.Quiz.Quizproject != (object)questionGrid.Project)
				{ 
					//Associate project with list
					questionGrid.Project = Quizmaker.Quiz.Quizproject;
				}
				else if(Quizmaker.Quiz == null)
					questionGrid.Project = null;
					

				
			}
			finally
			{
				// This runs in finally, so the grid is resumed and redrawn even if
				// SetColumnVisibility or the project assignment throws. Any exception raised while
				// restoring or reselecting is swallowed.
				try
				{					
					questionGrid.SuspendUpdates = suspend;
					questionGrid.ResumeLayout();	
					questionGrid.UpdateGrid();

					// A current question takes priority; otherwise the current group is selected.
					// Either assignment can raise SelectedItemChanged, which returns early because
					// updatingList is still true.
					if(Quizmaker.CurrentQuestion != null)
						questionGrid.SelectedItem = Quizmaker.CurrentQuestion;
					else
						questionGrid.SelectedGroup = Quizmaker.CurrentQuestionGroup;
				}
				catch(Exception)
				{
				}

				// The flag is cleared only after the reselection above, so the selection events it
				// raises are ignored.
				updatingList = false;
			}
		}


        /// <summary>
        /// Returns only the selected items that are Question instances, dropping any other kind of
        /// selected row. When nothing qualifies, the result is an empty array.
        /// </summary>
        public Project.Question[] SelectedQuestions
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach(object o in questionGrid.SelectedItems)
                {
                    if(o is Project.Question)
                        list.Add(o);
                }
                return (Project.Question[])list.ToArray(typeof(Project.Question));
            }
        }

		public GridList QuestionList
		{
			get { return questionGrid; }
		}

		/// <summary>
		/// Draws the control's frame inside out from the edge: a bottom line that is darker while
		/// the parent form contains focus and paler otherwise, then three rectangles, each inset
		/// one more pixel and drawn in progressively lighter colours.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent) 
		{
			base.OnPaintBackground (pevent);

			Graphics g = pevent.Graphics;
			Color color = Color.FromArgb(218, 217, 218);
			if(!ParentForm.ContainsFocus)
			{
				color = Color.FromArgb(240, 240, 240);
			}

            using (Pen pen = new Pen(color, 2.0F))
            {
                g.DrawLine(pen, 0, Height - 1, Width, Height - 1);
            }

            using (Pen pen = new Pen(Color.FromArgb(199, 201, 210), 2.0F))
            {
                g.DrawRectangle(pen, 1, 0, Width - 2, Height - 3);
            }

            using (Pen pen = new Pen(Color.FromArgb(166, 172, 182)))
            {
                g.DrawRectangle(pen, 2, 1, Width - 5, Height - 6);
            }
            // Pens.White is a shared system pen, so it is not wrapped in using or disposed like
            // the pens above.
            g.DrawRectangle(Pens.White, 3, 2, Width - 7, Height - 8);

			

		}

		#region Selection
		/// <summary>
		/// Copies the grid selection into Quizmaker. A selected group or item of any other type
		/// leaves the current value unchanged, while null clears it.
		/// </summary>
		private void questionGrid_SelectedItemChanged(object sender, EventArgs e)
		{
			//Prevent auto scroll from scrolling forever
			if(updatingList)
				return;

			selectionChanging = true;
			IGridListGroup grp = questionGrid.SelectedGroup;
			if(grp == null || grp is Project.QuestionGroup)
				Quizmaker.CurrentQuestionGroup = (Project.QuestionGroup)grp;
			
			IGridListItem gi = questionGrid.SelectedItem;
			Project.Question current = Quizmaker.CurrentQuestion;
			if(gi == null || gi is Project.Question)
				Quizmaker.CurrentQuestion = (Project.Question)gi;
			// Ctrl- and shift-clicks change the selection but not the current question, whose
			// change alone tells the commands.
			if(Quizmaker.CurrentQuestion == current)
				Design.Commands.Command.NotifyCurrentSlideChanged();
			selectionChanging = false;
		}
		#endregion

		#region EditItem on double click
        /// <summary>
        /// Runs the edit command on Quizmaker.CurrentQuestion, not on the grid item directly; this
        /// relies on the selection handler having already made the selected item current.
        /// </summary>
        private void questionGrid_DoubleClick(object sender, EventArgs e)
        {
			//Must have an item
			if(questionGrid.SelectedItem != null)
				Commands.Command.EditQuestion.Execute(Quizmaker.CurrentQuestion);
		}
		#endregion




		#region MultiMove Events
        /// <summary>
        /// For each moved item: record it in history, unlink it from its chain, remove it, reinsert
        /// it in the target group, then clear the neighbours' links that face it. For example, a
        /// question dropped at index 2 of a target group that holds four questions after the
        /// removal is added and then given Index 2; at index 4 or beyond it is simply appended.
        /// </summary>
        void questionGrid_ItemsMoved(object sender, GridList.ItemsMovedEventArgs args)
		{
			Quizmaker.History.BeginTransaction("Move Questions");
			// Taking a question out of its group clears the current slide; it is current again after.
			Project.Question current = Quizmaker.CurrentQuestion;

			try
			{
                foreach (GridList.ItemMovedInfo info in args.ItemsMoved)
                {
                    Project.Question question = info.Item as Project.Question;
                    Project.QuestionGroup group = info.NewGroup as Project.QuestionGroup;
                    
                    //Save history before we change anything...this will update
                    //the history data variable and the index at the same time
                    Quizmaker.History.Add(question);
                    
                    //Remove Question from current group and stick it in new group; it leaves its
                    //chain on both sides first
                    question.QuestionGroup.Questions.FixLinks(question);
                    question.Link = GridListItemLinkType.None;
                    // Leaving its group, it resets the group's draw count in the history as a delete
                    // does; moving within the group keeps the count.
                    if (question.QuestionGroup != group)
                        question.QuestionGroup.Questions.Remove(question, false);
                    else
                        question.QuestionGroup.Questions.Remove(question);
					// An index inside the current count is applied by adding the question and then
					// setting its Index; any other index leaves the question appended at the end.
					if(info.NewIndexWithinGroup < group.Questions.Count)
					{
						group.Questions.Add(question);
						question.Index = info.NewIndexWithinGroup;
					}
					else
					{
						group.Questions.Add(question);
                    }
                    // It enters a chain too: the new neighbours drop their locks toward it
                    if (question.Index > 0)
                        ((Project.Question)group.Questions[question.Index - 1]).Link &= ~GridListItemLinkType.ToNext;
                    if (question.Index < group.Questions.Count - 1)
                        ((Project.Question)group.Questions[question.Index + 1]).Link &= ~GridListItemLinkType.ToPrevious;
                }
                if (current != null)
                    Quizmaker.CurrentQuestion = current;
			}
			finally
			{
				// Commits this transaction and, after a drop, the one opened in
				// questionGrid_MoveBeginning; a command's own transaction stays open.
				Quizmaker.History.Commit();
				if (dropping)
					Quizmaker.History.Commit();
				// Reset so that a later move not started by a drop commits only its own
				// transaction.
				dropping = false;
			}
		}

        /// <summary>
        /// Records the group's Scenes before changing anything, then moves the group by assigning
        /// its new index, all inside one transaction, so one undo reverses the whole move.
        /// </summary>
        void questionGrid_GroupMoved(object sender, GridList.GroupMovedEventArgs args)
        {
           Quizmaker.History.BeginTransaction("Move group");
          
            try
            {
                Project.QuestionGroup group = args.Group as Project.QuestionGroup;

                //Save history before we change anything...this will update
                //the history data variable and the index at the same time
				Quizmaker.History.Add(group.Scenes);
                  
                //Move the group up or down by setting its index
                group.Index = args.GroupIndex;
            }
            finally
            {
                Quizmaker.History.Commit();
            }
        }
		#endregion

		#region Keyboard Events
		/// <summary>
		/// Set by questionGrid_MoveBeginning and cleared by questionGrid_ItemsMoved; while it is
		/// set, ItemsMoved commits one extra transaction.
		/// </summary>
		private bool dropping;

		/// <summary>
		/// Opens a history transaction when dragged rows are dropped; questionGrid_ItemsMoved
		/// later commits it.
		/// </summary>
		private void questionGrid_MoveBeginning(object sender, EventArgs e)
		{
            Quizmaker.History.BeginTransaction("Move Questions");
            dropping = true;
        }
		
		/// <summary>
		/// The key is always passed on to the base afterwards, so Return still gets its normal
		/// handling after the edit command has run.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			//Edit Selected question on RETURN (in a cell being edited it ends the edit instead)
			if(keyData == Keys.Return && questionGrid.SelectedItem != null && questionGrid.Focused)
				Commands.Command.EditQuestion.Execute(Quizmaker.CurrentQuestion);

			return base.ProcessCmdKey (ref msg, keyData);
		}
		#endregion



		#region Context Menu
		private void contextMenu_Popup(object sender, EventArgs e)
		{
			//Fix problem that happens when moving the context menu from the right
			//of the screen to the left
			MenuItem i = contextMenu.MenuItems.Add("!");
			contextMenu.MenuItems.Remove(i);
		}
		#endregion

		#region Delete			
		/// <summary>
		/// With a question selected, the question is deleted. With only a group selected, the group
		/// is deleted. With nothing selected, nothing happens.
		/// </summary>
		void questionGrid_DeletePressed(object sender, EventArgs e)
		{
			//Must have a question selected
			if(questionGrid.SelectedItem == null)
			{
				if(questionGrid.SelectedGroup != null)
					Commands.Command.DeleteQuestionGroup.Execute();
			}
			else
				Commands.Command.DeleteQuestion.Execute();

		}
		#endregion
	}
}
