/*
 * Holds the quiz-wide settings and the default values used for new questions, and exposes them to
 * publishing through IQuizData. Setters for the values stored here act only when the value
 * changes. They add a history entry while the old value is still in place, then mark the project
 * dirty, then assign. Time limit, passing score, prompt font and reporting name are forwarded to
 * the owning QuizProject. Serialization and undo both go through the same keyed field set in
 * GetObjectData and SetObjectData.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Zaldaren.Design;

namespace Zaldaren.Quizmaker.Project
{
	/// <summary>
	/// The options that apply to the quiz and the rules for creating feedback.
	/// </summary>
	[Serializable]
	public sealed class QuizProperties : IHistoryData, System.Runtime.Serialization.ISerializable, Zaldaren.Design.Publish.IQuizData
	{
		/// <summary>
		/// Owning project, needed by nearly every member for history, dirty marking and forwarded
		/// values. It is not serialized, so it stays null after deserialization until Project is
		/// set.
		/// </summary>
		private QuizProject quizproject;

		private bool isSurvey;
		private string title = string.Empty;
		private bool displayInstructions = false;

		private int defaultPoints = 10;
		private int defaultIncorrectPoints = 0;
		private Zaldaren.Design.Shapes.DecisionAttempts defaultAttempts = Zaldaren.Design.Shapes.DecisionAttempts.One;

		private bool defaultShuffleAnswers = true;
		private bool defaultallowskip = false;

		private bool defaultProvideFeedback = true;
		private string defaultCorrectFeedback = "That's right!  You selected the correct response.";
		private string defaultIncorrectFeedback = "You did not select the correct response.";
		private string defaultSurveyFeedback = string.Empty;

		public QuizProperties(QuizProject project)
		{
			this.quizproject = project;
		}


		private Zaldaren.Design.History History
		{
			get { return this.quizproject.History; }
		}

		public QuizProject Project
		{
			get { return this.quizproject; }
			set { this.quizproject = value; }
		}

		public bool IsSurvey
		{
			get { return this.isSurvey; }
			set 
			{
				// Results slide visibility is reapplied on every set, even when the value is
				// unchanged, and only the last question group is searched. Fail
				// results slides show for graded quizzes, all others for surveys.
				foreach (Question question in this.quizproject.QuestionGroups[this.quizproject.QuestionGroups.Count-1].Slides)
				{
					if(question is ResultsQuestion)
					{
						ResultsDecision decision = question.Decision as ResultsDecision;
						if(decision.ResultQuestionType == ResultQuestionType.fail)
						{
							(decision.Slide as ResultsQuestion).Visible = !value;
						}
						else
						{
							(decision.Slide as ResultsQuestion).Visible = value;
						}
					}
				}
				// Only a real change records history, dirties the project and refreshes the
				// question list. MainForm may be null when no main window exists, and the list
				// refresh is skipped then.
				if(value != this.isSurvey)
				{
					this.History.Add(this, "Change Quiz type");
					this.isSurvey = value;
					this.quizproject.MakeDirty();
					if(Quizmaker.MainForm != null)
					{
						Quizmaker.MainForm.UpdateQuestionList();
					}
				}
				// Raised on every set, including no-op sets, so views reflect the visibility
				// changes made above.
				Zaldaren.Design.Commands.Command.NotifyCurrentSlideChanged();
			}
		}

		public string Title
		{
			get 
			{ 
				// A non-empty title wins. Otherwise the quiz file name is used, so setting an
				// empty title returns to that fallback.
				if(this.title.Length > 0) return this.title;
				// trap for bad file names
				string filename = String.Empty;
				filename = System.IO.Path.GetFileNameWithoutExtension(this.quizproject.Quiz.FileName);
				// Caps the fallback at 80 characters, e.g. a 100-character file name yields its
				// first 80 characters; a name like "Lesson1.ext" yields "Lesson1".
				if (filename.Length > 80)
				{
					filename = filename.Substring(0, 80);
				}
				return filename;
			}
			set
			{
				if(this.title != value)
				{
					this.History.Add(this, "Change Title");
					this.quizproject.MakeDirty();
					this.title = value;
				}
			}
		}

		public bool DisplayInstructions
		{
			get { return this.displayInstructions; }
			set 
			{ 
				if(value != this.displayInstructions)
				{
					this.History.Add(this, "Change Display Instructions");
					this.quizproject.MakeDirty();
					this.displayInstructions = value; 
				}
			}
		}

		public bool HasTimeLimit
		{
			get { return this.Project.HasTimeLimit; }
			set { this.Project.HasTimeLimit = value; }
		}

		public int TimeLimit
		{
			get { return this.Project.TimeLimit; }
			set { this.Project.TimeLimit = value; }
		}

		public int PassingScore 
		{
			get { return this.Project.PassPercent; }
			set { this.Project.PassPercent = value; }
		}

		public int DefaultPoints 
		{
			get { return this.defaultPoints; }
			set { 
				if(value != this.defaultPoints)
				{
					this.History.Add(this, "Change default points");
					this.quizproject.MakeDirty();
					this.defaultPoints = value;
				}
			}
		}

		public int DefaultIncorrectPoints
		{
			get { return this.defaultIncorrectPoints; }
			set { 
				if(value != this.defaultIncorrectPoints)
				{
					this.History.Add(this, "Change default points");
					this.quizproject.MakeDirty();
					this.defaultIncorrectPoints = value;
				}
			}
		}


		public Zaldaren.Design.Shapes.DecisionAttempts DefaultAttempts 
		{
			get { return this.defaultAttempts; }
			set 
			{ 
				if(value != this.defaultAttempts)
				{
					this.History.Add(this, "Change default attempts");
					this.quizproject.MakeDirty();
					this.defaultAttempts = value;
				}
			}
		}

		public bool DefaultShuffleAnswers 
		{
			get { return this.defaultShuffleAnswers; }
			set 
			{ 
				if(value != this.defaultShuffleAnswers)
				{
					this.History.Add(this, "Change shuffle answers");
					this.quizproject.MakeDirty();
					this.defaultShuffleAnswers = value;
				}
			}
		}

		public bool DefaultAllowSkip
		{
			get { return this.defaultallowskip; }
			set 
			{ 
				if(value != this.defaultallowskip)
				{
					this.History.Add(this, "Change allow skip");
					this.quizproject.MakeDirty();
					this.defaultallowskip = value;
				}
			}
		}

		public bool DefaultProvideFeedback 
		{
			get { return this.defaultProvideFeedback; }
			set 
			{ 
				if(value != this.defaultProvideFeedback)
				{
					this.History.Add(this, "Change default provide feedback");
					this.quizproject.MakeDirty();
					this.defaultProvideFeedback = value;
				}
			}
		}

		/// <summary>
		/// Builds an 11-point font from the player template's font name. If no definition is found,
		/// it uses the default Windows Forms font name instead. The caller owns the returned font
		/// and must dispose it, as the feedback getters do with using.
		/// </summary>
		private System.Drawing.Font GetFeedbackFont()
		{
            Zaldaren.Drawing.Text.FontNameDefinition fontNameDef = Zaldaren.Drawing.Text.Fonts.Definitions.GetFontNameDefinition(this.Project.PlayerTemplate.FontName);
            System.Drawing.Font font = null;
            if (fontNameDef == null)
            {
                font = Zaldaren.Drawing.Text.Fonts.CreateDefaultFont(System.Windows.Forms.Control.DefaultFont.Name, 11.0f);
            }
            else
            {
                font = new System.Drawing.Font(fontNameDef.Font.FontFamily, 11.0f, fontNameDef.Font.Style);
            }
			return font;
		}

		public string DefaultCorrectFeedback 
		{
			get 
			{ 
				// The getter returns the stored text converted to black RTF in the feedback font,
				// while the setter stores and compares the value exactly as passed in.
				using(System.Drawing.Font font = this.GetFeedbackFont())
				{
					string rtf = Zaldaren.Design.Shapes.Answer.GetRTF(this.defaultCorrectFeedback, font, System.Drawing.Color.Black);
					return rtf;
				}
			}
			set 
			{ 
				if(value != this.defaultCorrectFeedback)
				{
					this.History.Add(this, "Change default feedback");
					this.quizproject.MakeDirty();
					this.defaultCorrectFeedback = value;
				}
			}
		}

		public string DefaultIncorrectFeedback 
		{
			get 
			{ 
				using(System.Drawing.Font font = this.GetFeedbackFont())
				{
					return Zaldaren.Design.Shapes.Answer.GetRTF(this.defaultIncorrectFeedback, font, System.Drawing.Color.Black);
				}
			}
			set 
			{ 
				if(value != this.defaultIncorrectFeedback)
				{
					this.History.Add(this, "Change default feedback");
					this.quizproject.MakeDirty();
					this.defaultIncorrectFeedback = value;
				}
			}
		}


		public string DefaultSurveyFeedback 
		{
			get 
			{ 
				using(System.Drawing.Font font = this.GetFeedbackFont())
				{
					return Zaldaren.Design.Shapes.Answer.GetRTF(this.defaultSurveyFeedback, font, System.Drawing.Color.Black);
				}
			}
			set 
			{ 
				if(value != this.defaultSurveyFeedback)
				{
					this.History.Add(this, "Change default feedback");
					this.quizproject.MakeDirty();
					this.defaultSurveyFeedback = value;
				}
			}
		}

		public string PromptFontName
		{
			get
			{
				return this.Project.PromptFontName;
			}
			set
			{
				this.Project.PromptFontName = value;
			}
		}

		#region Serialization
		/// <summary>
		/// Called by the formatter. The field initializers still run first, so any key absent from
		/// the stream keeps its declared default, e.g. a stream without "defaultallowskip" leaves
		/// it false.
		/// </summary>
		private QuizProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.SetObjectData(info, context);
		}

		/// <summary>
		/// Key names here must match those read in SetObjectData, or the values silently fall back
		/// to their current or default values on load.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("isSurvey", this.isSurvey);
			info.AddValue("title", this.title);
			info.AddValue("displayInstructions", this.displayInstructions);
			info.AddValue("defaultAttempts", this.defaultAttempts);
			info.AddValue("defaultIncorrectPoints", this.defaultIncorrectPoints);
			info.AddValue("defaultPoints", this.defaultPoints);
			info.AddValue("defaultShuffleAnswers", this.defaultShuffleAnswers);
			info.AddValue("defaultallowskip", this.defaultallowskip);
			info.AddValue("defaultProvideFeedback", this.defaultProvideFeedback);
			info.AddValue("defaultCorrectFeedback", this.defaultCorrectFeedback);
			info.AddValue("defaultIncorrectFeedback", this.defaultIncorrectFeedback);
			info.AddValue("defaultSurveyFeedback", this.defaultSurveyFeedback);
		}
		#endregion

		#region IHistoryData Members
		public HistoryState Save()
		{
			// The undo snapshot is the same key set written by GetObjectData.
			return HistoryState.FromISerializable(this);
		}

		/// <summary>
		/// Writes the fields directly, bypassing the setters. Restoring therefore adds no history
		/// entry and does not mark the project dirty. It also does not reapply the results-slide
		/// visibility that the IsSurvey setter performs.
		/// </summary>
		public void Restore(HistoryState state)
		{
			System.Runtime.Serialization.StreamingContext context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Other, state);
			this.SetObjectData(state.Info, context);
		}
		#endregion

		/// <summary>
		/// Each read passes the current field value as the fallback, so a missing key leaves that
		/// field unchanged rather than reset.
		/// </summary>
		public void SetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.isSurvey = Zaldaren.Runtime.Serialization.Serialization.GetBoolean(info, "isSurvey", this.isSurvey);
			this.title = Zaldaren.Runtime.Serialization.Serialization.GetString(info, "title", this.title);
			this.displayInstructions = Zaldaren.Runtime.Serialization.Serialization.GetBoolean(info, "displayInstructions", this.displayInstructions);
			this.defaultIncorrectPoints = Zaldaren.Runtime.Serialization.Serialization.GetInt32(info, "defaultIncorrectPoints", this.defaultIncorrectPoints);
			this.defaultPoints = Zaldaren.Runtime.Serialization.Serialization.GetInt32(info, "defaultPoints", this.defaultPoints);
			this.defaultAttempts = (Zaldaren.Design.Shapes.DecisionAttempts)Zaldaren.Runtime.Serialization.Serialization.GetValue(info, "defaultAttempts", this.defaultAttempts);
			this.defaultShuffleAnswers = Zaldaren.Runtime.Serialization.Serialization.GetBoolean(info, "defaultShuffleAnswers", this.defaultShuffleAnswers);
			this.defaultallowskip = Zaldaren.Runtime.Serialization.Serialization.GetBoolean(info, "defaultallowskip", this.defaultallowskip);
			this.defaultProvideFeedback = Zaldaren.Runtime.Serialization.Serialization.GetBoolean(info, "defaultProvideFeedback", this.defaultProvideFeedback);
			this.defaultCorrectFeedback = Zaldaren.Runtime.Serialization.Serialization.GetString(info, "defaultCorrectFeedback", this.defaultCorrectFeedback);
			this.defaultIncorrectFeedback = Zaldaren.Runtime.Serialization.Serialization.GetString(info, "defaultIncorrectFeedback", this.defaultIncorrectFeedback);
			this.defaultSurveyFeedback = Zaldaren.Runtime.Serialization.Serialization.GetString(info, "defaultSurveyFeedback", this.defaultSurveyFeedback);
		}

		#region IQuizData Members

		public int PassPercent
		{
			get { return this.Project.PassPercent; }
		}

		public bool Track
		{
			// Surveys are untracked, so tracking is the inverse of the survey flag.
			get { return !this.IsSurvey; }
		}

		/// <summary>
		/// Explicit interface member that returns the same project time limit as the public
		/// TimeLimit property, but read-only.
		/// </summary>
		int Zaldaren.Design.Publish.IQuizData.TimeLimit
		{
			get { return this.Project.TimeLimit; }
		}

		public string ReportingName
		{
			get
			{
				return this.Project.ReportingName;
			}
		}

		#endregion
	}
}
