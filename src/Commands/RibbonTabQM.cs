/*
 * Defines the main ribbon's commands. Some are hidden placeholders, some give base commands their
 * captions, images and quick-access keys, and others cover publishing and the question-list edit
 * actions. RibbonChunkEdit.QuestionListMode classifies the question list selection as nothing
 * usable, a group, one question or several questions. The delete, move and lock commands read that
 * selection state on every update to set their Enabled flag, caption and tooltip. Delete forwards
 * to the named delete commands. Move and lock act only through popups that each command creates
 * lazily and disposes with itself.
 */
using System; 
using System.Text;
using Zaldaren.Design;using Zaldaren.Design.Commands;
using Zaldaren.Windows.Forms;
using Zaldaren.Design.Publish;
using Zaldaren.Resources;
using Zaldaren.Design.Commands.Ribbon;
using System.Windows.Forms;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;

using Zaldaren.Quizmaker.Forms.Controls;
using Zaldaren.Quizmaker.Publish;
using Zaldaren.Quizmaker;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Quizmaker.Commands
{
	/// <summary>
	/// Hidden from construction. Its empty OnUpdate never changes Visible, and executing it does
	/// nothing. The subclasses below inherit exactly this.
	/// </summary>
	public   class HiddenCommand : BaseCommand
	{
		public HiddenCommand()
		{
			Visible = false;
		}
		protected override void OnExecute(params object[] values){
		}
		protected override void OnUpdate(){
		}
	}

	public   class HiddenChunkCommand : Design.Commands.Ribbon.RibbonChunkCommand
	{
		public HiddenChunkCommand()
		{
			Visible = false;

			// A freshly generated GUID as Text means no two hidden chunks share a caption.
			Text = Guid.NewGuid().ToString("D"); 
		}

		protected override void OnUpdate()
		{
			// Visible is set to false again on every update, not only at construction.
			Visible = false;
		}
	}

	public   class RibbonClipArtCommand : HiddenCommand
	{
		public RibbonClipArtCommand(){}
	}

	public   class RibbonCharactersCommand : HiddenCommand
	{
		public RibbonCharactersCommand(){}
	}

	public class ActionCommand : HiddenCommand {
		public ActionCommand() { }
	}

	public   class RibbonCloseSlideMasterCommand : HiddenCommand
	{
		public RibbonCloseSlideMasterCommand(){}
	}

	/// <summary>
	/// This chunk and the three that follow only inherit HiddenChunkCommand's behaviour.
	/// </summary>
	public   class RibbonChunkLinksCommand : HiddenChunkCommand
	{
		public RibbonChunkLinksCommand(){}
	}

	public   class RibbonChunkDecisionCommand : HiddenChunkCommand
	{
		public RibbonChunkDecisionCommand(){}
	}

	public   class RibbonChunkInteractionsCommand : HiddenChunkCommand
	{
		public RibbonChunkInteractionsCommand(){}
	}

	public   class RibbonChunkViewsCommand : HiddenChunkCommand
	{
		public RibbonChunkViewsCommand(){}
	}

	/// <summary>
	/// The decision tools tab is hidden at construction and again on every update.
	/// </summary>
	public   class RibbonTabDecisionToolsDesign : RibbonTabBaseCommand
	{
		public RibbonTabDecisionToolsDesign()
		{
			Visible = false;
		}
		protected override void OnUpdate()
		{
			Visible = false;
		}
	}

	public   class RibbonChunkInsert : Design.Commands.Ribbon.RibbonChunkCommand
	{
		public RibbonChunkInsert(){Text = "Insert";}
	}
	public   class RibbonChunkEdit : Design.Commands.Ribbon.RibbonChunkCommand
	{
		public RibbonChunkEdit() 
		{ 
			Text = "Edit"; 
		}


		/// <summary>
		/// Classifies what the question list has selected: None (nothing usable), Group, Question
		/// (one) or Questions (several).
		/// </summary>
		internal enum SelectionMode {
			None,
			Group,
			Question,
			Questions
		}

		/// <summary>
		/// Recomputed from the question list on every read. No selected item but a selected group
		/// gives Group; no item and no group gives None. Three selected questions all in expanded
		/// groups give Questions, but if one of them is in a collapsed group the result is None.
		/// Exactly one selected question in an expanded group gives Question.
		/// </summary>
		internal static SelectionMode QuestionListMode
		{
			get {
				if (Quizmaker.MainForm.QuestionList.SelectedItem == null) {
					if (Quizmaker.MainForm.QuestionList.SelectedGroup != null)
						return SelectionMode.Group;
				}
				else {
					if (Quizmaker.MainForm.QuestionList.SelectedItems.Count > 1)
					{
						// Don't allow proofing multiple questions on collapsed groups (or, while
						// questions are moved or deleted, outside any group)
						foreach (Question q in Quizmaker.MainForm.QuestionList.SelectedItems)
						{
							if (q.QuestionGroup == null || !q.QuestionGroup.Expanded)
								return SelectionMode.None;
						}
						return SelectionMode.Questions;
					}

					// If the single selected item is not a Question, the cast yields null, the
					// group test is skipped and the result is still Question.
					Question question = Quizmaker.MainForm.QuestionList.SelectedItem as Question;

					// A single question inside a collapsed group (or outside any) also counts as None.
					if (question != null && (question.QuestionGroup == null || !question.QuestionGroup.Expanded))
						return SelectionMode.None;

					return SelectionMode.Question;
				}
				return SelectionMode.None;
			}
		}
	}

	public   class RibbonChunkResults : Design.Commands.Ribbon.RibbonChunkCommand
	{
		public RibbonChunkResults(){Text = "Results";}
	}
	public   class RibbonChunkRandomize : Design.Commands.Ribbon.RibbonChunkCommand
	{
		public RibbonChunkRandomize()
		{
			Text = "Group";
			Image = StockResources.GetSharedImage(StockImages.RandomizeSmall);
		}

	}
	public   class RibbonChunkQuiz : Design.Commands.Ribbon.RibbonChunkCommand
	{
		public RibbonChunkQuiz(){Text = "Quiz";}
	}
	public   class RibbonChunkMainFormProofing : Design.Commands.Ribbon.RibbonChunkCommand
	{
		public RibbonChunkMainFormProofing(){Text = "Proofing";}
	}

	public   class RibbonQuizPropertiesCommand : PropertiesCommand
	{
		public RibbonQuizPropertiesCommand()
		{
			Text = "Quiz\r\nProperties";
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.CertificateIcon);
			QuickAccessKey = "PR";
		}
	}

	#region Publish

	/// <summary>
	/// Registered with the Command attribute under the name "Publish".
	/// </summary>
	[Zaldaren.Windows.Forms.Command("Publish")]
	public  class qmPublishCommand : Design.Commands.PublishCommand
	{
		public qmPublishCommand()
		{
			TrackChanges = false;
		}

		protected override void OnExecute(params object[] values)
		{
			// Nothing happens when there is no quiz or the quiz is in dialog mode.
			if (Quizmaker.Quiz != null && !Quizmaker.Quiz.InDialogMode)
			{
				// Cancel starts false; if any publish handler sets it, a message box is shown and
				// the publish dialog never opens.
				CancelPublishEventArgs args = new CancelPublishEventArgs(false);
				Project.OnPublish(args);

				if (args.Cancel)
				{
					MessageBoxEx.Show(StockResources.GetString("cantpublish"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}


				// The using block disposes the publish targets once the dialog call returns.
				using (qmPublishTargets targets = new qmPublishTargets(Quizmaker.Quiz.Project))
				{

					System.Type startPage = null;
					// An optional first argument chooses the dialog's start page; an argument that
					// is not a Type becomes null through `as`, which leaves the start page unset.
					if (values != null && values.Length > 0 )
						startPage = values[0] as System.Type;


					Windows.Forms.Publish.Show(targets, startPage, true, new System.Drawing.Size(677,530));


				}
			}
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
		}
	}

	public   class RibbonPublishCommand : qmPublishCommand
	{
		public RibbonPublishCommand()
		{
			Text = "Publish";
			Image = StockResources.GetSharedImage(StockImages.Upload);
			QuickAccessKey = "PU";
			TrackChanges = false;
		}

		protected override void OnExecute(params object[] values)
		{
			base.OnExecute(values);
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			// Runs after the base update, so hiding the button while Automated is true overrides
			// whatever the base set.
			Visible = !Automated;
		}
	}

	#endregion

	#region Insert

	/// <summary>
	/// The "\r\n" in each caption below splits it over two lines. Each class only sets text, image
	/// and key on the base command it extends.
	/// </summary>
	public   class RibbonInsertGradedCommand : NewQuestionCommand
	{
		public RibbonInsertGradedCommand()
		{
			Text = "Graded\r\nQuestion";
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.GradedTextbox);
			QuickAccessKey = "G";
		}
	}

	public   class RibbonInsertSurveyCommand : NewSurveyQuestionCommand
	{
		public RibbonInsertSurveyCommand()
		{
			Text = "Survey\r\nQuestion";
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.NonGradedTextbox);
			QuickAccessKey = "SU";
		}
	}

	public   class RibbonInsertBlankSlideCommand : NewBlankSlideCommand
	{
		public RibbonInsertBlankSlideCommand()
		{
			Text = "Blank Slide";
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.BlankSlide);
			QuickAccessKey = "B";
		}
	}

	public   class RibbonInsertQuestionGroupCommand : NewQuestionGroupCommand
	{
		public RibbonInsertQuestionGroupCommand()
		{
			Text = "Question Group";
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.GroupTextbox);
			QuickAccessKey = "Q";
		}
	}

	public   class RibbonImportQuestionsCommand : ImportCommand
	{
		public RibbonImportQuestionsCommand()
		{
			Text = "Import Questions";
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.ImportBig);
			QuickAccessKey = "IQ";
			// Adds CurrentQuestionChanged to the base events, so the import command also updates
			// when the current question changes.
			Events |= ProjectEvent.CurrentQuestionChanged;
		}
	}

	#endregion

	#region Edit

	public   class RibbonEditQuestionCommand : EditSlideCommand
	{
		public RibbonEditQuestionCommand()
		{
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.EditTextbox);
			Text = "Edit\r\nQuestion";
			QuickAccessKey = "E";
		}
	}

	/// <summary>
	/// One button whose caption, tooltip and action follow the question-list selection. It updates
	/// on slide change, question change and item deletion.
	/// </summary>
	public   class RibbonDeleteItemCommand : BaseCommand
	{
		public RibbonDeleteItemCommand()
		{
			Text = "Delete Item";
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.DeleteTextbox);
			QuickAccessKey = "D";
			Events = ProjectEvent.ActiveSlideChanged | ProjectEvent.CurrentQuestionChanged | ProjectEvent.ItemDeleted;
			TrackChanges = false;
		}

		protected override void OnUpdate()
		{
			// In None mode the button is disabled but still reads "Delete Question".
			switch (RibbonChunkEdit.QuestionListMode) {
				case RibbonChunkEdit.SelectionMode.Question:
					Enabled = true;
					Text = "Delete Question";
					Tooltip = "Delete Question|Delete the selected question.";
					break;
				case RibbonChunkEdit.SelectionMode.Questions:
					Enabled = true;
					Text = "Delete Questions";
					Tooltip = "Delete Questions|Delete the selected questions.";
					break;
				case RibbonChunkEdit.SelectionMode.Group:
					Enabled = true;
					Text = "Delete Group";
					Tooltip = "Delete Group|Delete the selected group.";
					break;
				case RibbonChunkEdit.SelectionMode.None:
					Enabled = false;
					Text = "Delete Question";
					Tooltip = "Delete Question|Delete the selected question.";
					break;
			}
		}

		protected override void OnExecute(params object[] values)
		{
			// One question and several questions both go to the "DeleteQuestion" command, a group
			// goes to "DeleteQuestionGroup", and None does nothing.
			switch (RibbonChunkEdit.QuestionListMode)
			{
				case RibbonChunkEdit.SelectionMode.Question:
					Command.GetCommand("DeleteQuestion").Execute();
					break;
				case RibbonChunkEdit.SelectionMode.Questions:
					Command.GetCommand("DeleteQuestion").Execute();
					break;
				case RibbonChunkEdit.SelectionMode.Group:
					Command.GetCommand("DeleteQuestionGroup").Execute();
					break;
				case RibbonChunkEdit.SelectionMode.None:
					break;
			}
		}

	}

	/// <summary>
	/// The move itself happens in MoveQuestionPopup, so OnExecute is empty and this class only
	/// manages state and the popup's lifetime.
	/// </summary>
	public   class RibbonMoveItemCommand : BaseCommand, IRibbonPopupCommand
	{

		private Forms.Controls.Ribbon.MoveQuestionPopup popup;

		public RibbonMoveItemCommand()
		{
			Text = "Move Question";
			Tooltip = "Move Question|Move the selected question or questions.";
			Image = Shared.Resources.GetSharedImage(Shared.Resources.SharedImages.MoveTextbox);
			Events = ProjectEvent.ActiveSlideChanged | ProjectEvent.CurrentQuestionChanged | ProjectEvent.ItemDeleted;
			QuickAccessKey = "MQ";
		}

		protected override void OnUpdate()
		{
			switch (RibbonChunkEdit.QuestionListMode) {
				case RibbonChunkEdit.SelectionMode.Question:
					// Enabled if the selection can move for either value of the
					// CanMoveSelectedItems argument; groups use CanMoveSelectedGroup the same way.
					Enabled = (Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(true) || Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(false));
					Text = "Move Question";
					Tooltip = "Move Question|Move the selected question.";
					break;
				case RibbonChunkEdit.SelectionMode.Questions:
					Enabled = (Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(true) || Quizmaker.MainForm.QuestionList.CanMoveSelectedItems(false));
					Text = "Move Questions";
					Tooltip = "Move Questions|Move the selected questions.";
					break;
				case RibbonChunkEdit.SelectionMode.Group:
					Enabled = (Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(true) || Quizmaker.MainForm.QuestionList.CanMoveSelectedGroup(false));
					Text = "Move Group";
					Tooltip = "Move Group|Move the selected group.";
					break;
				case RibbonChunkEdit.SelectionMode.None:
					Enabled = false;
					Text = "Move Question";
					Tooltip = "Move Question|Move the selected question or questions.";
					break;
			}
		}

		protected override void OnExecute(params object[] values)
		{
		}

		public Design.UI.Ribbon.RibbonPopup Popup
		{
			get
			{
				if (popup == null)
					popup = new Zaldaren.Quizmaker.Forms.Controls.Ribbon.MoveQuestionPopup();
				return popup;
			}
		}

		/// <summary>
		/// The popup is disposed after the base command and then cleared, so a later Popup read
		/// builds a new one.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing && popup != null) {
				popup.Dispose();
				popup = null;
			}
		}
	}

	public   class RibbonConnectQuestionCommand : BaseCommand, IRibbonPopupCommand
	{

		private Forms.Controls.Ribbon.LinkQuestionPopup popup;

		public RibbonConnectQuestionCommand()
		{
			Text = "Lock Question";
			Tooltip = "Lock Question|Lock the question to another question or to the top or bottom of its group.";
			// Assigning Events replaces the base events, so this command updates only when the
			// current question changes.
			Events =  ProjectEvent.CurrentQuestionChanged;
			Image = StockResources.GetSharedImage(StockImages.LockSmall);
			QuickAccessKey = "CQ";
		}

		protected override void OnUpdate()
		{
			// Locking requires a quiz, a current question whose group is randomized, exactly one
			// selected item, and a question that is not a results question.
			Enabled = Quizmaker.Quiz != null && Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion.QuestionGroup.Randomize && Quizmaker.MainForm.QuestionList.SelectedItems.Count == 1 && !(Quizmaker.CurrentQuestion is ResultsQuestion); 
			// Visible is reset to true on every update, so the button always shows, even while
			// disabled.
			Visible = true;
		}
		protected override void OnExecute(params object[] values)
		{
		}

		public Design.UI.Ribbon.RibbonPopup Popup {
			get {
				// The link popup is created on first access and reused until Dispose clears it.
				if (popup == null) popup = new Forms.Controls.Ribbon.LinkQuestionPopup();
				return popup;
			}
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing && popup != null) {
				popup.Dispose();
				popup = null;
			}
		}
	}

	#endregion

}
