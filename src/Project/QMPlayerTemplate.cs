/*
 * Holds the quiz player's display options on top of PlayerTemplate: seven flags for the navigation
 * panel, point values, quiz title and cumulative score, all defaulting to true, plus a question
 * numbering style. Each setter marks the template dirty only when the value changes. GetObjectData
 * and SetObjectData write and read every option under its field name, after the base class handles
 * its own data.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Project.Conversion;
using Zaldaren.Resources;
using Zaldaren.Runtime;
using Zaldaren.Runtime.Serialization;
using Zaldaren.Windows.Forms;
using Zaldaren.Chico;

namespace Zaldaren.Quizmaker.Project
{
	[Serializable]
	public class QMPlayerTemplate : PlayerTemplate, IHistoryData, ISerializable
	{
		public QMPlayerTemplate()
		{
		
		}

		protected override string DefaultTemplateFile
		{
			// The default template file is the fixed base name with PlayerTemplate.FileExtension
			// appended.
			get { return "00 Quiz - Submit one at a time" + PlayerTemplate.FileExtension; }
		}
		
		public bool DisplayNavPanel
		{
			get {return displayNavPanel;}
			set
			{
				// IsDirty is raised only on a real change; assigning the current value leaves the
				// dirty state as it was.
				if (displayNavPanel != value)
				{
					IsDirty = true;
				}
				displayNavPanel = value;
			}
		}					

		public bool DisplayNavPanelIcons
		{
			get {return displayNavPanelIcons;}
			set
			{
				if (displayNavPanelIcons != value)
				{
					IsDirty = true;
				}
				displayNavPanelIcons = value;
			}
		}
		
		public bool DisplayNavPanelPointValue
		{
			get {return displayNavPanelPointValue;}
			set
			{
				if (displayNavPanelPointValue != value)
				{
					IsDirty = true;
				}
				displayNavPanelPointValue = value;	
			}
		}

		public bool DisplayNavPanelPointsAwarded
		{
			get {return displayNavPanelPointsAwarded;}
			set
			{
				if (displayNavPanelPointsAwarded != value)
				{
					IsDirty = true;
				}
				displayNavPanelPointsAwarded = value;	
			}
		}
		
		public bool DisplayQuestionPointValue
		{
			get {return displayQuestionPointValue;}
			set
			{
				if (displayQuestionPointValue != value)
				{
					IsDirty = true;
				}
				displayQuestionPointValue = value;
			}
		}
		public bool DisplayQuizTitle
		{
			get {return displayquiztitle;}
			set
			{
				if (displayquiztitle != value)
				{
					IsDirty = true;
				}
				displayquiztitle = value;
			}
		}		
		
		public bool DisplayQuestionCumulativeScore
		{
			get {return displayQuestionCumulativeScore;}
			set
			{
				if (displayQuestionCumulativeScore != value)
				{
					IsDirty = true;
				}
				displayQuestionCumulativeScore = value;
			}
		}

		public QuestionNumberingStyle QuestionNumberingStyle
		{
			get {return questionNumberingStyle;}
			set 
			{
				// Unlike the flag setters, this setter assigns the field only inside the change
				// check, which has the same effect.
				if (value != questionNumberingStyle)
				{
					IsDirty = true;
					questionNumberingStyle = value;
				}
			}
		}
		 
		public override string Frame
		{
			// A fixed frame file name that no option affects.
			get {return @"ccsmoothframe.swf";}
		}

		#region Serialization		 
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Base data is written first. Each key below is the field's name, including the
			// lowercase displayquiztitle, and SetObjectData must read the same strings.
			base.GetObjectData (info, context);
			info.AddValue("displayNavPanel", displayNavPanel);
			info.AddValue("displayNavPanelIcons", displayNavPanelIcons);
			info.AddValue("displayNavPanelPointValue", displayNavPanelPointValue);			
			info.AddValue("displayNavPanelPointsAwarded", displayNavPanelPointsAwarded);			
			info.AddValue("displayQuestionPointValue", displayQuestionPointValue);
			info.AddValue("displayquiztitle", displayquiztitle);
			info.AddValue("displayQuestionCumulativeScore", displayQuestionCumulativeScore);
			info.AddValue("questionNumberingStyle", questionNumberingStyle);

		}
	
		protected QMPlayerTemplate(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}

		public override void SetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.SetObjectData (info, context);
			// Each read passes the field's current value, as set by its initializer, as the third
			// argument. Two of the flags use TryGetBoolean instead of GetBoolean.
			displayNavPanel = Serialization.GetBoolean(info, "displayNavPanel", displayNavPanel);
			displayquiztitle = Serialization.TryGetBoolean(info, "displayquiztitle", displayquiztitle);
			displayNavPanelIcons = Serialization.GetBoolean(info, "displayNavPanelIcons", displayNavPanelIcons);
			displayNavPanelPointValue = Serialization.GetBoolean(info, "displayNavPanelPointValue", displayNavPanelPointValue);
			displayNavPanelPointsAwarded = Serialization.GetBoolean(info, "displayNavPanelPointsAwarded", displayNavPanelPointsAwarded);
			displayQuestionPointValue = Serialization.GetBoolean(info, "displayQuestionPointValue", displayQuestionPointValue);
			displayQuestionCumulativeScore = Serialization.TryGetBoolean(info, "displayQuestionCumulativeScore", displayQuestionCumulativeScore);
			// The numbering style is read with GetValue and cast to the enum, and no current value
			// is passed.
			questionNumberingStyle = (QuestionNumberingStyle) Serialization.GetValue(info, "questionNumberingStyle", typeof(QuestionNumberingStyle));
		}
		#endregion


		/// <summary>
		/// Has no initializer, so it holds the enum's zero value until it is set or deserialized.
		/// </summary>
		private QuestionNumberingStyle questionNumberingStyle;
		private bool displayNavPanel				= true;
		private bool displayNavPanelIcons			= true;
		private bool displayNavPanelPointValue		= true;
		private bool displayNavPanelPointsAwarded	= true;
		private bool displayQuestionPointValue		= true;
		private bool displayquiztitle				= true;
		private bool displayQuestionCumulativeScore = true;
	}
}
