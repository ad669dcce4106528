/*
 * Runs the New Quiz wizard. NewQuizDialog's static entry points create a NewQuiz, which builds two
 * qmSampleTab pages, graded quiz and survey, and passes itself to TabDialog as the ITabs source.
 * The requested tab index goes in through ActiveTabIndex and comes back out through the ref
 * parameter. On acceptance, the title is read from the selected page's text box. Each page shows a
 * thumbnail, a type name and a description, and shows its editable title only under automation
 * with a non-empty title; its IsValid tracks whether that title has text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Resources;
using Zaldaren.Windows.Forms;
using SharedResources = Zaldaren.Quizmaker.Shared.Resources;
using SharedImages = Zaldaren.Quizmaker.Shared.Resources.SharedImages;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Forms
{
	public sealed class NewQuizDialog
	{
		// public static methods which manage this dialog
		public static bool ShowNewQuizDialog(ref string filename, ref Size size, ref int tabIndex, ref string title)
		{
			bool ok = false;
			NewQuiz quizProperties = new NewQuiz();
			try
			{
				// The instance call writes tabIndex and title back through the ref parameters, but
				// leaves filename and size as they were.
				ok = quizProperties.ShowNewQuizDialog(ref filename, ref size, ref tabIndex, ref title);
			}
			finally
			{
				quizProperties = null;
			}
			return ok;
		}

		public static bool ShowNewQuizDialog(ref string filename, ref int isSurvey, ref string title)
		{
			// Uses the workspace default project size and passes the int on as the tab index, so 0
			// opens the graded tab and 1 the survey tab, following the order in LoadTabs.
			Size size = Workspace.Settings.DefaultProjectSize;
			return ShowNewQuizDialog(ref filename, ref size, ref isSurvey, ref title);
		}

		private NewQuizDialog()
		{
		}

	}

	#region NewQuiz Class
	// Represent the New Quiz wizard, it is composed of 2 tabs of type qmSampleTab as passed to TabDialog
	public class NewQuiz : ITabs
	{
		/// <summary>
		/// Set before the dialog opens and copied back to the caller's tabIndex after it closes,
		/// whether or not the user accepted.
		/// </summary>
		private int activetabindex;
		/// <summary>
		/// Tab names carry an ampersand mnemonic, which qmSampleTab strips for its type label.
		/// </summary>
		private string graded = "&Graded Quiz";
		private string survey = "&Survey";	
		Zaldaren.Windows.Forms.TabCollection tabs = new Zaldaren.Windows.Forms.TabCollection();

		public NewQuiz()
		{		
		}	

		private void LoadTabs(Size size, string title)
		{
			// The order of these calls fixes the tab indexes: 0 is the graded quiz and 1 the
			// survey. Both tabs have no icon and share help index 13.
			AddTab(graded, typeof(qmSampleTab), typeof(Zaldaren.Windows.Forms.Tab), null, "desc_quiz", SharedImages.SampleQuiz, title, 13);
			AddTab(survey , typeof(qmSampleTab), typeof(Zaldaren.Windows.Forms.Tab), null, "desc_survey", SharedImages.SampleSurvey, title, 13);
		}

		private Tab AddTab(string name, Type tabUI, Type tabType, Image image, string desc, SharedImages thumb, string title, int helpindex)
		{
			// Tab and page are both built by reflection, so tabUI needs a public constructor
			// taking the tab, image, description and title in that order, or CreateInstance
			// throws.
			Tab t = (Tab) Activator.CreateInstance(tabType);
			t.Name = name;
			Image im = SharedResources.GetTempImage(thumb);
			// desc comes in as a resource key and is replaced by its looked-up text.
			desc = SharedResources.GetString(desc);
			t.UserControl = (UserControl) Activator.CreateInstance(tabUI,	new object[] { t, im, desc, title });
			t.Icon = image;
			t.HelpIdx = helpindex;
			this.tabs.Add(t);

			return t;
		}

		public bool ShowNewQuizDialog(ref string filename, ref Size size, ref int tabIndex, ref string title)
		{
			bool ok = false;

			ITab tab = null;
			
			// Tabs are appended without clearing, so each NewQuiz instance should show the dialog
			// only once.
			LoadTabs(size, title);
			ActiveTabIndex = tabIndex;
			if (TabDialog.ShowDialog(this, ZaldarenApplication.Icon, "New Quiz", "", "Learn more about creating a Quiz", "New Quiz",
				"Select the type of quiz you want to create.", ref tab, true))
			{
				ok = true;
				// TabDialog fills tab through the ref argument; its UI is a qmSampleTab because
				// LoadTabs creates no other page type.
				title = (tab.UI as qmSampleTab).GetTitle();
			}
			tabIndex = ActiveTabIndex;

			return ok;
		}

		#region ITabs Members
		public bool CanClose
		{
			get	{ return true; }
		}

		public int ActiveTabIndex
		{
			set { activetabindex = value; }
			get{ return activetabindex; }
		}

		public TabCollection Tabs
		{
			get	{	return tabs; }
		}

		void ITabs.SaveState()
		{

		}
		#endregion
	}
	#endregion

	#region qmSampleTab
	public class qmSampleTab : SampleTab
	{
		private System.Windows.Forms.TextBox textBoxTitle;
		private Zaldaren.Windows.Forms.LabelEx labelTitle;
		private System.ComponentModel.Container components = null;
		private Zaldaren.Windows.Forms.LabelEx labelType;
		private Zaldaren.Windows.Forms.LabelEx labelDescription;

		public qmSampleTab(ITab tab, Image image, string description, string title) : base(tab, image, string.Empty)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			base.SampleLinkVisible = false;

			// The title row appears only in automation with a title supplied. Otherwise the page
			// height is cut at the text box's top, which hides the row.
			if (Zaldaren.Runtime.Remoting.Automation.Automated && !string.IsNullOrEmpty(title))
				ShowTitle(title);
			else
				this.Height = textBoxTitle.Top;
		
			// Hooked after ShowTitle, so setting the initial text does not run the validity
			// handler.
			textBoxTitle.TextChanged += new System.EventHandler(this.textBoxTitle_TextChanged);
			pictureBoxSample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			pictureBoxSample.Top = 16;
			// Centres the thumbnail in its parent; AutoSize is set first so that Width is the
			// image's own width.
			pictureBoxSample.Left = (pictureBoxSample.Parent.ClientSize.Width - pictureBoxSample.Width) / 2;

			labelType.Text = tab.Name.Replace("&", "");
			// The type label goes 18 pixels below the picture and the description 2 below the
			// label, so the layout follows the image height.
			labelType.Top = pictureBoxSample.Bottom + 18;
			labelDescription.Text = description;
			labelDescription.Top = labelType.Bottom + 2;
		}

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		private void ShowTitle(string defaultTitle)
		{
			labelTitle.Visible = true;
			textBoxTitle.Visible = true;
			textBoxTitle.Text = defaultTitle;
			textBoxTitle.MaxLength = 80;

			this.Height = textBoxTitle.Bottom + 16;


			// Title cannot be empty
			if (defaultTitle == null || defaultTitle.Length < 1)
				this.IsValid = false;
		}

		public string GetTitle()
		{
			return textBoxTitle.Text;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Focus into title
			if (textBoxTitle.Visible)
			{
				// Focus moves only when ShowTitle has made the box visible.
				this.ActiveControl = textBoxTitle;
				textBoxTitle.Focus();
			}
		}


		#region Methods
		private void InitializeComponent()
		{
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.labelTitle = new Zaldaren.Windows.Forms.LabelEx();
			this.labelType = new Zaldaren.Windows.Forms.LabelEx();
			this.labelDescription = new Zaldaren.Windows.Forms.LabelEx();
			this.SuspendLayout();
			// 
			// pictureBoxSample
			// 
			this.pictureBoxSample.Name = "pictureBoxSample";
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.Location = new System.Drawing.Point(88, 433);
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.Size = new System.Drawing.Size(264, 21);
			this.textBoxTitle.TabIndex = 4;
			this.textBoxTitle.Text = "";
			// 
			// labelTitle
			// 
			this.labelTitle.BackColor = System.Drawing.Color.Transparent;
			this.labelTitle.Location = new System.Drawing.Point(24, 432);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.TabIndex = 5;
			this.labelTitle.Text = "Quiz &Title:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.BackColor = System.Drawing.Color.Transparent;
			this.labelType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelType.Location = new System.Drawing.Point(16, 288);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(72, 18);
			this.labelType.TabIndex = 6;
			this.labelType.Text = "True\\False";
			this.labelType.UseMnemonic = false;
			// 
			// labelDescription
			// 
			this.labelDescription.BackColor = System.Drawing.Color.Transparent;
			this.labelDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDescription.Location = new System.Drawing.Point(17, 312);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(342, 80);
			this.labelDescription.TabIndex = 7;
			this.labelDescription.Text = "True/False is a graded question that requires the user to select the single correct choice from two choices.  It is usually written in the form of a statement that is either true or false.";
			this.labelDescription.UseMnemonic = false;
			// 
			// qmSampleTab
			// 
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.textBoxTitle);
			this.Controls.Add(this.labelTitle);
			this.Name = "qmSampleTab";
			this.Size = new System.Drawing.Size(382, 464);
			this.Controls.SetChildIndex(this.pictureBoxSample, 0);
			this.Controls.SetChildIndex(this.labelTitle, 0);
			this.Controls.SetChildIndex(this.textBoxTitle, 0);
			this.Controls.SetChildIndex(this.labelType, 0);
			this.Controls.SetChildIndex(this.labelDescription, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		private void textBoxTitle_TextChanged(object sender, System.EventArgs e)
		{
			// For example, clearing the box makes TextLength 0 and the page invalid; typing one
			// character makes it valid again.
			this.IsValid = textBoxTitle.TextLength > 0;
		}
		#endregion
	}
	#endregion
}
