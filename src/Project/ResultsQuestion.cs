/*
 * Defines the results slide of a quiz. In the editor it keeps the centered title box sized and
 * centered until the user places it. When publishing, it adds actions that switch player frame
 * controls on or off. Every member casts Decision to ResultsDecision, the type CreateIDecision
 * supplies, and reads its flags and shapes from it. Selection changes and title moves both lead
 * into PositionTitleBox, which fits the title and then places the result picture and review text.
 * GetSlideObject makes sure the slide has a transition-in and a transition-out event and fills
 * them through SetEnabledControls with opposite flags.
 */
using System;
using System.Text;
using Zaldaren;
using Zaldaren.Design.Shapes;
using Zaldaren.Windows.Forms;
using Zaldaren.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Zaldaren.Design.Publish.Player;

namespace Zaldaren.Quizmaker.Project
{
	[Serializable]
	public class ResultsQuestion : Question
	{
		/// <summary>
		/// Records whether the title box was among the selected shapes at the last selection
		/// change, so OnSelectionChanged can tell when it stops being selected.
		/// </summary>
		private bool titleisselected = false;

		public ResultsQuestion(QuestionGroup questionGroup) : base (questionGroup)
		{}
		public override QuestionTypes QuestionType
		{
			get{return QuestionTypes.Results;}
		}

		protected override void OnLayoutModeChanged()
		{
			base.OnLayoutModeChanged();
			if (Theme != null)
			{
				// Results Slide Layout
				Guid layoutId = new Guid("ECE2A936-BDA4-46a9-B343-A3DCACAEEBC1");
				// Runs only after the base handler and only when a Theme exists; the layout is
				// looked up from MasterSlide by a fixed id.
				this.Layout = MasterSlide.GetLayout(layoutId);
			}
			return;
		}

		public override string QuestionTypeDescription
		{
			get{return "Results Slide";}
		}

		protected override Zaldaren.Design.Shapes.IDecision CreateIDecision()
		{
			return new ResultsDecision(this);
		}

		public bool DisplaySlide
		{
			// Because the cast uses "as", a Decision that is not a ResultsDecision gives a
			// NullReferenceException here rather than a cast error.
			get{return (Decision as ResultsDecision).DisplaySlide;}
			set{(Decision as ResultsDecision).DisplaySlide = value;}
		}
		public override Zaldaren.Windows.Forms.GridListItemValues Values
		{
			get
			{
				Zaldaren.Windows.Forms.GridListItemValues oItemValues = base.Values;
				// Points and attempts columns are dropped from the base values, and the type
				// column is then overwritten.
				oItemValues.Remove(glivPoints);
				oItemValues.Remove(glivAttempts);
				// A fail result shows "Fail", survey shows "Complete", and any other
				// ResultQuestionType shows "Pass".
				string sReplyType = "Pass";
				if ((Decision as ResultsDecision).ResultQuestionType == ResultQuestionType.fail)
				{
					sReplyType = "Fail";
				}
				else if ((Decision as ResultsDecision).ResultQuestionType == ResultQuestionType.survey)
				{
					sReplyType = "Complete";
				}
				glivType.Value = sReplyType;
				return oItemValues;
			}
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged (e);
			// The previous state is read before titleisselected is reset and recomputed below.
			bool oldSelectedState = titleisselected;
			ResultsDecision oDecision = Decision as ResultsDecision;
			titleisselected = false;
			if (oDecision != null)
			{
				CenteredTitleBox oTitleBox = oDecision.TitleBox as CenteredTitleBox;
				if (oTitleBox != null)
				{
					foreach (Shape shp in base.SelectedShapes)
					{
						if (shp == oTitleBox)
						{
							titleisselected = true;
							break;
						}
					}
				}
			}
			// Repositioning happens only when the title goes from selected to not selected;
			// staying selected or staying unselected does nothing.
			if (oldSelectedState && !titleisselected)
			{
				PositionTitleBox();
			}
		}

		private void PositionTitleBox()
		{
			ResultsDecision oDecision = Decision as ResultsDecision;
			CenteredTitleBox oTitleBox = null;
			if (oDecision != null)
			{
				oTitleBox = oDecision.TitleBox as CenteredTitleBox;
			}
			if (oTitleBox != null && oDecision != null)
			{
				// While the title text is being edited, nothing is moved, not even the picture or
				// the review text.
				if (oTitleBox.IsEditing)
				{
					return;
				}
				// A user-placed title is left where it is, but the picture and review text below
				// are still repositioned.
				if (!oTitleBox.UserDefinedLocation)
				{
					RectangleF rectLocation = oTitleBox.Location;
					float width = oTitleBox.Width;
					if (!oTitleBox.UserDefinedSize)
					{
						// Only an automatically sized title is clamped to 100 less than the
						// decision width; for example, a decision width of 600 and a title width
						// of 550 give 500.
						if (width > oDecision.Width - 100)
						{
							width = oDecision.Width - 100;
						}
						oTitleBox.Width = width;
					}

					oTitleBox.ResizeToFitText();
					oTitleBox.Center();
					// The left edge comes from Center and the height from ResizeToFitText, while
					// the top stays where it was before and the width is the clamped or original
					// width.
					oTitleBox.Location = new RectangleF(oTitleBox.Left, rectLocation.Top, width, oTitleBox.Height);
					// The flag is cleared after Location is assigned, so later passes still treat
					// the title as automatically placed.
					oTitleBox.UserDefinedLocation = false;
				}
				// These run after the title has its final bounds.
				oDecision.PositionResultPicture();
				oDecision.PositionReviewTextShapes();
			}
		}

		protected override void OnShapeMoved(ShapeEventArgs e)
		{
			base.OnShapeMoved (e);
			// Only moves of a CenteredTitleBox trigger repositioning; other shapes are ignored.
			CenteredTitleBox oTitleBox = e.Shape as CenteredTitleBox;
			if(oTitleBox != null)
			{
				PositionTitleBox();
			}
		}
		#region QP Specific
		public override PublishSlideType SlideType
		{
			get{return PublishSlideType.ResultsSlide;}
		}

		public override Zaldaren.Chico.ccSlide GetSlideObject(IPublishService service)
		{
			Zaldaren.Chico.ccSlide oSlide = base.GetSlideObject (service);
			oSlide.NavOrder = false;
			oSlide.Outline = false;
			Zaldaren.Chico.ccSlideTransitionInEvt oSlideIn = null;
			Zaldaren.Chico.ccSlideTransitionOutEvt oSlideOut = null;
			// If the slide holds several events of one kind, the last one found is used.
			foreach (Zaldaren.Chico.ccEvent oEvent in oSlide.Events)
			{
				if (oEvent is Zaldaren.Chico.ccSlideTransitionInEvt)
				{
					oSlideIn = oEvent as Zaldaren.Chico.ccSlideTransitionInEvt;
				}
				else if (oEvent is Zaldaren.Chico.ccSlideTransitionOutEvt)
				{
					oSlideOut = oEvent as Zaldaren.Chico.ccSlideTransitionOutEvt;
				}
			}
			// A missing event is created with an empty action list, so SetEnabledControls always
			// has a list to append to.
			if (oSlideIn == null)
			{
				oSlideIn = new Zaldaren.Chico.ccSlideTransitionInEvt();
				oSlideIn.Actions = new System.Collections.ArrayList();
				oSlide.Events.Add(oSlideIn);
			}
			if (oSlideOut == null)
			{
				oSlideOut = new Zaldaren.Chico.ccSlideTransitionOutEvt();
				oSlideOut.Actions = new System.Collections.ArrayList();
				oSlide.Events.Add(oSlideOut);
			}

			// Entering the results slide disables quiz navigation and enables the result controls,
			// and leaving it reverses this.
			SetEnabledControls(oSlideIn, true);
			SetEnabledControls(oSlideOut, false);
			
			oSlide.PreviewString = Zaldaren.Quizmaker.Shared.Resources.GetString("previewingresultslide");
			oSlide.PublishString = Zaldaren.Quizmaker.Shared.Resources.GetString("publishingresultslide");
			return oSlide;
		}

		/// <summary>
		/// Appends one ccActEnableFrameControl per control name. Previous, next, review text,
		/// question number and question status are enabled only when resultsSlide is false. Print,
		/// email, finish, review and retake are enabled only when it is true. Submit, submit all,
		/// cumulative score and time limit are disabled in both events.
		/// </summary>
		private void SetEnabledControls(Zaldaren.Chico.ccEvent oSlideEvent, bool resultsSlide)
		{
			QMPlayerTemplate oPlayer = this.Project.PlayerTemplate as QMPlayerTemplate;
			ResultsDecision oDecision = Decision as ResultsDecision;
			Zaldaren.Chico.ccActEnableFrameControl oAction = new Zaldaren.Chico.ccActEnableFrameControl();

			oAction.ControlName = "previous";
			oAction.Enable = !resultsSlide;
			oSlideEvent.Actions.Add(oAction);

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "next";
			oAction.Enable = !resultsSlide;
			oSlideEvent.Actions.Add(oAction);

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "review_text";
			oAction.Enable = !resultsSlide;
			oSlideEvent.Actions.Add(oAction);

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "submit_btn";
			oAction.Enable = false;
			oSlideEvent.Actions.Add(oAction);

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "submitall_btn";
			oAction.Enable = false;
			oSlideEvent.Actions.Add(oAction);

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "navpane";
			// The navigation pane is enabled only when leaving the slide and only if the player
			// shows it; when the player hides it, a question-number action is added instead.
			oAction.Enable = !resultsSlide && oPlayer.DisplayNavPanel;
			oSlideEvent.Actions.Add(oAction);

			if (!oPlayer.DisplayNavPanel)
			{
				oAction = new Zaldaren.Chico.ccActEnableFrameControl();
				oAction.ControlName = "question_number";
				oAction.Enable = !resultsSlide;
				oSlideEvent.Actions.Add(oAction);
			}

			// Survey projects get no question point or question status actions.
			if (!QuizProject.Properties.IsSurvey)
			{
				oAction = new Zaldaren.Chico.ccActEnableFrameControl();
				oAction.ControlName = "question_points";
				oAction.Enable = !resultsSlide && oPlayer.DisplayQuestionPointValue;
				oSlideEvent.Actions.Add(oAction);
				oAction = new Zaldaren.Chico.ccActEnableFrameControl();
				oAction.ControlName = "question_status";
				oAction.Enable = !resultsSlide;
				oSlideEvent.Actions.Add(oAction);
			}

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "cum_score";
			oAction.Enable = false;
			oSlideEvent.Actions.Add(oAction);

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "timelimit";
			oAction.Enable = false;
			oSlideEvent.Actions.Add(oAction);

			// When printing, email or quiz review is not allowed, no action for that control is
			// added in either event.
			if (oDecision.AllowPrint)
			{
				oAction = new Zaldaren.Chico.ccActEnableFrameControl();
				oAction.ControlName = "print_results";
				oAction.Enable = resultsSlide;
				oSlideEvent.Actions.Add(oAction);
			}

			if (oDecision.AllowEmail)
			{
				oAction = new Zaldaren.Chico.ccActEnableFrameControl();
				oAction.ControlName = "email_results";
				oAction.Enable = resultsSlide;
				oSlideEvent.Actions.Add(oAction);
			}

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "finish";
			oAction.Enable = resultsSlide;
			oSlideEvent.Actions.Add(oAction);

			if (oDecision.EnableQuizReview)
			{
				oAction = new Zaldaren.Chico.ccActEnableFrameControl();
				oAction.ControlName = "review_quiz";
				oAction.Enable = resultsSlide;
				oSlideEvent.Actions.Add(oAction);	
			}

			oAction = new Zaldaren.Chico.ccActEnableFrameControl();
			oAction.ControlName = "retake_quiz";
			oAction.Enable = resultsSlide;
			// On entering, enabling retake depends on the runtime variable _ReplayEnabled
			// equalling the constant "true". On leaving, the disable action has no condition.
			if (resultsSlide)
			{
				Zaldaren.Chico.ccCompare oCheck = new Zaldaren.Chico.ccCompare();
				oCheck.ValueA = "_ReplayEnabled";
				oCheck.TypeA = Zaldaren.Chico.ValueType.Variable;
				oCheck.ValueB = "true";
				oCheck.TypeB = Zaldaren.Chico.ValueType.Constant;
				oAction.Condition = new Zaldaren.Chico.ccCondition();
				oAction.Condition.Statement = oCheck;
			}
			oSlideEvent.Actions.Add(oAction);
		}
		#endregion

		#region Serialization / Deserialization Members
		/// <summary>
		/// The deserialization constructor and both object-data overrides only call the base class;
		/// this class stores no state of its own.
		/// </summary>
		protected ResultsQuestion(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{	}
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}

		public override void SetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.SetObjectData (info, context);
		}
		#endregion Serialization / Deserialization Members
	}
}
