/*
 * Defines a text box for a quiz results slide whose role (the stored type) picks its default
 * alignment, font size and style, and shapes how it is published. For quiz title boxes, the "<QUIZ
 * TITLE>" placeholder in the RTF is replaced with the project title, and the result is cached by
 * both text and title. That substituted text is used for plain text and, only while Export runs,
 * for DisplayText. For the passing score and your score value boxes, publishing turns "<%%>" and
 * "<##>" placeholders into HTML variable text holding score values or runtime tokens. The type is
 * saved and restored through serialization under the key "type".
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing.Text;
using Zaldaren.Drawing;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Chico;
using Zaldaren.Runtime.InteropServices;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Quizmaker.Project
{
	[Serializable]
	public class QMResultsTextBox : Zaldaren.Design.Shapes.TextBox, IChoice
	{
		#region Constructors

		/// <summary>
		/// Name is set only for the four score types; other types keep the base name. The base call
		/// reads decision.Slide, so decision must not be null.
		/// </summary>
		public QMResultsTextBox( DecisionBase decision, ResultsTextBoxType type ) 
			: base( decision.Slide )
		{
			switch ( type )
			{
				case ResultsTextBoxType.passingScoreLabel:
					Name = "Passing Score Label";
					break;
				case ResultsTextBoxType.passingScoreValue:
					Name = "Passing Score Value";
					break;
				case ResultsTextBoxType.yourScoreLabel:
					Name = "Your Score Label";
					break;
				case ResultsTextBoxType.yourScoreValue:
					Name = "Your Score Value";
					break;
			}
			this.type = type;
		}
		#endregion

		#region Defaults
		/// <summary>
		/// Each Default getter starts from the base value and overrides it for the listed types.
		/// Setters write to the base, so a set value shows through only for types the switch does
		/// not list.
		/// </summary>
		public override VerticalAlign DefaultVerticalAlign
		{
			get
			{
				VerticalAlign vAlign = base.DefaultVerticalAlign;

				switch ( type )
				{
					case ResultsTextBoxType.quizTitle:
					case ResultsTextBoxType.resultText:
					case ResultsTextBoxType.reviewText:
					case ResultsTextBoxType.emailText:
					case ResultsTextBoxType.printText:
						vAlign = VerticalAlign.Top;
						break;
				}

				return vAlign;
			}
			set { base.DefaultVerticalAlign = value; }
		}

		public override HorizontalAlign DefaultHorizontalAlign
		{
			get
			{
				HorizontalAlign halign = base.DefaultHorizontalAlign;

				switch ( type )
				{
					case ResultsTextBoxType.quizTitle:
					case ResultsTextBoxType.resultText:
					case ResultsTextBoxType.reviewText:
					case ResultsTextBoxType.emailText:
					case ResultsTextBoxType.printText:
						halign = HorizontalAlign.Center;
						break;
				}

				return halign;
			}
			set { base.DefaultHorizontalAlign = value; }
		}

		public override float DefaultFontSize
		{
			get
			{
				float size = base.DefaultFontSize;

				// For example, a quizTitle box reports 24, a score label or value reports 18, and
				// a reviewText box reports 12.
				switch ( type )
				{
					case ResultsTextBoxType.yourScoreLabel:
					case ResultsTextBoxType.yourScoreValue:
					case ResultsTextBoxType.passingScoreLabel:
					case ResultsTextBoxType.passingScoreValue:
					case ResultsTextBoxType.resultText:
						size = 18;
						break;
					case ResultsTextBoxType.quizTitle:
						size = 24;
						break;
					case ResultsTextBoxType.reviewText:
					case ResultsTextBoxType.emailText:
					case ResultsTextBoxType.printText:
						size = 12;
						break;
				}

				return size;
			}
			set
			{
				base.DefaultFontSize = value;
			}
		}

		public override System.Drawing.FontStyle DefaultFontStyle
		{
			get
			{
				System.Drawing.FontStyle fs = base.DefaultFontStyle;

				switch ( type )
				{
					case ResultsTextBoxType.yourScoreLabel:
					case ResultsTextBoxType.yourScoreValue:
					case ResultsTextBoxType.passingScoreLabel:
					case ResultsTextBoxType.passingScoreValue:
					case ResultsTextBoxType.quizTitle:
					case ResultsTextBoxType.resultText:
					case ResultsTextBoxType.reviewText:
					case ResultsTextBoxType.emailText:
					case ResultsTextBoxType.printText:
						fs = System.Drawing.FontStyle.Bold;
						break;
				}

				return fs;
			}
			set
			{
				base.DefaultFontStyle = value;
			}
		}


		#endregion

		#region Properties
	
		/// <summary>
		/// The initializer also runs for deserialized instances, so a stream without a "type" entry
		/// leaves the box as passingScoreValue.
		/// </summary>
		ResultsTextBoxType type = ResultsTextBoxType.passingScoreValue;
		public ResultsTextBoxType ResultsTextBoxType
		{
			get { return type; }
		}
		#endregion

		#region Overrides
		protected override void OnRemoved( System.EventArgs e )
		{
			base.OnRemoved( e );
		}

		private bool exporting = false;

		public override string DisplayText
		{
			get
			{
				// Outside Export the base text is returned unchanged.
				if ( exporting && ResultsTextBoxType == ResultsTextBoxType.quizTitle )
				{
					return ReplaceTitleVar();
				}

				return base.DisplayText;
			}
		}

		private string _lastPlainText;
		private string _lastPlainTextVar;
		/// <summary>
		/// TextDraw conversion runs only when the substituted RTF differs ordinally from the last
		/// one converted. Because _lastPlainTextVar starts null, the first call always converts.
		/// </summary>
		protected override string GetPlainTextCore()
		{
			if ( ResultsTextBoxType == ResultsTextBoxType.quizTitle )
			{
				string rtf = this.ReplaceTitleVar();

				if ( String.Compare( rtf, _lastPlainTextVar, StringComparison.Ordinal ) != 0 )
				{
					using ( TextDraw td = new TextDraw() )
					{
						td.RTFText = rtf;
						_lastPlainText = td.GetPlainText();
					}
					_lastPlainTextVar = rtf;
				}

				return _lastPlainText;
			}

			return base.GetPlainTextCore();
		}

		private string _lastTitle;
		private string _lastText;
		private string _lastTitleVar;

		/// <summary>
		/// The substitution is recomputed only when Text or the project title changes. This needs
		/// ProjectFile.Current.Project to be set.
		/// </summary>
		private string ReplaceTitleVar()
		{
			string rtf = this.Text;
			string title = ProjectFile.Current.Project.Title;

			if ( String.Compare( rtf, _lastText, StringComparison.Ordinal ) != 0
				|| String.Compare( title, _lastTitle, StringComparison.Ordinal ) != 0 )
			{
				_lastTitleVar = ReplaceVar( rtf, "<QUIZ TITLE>", title );

				_lastText = rtf;
				_lastTitle = title;
			}

			return _lastTitleVar;
		}

		/// <summary>
		/// The RTF is loaded into a RichTextBox and its lowercased plain text is searched for the
		/// lowercased placeholder, so matching ignores case. Only the first match is replaced,
		/// through the selection, so the surrounding formatting stays. For example, "Quiz: &lt;Quiz
		/// Title&gt;" matches at index 6. With no match, the input RTF is returned as given.
		/// </summary>
		private static string ReplaceVar( string rtf, string var, string replace )
		{
			var = var.ToLower();

			string nText = rtf;

			using ( RichTextBox rtfBox = new RichTextBox() )
			{
				rtfBox.Rtf = nText;
				string text = rtfBox.Text.ToLower();

				int i = text.IndexOf( var );

				if ( i > -1 )
				{
					rtfBox.SelectionStart = i;
					rtfBox.SelectionLength = var.Length;
					rtfBox.SelectedText = replace;

					nText = rtfBox.Rtf;
				}
			}

			return nText;
		}


		/// <summary>
		/// The finally block clears the flag even if the base export throws.
		/// </summary>
		protected override RectangleF Export(IPublishService service, string fileName, ccStageObject stageObj)
		{
			try
			{
				exporting = true;
				return base.Export( service, fileName, stageObj );
			}
			finally
			{
				exporting = false;
			}
		}

		
		/// <summary>
		/// Boxes of every type are exported, whatever the service or file name.
		/// </summary>
		protected override bool ShouldExport( IPublishService service, string fileName )
		{
			return ( true );
		}

		protected override ccObjData CreateObjectDataInstance( ccStageObject stageobj, IPublishService service, string fileName )
		{
			ccObjData od = base.CreateObjectDataInstance( stageobj, service, fileName );

			// The RTF placeholders are first swapped for plain markers so they come through
			// Rtf2Html intact. The markers are then replaced in the HTML. Types other than the two
			// score values return the base object data unchanged.
			string varVar = "<%%>";
			string varPoints = "<##>";
			string varPercent = "___PERCENT___";
			string varPPoints = "___POINTS___";
			string varPctText = "TODO: PCT";
			string varPointsText = "TODO: PTS";

			bool replaceVars = false;

			if ( this.ResultsTextBoxType == ResultsTextBoxType.passingScoreValue )
			{
				replaceVars = true;
				// The passing box shows the quiz pass percent plus "%" and a points token. The
				// your-score box uses runtime tokens for both points and percent.
				varPctText = Quizmaker.Quiz.Quizproject.Properties.PassPercent.ToString() + "%";
				varPointsText = "&_PassPoints;";
			}
			else if ( this.ResultsTextBoxType == ResultsTextBoxType.yourScoreValue )
			{
				replaceVars = true;
				varPointsText = "&_TotPtsAward;";
				varPctText = "&_ScorePercent;%";
			}

			if ( replaceVars )
			{
				string text = ReplaceVar( this.Text, varVar, varPercent );
				text = ReplaceVar( text, varPoints, varPPoints );
				string html = RtfConverter.Rtf2Html( text );

				//if we're in edit mode replace with faked values
				//during publish the embedded text is used for the default text
				if ( ( service.PublishType & PublishType.Embedded ) == 0 )
				{
					// Both markers get the same sample string in the embedded copy.
					string embeddedText = html.Replace( varPercent, "1234567890.%" );
					embeddedText = embeddedText.Replace( varPPoints, "1234567890.%" );
					service.AddTextToEmbed( embeddedText );
				}

				html = html.Replace( varPercent, varPctText );
				html = html.Replace( varPPoints, varPointsText );

				// Vertical alignment maps Middle and Bottom directly, and any other value becomes
				// Top.
				od.TextData.Type = TextType.Variable;
				od.TextData.VarText = html;

				switch ( VerticalAlign )
				{
					case VerticalAlign.Middle:
						od.TextData.VAlign = VAlignType.Middle;
						break;
					case VerticalAlign.Bottom:
						od.TextData.VAlign = VAlignType.Bottom;
						break;
					default:
						od.TextData.VAlign = VAlignType.Top;
						break;
				}
			}

			return od;
		}

		protected override void InitializeStageObject( ccStageObject stageobj, RectangleF bounds, IPublishService service, ccSlide slide )
		{
			base.InitializeStageObject( stageobj, bounds, service, slide );

			// This runs after the base call so it shifts the Y position the base computed.
			switch ( this.ResultsTextBoxType )
			{
				case ResultsTextBoxType.passingScoreValue:
				case ResultsTextBoxType.yourScoreValue:
					//fix for certain fonts not rendering vertical align center properly
					stageobj.YPos = stageobj.YPos + 9;
					break;
			}
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Nothing is read here; the "type" entry is handled by the entry-based SetObjectData
		/// override.
		/// </summary>
		protected QMResultsTextBox( SerializationInfo info, StreamingContext context ) : base( info, context )
		{

		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// The key must match the one read in SetObjectData.
			info.AddValue( "type", type );
		}

		public override void SetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.SetObjectData( info, context );
		}

		protected override bool SetObjectData( SerializationEntry entry, IFormatterConverter c, StreamingContext context )
		{
			// The base gets the first chance to claim each entry. Only unclaimed entries are
			// checked for "type", and any other key returns false.
			if ( base.SetObjectData( entry, c, context ) )
				return true;

			object o;
			if ( ( o = Serialization.GetValue( entry, "type" ) ) != null )
			{
				type = (ResultsTextBoxType)o;
				return true;
			}

			return false;
		}		
		#endregion

		#region IChoice Members

		/// <summary>
		/// Results boxes are never shuffled, and the setter discards its value.
		/// </summary>
		public bool IncludeInShuffle
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public Zaldaren.Design.Shapes.IDecision Decision
		{
			get { return Slide.Decision; }
		}	

		string IChoice.Text
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}
		#endregion

		#region IChoice Members


		/// <summary>
		/// This always returns null, so callers must handle a null collection.
		/// </summary>
		public virtual AnswerCollection Answers
		{
			get { return null; }
		}
		#endregion
	}
}
