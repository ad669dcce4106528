/*
 * Maintains a results slide's object, which builds and removes its own child shapes to match its
 * settings and feeds them into publishing. Setting ResultQuestionType triggers a one-time build of
 * the title, a pass/fail/survey picture, score label/value pairs, a dashed divider, the quiz title
 * and the review text. Later property setters add or remove individual boxes, and the Position
 * methods restack any the user has not placed by hand. No child shape is cached: each one is found
 * again by scanning Shapes, either by its ResultsTextBoxType or by a "ResultShape" marker. At
 * publish time the settings become an interaction, an optional print action group and a name
 * prompt slide, and GetObjectData/SetObjectData carry every setting through serialization.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;

using Zaldaren.Chico;
using Zaldaren.Chico.Xml;
using Zaldaren.Collections;
using Zaldaren.Design;
using Zaldaren.Design.Publish;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Simple;
using Zaldaren.Design.Shapes.Simple.Lines;
using Zaldaren.Design.Shapes.Simple.Equation;
using Zaldaren.Drawing;
using Zaldaren.Drawing.Imaging;
using Zaldaren.Reflection;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Quizmaker.Project
{
	[Serializable]
	public class ResultsDecision : DecisionBase
	{
		#region Constructor

		/// <summary>
		/// The decision is hidden from the timeline, shows no resize handles and has no decision or
		/// feedback type, because it only hosts results text and pictures.
		/// </summary>
		public ResultsDecision(Slide slide)
			: base(slide)
		{
			ShowInTimeline = false;

			Layer.SizeHandles = Handles.None;

			Type = DecisionType.None;
			FeedbackType = FeedbackType.None;
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Uses a CenteredTitleBox as the title and records its Guid in textboxguid, so
		/// ResultTitleBox can find the title later by its type.
		/// </summary>
		protected override TextBox CreateTextBox()
		{
			TextBox titleBox = new CenteredTitleBox(Slide);
			textboxguid = titleBox.Guid;
			return titleBox;
		}

		/// <summary>
		/// These three empty overrides keep the base class's child-added, layout and child-moved
		/// handling from running, so child shapes stay where this class or the user puts them.
		/// </summary>
		protected override void PerformChildAdded(ShapeEventArgs e)
		{
		}

		public override void PerformLayout(RectangleF layoutRectangle)
		{
		}

		/// <summary>
		/// Neither result boxes nor choices are ever shuffled, and the decision counts as
		/// non-visual.
		/// </summary>
		public override bool CanShuffle { get { return false; } }

		public override bool IsNonVisual { get { return true; } }

		#endregion

		#region Properties

		bool displayslide = true;
		/// <summary>
		/// Only a real change is recorded in History and marks the decision dirty through
		/// MakeDirty(false); assigning the same value does nothing.
		/// </summary>
		public bool DisplaySlide
		{
			get { return displayslide; }
			set
			{
				if (displayslide != value)
				{
					History.Add(this, "Change Display Result");
					displayslide = value;
					MakeDirty(false);
				}
			}
		}

		ResultQuestionType resultQuestionType;
		/// <summary>
		/// The first assignment builds every child shape, and CreateShapes ignores later
		/// assignments. The type must therefore be set before other settings that expect the score
		/// or review boxes to exist.
		/// </summary>
		public ResultQuestionType ResultQuestionType
		{
			get { return resultQuestionType; }
			set
			{
				resultQuestionType = value;
				CreateShapes();
			}
		}

		bool displayUserScore = true;
		/// <summary>
		/// A survey never shows a user score: the getter reports false whatever the field holds.
		/// The setter then syncs the boxes, so in survey mode any existing score boxes are removed.
		/// </summary>
		public bool DisplayUserScore
		{
			get
			{
				if (ResultQuestionType == ResultQuestionType.survey)
				{
					return false;
				}
				return displayUserScore;
			}
			set
			{
				displayUserScore = value;
				UpdateUserScoreShapes();
			}
		}

		bool displayPassingScore = true;
		/// <summary>
		/// The survey override works as in DisplayUserScore; the setter adds or removes the
		/// passing-score label and value to match.
		/// </summary>
		public bool DisplayPassingScore
		{
			get
			{
				if (ResultQuestionType == ResultQuestionType.survey)
				{
					return false;
				}
				return displayPassingScore;
			}
			set
			{
				displayPassingScore = value;
				UpdatePassingScoreShapes();
			}
		}

		bool enableQuizReview = true;
		/// <summary>
		/// The review text is created or removed only when the value actually changes.
		/// </summary>
		public bool EnableQuizReview
		{
			get { return enableQuizReview; }
			set
			{
				if (enableQuizReview != value)
				{
					enableQuizReview = value;
					UpdateQuizReviewShapes();
				}
			}
		}

		bool allowEmail = false;
		/// <summary>
		/// AllowEmail, AllowPrint and ResultFinishAction all resync both the email and print text
		/// boxes on every assignment, even when the value is unchanged.
		/// </summary>
		public bool AllowEmail
		{
			get { return allowEmail; }
			set
			{
				allowEmail = value;
				UpdateFinishActionShapes();
			}
		}

		bool allowPrint = false;
		public bool AllowPrint
		{
			get { return allowPrint; }
			set
			{
				allowPrint = value;
				UpdateFinishActionShapes();
			}
		}

		bool includePrintName = true;
		/// <summary>
		/// IncludePrintName, EmailAddress, ShowReviewResponses and FinishUrl only mark the decision
		/// dirty when the value changes; none of them touches the shapes.
		/// </summary>
		public bool IncludePrintName
		{
			get
			{
				return includePrintName;
			}

			set
			{
				if (includePrintName != value)
				{
					includePrintName = value;
					MakeDirty();
				}
			}
		}

		string emailAddress = string.Empty;
		public string EmailAddress
		{
			get
			{
				return emailAddress;
			}

			set
			{
				if (emailAddress != value)
				{
					emailAddress = value;
					MakeDirty();
				}
			}
		}

		bool showreviewresponses = true;
		public bool ShowReviewResponses
		{
			get
			{
				return showreviewresponses;
			}

			set
			{
				if (showreviewresponses != value)
				{
					showreviewresponses = value;
					MakeDirty();
				}
			}
		}

		ResultFinishAction resultFinishAction = ResultFinishAction.closeWindow;
		public ResultFinishAction ResultFinishAction
		{
			get { return resultFinishAction; }
			set
			{
				resultFinishAction = value;
				UpdateFinishActionShapes();
			}
		}

		string finishUrl = "http://";
		public string FinishUrl
		{
			get
			{
				return finishUrl;
			}

			set
			{
				if (finishUrl != value)
				{
					finishUrl = value;
					MakeDirty();
				}
			}
		}

		public override bool AllowsZOrderChanges
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Shape Creation

		/// <summary>
		/// Guards CreateShapes so the build runs once per object. The flag is not serialized.
		/// </summary>
		bool created = false;
		/// <summary>
		/// The title is sized and centred first, then placed at 260 below the score block, or at
		/// 195 for a survey, which has no scores. PositionResultPicture must come after that Top
		/// assignment, because it places the picture against the title's final bounds.
		/// </summary>
		private void CreateShapes()
		{
			if (created)
				return;

			created = true;

			float width = this.Width;

			CreateResultPicture();
			this.TitleBox.Width = width;
			this.TitleBox.UserDefinedSize = false;

			this.TitleBox.ResizeToFitText();
			this.TitleBox.Center();

			if (this.ResultQuestionType != ResultQuestionType.survey)
			{
				this.TitleBox.Top = 260;
				CreateYourScore();
				CreatePassingScore();
				CreateResultLabel();
			}
			else
			{
				this.TitleBox.Top = 195;
			}

			this.TitleBox.UserDefinedSize = false;
			this.TitleBox.UserDefinedLocation = false;

			this.TitleBox.WrapText = false;

			PositionResultPicture();
			CreateQuizTitle();
			CreateReviewText();
		}

		/// <summary>
		/// Puts "Your Score:" at top 100 with its right edge at the slide's centre and the value
		/// box starting 5 units right of centre. With a 720-wide slide the centre is 360, so the
		/// label covers 180–360 and the value covers 365–665. Each box is created only if it is
		/// missing. Nothing here adds the box to Shapes explicitly; the lookups below rely on
		/// construction having done so.
		/// </summary>
		private void CreateYourScore()
		{
			float availableMiddle = this.Slide.Size.Width / 2f;
			float top = 100;

			if (this.YourScoreLabel == null)
			{
				QMResultsTextBox textbox = new QMResultsTextBox(this, ResultsTextBoxType.yourScoreLabel);
				textbox.Center();
				float width = 180;
				textbox.Location = new RectangleF(availableMiddle - width, top, width, textbox.Height);
				textbox.UserDefinedSize = false;
				textbox.Text = "Your Score:";
			}

			if (this.YourScoreValue == null)
			{
				QMResultsTextBox textbox = new QMResultsTextBox(this, ResultsTextBoxType.yourScoreValue);
				textbox.Center();
				float width = 300;
				textbox.Location = new RectangleF(availableMiddle + 5, top, width, textbox.Height);
				textbox.UserDefinedSize = false;
				textbox.Text = "<%%> (<##> points)";
			}

			QMResultsTextBox Label = YourScoreLabel;
			QMResultsTextBox Value = YourScoreValue;

			// If the label overlaps the value, it is moved left so that its right edge meets the
			// value's left edge. Its width is kept.
			if (Label.Right > Value.Left)
			{
				Label.Location = new RectangleF(Value.Left - Label.Width, Label.Top, Label.Width, Label.Height);
			}
		}

		/// <summary>
		/// Builds the same label/value layout as CreateYourScore, one row lower at top 150.
		/// </summary>
		private void CreatePassingScore()
		{
			float availableMiddle = this.Slide.Size.Width / 2f;
			float top = 150;

			if (this.PassingScoreLabel == null)
			{
				QMResultsTextBox textbox = new QMResultsTextBox(this, ResultsTextBoxType.passingScoreLabel);
				textbox.Center();
				float width = 180;
				textbox.Location = new RectangleF(availableMiddle - width, top, width, textbox.Height);
				textbox.UserDefinedSize = false;
				textbox.Text = "Passing Score:";
			}

			if (this.PassingScoreValue == null)
			{
				QMResultsTextBox textbox = new QMResultsTextBox(this, ResultsTextBoxType.passingScoreValue);
				textbox.Center();
				float width = 300;
				textbox.Location = new RectangleF(availableMiddle + 5, top, width, textbox.Height);
				textbox.UserDefinedSize = false;
				textbox.Text = "<%%> (<##> points)";
			}

			QMResultsTextBox Label = PassingScoreLabel;
			QMResultsTextBox yourScoreLabel = YourScoreLabel;
			QMResultsTextBox Value = PassingScoreValue;

			// On overlap, both labels are left-aligned to whichever starts further left. Example:
			// the value starts at 365 and the label is 200 wide, so left = 165. A your-score label
			// at 180 is moved to 165; a your-score label at 150 keeps its place and this label
			// also starts at 150.
			if (Label.Right > Value.Left)
			{
				float left = Value.Left - Label.Width;

				if (yourScoreLabel != null)
				{
					if (yourScoreLabel.Left > left)
					{
						yourScoreLabel.Location = new RectangleF(left, yourScoreLabel.Top, yourScoreLabel.Width, yourScoreLabel.Height);
					}
					else
						left = yourScoreLabel.Left;
				}

				Label.Location = new RectangleF(left, Label.Top, Label.Width, Label.Height);
			}
		}

		/// <summary>
		/// The quiz title spans the full decision width at top 20. Its text is a placeholder
		/// string.
		/// </summary>
		private void CreateQuizTitle()
		{
			QMResultsTextBox quizTitle = new QMResultsTextBox(this, ResultsTextBoxType.quizTitle);
			quizTitle.Width = this.Width;
			quizTitle.Text = "<QUIZ TITLE>";
			quizTitle.Center();
			quizTitle.Top = 20;
			quizTitle.UserDefinedLocation = false;
		}

		/// <summary>
		/// The result label is fixed at width 300 with no autofit, centred horizontally at top 220,
		/// between the score rows and the title at 260.
		/// </summary>
		private void CreateResultLabel()
		{
			QMResultsTextBox resultLabel = new QMResultsTextBox(this, ResultsTextBoxType.resultText);
			resultLabel.Width = 300;
			resultLabel.Text = "Result:";
			resultLabel.Autofit = Zaldaren.Design.Shapes.Autofit.None;
			resultLabel.VerticalAlign = VerticalAlign.Top;
			resultLabel.HorizontalAlign = HorizontalAlign.Center;
			resultLabel.Center();
			resultLabel.Top = 220;
		}

		/// <summary>
		/// The wording names "Survey" or "Quiz" according to ResultQuestionType at the moment of
		/// creation; changing the type later does not rewrite this text.
		/// </summary>
		private void CreateReviewText()
		{
			QMResultsTextBox reviewText = new QMResultsTextBox(this, ResultsTextBoxType.reviewText);
			reviewText.Width = this.Width;
			reviewText.Center();

			reviewText.Top = 300;
			string quiztype = "Quiz";
			if (this.ResultQuestionType == ResultQuestionType.survey)
			{
				quiztype = "Survey";
			}
			reviewText.Text = "You can click the 'Review " + quiztype + "' button for a play-by-play recap of your results.";
			reviewText.UserDefinedLocation = false;
		}

		/// <summary>
		/// The email text goes under the print text if that exists, otherwise under the review
		/// text, otherwise at 330.
		/// </summary>
		private void CreateEmailText()
		{
			if (EmailText == null)
			{
				QMResultsTextBox emailText = new QMResultsTextBox(this, ResultsTextBoxType.emailText);
				emailText.Width = this.Width;
				emailText.Text = "To submit your results by email, click the 'Email Results' button.";
				emailText.UserDefinedSize = false;
				emailText.ResizeToFitText();
				emailText.Center();
				float top = 330;

				if (PrintText != null)
				{
					top = PrintText.Bottom;
				}
				else if (ReviewText != null)
				{
					top = ReviewText.Bottom;
				}

				emailText.Top = top;
				emailText.UserDefinedLocation = false;
			}
		}

		/// <summary>
		/// The print text goes under the review text, or at 330 if there is none. An existing email
		/// box not placed by hand is then pushed below the new print box, keeping email last in
		/// this stacking.
		/// </summary>
		private void CreatePrintText()
		{
			if (PrintText == null)
			{
				QMResultsTextBox printText = new QMResultsTextBox(this, ResultsTextBoxType.printText);
				printText.Width = this.Width;
				printText.Text = "To print your results, click the 'Print Results' button.";
				printText.UserDefinedSize = false;
				printText.ResizeToFitText();
				printText.Center();
				float top = 330;

				if (ReviewText != null)
				{
					top = ReviewText.Bottom;
				}

				printText.Top = top;
				if (EmailText != null && !EmailText.UserDefinedLocation)
				{
					EmailText.Top = printText.Bottom;
					EmailText.UserDefinedLocation = false;
				}
				printText.UserDefinedLocation = false;
			}
		}

		/// <summary>
		/// Returns the first CenteredTitleBox among the child shapes, or null if there is none.
		/// </summary>
		CenteredTitleBox ResultTitleBox
		{
			get
			{
				foreach (Shape s in Shapes)
				{
					if (s is CenteredTitleBox)
					{
						return s as CenteredTitleBox;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Each accessor scans Shapes on every call through GetResultShape and returns null when
		/// that box has been removed.
		/// </summary>
		public QMResultsTextBox YourScoreLabel
		{
			get { return GetResultShape(ResultsTextBoxType.yourScoreLabel); }
		}
		public QMResultsTextBox YourScoreValue
		{
			get { return GetResultShape(ResultsTextBoxType.yourScoreValue); }
		}

		public QMResultsTextBox PassingScoreLabel
		{
			get { return GetResultShape(ResultsTextBoxType.passingScoreLabel); }
		}
		public QMResultsTextBox PassingScoreValue
		{
			get { return GetResultShape(ResultsTextBoxType.passingScoreValue); }
		}

		public QMResultsTextBox ReviewText
		{
			get { return GetResultShape(ResultsTextBoxType.reviewText); }
		}
		public QMResultsTextBox EmailText
		{
			get { return GetResultShape(ResultsTextBoxType.emailText); }
		}
		public QMResultsTextBox PrintText
		{
			get { return GetResultShape(ResultsTextBoxType.printText); }
		}

		/// <summary>
		/// Draws a filled freeform shape for pass and survey, and a red multiply shape for fail.
		/// Both get the same white outline and soft shadow, and both are tagged with "ResultShape"
		/// so ResultPicture can find them. For any type other than survey it also creates the
		/// dashed divider.
		/// </summary>
		DrawingShape CreateResultPicture()
		{
			DrawingShape shape = null;

			switch (ResultQuestionType)
			{
				case ResultQuestionType.pass:
				case ResultQuestionType.survey:
					// A seven-point outline whose first and last points are equal, which closes
					// the polygon. It is then scaled to 31×26.
					PointF[] checkPoints = new[] { 
                            new Point(12,11),
                            new PointF(22,21),
                            new PointF(41,2),
                            new PointF(51,12),
                            new PointF(22,41),
                            new PointF(2,21),
                            new PointF(12,11)
                        };
					shape = new FreeformShape(Slide, checkPoints);
					shape.Height = 26;
					shape.Width = 31;
					shape.Appearance.SolidFill.Color = ThemeColor.FromColor(Color.Green);
					break;
				case ResultQuestionType.fail:
					shape = new MultiplyShape(Slide);
					shape.Appearance.SolidFill.Color = ThemeColor.FromColor(Color.Red);
					shape.Width = 26;
					shape.Height = 26;
					break;
			}

			// The shadow colour has alpha 62 of 255, so it is a mostly transparent black.
			shape.Appearance.SolidLine.Color = ThemeColor.FromColor(Color.White);
			shape.Appearance.LineStyle.LineWidth = 1.5f;
			shape.Appearance.Shadow.Color = ThemeColor.FromColor(Color.FromArgb(62, Color.Black));
			shape.Appearance.Shadow.Blur = 3;
			shape.Appearance.Shadow.Distance = 3;

			shape.UserDefinedLocation = false;
			shape.AdditionalProperties.Add("ResultShape", true);

			if (this.ResultQuestionType != ResultQuestionType.survey)
			{
				CreateLine();
			}

			return shape;
		}
		/// <summary>
		/// Finds the picture as the first DrawingShape carrying the "ResultShape" key. The check
		/// needs the key as well as the type, because the divider line carries the same key.
		/// </summary>
		DrawingShape ResultPicture
		{
			get
			{
				foreach (Shape s in Shapes)
				{
					if (s is DrawingShape && s.AdditionalProperties.ContainsKey("ResultShape"))
					{
						return s as DrawingShape;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Linear scan that returns the first result text box of the requested type, or null; a
		/// duplicate of the same type would be shadowed by the first.
		/// </summary>
		QMResultsTextBox GetResultShape(ResultsTextBoxType type)
		{
			foreach (Shape s in Shapes)
			{
				if (s is QMResultsTextBox)
				{
					QMResultsTextBox tmp = s as QMResultsTextBox;
					if (tmp.ResultsTextBoxType == type)
					{
						return tmp;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the divider as the first LineShape carrying the "ResultShape" marker.
		/// </summary>
		LineShape Line
		{
			get
			{
				foreach (Shape s in Shapes)
				{
					if (s is LineShape && s.AdditionalProperties.ContainsKey("ResultShape"))
					{
						return s as LineShape;
					}
				}

				return null;
			}
		}

		private void CreateLine()
		{
			LineShape shape = new LineShape(Slide);
			// The divider is a zero-height horizontal line at y 205, inset 40 from each slide
			// edge. On a 720-wide slide it runs from x 40 to x 680.
			shape.Location = new RectangleF(40, 205, Slide.Size.Width - 80, 0);
			shape.Appearance.LineStyle.LineWidth = 1.5f;
			shape.Appearance.LineType = Zaldaren.Design.LineType.Dash;
			shape.Appearance.SolidLine.Color = ThemeColor.FromTheme(ThemeColorType.TextMajor, 0);
			shape.Appearance.Shadow.Distance = 3;
			shape.Appearance.Shadow.Color = ThemeColor.FromColor(Color.FromArgb(62, Color.Black));
			shape.Appearance.Shadow.Blur = 3;
			shape.AdditionalProperties.Add("ResultShape", true);
		}

		#endregion

		/// <summary>
		/// When a user deletes a score value box, the matching display flag is cleared. The
		/// property setter then also removes the paired label, so a label is never left without its
		/// value.
		/// </summary>
		public void NotifyTextBoxRemoved(QMResultsTextBox sender)
		{
			switch (sender.ResultsTextBoxType)
			{
				case ResultsTextBoxType.passingScoreValue:
					DisplayPassingScore = false;
					break;
				case ResultsTextBoxType.yourScoreValue:
					DisplayUserScore = false;
					break;
			}
		}

		/// <summary>
		/// Shows or hides the user-score pair. It recreates the pair only when one half is missing,
		/// and removes whichever halves exist.
		/// </summary>
		void UpdateUserScoreShapes()
		{
			QMResultsTextBox uscoreLabel = YourScoreLabel;
			QMResultsTextBox uscoreValue = YourScoreValue;

			if (DisplayUserScore)
			{
				if (uscoreLabel == null || uscoreValue == null)
				{
					CreateYourScore();
				}
			}
			else
			{
				if (uscoreLabel != null)
				{
					Shapes.Remove(uscoreLabel);
				}
				if (uscoreValue != null)
				{
					Shapes.Remove(uscoreValue);
				}
			}
		}

		/// <summary>
		/// Applies the same show-or-hide rule as UpdateUserScoreShapes to the passing-score pair.
		/// </summary>
		void UpdatePassingScoreShapes()
		{
			QMResultsTextBox passScoreLabel = PassingScoreLabel;
			QMResultsTextBox passScoreValue = PassingScoreValue;

			if (DisplayPassingScore)
			{
				if (passScoreLabel == null || passScoreValue == null)
				{
					CreatePassingScore();
				}
			}
			else
			{
				if (passScoreLabel != null)
				{
					Shapes.Remove(passScoreLabel);
				}
				if (passScoreValue != null)
				{
					Shapes.Remove(passScoreValue);
				}
			}
		}

		void UpdateQuizReviewShapes()
		{
			QMResultsTextBox quizReview = ReviewText;

			if (EnableQuizReview)
			{
				if (quizReview == null)
				{
					CreateReviewText();
				}
			}
			else
			{
				if (quizReview != null)
					Shapes.Remove(quizReview);
			}
		}

		/// <summary>
		/// Print is handled before email. Removing one box does not restack the other.
		/// </summary>
		void UpdateFinishActionShapes()
		{
			QMResultsTextBox email = EmailText;
			QMResultsTextBox print = PrintText;

			if (AllowPrint)
			{
				if (print == null)
				{
					CreatePrintText();
				}
			}
			else
			{
				if (print != null)
				{
					Shapes.Remove(print);
				}
			}

			if (AllowEmail)
			{
				if (email == null)
				{
					CreateEmailText();
				}
			}
			else
			{
				if (email != null)
				{
					Shapes.Remove(email);
				}
			}
		}

		/// <summary>
		/// Only blocks publishing when email is allowed and no address is set. The
		/// ValidationNoCorrectChoice text below is the message shown for that case.
		/// </summary>
		public override DecisionValidationResult Validate()
		{
			if (allowEmail)
			{
				if (EmailAddress.Length < 1)
				{
					return DecisionValidationResult.InvalidEmailAddress;
				}
			}
			return DecisionValidationResult.Ok;
		}

		public override string ValidationNoCorrectChoice { get { return "Please specify an email address."; } }

		protected override void OnChildMoved(ShapeEventArgs e)
		{
		}

		/// <summary>
		/// Places the result picture just left of the title, centred vertically on it and raised by
		/// 6 (by 2 for fail). Example: the title has top 260 and height 40, and the check picture
		/// has height 26, so top = 260 + (40 − 26)/2 − 6 = 261 and left = title.Left − 31. A
		/// picture the user has moved is left alone.
		/// </summary>
		internal void PositionResultPicture()
		{
			DrawingShape resultPicture = ResultPicture;
			if (resultPicture != null && !resultPicture.UserDefinedLocation)
			{
				this.TitleBox.ResizeToFitText();
				RectangleF titleLocation = this.TitleBox.Location;

				float offset = 6;
				if (this.ResultQuestionType == ResultQuestionType.fail)
				{
					offset = 2;
				}
				float top = titleLocation.Top + (titleLocation.Height - resultPicture.Height) / 2 - offset;
				float left = titleLocation.Left - resultPicture.Width;

				resultPicture.Location = new RectangleF(left, top, resultPicture.Width, resultPicture.Height);
			}
		}

		/// <summary>
		/// Stacks review, then email, then print under the title, 10 units below the title's
		/// bottom. Boxes placed by the user are skipped. A box with no existing box above it in
		/// this chain keeps its place. Surveys are never restacked.
		/// </summary>
		internal void PositionReviewTextShapes()
		{
			if (this.ResultQuestionType == ResultQuestionType.survey)
			{
				return;
			}

			CenteredTitleBox title = ResultTitleBox;
			if (title != null)
			{
				float buffer = 10;

				QMResultsTextBox review = ReviewText;
				if (review != null && !review.UserDefinedLocation)
				{
					review.Location = new RectangleF(review.Left, title.Bottom + buffer, review.Width, review.Height);
				}

				QMResultsTextBox email = EmailText;
				if (email != null && !email.UserDefinedLocation)
				{
					if (review != null)
					{
						email.Location = new RectangleF(email.Left, review.Bottom, email.Width, email.Height);
					}
				}

				QMResultsTextBox print = PrintText;
				if (print != null && !print.UserDefinedLocation)
				{
					if (email != null)
					{
						print.Location = new RectangleF(print.Left, email.Bottom, print.Width, print.Height);
					}
					else
						if (review != null)
						{
							print.Location = new RectangleF(print.Left, review.Bottom, print.Width, print.Height);
						}
				}
			}
		}

		#region Publish

		/// <summary>
		/// The results interaction is published as a converted score and is not tracked. When
		/// printing is allowed, this adds a conditional action to the shared "_PrintResults" action
		/// group, creating the group if it does not exist yet.
		/// </summary>
		public override ccInteraction GetInteractionObject(IPublishService service, ccSlide slide)
		{
			ccInteraction interaction = base.GetInteractionObject(service, slide);

			interaction.Type = InteractionType.convertedScore;
			interaction.IsTracked = false;

			if (AllowPrint)
			{
				// report.html is read from a "content" folder beside the entry assembly and copied
				// only if it exists. When the player is among the publish parts, one fixed HTML
				// comment is blanked out during the copy.
				string customControlFilename = "report.html";
				string sourceControlFilename = Path.Combine(Path.GetDirectoryName(AssemblyEx.GetEntryAssembly().Location), "content", customControlFilename);
				if (File.Exists(sourceControlFilename))
				{
					Hashtable replacements = new Hashtable();
					if ((service.Parts & PublishParts.Player) > 0)
					{
						replacements.Add("<!-- saved from url=(0014)about:internet -->", "");
					}
					Html.CopyFile(sourceControlFilename, Path.Combine(service.ContentFolder, customControlFilename), replacements);
				}

				// The group is looked up by name, so several results decisions publishing into the
				// same content append to one group instead of creating duplicates.
				ccActionGroup printActionGroup = null;
				foreach (ccActionGroup actionGroup in service.Content.ActionGroups)
				{
					if (actionGroup.Name == "_PrintResults")
					{
						printActionGroup = actionGroup;
						break;
					}
				}

				if (printActionGroup == null)
				{
					printActionGroup = new ccActionGroup();
					printActionGroup.Name = "_PrintResults";
					service.Content.ActionGroups.Add(printActionGroup);
				}

				if (printActionGroup.Actions == null)
				{
					printActionGroup.Actions = new ArrayList();
				}

				// With a name prompt, the "username" variable is added once and a prompt slide is
				// added to "MsgScene". The slide is named from this decision's Guid so that it is
				// unique per decision, and the action jumps to it. Without the prompt, printing
				// happens directly.
				if (IncludePrintName)
				{
					if (service.Content.Variables == null)
					{
						service.Content.Variables = new ArrayList();
					}
					bool foundvar = false;
					foreach (ccVariable var in service.Content.Variables)
					{
						if (var.Name == "username")
						{
							foundvar = true;
							break;
						}
					}
					if (!foundvar)
					{
						service.Content.AddVariable("username", VarType.String, "");
					}

					ccScene scene = service.GetScene("MsgScene");

					string slideName = this.Guid.ToString("D") + "_PrintPrompt";
					ccSlide printnameslide = SmoothFrameXml.GetPrintUsernamePromptSlide(slideName, service, this.EnableQuizReview);
					scene.Slides.Add(printnameslide);

					ccActGotoAndPlay action = new ccActGotoAndPlay(slideName);
					action.Condition = this.PrintCondition;
					printActionGroup.Actions.Add(action);
				}
				else
				{
					ccActPrintResults action = new ccActPrintResults();
					action.ShowQuizReview = EnableQuizReview;
					action.Condition = this.PrintCondition;
					printActionGroup.Actions.Add(action);
				}
			}

			return interaction;
		}

		/// <summary>
		/// Builds a fresh condition on each read. It compares the variable _CompletionResult with
		/// _FailStatus for a fail decision and with _PassStatus otherwise, surveys included, so
		/// each decision's print action fires only for its own outcome.
		/// </summary>
		ccCondition PrintCondition
		{
			get
			{
				ccCondition condition = new ccCondition();
				ccCompare statement = new ccCompare();
				statement.ValueA = "_CompletionResult";
				statement.TypeA = Zaldaren.Chico.ValueType.Variable;
				string result = "_PassStatus";
				if (this.ResultQuestionType == ResultQuestionType.fail)
					result = "_FailStatus";
				statement.ValueB = result;
				statement.TypeB = Zaldaren.Chico.ValueType.Variable;
				condition.Statement = statement;

				return condition;
			}
		}

		/// <summary>
		/// On entering this slide the frame's "submit_btn" control is disabled, and the base
		/// submit/review states are not applied.
		/// </summary>
		protected override void SetSubmitReviewStates(IPublishService service,
			ccSlideTransitionInEvt inEvent)
		{
			ccActEnableFrameControl act = new ccActEnableFrameControl();
			act.ControlName = "submit_btn";
			act.Enable = false;
			inEvent.AddAction(act);
		}

		#endregion

		#region Methods

		/// <summary>
		/// A results decision has no choices and supports no feedback type.
		/// </summary>
		public override int MaxChoices
		{
			get { return 0; }
		}

		public override FeedbackType SupportedFeedbackTypes
		{
			get
			{
				return FeedbackType.None;
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Only the base constructor runs here, so the normal constructor's setup does not;
		/// OnDeserialization reapplies the handle setting.
		/// </summary>
		protected ResultsDecision(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Writes all twelve settings under their field names. SetObjectData must read back the
		/// same keys.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("resultQuestionType", resultQuestionType);
			info.AddValue("displayslide", displayslide);
			info.AddValue("displayUserScore", displayUserScore);
			info.AddValue("displayPassingScore", displayPassingScore);
			info.AddValue("enableQuizReview", enableQuizReview);
			info.AddValue("allowEmail", allowEmail);
			info.AddValue("allowPrint", allowPrint);
			info.AddValue("includePrintName", includePrintName);
			info.AddValue("emailAddress", emailAddress);
			info.AddValue("resultFinishAction", resultFinishAction);
			info.AddValue("finishUrl", finishUrl);
			info.AddValue("showreviewresponses", showreviewresponses);
		}

		public override void SetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.SetObjectData(info, context);
		}

		/// <summary>
		/// Handles one serialized entry per call. The base class gets the first attempt, then each
		/// known key is tried in turn, and true means the entry was consumed. An unrecognised key
		/// returns false.
		/// </summary>
		protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
		{
			if (base.SetObjectData(entry, c, context))
			{
				return true;
			}

			object value;
			// Enum values are read as objects and cast; booleans and strings go through typed
			// helpers that write into the field by ref.
			if ((value = Serialization.GetValue(entry, "resultQuestionType")) != null) { resultQuestionType = (ResultQuestionType)value; return true; }

			if (Serialization.GetBoolean(entry, c, "displayslide", ref displayslide)) return true;
			if (Serialization.GetBoolean(entry, c, "displayUserScore", ref displayUserScore)) return true;
			if (Serialization.GetBoolean(entry, c, "displayPassingScore", ref displayPassingScore)) return true;
			if (Serialization.GetBoolean(entry, c, "enableQuizReview", ref enableQuizReview)) return true;
			if (Serialization.GetBoolean(entry, c, "allowEmail", ref allowEmail)) return true;
			if (Serialization.GetBoolean(entry, c, "allowPrint", ref allowPrint)) return true;
			if (Serialization.GetBoolean(entry, c, "includePrintName", ref includePrintName)) return true;
			if (Serialization.GetString(entry, c, "emailAddress", ref emailAddress)) return true;
			if (Serialization.GetBoolean(entry, c, "showreviewresponses", ref showreviewresponses)) return true;

			if ((value = Serialization.GetValue(entry, "resultFinishAction")) != null) { resultFinishAction = (ResultFinishAction)value; return true; }
			if (Serialization.GetString(entry, c, "finishUrl", ref finishUrl)) return true;

			return false;
		}

		/// <summary>
		/// Restores the no-resize-handles setting that the regular constructor would have applied.
		/// It is skipped if there is no Layer yet.
		/// </summary>
		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
			if (Layer != null)
			{
				Layer.SizeHandles = Handles.None;
			}
		}
		#endregion
	}
}
