/*
 * Asks the user which kind of survey question to create, through a tabbed picker with one tab for
 * each of nine survey question types. The static wrapper creates a new NewSurveyQuestion, which
 * loads its tabs and passes itself as ITabs to TabDialog. Each tab's page stores its QuestionTypes
 * value in Tag, and that value is read back from the chosen tab on confirmation. The ref tabIndex
 * picks the starting tab and receives the last active tab whether the user confirms or cancels,
 * while type changes only on confirmation.
 */
using System;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Forms
{
    public sealed class NewSurveyQuestionDialog
	{
		private NewSurveyQuestionDialog() {}

		/// <summary>
		/// Returns true only when the user confirms a tab; otherwise type is left as passed in.
		/// </summary>
		public static bool ShowNewSurveyQuestionDialog(ref Zaldaren.Quizmaker.Project.QuestionTypes type, ref int tabIndex)
		{
			bool result = false;
            NewSurveyQuestion tabs = new NewSurveyQuestion();
			try
			{
                result = tabs.ShowNewSurveyQuestionDialog(ref type, ref tabIndex);

			}
			finally
			{
				tabs = null;
			}

			return result;
		}
	}


    public class NewSurveyQuestion : ITabs
	{
		#region Fields

		/// <summary>
		/// Starts at the caller's tabIndex; following LoadTabs order, 0 is Likert Scale and 8 is
		/// How Many.
		/// </summary>
		private int activetabindex = 0;
		private TabCollection tabs = new TabCollection();

		/// <summary>
		/// Tab captions; by the WinForms convention, &amp; marks the next letter as an access key,
		/// and no two captions here use the same letter.
		/// </summary>
		private string strLikert = "&Likert Scale";
		private string strPickOne = "&Pick One";
		private string strPickMany = "Pick &Many";
		private string strWhichWord = "&Which Word";
		private string strShortAnswer = "&Short Answer";
		private string strEssay = "&Essay";
		private string strRankingDragDrop = "&Ranking Drag and Drop";
		private string strRankingDropDown = "R&anking Drop-down";
		private string strHowMany = "&How Many";
		#endregion

		#region Constructors

		public NewSurveyQuestion()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// This order is the tab order that tabIndex counts in; each tab uses a qmSampleTab page
		/// and a null icon, with the picture given to the page as its thumbnail.
		/// </summary>
		private void LoadTabs()
		{
			this.AddTab(strLikert, typeof(qmSampleTab), typeof(Tab), null, "desc_likert", Shared.Resources.SharedImages.Slide_LikertScale, Zaldaren.Quizmaker.Project.QuestionTypes.Likert);
			this.AddTab(strPickOne, typeof(qmSampleTab), typeof(Tab), null, "desc_pickone", Shared.Resources.SharedImages.Slide_PickOne, Zaldaren.Quizmaker.Project.QuestionTypes.PickOne);
			this.AddTab(strPickMany, typeof(qmSampleTab), typeof(Tab), null, "desc_pickmany", Shared.Resources.SharedImages.Slide_PickMany, Zaldaren.Quizmaker.Project.QuestionTypes.PickMany);
			this.AddTab(strWhichWord, typeof(qmSampleTab), typeof(Tab), null, "desc_whichword", Shared.Resources.SharedImages.Slide_WhichWord, Zaldaren.Quizmaker.Project.QuestionTypes.WhichWord);
			this.AddTab(strShortAnswer, typeof(qmSampleTab), typeof(Tab), null, "desc_shortanswer", Shared.Resources.SharedImages.Slide_ShortAnswer, Zaldaren.Quizmaker.Project.QuestionTypes.ShortAnswer);
			this.AddTab(strEssay, typeof(qmSampleTab), typeof(Tab), null, "desc_essay", Shared.Resources.SharedImages.Slide_Essay, Zaldaren.Quizmaker.Project.QuestionTypes.Essay);
			this.AddTab(strRankingDragDrop, typeof(qmSampleTab), typeof(Tab), null, "desc_rankingdragdrop", Shared.Resources.SharedImages.Slide_RankingDragAndDrop, Zaldaren.Quizmaker.Project.QuestionTypes.RankingDragDrop);
			this.AddTab(strRankingDropDown, typeof(qmSampleTab), typeof(Tab), null, "desc_rankingdropdown", Shared.Resources.SharedImages.Slide_RankingDropDown, Zaldaren.Quizmaker.Project.QuestionTypes.RankingDropDown);
			this.AddTab(strHowMany, typeof(qmSampleTab), typeof(Tab), null, "desc_howmany", Shared.Resources.SharedImages.Slide_HowMany, Zaldaren.Quizmaker.Project.QuestionTypes.HowMany);
		}

		/// <summary>
		/// Builds the Tab and its page by reflection, turns the desc resource key into its text,
		/// and tags the page with qType so the chosen type can be read back after the dialog.
		/// </summary>
		private Tab AddTab(string name, Type tabUI, Type tabType, System.Drawing.Image image, string desc, Shared.Resources.SharedImages thumb, Zaldaren.Quizmaker.Project.QuestionTypes qType)
		{
			Tab tab = (Tab)Activator.CreateInstance(tabType);
			tab.Name = name;
			System.Drawing.Image tabImage = Shared.Resources.GetTempImage(thumb);
			desc = Shared.Resources.GetString(desc);
			tab.UserControl = (System.Windows.Forms.UserControl)Activator.CreateInstance(tabUI, tab, tabImage, desc, string.Empty);
			tab.UserControl.Tag = qType;
			tab.Icon = image;

			this.tabs.Add(tab);

			return tab;
		}

		/// <summary>
		/// LoadTabs appends on every call, so one instance should be shown only once; the static
		/// wrapper creates a new instance per call.
		/// </summary>
		public bool ShowNewSurveyQuestionDialog(ref Zaldaren.Quizmaker.Project.QuestionTypes type, ref int tabIndex)
		{
			bool result = false;
			ITab t = null;
			this.LoadTabs();
			this.ActiveTabIndex = tabIndex;
			if (TabDialog.ShowDialog(
				this, 
				ZaldarenApplication.Icon, "New Survey Question", "", "Learn more about creating a survey question", 
				"New Survey Question", "Select the type of survey question you want to create.", ref t, true
                ,14))
			{
				// The cast relies on the chosen tab's UI carrying the Tag that AddTab set.
				type = (Zaldaren.Quizmaker.Project.QuestionTypes)t.UI.Tag;
				result = true;
			}

			// This sits outside the if, so a cancelled dialog still reports the tab the user last
			// had open.
			tabIndex = this.ActiveTabIndex;
			return result;
		}


		#endregion

		#region ITabs Implementation
		/// <summary>
		/// Always true: no tab here can veto closing, and SaveState has nothing to store.
		/// </summary>
		public bool CanClose
		{
			get { return true; }
		}

		public int ActiveTabIndex
		{
			get { return this.activetabindex; }
			set { this.activetabindex = value; }
		}

		public TabCollection Tabs
		{
			get { return this.tabs; }
		}

		void ITabs.SaveState() {}
		#endregion
	}
}
