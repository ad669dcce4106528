/*
 * Represents one group of question slides, a Scene whose slides are a Questions collection. It
 * holds the group's draw settings: Randomize, IncludeCount (where -1 means every question) and
 * IsResultsGroup. GetSceneObject turns these settings into the published scene's shuffle values,
 * and GetSlides turns them into a filtered slide list. Changes to Randomize and IncludeCount are
 * recorded in the quiz history and make the project dirty. The group also acts as a grid-list
 * group, and when empty it shows an EmptyDisplayItem whose links run the new-question commands.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;

using Microsoft.Win32;

using Zaldaren;
using Zaldaren.Chico;
using Zaldaren.Collections;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Resources;
using Zaldaren.Runtime;
using Zaldaren.Runtime.Serialization;
using Zaldaren.Windows.Forms;


namespace Zaldaren.Quizmaker.Project
{
	/// <summary>
	/// Manages a collection of Question objects, and the settings for how 
	/// those Questions are displayed and randomized.
	/// </summary>
	/// <remarks>The identical concept to the player, but a player may have multiple question groups.</remarks>
	[Serializable]
	public class QuestionGroup : Scene, IHistoryData, ISerializable, IGridListGroup
	{
		public QuestionGroup()
		{
		}

		public Quiz Quiz
		{
			get {return (Quiz) this.ProjectFile;}
		}

		public QuizProject QuizProject
		{
			get {return (QuizProject)base.Project;}
		}

		/// <summary>Strongly typed questions in this group.</summary>
		public Questions Questions
		{
			get {return (Questions) base.Slides;}
		}

		protected override Slides CreateSlidesInstance()
		{
			// The base slides are created as Questions, which is what allows the Questions
			// property to cast them.
			return new Questions( this );
		}

		protected override string DefaultName
		{
			// Index is zero-based, so the first group is named "Question Group 1".
			get { return string.Format("Question Group {0}", Index + 1);}
		}

		public override IPublishSlide GetStartSlide
		{
			get
			{
				return null;
			}
		}

		public override ccScene GetSceneObject(IPublishService service)
		{
			ccScene scene = base.GetSceneObject(service);

			// Shuffling follows Randomize, but it is turned off when either of the two publish
			// type flags is set.
			bool shuffleSlides = Randomize;

			// QP 6.3.1142: multicontent examples.
			if ((service.PublishType & PublishType.FlashPresentation) > 0
				|| (service.PublishType & PublishType.MuliContentLibraryOnly) > 0)
			{
				shuffleSlides = false;
			}
	
			scene.ShuffleSlides = shuffleSlides;

			if (shuffleSlides)
			{
				// QP3.2: results slide group has randomized questions.
				int count = IncludeCount;
				// A results group gets a shuffle count of 0, and a negative count means every
				// slide. For example, IncludeCount 5 of 10 gives 5, while 10 of 10 already reads
				// back as -1 and becomes 10.
				if (this.IsResultsGroup)
				{
					count = 0;
				}
				else if (count < 0)
				{					
					count = this.Slides.Count;
				}
				
				scene.ShuffleCount = count;
			}

			return scene;
		}

		public override Slide[] GetSlides(int state)
		{			
			Slide[] slides = base.GetSlides (state);

			// QP3.2: only returns those questions that match your result page (pass, fail, or survey)
			if (isResultsGroup)
			{
				// A results group keeps only the ResultsQuestion slides with DisplaySlide set that
				// match the outcome mode: the survey one when publishing as a survey, otherwise
				// the pass and fail ones.
				ArrayList a = new ArrayList();
				foreach (Slide s in slides)
				{
					ResultsQuestion r = s as ResultsQuestion;
					
					if ( this.Quiz.Quizproject.PublishAsSurvey)
					{
						if (r == this.Quiz.Quizproject.ResultsQuestionSurvey && r.DisplaySlide)
						{
							a.Add(s);
						}
					}
					else
					{
						if (r == this.Quiz.Quizproject.ResultsQuestionPass || r == this.Quiz.Quizproject.ResultsQuestionFail)
						{
							if (r.DisplaySlide)
								a.Add(s);
						}
					}
				}

				return (Slide[]) a.ToArray(typeof(Slide));
			}
			else
			{
				return slides;
			}
		}

		#region Serialization
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue(@"includeCount", includeCount);	
			info.AddValue(@"randomize", randomize);
			info.AddValue(@"expanded", expanded);
			info.AddValue(@"isResultsGroup", isResultsGroup);
		}
	
		protected QuestionGroup(SerializationInfo info, StreamingContext context) : base(info, context) {}

		public override void OnDeserialization(object sender)
		{
			base.OnDeserialization (sender);
		}

		protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
		{
			// Each entry is offered to the base first and then matched against the four known
			// names. True means the entry was consumed; false leaves it for the caller.
			if ( base.SetObjectData (entry, c, context) )
				return true;
			
			if ( Serialization.GetBoolean(entry, c, @"randomize", ref randomize))
				return true;

			if ( Serialization.GetInt32(entry, c, @"includeCount", ref includeCount))
				return true;

			if ( Serialization.GetBoolean(entry, c, @"expanded", ref expanded))
				return true;

			if ( Serialization.GetBoolean(entry, c, @"isResultsGroup", ref isResultsGroup))
				return true;

			return false;
		}
		#endregion

		#region IGridListGroup display items

		public IGridListItem[] GridListItems
		{
			get
			{
				// when the document is first opened, Scenes is still null.
				if (this.Project.Scenes == null)
				{
					EmptyDisplayItem item = new EmptyDisplayItem();
					return new IGridListItem[] {item};
				}
				
				// A placeholder is also shown when this group has no questions and the project
				// holds exactly two scenes; otherwise the rows are the group's questions.
				if (this.Questions.Count == 0 && this.Project.Scenes.Count == 2)
				{
					EmptyDisplayItem item = new EmptyDisplayItem();					
					return new IGridListItem[] {item};	
				}
				return this.Questions.ToArray();
			}
		}

		public bool IsCurrentGroup
		{				
			// Any assignment makes this group the current one.
			get {return this == Quizmaker.CurrentQuestionGroup;}
			set {Quizmaker.CurrentQuestionGroup = this;}
		}
		public IGridListItem AddItem()
		{
			return null;
		}

		public void RemoveItem(IGridListItem item)
		{
			// nop
		}
		#endregion IGridListGroup

		public override int RandomizeSlideCount
		{			
			get {return IncludeCount;}
		}
		
		public int IncludeCount
		{
			get
			{
				// Reading this value clamps it: a count covering every question is reset to -1
				// without a history entry or dirty marking. For example, 4 with 4 questions reads
				// as -1.
				if (includeCount >= this.Questions.Count)
				{
					includeCount = -1;
				}

				return includeCount;
			}
			set
			{
				if (value != includeCount)
				{
					Quiz.History.Add(this, "Change Include Count");
					QuizProject.MakeDirty();
					includeCount = value;
				}
			}
		}

		
		public override bool IsRandomized
		{
			get 
			{
				return base.IsRandomized || Randomize;
			}
		}

		public bool Randomize
		{
			get {return randomize;}
			set
			{
				if (value != randomize)
				{
					// The history label depends on whether this is a results group. The change
					// also resets includeCount to -1 through the field, so no separate history
					// entry is made.
					string t = "Randomize";

					// QP  3.2
					if (IsResultsGroup)
					{
						t = "Display Quiz Results";
					}

					Quiz.History.Add(this, t);					
					QuizProject.MakeDirty();
					this.includeCount	= -1;

					randomize = value;
				}
			}
		}
		
		private bool randomize;
		private bool isResultsGroup;
		private int includeCount		= -1;
		private bool expanded			= true; // open by defaul
		

		public bool IsResultsGroup
		{
			get {return isResultsGroup;}
			set 
			{
				// Turning the results flag on forces randomize to true through the field, with no
				// history entry; turning it off leaves randomize unchanged.
				isResultsGroup = value;
				if (isResultsGroup)
				{
					randomize = true;
				}
			}
		}
		
		/// <summary>
		/// <see cref="IGridListGroup"/>
		/// </summary>
		public string Title
		{
			get {return Name;}
			set {Name = value;}
		}

		public Font DefaultRTFFont
		{
			get {return null;}
		}

		public Color DefaultRTFColor
		{
			get {return Color.Black;}
		}
		
		public Font AlternateRTFFont
		{
			get {return null;}
		}

		public Color AlternateRTFColor
		{
			get {return Color.Black;}
			
		}

		/// <summary>
		/// <see cref="IGridListGroup"/>
		/// </summary>
		public bool Expanded
		{
			get {return expanded;}
			set {expanded = value;}
		}

		public override void SetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.SetObjectData (info, context);
		}

	}

	/// <summary>
	/// A placeholder row for an empty group. Its Link, Visible and ID values are fixed, and its
	/// setters ignore what they are given.
	/// </summary>
	internal class EmptyDisplayItem : IGridListItem
	{
		public GridListItemLinkType Link
		{
			get {return GridListItemLinkType.None;}
			set {}
		}

		public bool Visible
		{
			get
			{
				return true;
			}
			set
			{
    		
			}
		}
		public string ID
		{
			get {return "EmptyDisplayItem";}
		}

		public GridListItemValues Values
		{
			get
			{
				GridListItemValue val;
				val = new GridListItemValue(@"questionText");						
				// One bulleted-list value that overrides the columns. The <l> spans are the
				// clickable texts, and HyperlinkIDs lists "graded" and "survey".
				val.Value = @"No questions. Add the first <l>graded </l>or <l>survey </l>question.";
				val.OverrideColumnDisplayType = GridListItemDisplayType.BulletedList;
				val.OverrideColumns = true;			
				val.HyperlinkIDs = new string[] {@"graded", @"survey"};

				GridListItemValue[] values;
				values = new GridListItemValue[]{val};	
			
				GridListItemValues itemValues = new GridListItemValues(values);
				return itemValues;
			}
		}

		#region internal OnItemEvent()
		/// <summary>
		/// GridListItem interface when an item event is triggered.
		/// </summary>
		public void OnItemEvent(GridListItemValue val, GridListItemEvent eventType, params object[] values)
		{
			// On a click, the first event value is taken as the hyperlink ID and mapped to the
			// NewQuestion or NewSurveyQuestion command; other IDs and other events do nothing.
			if (eventType == GridListItemEvent.Clicked)
			{
				string hyperlinkID = values[0] as string;

				if (hyperlinkID == @"graded")
				{
					Command.GetCommand("NewQuestion").Execute();
				}
				else if (hyperlinkID == @"survey")
				{
					Command.GetCommand("NewSurveyQuestion").Execute();
				}	
			}
		}
		#endregion
	}
}
