/*
 * Asks the user which kind of graded question to create, through a tabbed picker with one tab per
 * question type. The static NewGradedQuestionDialog wrapper builds a fresh NewGradedQuestion,
 * which fills its TabCollection in LoadTabs and hands itself, as ITabs, to TabDialog. Each tab's
 * page carries its QuestionTypes value in Tag, and that value is read back from the chosen tab
 * when the dialog returns true. The ref tabIndex selects the opening tab and, on confirmation
 * only, receives the tab the user ended on.
 */
using System;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Forms
{
	public sealed class NewGradedQuestionDialog
	{
		private NewGradedQuestionDialog() {}

		/// <summary>
		/// Returns false and leaves both ref arguments unchanged when the user cancels.
		/// </summary>
		public static bool ShowNewGradedQuestionDialog(ref Project.QuestionTypes type, ref int tabIndex)
		{
			bool result = false;
			NewGradedQuestion tabs = new NewGradedQuestion();
			try
			{
				result = tabs.ShowNewGradedQuestionDialog(ref type, ref tabIndex);

			}
			finally
			{
				tabs = null;
			}

			return result;
		}
	}


	public class NewGradedQuestion : ITabs
	{
		#region Fields

		/// <summary>
		/// Seeded from the caller's tabIndex before the dialog opens; following LoadTabs order, 0
		/// is True/False and 10 is Hotspot.
		/// </summary>
		private int activetabindex = 0;
		private TabCollection tabs = new TabCollection();
		/// <summary>
		/// Tab captions; by the WinForms convention, &amp; marks the next letter as an access key,
		/// and no two captions here use the same letter.
		/// </summary>
		private string strTrueFalse = "T&rue/False";
		private string strMultipleChoice = "&Multiple Choice";
		private string strMultipleResponse = "M&ultiple Response";
		private string strFillBlank = "&Fill in the Blank";
		private string strWordBank = "&Word Bank";
		private string strMatchingDragDrop = "M&atching Drag and Drop";
		private string strMatchingDropDown = "Mat&ching Drop-down";
		private string strSequenceDragDrop = "&Sequence Drag and Drop";
		private string strSequenceDropDown = "S&equence Drop-down";
		private string strNumeric = "&Numeric";
		private string strHotspot = "&Hotspot";
		#endregion

		#region Constructors

		public NewGradedQuestion()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// The call order fixes the tab order and therefore the meaning of tabIndex. Every tab uses
		/// qmSampleTab as its page and passes null for the icon, so the picture appears only as the
		/// thumbnail given to the page.
		/// </summary>
		private void LoadTabs()
		{
			this.AddTab(strTrueFalse, typeof(qmSampleTab), typeof(Tab), null, "desc_truefalse", Shared.Resources.SharedImages.Slide_TrueFalse, Zaldaren.Quizmaker.Project.QuestionTypes.TrueFalse);
			this.AddTab(strMultipleChoice, typeof(qmSampleTab), typeof(Tab), null, "desc_multiplechoice", Shared.Resources.SharedImages.Slide_MultipleChoice, Zaldaren.Quizmaker.Project.QuestionTypes.MultipleChoice);
			this.AddTab(strMultipleResponse, typeof(qmSampleTab), typeof(Tab), null, "desc_multipleresponse", Shared.Resources.SharedImages.Slide_MultipleResponse, Zaldaren.Quizmaker.Project.QuestionTypes.MultipleResponse);
			this.AddTab(strFillBlank, typeof(qmSampleTab), typeof(Tab), null, "desc_fillintheblank", Shared.Resources.SharedImages.Slide_FillInTheBlank, Zaldaren.Quizmaker.Project.QuestionTypes.FillBlank);
			this.AddTab(strWordBank, typeof(qmSampleTab), typeof(Tab), null, "desc_wordbank", Shared.Resources.SharedImages.Slide_WordBank, Zaldaren.Quizmaker.Project.QuestionTypes.WordBank);
			this.AddTab(strMatchingDragDrop, typeof(qmSampleTab), typeof(Tab), null, "desc_matchingdragdrop", Shared.Resources.SharedImages.Slide_MatchingDragAndDrop, Zaldaren.Quizmaker.Project.QuestionTypes.MatchingDragDrop);
			this.AddTab(strMatchingDropDown, typeof(qmSampleTab), typeof(Tab), null, "desc_matchingdropdown", Shared.Resources.SharedImages.Slide_MatchingDropDown, Zaldaren.Quizmaker.Project.QuestionTypes.MatchingDropDown);
			this.AddTab(strSequenceDragDrop, typeof(qmSampleTab), typeof(Tab), null, "desc_sequencedragdrop", Shared.Resources.SharedImages.Slide_SequenceDragAndDrop, Zaldaren.Quizmaker.Project.QuestionTypes.SequenceDragDrop);
			this.AddTab(strSequenceDropDown, typeof(qmSampleTab), typeof(Tab), null, "desc_sequencedropdown", Shared.Resources.SharedImages.Slide_SequenceDropDown, Zaldaren.Quizmaker.Project.QuestionTypes.SequenceDropDown);
			this.AddTab(strNumeric, typeof(qmSampleTab), typeof(Tab), null, "desc_numeric", Shared.Resources.SharedImages.Slide_Numeric, Zaldaren.Quizmaker.Project.QuestionTypes.Numeric);
			this.AddTab(strHotspot, typeof(qmSampleTab), typeof(Tab), null, "desc_hotspot", Shared.Resources.SharedImages.Slide_Hotspot, Zaldaren.Quizmaker.Project.QuestionTypes.Hotspot);
		}

		/// <summary>
		/// Creates the Tab and its page by reflection, so the page type needs a constructor taking
		/// the tab, the thumbnail image, the description text and a string, passed empty here. desc
		/// arrives as a resource key and is replaced by its resource text. qType goes into the
		/// page's Tag, where ShowNewGradedQuestionDialog reads it back.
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
		/// Each call appends a full set of tabs, so calling it twice on one instance would list
		/// every type twice; the static wrapper avoids this by building a new instance each time.
		/// </summary>
		public bool ShowNewGradedQuestionDialog(ref Zaldaren.Quizmaker.Project.QuestionTypes type, ref int tabIndex)
		{
			bool result = false;
			ITab t = null;
			this.LoadTabs();
			this.ActiveTabIndex = tabIndex;
			if (TabDialog.ShowDialog(
				this, 
				ZaldarenApplication.Icon, "New Graded Question", "", 
				"Learn more about creating a graded question", 
				"New Graded Question", "Select the type of graded question you want to create.", ref t, true
                ,12))
			{
				result = true;
				// The cast relies on t.UI being the page that AddTab tagged with a QuestionTypes
				// value.
				type = (Zaldaren.Quizmaker.Project.QuestionTypes)t.UI.Tag;
				tabIndex = this.ActiveTabIndex;
			}

			return result;
		}


		#endregion

		#region ITabs Implementation
		/// <summary>
		/// Always true: nothing in this object can veto closing, and SaveState below has nothing to
		/// store.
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

		void ITabs.SaveState()
		{
		}
		#endregion

	}
}
