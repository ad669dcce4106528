/*
 * Builds the quiz properties tab dialog, shows it, and writes the user's edits back into the quiz
 * as one history transaction. ShowPropertiesDialog stores the quiz and calls LoadTabs, which calls
 * AddTab once for each of the three tabs. AddTab creates each Tab and its user control through
 * reflection, then hands the control the spelling arguments and the project's current survey flag.
 * Only the quiz info tab receives the quiz type combo, and a committed change in that combo pushes
 * the graded or survey choice to every tab. After the dialog is accepted, the survey flag is
 * written before each tab persists its settings. CanClose lets any tab control veto closing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Zaldaren;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;
using Zaldaren.Quizmaker.Project;

namespace Zaldaren.Quizmaker.Forms
{
	/// <summary>
	/// Quiz properties dialog.
	/// </summary>
	public class PropertiesDialog : DisposableBase, ITabs
	{
		/// <summary>
		/// Set by ShowPropertiesDialog before LoadTabs runs, because LoadTabs passes it on to every
		/// tab it creates.
		/// </summary>
		Quiz quiz;
		/// <summary>
		/// Created in AddTab only for the quiz info tab. Index 0 means graded quiz and index 1
		/// means survey. The dialog keeps this reference so it can read the choice after the dialog
		/// closes, and it is disposed here.
		/// </summary>
		ComboBoxEx quizTypeCombo;
		/// <summary>
		/// Backing field for ActiveTabIndex. Its value is copied back into the caller's tabIndex
		/// when ShowPropertiesDialog returns.
		/// </summary>
		int activetabindex = 0;
        TabCollection tabs = new TabCollection();

		/// <summary>
		/// Construcotr
		/// </summary>
		public PropertiesDialog()
		{
		}

        /// <summary>
        /// Dispse Managed resources
        /// </summary>
        protected override void DisposeManagedResources()
        {
            // The combo exists only once the quiz info tab has been added, and setting it to null
            // keeps a second dispose from touching it.
            if (quizTypeCombo != null)
            {
                quizTypeCombo.Dispose();
                quizTypeCombo = null;
            }
        }

        /// <summary>
        /// Disspose UnManged resources
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
        }

		/// <summary>
		/// Load our tabs into the dialog
		/// </summary>
		private void LoadTabs(SpellingLinkClickedEventArgs spellingArgs)
		{			
			// load the tabs
			AddTab("Quiz Info", typeof(quizInfoTab), typeof(Tab), null, "", null, quiz, spellingArgs);			
			// Tabs go into the collection in the order of these calls.
			AddTab("Question Defaults", typeof(questionFeedbackTab), typeof(Tab), null, "", null, quiz, spellingArgs);
			AddTab("Quality", typeof(qualityTab), typeof(Tab), null, "", null, quiz, spellingArgs);	
		}


        /// <summary>
        /// Add a tab ref
        /// </summary>
        private Tab AddTab(string name, Type tabUI, Type tabType, Image image, string rtf, Image thumb, Quiz quiz, SpellingLinkClickedEventArgs spellingArgs)
        {
            // tabType must have a public parameterless constructor for Activator.CreateInstance.
            Tab tab = (Tab)Activator.CreateInstance(tabType);
            tab.Name = name;
            // The flag is read once from the project and given to every tab control as its
            // starting state.
            bool isSurvey = quiz.Quizproject.Properties.IsSurvey;

            // create the tab Ui
            basePropertiesTab baseTab;

            // add items to the combo, set surevy properties
            if (tabUI == typeof(quizInfoTab))
            {
                // The combo is built here rather than inside the tab, so the dialog can handle its
                // change event and read its selection later.
                quizTypeCombo = new ComboBoxEx();
                quizTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                quizTypeCombo.Items.Add("Graded Quiz");
                quizTypeCombo.Items.Add("Survey");

                // set the survey UI
                if (isSurvey)
                {
                    // For example, a project already marked as a survey opens with "Survey" (index
                    // 1) selected.
                    quizTypeCombo.SelectedIndex = 1;
                }
                else
                {
                    quizTypeCombo.SelectedIndex = 0;
                }

                // In WinForms, SelectionChangeCommitted is raised only for a user's choice, so
                // setting SelectedIndex in code does not trigger the handler.
                quizTypeCombo.SelectionChangeCommitted += new EventHandler(quizTypeCombo_SelectionChangeCommitted);

                // The quiz info control's constructor takes the quiz and the shared combo, while
                // the other tab controls take only the quiz.
                tab.UserControl = (UserControl)Activator.CreateInstance(tabUI, quiz, quizTypeCombo);
            }
            else
            {
                tab.UserControl = (UserControl)Activator.CreateInstance(tabUI, quiz);
            }

            // get the base tab
            baseTab = tab.UserControl as basePropertiesTab;
            // Tab controls are expected to derive from basePropertiesTab, which carries the
            // spelling arguments and the survey flag.
            baseTab.SpellingArgs = spellingArgs;

            baseTab.IsSurvey = isSurvey;

            tab.Icon = image;

            // add the tab
            this.tabs.Add(tab);

            return tab;
        }

        /// <summary>
        /// Displays the properties dialog box
        /// </summary>
        public bool ShowPropertiesDialog(Quiz quiz, ref int tabIndex)
        {
            // Overload with no spelling arguments, which passes null.
            return ShowPropertiesDialog(quiz, ref tabIndex, null);
        }


		/// <summary>
		/// Use the tab dialog form
		/// </summary>
        public bool ShowPropertiesDialog(Quiz quiz, ref int tabIndex, SpellingLinkClickedEventArgs spellingArgs)
		{
			// Stays false unless TabDialog.ShowDialog returns true, and the caller uses the result
			// to tell whether settings were applied.
			bool ret = false;
			this.quiz = quiz;
            ITab activeTab = null;
			Size size;

			// load the tabs
			this.LoadTabs(spellingArgs);

			// set the active tab
            this.ActiveTabIndex = this.tabs.Count - 1;

			// Fixed dialog size of 612 by 626 passed to TabDialog.
			size = new Size(612, 626);		
			
            // set the active tab index
            this.ActiveTabIndex = tabIndex;

            // Settings are written back only when TabDialog.ShowDialog returns true.
            if (TabDialog.ShowDialog(this, ZaldarenApplication.Icon,"Quiz Properties", "", "Learn more about quiz properties", "Quiz Properties", "Set properties for this quiz.", ref activeTab, size, 18))
            {
                ret = true;

                // Groups all tab changes under one "Property Changes" history entry. Commit runs
                // in the finally block, so the transaction is closed even if a tab's
                // PersistSettings throws.
                quiz.History.BeginTransaction("Property Changes");
                try
                {
                    // set this first!
                    if (quizTypeCombo.SelectedIndex == 0)
                    {
                        // The project's survey flag holds the final choice before any tab's
                        // PersistSettings runs.
                        quiz.Quizproject.Properties.IsSurvey = false;
                    }
                    else
                    {
                        quiz.Quizproject.Properties.IsSurvey = true;
                    }

                    // persist the settings
                    foreach (ITab tab in this.tabs)
                    {
                        basePropertiesTab uitab = tab.UI as basePropertiesTab;
                        uitab.PersistSettings();
                    }
                }
                finally
                {
                    quiz.History.Commit();
                }
            }

			// get the active tab
			tabIndex = this.ActiveTabIndex;

			return ret;
		}

        /// <summary>
        /// Any tab control whose CanClose is false blocks closing. Controls that are not a
        /// basePropertiesTab are skipped, and with no tabs the result is true.
        /// </summary>
        public bool CanClose
        {
            get
            {
                foreach (Tab tab in this.tabs)
                {
                    basePropertiesTab baseTab = tab.UserControl as basePropertiesTab;
                    if (baseTab != null)
                    {
                        if(!baseTab.CanClose)
                            return false;
                    }
                }
                return true;
            }
        }
        
		#region ITabs Members

		/// <summary>
		/// set properties
		/// </summary>
        public int ActiveTabIndex
        {
            get { return activetabindex; }
            set { activetabindex = value; }
        }

		/// <summary>
		/// Tab collection
		/// </summary>
        public TabCollection Tabs
        {
            get { return tabs; }
        }

		/// <summary>
		/// Save state
		/// </summary>
		void ITabs.SaveState()
		{
		}

		#endregion

		private void quizTypeCombo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// Switching to survey is refused while the project contains graded questions. A
			// warning is shown, the combo goes back to graded (index 0), and the tabs keep their
			// current mode.
			if(quizTypeCombo.SelectedIndex == 1 && Quizmaker.Quiz.Quizproject.ContainsGradedQuestions)
			{
				string message = "This quiz contains graded questions and cannot be changed to a survey.\nTo change to a survey, delete any graded questions first.";
				MessageBoxEx.ShowWarning(message);
				this.quizTypeCombo.SelectedIndex = 0;
				return;
			}
			
			// Otherwise the choice reaches every tab's IsSurvey at once, while the project flag
			// itself is written only after the dialog is accepted.
			foreach(Tab tab in this.tabs)
			{
				basePropertiesTab uitab = tab.UserControl as basePropertiesTab;

                if (quizTypeCombo.SelectedIndex == 0)
                {
                    uitab.IsSurvey = false;
                }
                else
                {
                    uitab.IsSurvey = true;
                }
			}
		}
	}
}
