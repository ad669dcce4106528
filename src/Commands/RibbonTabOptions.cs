/*
 * Defines the ribbon commands for the Options tab shown while a question is edited in form view.
 * Each command's OnUpdate sets Visible or Enabled from shared state: the current view,
 * Quizmaker.CurrentQuestion, Quizmaker.CurrentDecision and Project.CurrentSlide. OnExecute then
 * acts on that state. Adding and removing choices each run inside a named history transaction and
 * then refresh the open decision form. Hotspot choices are added through a popup menu that looks
 * up three shape commands by name, and each of those commands starts drawing on the hotspot edit
 * control.
 */
using System; 
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Windows.Forms;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Resources;
using Zaldaren.Quizmaker.Publish;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Commands
{
	using Project = Zaldaren.Design.Project;
	/// <summary>
	/// The Options tab is visible only in form view, and a results question hides it even there.
	/// </summary>
	public   class RibbonTabQMOptions : RibbonTabBaseCommand
	{


		public RibbonTabQMOptions()
		{
			Text = "Options";
			QuickAccessKey = "O";
		}

		protected override void OnUpdate()
		{
			bool v = View == Design.Views.FormView;
			if (Quizmaker.CurrentQuestion != null && Quizmaker.CurrentQuestion is ResultsQuestion)
				v = false;

			Visible =v;
		}
	}

   
	#region ChunkEditForm
	/// <summary>
	/// Visible is recomputed only when a current question exists; with none, the value from the
	/// previous update stays.
	/// </summary>
	public   class RibbonChunkEditFormPropertiesDisplayGradedOptions : RibbonChunkEditFormPropertiesDisplayGraded
	{
		protected override void OnUpdate()
		{
			if (Quizmaker.CurrentQuestion != null)
				Visible = !Quizmaker.CurrentQuestion.IsSurvey;
		}
	}

	/// <summary>
	/// Inside this namespace the simple name refers to this class, not to the Design class it
	/// derives from. Results and explanation questions hide the chunk, and every other case falls
	/// back to the base rule.
	/// </summary>
	public   class RibbonChunkEditFormPropertiesDisplaySurvey : Design.Commands.Ribbon.RibbonChunkEditFormPropertiesDisplaySurvey
	{
		protected override void OnUpdate()
		{
			if (Quizmaker.CurrentQuestion != null)
			{
				if (Quizmaker.CurrentQuestion is ResultsQuestion || Quizmaker.CurrentQuestion is ExplanationQuestion)
				{
					Visible = false;
					return;
				}
			}
			base.OnUpdate();
		}
	}
	/// <summary>
	/// Does not call base, so its own rule replaces the one above: the chunk is visible only for
	/// survey questions that are neither results nor explanation questions. With no current
	/// question, Visible is left unchanged.
	/// </summary>
	public   class RibbonChunkEditFormPropertiesDisplaySurveyOptions : RibbonChunkEditFormPropertiesDisplaySurvey
	{
		protected override void OnUpdate()
		{
			if (Quizmaker.CurrentQuestion != null) Visible = Quizmaker.CurrentQuestion.IsSurvey && !(Quizmaker.CurrentQuestion is ResultsQuestion || Quizmaker.CurrentQuestion is ExplanationQuestion);
			           
		}
	}

	/// <summary>
	/// The attempts chunk is hidden for survey questions; with no current question, Visible is left
	/// as it was.
	/// </summary>
	public   class RibbonChunkEditFormPropertiesAttemptsOptions : RibbonChunkEditFormPropertiesAttempts
	{
		protected override void OnUpdate()
		{
			if (Quizmaker.CurrentQuestion != null)
				Visible = !Quizmaker.CurrentQuestion.IsSurvey;
		}
	}

	public   class RibbonChunkEditFormPropertiesChoicesOptions : Design.Commands.Ribbon.RibbonChunkCommand
	{
		public RibbonChunkEditFormPropertiesChoicesOptions()
		{
			Text = "Choices";
			// Adding ActiveSlideChanged makes the chunk re-run OnUpdate when the slide changes, on
			// top of the base events.
			Events |= Design.Commands.ProjectEvent.ActiveSlideChanged;
		}
		protected override void OnUpdate()
		{
			// An `is` test on a null question is false, so with no current question the chunk
			// shows whenever the view is form view.
			Visible = (BaseCommand.View == Design.Views.FormView) && !(Quizmaker.CurrentQuestion is ExplanationQuestion);
		}
	}
	public   class RibbonChunkEditFormPropertiesDisplayBlankOptions : RibbonChunkEditFormPropertiesDisplayBlank
	{
		protected override void OnUpdate()
		{
			// The exact opposite of the Choices chunk within form view: it shows only for
			// explanation questions.
			Visible = View == Design.Views.FormView && (Quizmaker.CurrentQuestion is ExplanationQuestion);
		}
	}


	#endregion


	#region Choices

	public   class RibbonAddChoiceOptionsCommand : Design.Commands.BaseCommand
	{

		public RibbonAddChoiceOptionsCommand()
		{
			Text = "Add\r\nChoice";
			Tooltip = "Add Choice|Add a new choice to the question.";
			Image = StockResources.GetSharedImage(StockImages.AddItem);
			Events = ProjectEvent.ActiveSlideChanged | ProjectEvent.SlideDecisionChanged;
			TrackChanges = false;
			QuickAccessKey = "C";
		}

		protected override void OnUpdate()
		{
			// With no slide or no decision, Enabled and Visible keep their previous values.
			if (Project.CurrentSlide != null && Quizmaker.CurrentDecision != null)
			{

				// Adding is allowed only below the decision's MaxChoices, for example 3 of 4
				// choices but not 4 of 4. It is also refused for fill-in-blank and sequence
				// decisions and for matching drag-drop and word bank questions.
				Enabled = Quizmaker.CurrentDecision.Choices.Count < Quizmaker.CurrentDecision.MaxChoices && !(Quizmaker.CurrentDecision is FillInBlank) && !(Quizmaker.CurrentQuestion is MatchingDragDropQuestion) && ! (Quizmaker.CurrentQuestion is WordBankQuestion) && !(Quizmaker.CurrentDecision is Sequence);
				// Hotspot choices come from RibbonAddHotspotChoiceCommand's popup, so this button
				// is hidden for hotspot decisions.
				Visible = !(Quizmaker.CurrentDecision is Hotspot);
			}
		}

		protected override void OnExecute(params object[] values)
		{
			
			// Commit on the slide view runs before the history transaction opens, so it is not
			// part of the "Add Choice" undo step.
			if (SlideView != null)
				SlideView.Commit(true);

			// The finally block commits the transaction even if adding the choice throws.
			History.BeginTransaction("Add Choice");
			try
			{
				Project.CurrentSlide.BeginTimeUpdate();
				// Clearing the selection first means only the decision and the new choice end up
				// selected below.
				Project.CurrentSlide.Shapes.Layers.ClearSelection();
				IChoice c = Project.CurrentSlide.Decision.Choices.Add();
				Project.CurrentSlide.EndTimeUpdate();

				if (SlideView != null)
					SlideView.Focus();
				// When the slide has focus and the new choice is a shape, the decision shape is
				// selected first, then the choice, and inline text editing starts on it.
				if (SlideFocused)
				{
					Design.Shape s = c as Design.Shape;
					if (s != null)
					{
						(Project.CurrentSlide.Decision as Design.Shape).Select(true);
						s.Select(true);
						s.InlineEdit();
					}
				}
			}
			finally
			{
				History.Commit();
			}
			// Runs after the transaction closes, so the decision form's refresh sees the new
			// choice.
			if (Zaldaren.Design.UI.Decision.DecisionFormBase.Instance != null)
				Zaldaren.Design.UI.Decision.DecisionFormBase.Instance.UpdateDecision();
		}


	}

	public   class RibbonRemoveChoiceOptionsCommand : Design.Commands.BaseCommand
	{

		public RibbonRemoveChoiceOptionsCommand()
		{
			Text = "Remove Choice";
			Image = StockResources.GetSharedImage(StockImages.Delete);
			Events = ProjectEvent.ActiveSlideChanged | ProjectEvent.SlideDecisionChanged;
			TrackChanges = false;

		}

		protected override void OnUpdate()
		{
			// Enabled only while the count exceeds MinChoices: with MinChoices 2, three choices
			// enable it and two disable it.
			if (Project.CurrentSlide != null && Project.CurrentSlide.Decision != null)
				Enabled = Project.CurrentSlide.Decision.Choices.Count > Project.CurrentSlide.Decision.MinChoices;
		}

		protected override void OnExecute(params object[] values)
		{

			// Remove all selected choices
			System.Collections.ArrayList a = new System.Collections.ArrayList();
			// Selected choices are collected in full before the transaction starts, so the loop
			// over SelectedShapes ends before any choice is removed.
			foreach (Design.Shape s in Project.CurrentSlide.SelectedShapes)
			{
				if (s is IChoice)
					a.Add(s);
			}

			History.BeginTransaction("Remove Choice");
			try
			{
				if (a.Count > 0)
				{
					foreach (IChoice c in a)
					{
						Project.CurrentSlide.Decision.Choices.Remove(c);
					}
				}

				// Otherwise remove the last shape
				else
				{
					// With no choice selected, the last choice is removed: for choices A, B, C it
					// removes C. This path indexes Count - 1 and relies on OnUpdate, which keeps
					// Count above MinChoices.
					ChoiceCollection c = Project.CurrentSlide.Decision.Choices;
					c.Remove(c[c.Count - 1]);
				}
			}
			finally
			{
				History.Commit();
			}
			if (Zaldaren.Design.UI.Decision.DecisionFormBase.Instance != null)
				Zaldaren.Design.UI.Decision.DecisionFormBase.Instance.UpdateDecision();
		}
	}

	/// <summary>
	/// Shows a popup instead of acting directly, which is why OnExecute is empty; the popup menu
	/// items run the hotspot shape commands.
	/// </summary>
	public   class RibbonAddHotspotChoiceCommand : BaseCommand, IRibbonPopupCommand
	{

		private DecisionAddHotspotChoiceRibbonPopup popup;

		public RibbonAddHotspotChoiceCommand()
		{
			Visible = false;
			Enabled = true;

			Text = "Add Hotspot\r\n";
			Tooltip = "Add Hotspot|Add a Hotspot to the image.";
			Image = StockResources.GetSharedImage(StockImages.Ellipse);
			QuickAccessKey = "M";

			ShowF1 = true;

			Events = ProjectEvent.ActiveSlideChanged | ProjectEvent.SlideDecisionChanged;
		}

		protected override void OnUpdate()
		{
			bool decisionIsHotspot = false;
			// Visible only for hotspot decisions. Enabled is recomputed only then: it needs a
			// picture and fewer choices than MaxChoices, otherwise it keeps its prior value.
			if (Project.CurrentSlide != null && Project.CurrentSlide.Decision != null)
			{
				decisionIsHotspot = Project.CurrentSlide.Decision is Hotspot;

				if (decisionIsHotspot)
				{
					bool bEnabled = (Project.CurrentSlide.Decision as Hotspot).Picture != null;
					if (bEnabled)
						bEnabled = Project.CurrentSlide.Decision.Choices.Count < Project.CurrentSlide.Decision.MaxChoices;
					Enabled = bEnabled;
				}
			}
			Visible = decisionIsHotspot;
		}

		protected override void OnExecute(params object[] values)
		{

		}

		/// <summary>
		/// The popup is created on first access and the same instance is returned from then on.
		/// </summary>
		public Design.UI.Ribbon.RibbonPopup Popup
		{
			get
			{
				if (popup == null)
					popup = new DecisionAddHotspotChoiceRibbonPopup();
				return popup;
			}
		}

	}

	public   class DecisionAddHotspotChoiceRibbonPopup : Design.UI.Ribbon.RibbonPopup
	{

		private Design.UI.Ribbon.RibbonMenu menu;

		/// <summary>
		/// The three menu items are built once, when the popup is constructed, from commands looked
		/// up by name.
		/// </summary>
		private void InitializeComponent()
		{

			HideAnimation = Divelements.SandRibbon.PopupAnimation.Fade;

			menu = new Design.UI.Ribbon.RibbonMenu();
			menu.Items.Add(new Design.UI.Ribbon.RibbonMenuItem(Design.Commands.Command.GetCommand("HotspotAddOval")));
			menu.Items.Add(new Design.UI.Ribbon.RibbonMenuItem(Design.Commands.Command.GetCommand("HotspotAddRectangle")));
			menu.Items.Add(new Design.UI.Ribbon.RibbonMenuItem(Design.Commands.Command.GetCommand("HotspotAddPolygon")));
			Items.Add(menu);

		}

		public Design.UI.Ribbon.RibbonMenu Menu
		{
			get { return menu; }
		}

		protected override void OnBeforePopup(Divelements.SandRibbon.BeforePopupEventArgs e)
		{
			base.OnBeforePopup(e);
			PopulateMenu();
		}

		public void PopulateMenu()
		{
		}

		public DecisionAddHotspotChoiceRibbonPopup()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The menu is disposed after the base popup and then cleared, so a repeated Dispose call
		/// skips it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing && menu != null)
			{
				menu.Dispose();
				menu = null;
			}
		}
	}

	public   class HotspotAddOvalFormViewCommand : BaseCommand
	{
		public HotspotAddOvalFormViewCommand()
		{
			Text = "Add Oval";
			Image = StockResources.GetSharedImage(StockImages.Ellipse);
			TrackChanges = false;
		}

		protected override void OnUpdate()
		{
		}

		/// <summary>
		/// Starts oval drawing when MainForm.EditControl is the hotspot edit control; in any other
		/// case the command does nothing. The rectangle and freeform commands below follow the same
		/// pattern.
		/// </summary>
		protected override void OnExecute(params object[] values)
		{
			if (Quizmaker.MainForm.EditQuestionForm.EditControl != null) 
			{
				Forms.hotspot hotspot = Quizmaker.MainForm.EditControl as Forms.hotspot;

				if (hotspot != null)
				{
					hotspot.BeginCreateOval();
					return;
				}
			}
		}
	}

	public   class HotspotAddRectangleFormViewCommand : BaseCommand
	{
		public HotspotAddRectangleFormViewCommand()
		{
			Text = "Add Rectangle";
			Image = StockResources.GetSharedImage(StockImages.Rectangle);
			TrackChanges = false;
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnExecute(params object[] values)
		{
			if (Quizmaker.MainForm.EditQuestionForm.EditControl != null)
			{
				Forms.hotspot hotspot = Quizmaker.MainForm.EditControl as Forms.hotspot;

				if (hotspot != null)
				{
					hotspot.BeginCreateRectangle();
					return;
				}
			}
		}

	}

	public   class HotspotAddPolygonFormViewCommand : BaseCommand
	{
		public HotspotAddPolygonFormViewCommand()
		{
			Text = "Add Freeform";
			Image = StockResources.GetSharedImage(StockImages.Polygon);
			TrackChanges = false;
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnExecute(params object[] values)
		{
			if (Quizmaker.MainForm.EditQuestionForm.EditControl != null)
			{
				Forms.hotspot hotspot = Quizmaker.MainForm.EditControl as Forms.hotspot;

				if (hotspot != null)
				{
					hotspot.BeginCreatePolygon();
					return;
				}
			}
		}

	}
	#endregion

	#region Ribbon
	/// <summary>
	/// These subclasses only add an empty constructor, so all of their behaviour comes from the
	/// Design ribbon command each one extends.
	/// </summary>
	public   class RibbonFeedbackTypeOptionsCommand : Design.Commands.Ribbon.RibbonFeedbackTypeCommand
	{
		public RibbonFeedbackTypeOptionsCommand()
		{
		}
	}

	public   class RibbonShuffleTypeOptionsCommand : Design.Commands.Ribbon.RibbonShuffleTypeCommand
	{
		public RibbonShuffleTypeOptionsCommand()
		{
		}
	}

	public   class RibbonScoreTypeOptionsCommand : Design.Commands.Ribbon.RibbonScoreTypeCommand
	{
		public RibbonScoreTypeOptionsCommand()
		{
		}
	}
  
	public   class RibbonAttemptsOptionsCommand : Design.Commands.Ribbon.RibbonAttemptsCommand
	{
		public RibbonAttemptsOptionsCommand()
		{
		}
	}

	public   class RibbonFeedbackTypeSurveyOptionsCommand : Design.Commands.Ribbon.RibbonFeedbackTypeSurveyCommand
	{
		public RibbonFeedbackTypeSurveyOptionsCommand()
		{
		}
	}

	public   class RibbonShuffleTypeSurveyOptionsCommand : Design.Commands.Ribbon.RibbonShuffleTypeSurveyCommand
	{
		public RibbonShuffleTypeSurveyOptionsCommand()
		{
		}
	}

	public   class RibbonUserMaySkipComboOptionsCommand : Design.Commands.Ribbon.RibbonUserMaySkipComboCommand
	{
		public RibbonUserMaySkipComboOptionsCommand()
		{
		}
	}

    public class RibbonSlideNavigationTextFieldOptionsCommand : RibbonSlideNavigationTextFieldCommand
    {
        public RibbonSlideNavigationTextFieldOptionsCommand()
        {

        }
    }
	#endregion
}
