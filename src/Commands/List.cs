/*
 * Commands for the quiz editor's question list: moving a group, locking questions to a neighbour
 * or to the ends of their group, editing and converting the current question, and helpers for a
 * question's media. Most command classes set their text, tooltip, image, triggering events and
 * sometimes a transaction name in an internal constructor. OnUpdate then recomputes Enabled and
 * Visible from the shared Quizmaker state (Quiz, View, CurrentQuestion, MainForm.QuestionList),
 * and OnExecute acts on that same state. The lock commands change Link flags while the question
 * list's updates are suspended, then refresh the grid once. BaseMediaCommand supplies static
 * lookups of the media placeholder shape on the current question and of the decision sound, video
 * or picture on the current slide.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing.Imaging;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Resources;

namespace Zaldaren.Quizmaker.Commands {

	#region Edit Commands

	#region Move question commands

	/// <summary>
	/// Moves the selected question group down, recording the group collection in the undo history
	/// first.
	/// </summary>
	public class MoveGroupDownCommand :  BaseCommand
	{

		#region Constructors (1 intern constructor)

		internal MoveGroupDownCommand() {
			Text = "&Down";
			Tooltip = "Move Group Down|Move the selected group down.";
			Events = ProjectEvent.QuestionSelected;
			Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.QuestionGroupDown);
			TrackChanges = false;
		}

		#endregion

		#region Methods (2 protected)

		protected override void OnExecute(params object[] values) {
            // The transaction opens before the collection is recorded, so the snapshot and the
            // move commit together as one "Move Group" step.
            BaseCommand.History.BeginTransaction("Move Group");
            BaseCommand.History.Add(Quizmaker.Quiz.Quizproject.QuestionGroups, "Move Group");
			// The same false argument is passed to CanMoveSelectedGroup in OnUpdate, so the
			// enabled check and the move agree.
			Quizmaker.MainForm.QuestionList.MoveSelectedGroup(false);
            BaseCommand.History.Commit();			
		}

		protected override void OnUpdate() {
			// Enabled only with a quiz open, in Edit view, and when the list reports that the
			// selected group can be moved.
			Enabled = Quizmaker.Quiz != null && Quizmaker.View == Views.Edit && Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(false);
			Visible = true;
		}

		#endregion

	}

	#endregion

	#region Link Commands

		#region Menu

		/// <summary>
		/// Opens a popup menu of the five lock sub-commands instead of acting directly.
		/// </summary>
		public  class LinkQuestionCommand : BaseCommand
		{
			#region Fields and Constants (8 private)

			/// <summary>
			/// The menu and its items are built on first execution and kept for reuse.
			/// </summary>
			private Zaldaren.Windows.Forms.CommandContextMenu menu;
			private Zaldaren.Windows.Forms.CommandMenuItem up;
			private Zaldaren.Windows.Forms.CommandMenuItem down;
			private Zaldaren.Windows.Forms.CommandMenuItem top;
			private Zaldaren.Windows.Forms.CommandMenuItem bottom;
			private Zaldaren.Windows.Forms.CommandMenuItem remove;
			private Zaldaren.Windows.Forms.CommandMenuItem breaker;
			private Zaldaren.Windows.Forms.CommandMenuItem breaker2;

			#endregion

			#region Constructors (1 intern constructor)

			internal LinkQuestionCommand()
			{
				this.Text = "L&ock Question";
				this.Tooltip = "Lock Question|Lock the question to another question or to the top or bottom of its group.";
				this.Image = StockResources.GetSharedImage(StockImages.Lock);
				this.Events = ProjectEvent.QuestionSelected;
			}

			#endregion

			#region Methods (1 private, 2 protected)

			/// <summary>
			/// Builds the menu once; later calls see a non-null menu and return at once. Item order
			/// is above, below, separator, top, bottom, separator, remove.
			/// </summary>
			private void CreateMenu()
			{
				if (menu == null)
				{
					menu = new Zaldaren.Windows.Forms.CommandContextMenu();

					breaker = new Zaldaren.Windows.Forms.CommandMenuItem("-");
				    breaker2 = new Zaldaren.Windows.Forms.CommandMenuItem("-");

					up = new Zaldaren.Windows.Forms.CommandMenuItem(Command.LinkQuestionAbove);
					down = new Zaldaren.Windows.Forms.CommandMenuItem(Command.LinkQuestionBelow);
					top = new Zaldaren.Windows.Forms.CommandMenuItem(Command.LinkTopGroup);
					bottom = new Zaldaren.Windows.Forms.CommandMenuItem(Command.LinkBottomGroup);
					remove = new Zaldaren.Windows.Forms.CommandMenuItem(Command.LinkRemove);

					menu.MenuItems.AddRange(new Zaldaren.Windows.Forms.CommandMenuItem[] {up, down, breaker, top, bottom, breaker2, remove});
				}
			}

			protected override void OnExecute(params object[] values)
			{
				CreateMenu();
                // values must hold at least one element; its first element is the control the menu
                // is shown for, or null if it is not a Control.
                Command.ShowCommandContextMenu(menu, values[0] as Control);				
			}

			protected override void OnUpdate()
			{
				// Enabled only for a single selected question in a group with Randomize set that
				// is not a ResultsQuestion; shown only while the list is in question selection
				// mode.
				Enabled = Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && Quizmaker.MainForm.QuestionList.SelectedItems.Count == 1 && Quizmaker.CurrentQuestion.QuestionGroup.Randomize && !(Quizmaker.CurrentQuestion is ResultsQuestion);
				Visible = RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Question;
			}

			#endregion

		}

		#endregion

		#region Sub commands

		/// <summary>
		/// Locks the current question to the one directly above it by flagging both sides of the
		/// pair.
		/// </summary>
		public class LinkQuestionAboveCommand : BaseCommand
		{
			#region Constructors (1 intern constructor)

			internal LinkQuestionAboveCommand()
			{
				this.Text = "&To Question Above";
				this.Tooltip = "Link to question above";
				this.Events = ProjectEvent.QuestionSelected;
				this.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.LockUp);
				this.TransactionName = "Change Lock";
			}

			#endregion

			#region Methods (2 protected)

			/// <summary>
			/// The current question gains Above and its predecessor gains Below; |= keeps any flags
			/// already set. Example: the question at index 3 gets Above and the one at index 2 gets
			/// Below.
			/// </summary>
			protected override void OnExecute(params object[] values)
			{
				// Updates stay suspended while both flags change, and the grid is refreshed once
				// afterwards.
				Quizmaker.MainForm.QuestionList.SuspendUpdates = true;
				((Question)Quizmaker.CurrentQuestion).Link |= Zaldaren.Windows.Forms.GridListItemLinkType.Above;
				((Question)Quizmaker.CurrentQuestion.QuestionGroup.Questions[Quizmaker.CurrentQuestion.Index - 1]).Link |= Zaldaren.Windows.Forms.GridListItemLinkType.Below;
				Quizmaker.MainForm.QuestionList.SuspendUpdates = false;
				Quizmaker.MainForm.QuestionList.UpdateGrid();
			}

			protected override void OnUpdate()
			{
				// Index > 0 keeps the Index - 1 lookup in OnExecute inside the collection.
				Enabled = Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion.QuestionGroup.Randomize && Quizmaker.View == Views.Edit && Quizmaker.CurrentQuestion.Index > 0;
				Visible = true;
			}

			#endregion

		}

		/// <summary>
		/// Locks the current question to the one directly below it by flagging both sides of the
		/// pair.
		/// </summary>
		public class LinkQuestionBelowCommand : BaseCommand
		{
			#region Constructors (1 intern constructor)

			internal LinkQuestionBelowCommand()
			{
				this.Text = "T&o Question Below";
				this.Tooltip = "Link to the question below";
				this.Events = ProjectEvent.QuestionSelected;
				this.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.LockDown);
				this.TransactionName = "Change Lock";
			}

			#endregion

			#region Methods (2 protected)

			/// <summary>
			/// The current question gains Below and its successor gains Above. Example: index 1
			/// gets Below and index 2 gets Above.
			/// </summary>
			protected override void OnExecute(params object[] values)
			{
				Quizmaker.MainForm.QuestionList.SuspendUpdates = true;
				((Question)Quizmaker.CurrentQuestion).Link |= Zaldaren.Windows.Forms.GridListItemLinkType.Below;
				((Question)Quizmaker.CurrentQuestion.QuestionGroup.Questions[Quizmaker.CurrentQuestion.Index + 1]).Link |= Zaldaren.Windows.Forms.GridListItemLinkType.Above;
				Quizmaker.MainForm.QuestionList.SuspendUpdates = false;
				Quizmaker.MainForm.QuestionList.UpdateGrid();
			}

			protected override void OnUpdate()
			{
				// Requiring Index below Count - 1 keeps the Index + 1 lookup valid; in a group of
				// 5 the question at index 4 leaves this disabled.
				Enabled = Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion.QuestionGroup.Randomize && Quizmaker.View == Views.Edit && Quizmaker.CurrentQuestion.Index < Quizmaker.CurrentQuestion.QuestionGroup.Questions.Count - 1;
				Visible = true;
			}

			#endregion

		}

		/// <summary>
		/// Moves the current question to the start of its group and flags it Above; no neighbour is
		/// flagged.
		/// </summary>
		public class LinkTopGroupCommand : BaseCommand
		{
			#region Constructors (1 intern constructor)

			internal LinkTopGroupCommand()
			{
				this.Text = "To To&p of Group";
				this.Tooltip = "Lock question to top of group";
				this.Events = ProjectEvent.QuestionSelected;
				this.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.LockUp);
				this.TransactionName = "Change Lock";
			}

			#endregion

			#region Methods (2 protected)

			protected override void OnExecute(params object[] values)
			{
				Quizmaker.MainForm.QuestionList.SuspendUpdates = true;
				// A question already at position 0 is not moved, but the flag is still set below.
				if (Quizmaker.CurrentQuestion.QuestionGroup.Questions.IndexOf(Quizmaker.CurrentQuestion) > 0)
				{
					Zaldaren.Windows.Forms.GridListItemCollection moveItems = new Zaldaren.Windows.Forms.GridListItemCollection();
					moveItems.Add(Quizmaker.CurrentQuestion);
					// The question is passed alone in a new collection with target position 0.
					Quizmaker.MainForm.QuestionList.MoveItems(moveItems, 0, false);
				}
				Quizmaker.CurrentQuestion.Link |= Zaldaren.Windows.Forms.GridListItemLinkType.Above;
				Quizmaker.MainForm.QuestionList.SuspendUpdates = false;
				Quizmaker.MainForm.QuestionList.UpdateGrid();
			}

			protected override void OnUpdate()
			{
				Enabled = Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion.QuestionGroup.Randomize && Quizmaker.View == Views.Edit;
				Visible = true;
			}

			#endregion

		}

		/// <summary>
		/// Moves the current question to the end of its group and flags it Below; no neighbour is
		/// flagged.
		/// </summary>
		public class LinkBottomGroupCommand : BaseCommand
		{
			#region Constructors (1 intern constructor)

			internal LinkBottomGroupCommand()
			{
				this.Text = "To &Bottom of Group";
				this.Tooltip = "Link question to bottom of group";
				this.Events = ProjectEvent.QuestionSelected;
				this.Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.LockDown);
				this.TransactionName = "Change Lock";
			}

			#endregion

			#region Methods (2 protected)

			protected override void OnExecute(params object[] values)
			{
				Quizmaker.MainForm.QuestionList.SuspendUpdates = true;
				// A question already last is not moved, but the flag is still set below.
				if (Quizmaker.CurrentQuestion.QuestionGroup.Questions.IndexOf(Quizmaker.CurrentQuestion) < Quizmaker.CurrentQuestion.QuestionGroup.Questions.Count - 1)
				{
					// The target is Count, one past the last index; in a group of 4, a question at
					// index 1 is moved with target 4.
					int index = Quizmaker.CurrentQuestion.QuestionGroup.Questions.Count;
					Zaldaren.Windows.Forms.GridListItemCollection moveItems = new Zaldaren.Windows.Forms.GridListItemCollection();
					moveItems.Add(Quizmaker.CurrentQuestion);
					Quizmaker.MainForm.QuestionList.MoveItems(moveItems, index, false);
				}
				Quizmaker.CurrentQuestion.Link |= Zaldaren.Windows.Forms.GridListItemLinkType.Below;
				Quizmaker.MainForm.QuestionList.SuspendUpdates = false;
				Quizmaker.MainForm.QuestionList.UpdateGrid();
			}

			protected override void OnUpdate()
			{
				Enabled = Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion.QuestionGroup.Randomize && Quizmaker.View == Views.Edit;
				Visible = true;
			}

			#endregion

		}

		/// <summary>
		/// Clears every lock on the current question, together with the matching flags on its
		/// neighbours.
		/// </summary>
		public class RemoveLinkCommand : BaseCommand
		{
			#region Constructors (1 intern constructor)

			internal RemoveLinkCommand()
			{
				this.Text = "&Remove Lock";
				this.Tooltip = "Remove all locks";
				this.Events = ProjectEvent.QuestionSelected;
				this.Image = StockResources.GetSharedImage(StockImages.Unlock);
				this.TransactionName = "Change Lock";
			}

			#endregion

			#region Methods (2 protected)

			protected override void OnExecute(params object[] values)
			{
				Quizmaker.MainForm.QuestionList.SuspendUpdates = true;
				// The predecessor's Below flag is cleared only if the current question holds Above
				// and is not first. Example: for index 2 with Above and Below, index 1 loses Below
				// and index 3 loses Above, and &= ~ keeps their other flags.
				if ((Quizmaker.CurrentQuestion.Link & Zaldaren.Windows.Forms.GridListItemLinkType.Above) > 0 && Quizmaker.CurrentQuestion.Index > 0)
				{
					((Question)Quizmaker.CurrentQuestion.QuestionGroup.Questions[Quizmaker.CurrentQuestion.Index - 1]).Link &= ~Zaldaren.Windows.Forms.GridListItemLinkType.Below;
				}
				if ((Quizmaker.CurrentQuestion.Link & Zaldaren.Windows.Forms.GridListItemLinkType.Below) > 0 && Quizmaker.CurrentQuestion.Index < Quizmaker.CurrentQuestion.QuestionGroup.Questions.Count - 1)
				{
					((Question)Quizmaker.CurrentQuestion.QuestionGroup.Questions[Quizmaker.CurrentQuestion.Index + 1]).Link &= ~Zaldaren.Windows.Forms.GridListItemLinkType.Above;
				}
				// The current question's own flags are reset after its neighbours are handled,
				// because the checks above read them.
				Quizmaker.CurrentQuestion.Link = Zaldaren.Windows.Forms.GridListItemLinkType.None;
				Quizmaker.MainForm.QuestionList.SuspendUpdates = false;
				Quizmaker.MainForm.QuestionList.UpdateGrid();
			}

			protected override void OnUpdate()
			{
				// Enabled only when the current question holds at least one link flag.
				Enabled = Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && Quizmaker.View == Views.Edit && Quizmaker.CurrentQuestion.Link != Zaldaren.Windows.Forms.GridListItemLinkType.None;
				Visible = true;
			}

			#endregion

		}

		#endregion

	#endregion

	#endregion

	#region Edit and media Commands

	#region Slide edit commands

	/// <summary>
	/// Opens the editor for the current question, then either deletes it or restores the selection.
	/// </summary>
	public class EditSlideCommand : BaseCommand
	{
		#region Constructors

		internal EditSlideCommand() {
			Text = "E&dit Question";
			Tooltip = "Edit Question|Edit the selected question.";
			TrackChanges = false;
			Events = ProjectEvent.QuestionSelected;
			Image = Zaldaren.Quizmaker.Shared.Resources.GetSharedImage(Zaldaren.Quizmaker.Shared.Resources.SharedImages.QuestionEdit);
		}

		#endregion

		#region Methods (2 protected)

		/// <summary>
		/// Nothing happens unless both a current group and a current question exist.
		/// </summary>
		protected override void OnExecute(params object[] values) {
			if (Quizmaker.CurrentQuestionGroup != null && Quizmaker.CurrentQuestion != null) {

				// The group and question are captured before editing so they can be restored
				// afterwards.
				Question currentQuestion = Quizmaker.CurrentQuestion;
				QuestionGroup currentGroup = Quizmaker.CurrentQuestionGroup;

				object sender = null;
				Zaldaren.Windows.Forms.Spelling.SpellingLinkClickedEventArgs e = null;
				// With at least two values, the first is taken as the sender and the second as
				// spelling link event args, or null if it is another type.
				if ((values != null) && (values.Length > 1)) {
					sender = values[0];
					e = values[1] as Zaldaren.Windows.Forms.Spelling.SpellingLinkClickedEventArgs;
				}

				Quizmaker.EditQuestion(false, sender, e);

				if (e != null) {
					// Recheck is set on the spelling event args after the editor returns.
					e.Recheck = true;
				}

				// When the editor requests a delete, the DeleteQuestion command runs with true and
				// the saved selection is not restored.
				if (Quizmaker.RequestDelete)
				{
					Command.GetCommand("DeleteQuestion").Execute(true);
				}
				else
				{
					Quizmaker.CurrentQuestionGroup = currentGroup;
					Quizmaker.CurrentQuestion = currentQuestion;
				}
			}
		}

		protected override void OnUpdate() {
			Enabled = Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null;
			Visible = true;
		}

		#endregion

	}

	/// <summary>
	/// Menu form of the edit command: same enable rule, shown only in question selection mode, with
	/// an ellipsis added to its text.
	/// </summary>
	public class EditSlideMenuCommand : EditSlideCommand
    {
        protected override void OnUpdate()
        {
            base.OnUpdate();
			Visible = RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Question;
            Text = "E&dit Question...";
        }
    }

	/// <summary>
	/// Separator item whose visibility follows the question selection mode; executing it does
	/// nothing.
	/// </summary>
	public class EditMenuSpacerCommand : BaseCommand
	{
		public EditMenuSpacerCommand()
		{
			Text = "-";
		}

		protected override void OnUpdate()
		{
			Visible = RibbonChunkEdit.QuestionListMode == RibbonChunkEdit.SelectionMode.Question;
		}

		protected override void OnExecute(params object[] values)
		{
		}
	}

	#endregion

	#region Convert Question Command

	/// <summary>
	/// Converts the current question to its paired type, choosing the converter from the concrete
	/// type and IsSurvey.
	/// </summary>
	public class ConvertQuestionCommand :  BaseCommand
	{

		#region Constructors (1 intern constructor)

		internal ConvertQuestionCommand() {
			Text = "C&onvert Question";
			Tooltip = "Convert Question|Convert the selected question.";
			Events = ProjectEvent.GroupSelected;
			TransactionName = "Convert Question";
		}

		#endregion

		#region Methods (2 protected)

		/// <summary>
		/// q stays null when there is no current question or its type matches no branch, and then
		/// nothing changes.
		/// </summary>
		protected override void OnExecute(params object[] values) {
			Question q = null;
			if (Quizmaker.CurrentQuestion != null) {
				Question question = Quizmaker.CurrentQuestion;
				if (question is MultipleChoiceQuestion) {
					if (question.IsSurvey) {
						q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
							PickOneToWhichWord(question as MultipleChoiceQuestion);
					} else {
						q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
							MutlipleChoiceToWordBank(question as MultipleChoiceQuestion);
					}
				}
				else if (question is WordBankQuestion) {
					if (question.IsSurvey) {
						q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
							WhichWordToPickOne(question as WordBankQuestion);
					} else {
						q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
							WordBankToMultipleChoice(question as WordBankQuestion);
					}
				}
				else if (question is MatchingDragDropQuestion) {
					q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
						MatchingDragDropToMatchingDropDown(question as MatchingDragDropQuestion);
				}
				else if (question is MatchingDropDownQuestion) {
					q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
						MatchingDropDownToMatchingDragDrop(question as MatchingDropDownQuestion);
				}
				else if (question is SequenceDragDropQuestion) {
					if (question.IsSurvey) {
						q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
							RankingDragDropToRankingDropDown(question as SequenceDragDropQuestion);
					} else {
						q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
							SequenceDragDropToSequenceDropDown(question as SequenceDragDropQuestion);
					}
				}
				else if (question is SequenceDropDownQuestion) {
					if (question.IsSurvey) {
						q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
							RankingDropDownToRankingDragDrop(question as SequenceDropDownQuestion);
					} else {
						q = Zaldaren.Quizmaker.Project.Conversion.QuestionConvert.
							SequenceDropDownToSequenceDragDrop(question as SequenceDropDownQuestion);
					}
				}
			}

			if (q != null) {
				// The converted question becomes current and the question list is rebuilt.
				Quizmaker.CurrentQuestion = q;
                Quizmaker.MainForm.UpdateQuestionList();
			}
		}

		/// <summary>
		/// Sets the menu text to the conversion target, using the same type and IsSurvey branches
		/// as OnExecute.
		/// </summary>
		protected override void OnUpdate() {
			if (Quizmaker.CurrentQuestion == null) {
				Visible = false;
				return;
			}
			bool visible = true;
			Question question = Quizmaker.CurrentQuestion;

			if (question is MultipleChoiceQuestion) {
				// Multiple-response multiple choice questions hide the command, though the text
				// below is still set.
				if ((question as MultipleChoiceQuestion).IsMultipleResponse) {
					visible = false;
				}
				if (question.IsSurvey) {
					Text = "C&onvert to Which Word";
				} else {
					Text = "C&onvert to Word Bank";
				}
			}
			else if (question is WordBankQuestion) {
				if (question.IsSurvey) {
					Text = "C&onvert to Pick One";
				} else {
					Text = "C&onvert to Multiple Choice";
				}
			}
			else if (question is MatchingDragDropQuestion) {
				Text = "C&onvert to Matching Drop-down";
			}
			else if (question is MatchingDropDownQuestion) {
				Text = "C&onvert to Matching Drag and Drop";
			}
			else if (question is SequenceDragDropQuestion) {
				if (question.IsSurvey) {
					Text = "C&onvert to Ranking Drop-down";
				} else {
					Text = "C&onvert to Sequence Drop-down";
				}
			}
			else if (question is SequenceDropDownQuestion) {
				if (question.IsSurvey) {
					Text = "C&onvert to Ranking Drag and drop";
				} else {
					Text = "C&onvert to Sequence Drag and drop";
				}
			}
			else {
				// Any other question type hides the command.
				visible = false;
			}
			// Enabled is always true once a question exists, so visibility alone controls
			// availability.
			Enabled = true;
			Visible = visible;
		}

		#endregion

	}

	#endregion
    
	#region Insert Media Commands

	/// <summary>
	/// Ribbon chunk labelled Insert that is also refreshed on slide selection and shown only in
	/// Edit view.
	/// </summary>
	public class RibbonChunkDecisionMedia : Zaldaren.Design.Commands.Ribbon.RibbonChunkCommand
    {
        #region Constructors

        public RibbonChunkDecisionMedia()
        {
            Text = "Insert";
			// |= adds SlideSelected to the events already set by the base class instead of
			// replacing them.
			Events |= Zaldaren.Design.Commands.ProjectEvent.SlideSelected;
            Image = StockResources.GetSharedImage(StockImages.InsertImage);
        }

        #endregion

        #region Override Methods

		protected override void OnUpdate()
		{
			Visible = Quizmaker.View == Views.Edit;
			Enabled = true;
		}

        #endregion
    
    }

    /// <summary>
    /// Base for media commands: TrackChanges is off, update and execute do nothing, and the static
    /// members find or replace the current media shapes.
    /// </summary>
    public class BaseMediaCommand : BaseCommand
    {
		#region Constants

			/// <summary>
			/// Key in a Sound shape's AdditionalProperties that marks it as the decision sound;
			/// HasSound and GetCurrentSound search for it.
			/// </summary>
			public const string ISDECISIONSOUND = "IsDecisionSound";

		#endregion

		#region Constructors

		public BaseMediaCommand() {
			TrackChanges = false;
		}

		#endregion

		#region Methods

        protected override void OnUpdate()
        {
        }

		protected override void OnExecute(params object[] values)
		{
		}

		/// <summary>
		/// True when any shape on the current question has the Media placeholder type; false when
		/// there is no current question.
		/// </summary>
		protected static bool HasMedia {
			get {
				if (Quizmaker.CurrentQuestion == null) {
					return false;
				}
				foreach (Shape shape in Quizmaker.CurrentQuestion.Shapes) {
					if (shape.PlaceholderType == Zaldaren.Design.Shapes.PlaceholderType.Media) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Returns a copy of the first media shape's image (a Picture's Image or a Video's
		/// Thumbnail), turned to match its layer's rotation. Returns null when there is no
		/// question, no media shape, a shape of another type, or a failed copy. The caller owns the
		/// returned image.
		/// </summary>
		protected static Image GetImage()
		{
			Image image = null;
			Shape s = null;
			if (Quizmaker.CurrentQuestion == null)
			{
				return null;
			}
			foreach (Shape shape in Quizmaker.CurrentQuestion.Shapes)
			{
				if (shape.PlaceholderType == Zaldaren.Design.Shapes.PlaceholderType.Media)
				{
					s = shape;
					break;
				}
			}
			if (s != null)
			{
				// Any exception while reading or cloning is swallowed and leaves image null.
				try
				{
					if (s is Zaldaren.Design.Shapes.Picture)
					{
						Zaldaren.Design.Shapes.Picture sp = s as Zaldaren.Design.Shapes.Picture;
						image = (Image)sp.Image.Clone();

					}
					else if (s is Zaldaren.Design.Shapes.Controls.Video)
					{
						Zaldaren.Design.Shapes.Controls.Video v = s as Zaldaren.Design.Shapes.Controls.Video;

						image = (Image)v.Thumbnail.Clone();
					}
				}
				catch
				{
				}
				if (image != null)
				{
					// need to rotate image if it is rotated...
					Layer l = s.Layer;
					if (l.Rotated)
					{
						// The four corners of the image are rotated by DrawRotation about the
						// image centre. Example: 100x50 rotated 90 about (50,25) maps (0,0) to
						// (75,-25), (100,0) to (75,75), (0,50) to (25,-25) and (100,50) to
						// (25,75).
						Matrix mx = new Matrix();
						PointF center = Zaldaren.Drawing.Imaging.ImagingHelper.CenterPt(new Rectangle(0, 0, image.Width, image.Height));
						mx.RotateAt(l.DrawRotation, center);
						// Corner order is top-left, top-right, bottom-left, bottom-right, so the
						// first three match the upper-left, upper-right and lower-left points that
						// the three-point DrawImage overload expects.
						PointF[] pts = new PointF[]{
							new PointF(0,0),
							new PointF(image.Width,0),
							new PointF(0,image.Height),
							new PointF(image.Width,image.Height)
						};
						mx.TransformPoints(pts);
						
						Rectangle world = Rectangle.Empty;
						// The path runs through all four rotated corners, so its bounds are the
						// box around the turned image; in the example that is x 25, y -25, width
						// 50, height 100.
						using (GraphicsPath path = new GraphicsPath())
						{
							path.AddLine(pts[0], pts[1]);
							path.AddLine(pts[1], pts[2]);
							path.AddLine(pts[2], pts[3]);
							world = Rectangle.Round(path.GetBounds());
						}
						// create the new rectangle....
						ArrayList pts2 = new ArrayList();
						foreach (PointF pt in pts)
						{
							// Shifting by the box's top-left puts the corners inside the new
							// bitmap; in the example the first three become (50,0), (50,100) and
							// (0,0).
							pts2.Add(new PointF(pt.X - world.Left, pt.Y - world.Top));
						}
						PointF[] destPts = new PointF[] { (PointF)pts2[0], (PointF)pts2[1], (PointF)pts2[2] };
						// The bitmap takes the box's size, 50x100 in the example, and the
						// unrotated copy is disposed and replaced once drawing ends.
						Image rotatedImage = new Bitmap(world.Width, world.Height);
						Graphics g = Graphics.FromImage(rotatedImage);
						try
						{
							g.DrawImage(image, destPts);
						}
						finally
						{
							g.Dispose();
						}
						image.Dispose();
						image = rotatedImage;
					}


				}
			}
			return image;
		}
		
		/// <summary>
		/// Rebuilds the current question's media placeholder and returns it. Requires a current
		/// question, since it is read without a null check.
		/// </summary>
		public static Placeholder GetPlaceHolder()
		{
			Shape s = null;
			foreach (Shape shape in Quizmaker.CurrentQuestion.Shapes)
			{
				if (shape.PlaceholderType == Zaldaren.Design.Shapes.PlaceholderType.Media)
				{
					s = shape;
					break;
				}
			}
			if (s != null)
			{
				// The existing media shape is recorded in the undo history before its placeholder
				// is cleared and it is removed.
				BaseCommand.History.Add(s);
				s.Placeholder = null;
				Quizmaker.CurrentQuestion.Shapes.Remove(s);
			}

			// Setting Normal first means the Media assignment is a change even when the question
			// already uses Media layout.
			Quizmaker.CurrentQuestion.LayoutMode = QuestionLayoutMode.Normal;
			Quizmaker.CurrentQuestion.LayoutMode = QuestionLayoutMode.Media;
			Placeholder placeHolder = Quizmaker.CurrentQuestion.GetPlaceholder(Zaldaren.Design.Shapes.PlaceholderType.Media);

			return placeHolder;
		}

		/// <summary>
		/// Reads Design.Project.CurrentSlide, not Quizmaker.CurrentQuestion, and is true when a
		/// Sound shape on it carries the ISDECISIONSOUND key.
		/// </summary>
		protected static bool HasSound {
			get {
				if (Zaldaren.Design.Project.CurrentSlide == null) {
					return false;
				}
				foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes) {
					if (shape is Zaldaren.Design.Shapes.Sound) {
						if (shape.AdditionalProperties.ContainsKey(ISDECISIONSOUND)) {
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Returns the first Sound shape on the current slide with the ISDECISIONSOUND key, or
		/// null.
		/// </summary>
		public static Zaldaren.Design.Shapes.Sound GetCurrentSound() {
			if (Zaldaren.Design.Project.CurrentSlide == null) {
				return null;
			}
			foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes) {
				if (shape is Zaldaren.Design.Shapes.Sound) {
					if (shape.AdditionalProperties.ContainsKey(ISDECISIONSOUND)) {
						return shape as Zaldaren.Design.Shapes.Sound;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first Video shape on the current slide whose placeholder type is Media, or
		/// null.
		/// </summary>
		protected static Zaldaren.Design.Shapes.Controls.Video GetCurrentVideo()
		{
			if (Zaldaren.Design.Project.CurrentSlide == null)
			{
				return null;
			}
			foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
			{
				if (shape is Zaldaren.Design.Shapes.Controls.Video)
				{
					if (shape.PlaceholderType == PlaceholderType.Media)
					{
						return shape as Zaldaren.Design.Shapes.Controls.Video;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first Picture shape on the current slide whose placeholder type is Media, or
		/// null.
		/// </summary>
		protected static Zaldaren.Design.Shapes.Picture GetCurrentPicture()
		{
			if (Zaldaren.Design.Project.CurrentSlide == null)
			{
				return null;
			}
			foreach (Shape shape in Zaldaren.Design.Project.CurrentSlide.Shapes)
			{
				if (shape is Zaldaren.Design.Shapes.Picture)
				{
					if (shape.PlaceholderType == PlaceholderType.Media)
					{
						return shape as Zaldaren.Design.Shapes.Picture;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Forwards to DecisionFormBase.CommitGridList so media commands can call it through this
		/// base class.
		/// </summary>
		public static void CommitGridList()
		{
			Zaldaren.Design.UI.Decision.DecisionFormBase.CommitGridList();
		}

		#endregion
	}

	#endregion

	#endregion

}
