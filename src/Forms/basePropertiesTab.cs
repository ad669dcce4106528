/*
 * Base user control for quiz properties tabs: a thin top strip above a fill panel that derived
 * tabs populate. It holds the Quiz, exposes its project properties, and offers virtual hooks for
 * persisting settings, survey layout and close permission, which by default do nothing or allow
 * closing.
 */
using System;

namespace Zaldaren.Quizmaker.Forms
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Zaldaren.Windows.Forms;
  using Zaldaren.Windows.Forms.Spelling;
  using Zaldaren.Quizmaker.Project;

	public class basePropertiesTab : BaseUserControl
	{
		private System.ComponentModel.Container components = null;
    protected Zaldaren.Windows.Forms.PanelEx panelExTop;
    protected Zaldaren.Windows.Forms.LabelEx labelEx1;
    protected PanelEx panelMain;

    private SpellingLinkClickedEventArgs spellingargs;

    protected Quiz quiz;
    protected bool isSurvey = false;

		/// <summary>
		/// This chains to the parameterless constructor so the controls exist before quiz is
		/// stored.
		/// </summary>
		public basePropertiesTab(Quiz quiz) : this()
		{
			this.quiz = quiz;
		}

    public basePropertiesTab()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.panelExTop = new Zaldaren.Windows.Forms.PanelEx();
      this.labelEx1 = new Zaldaren.Windows.Forms.LabelEx();
      this.panelMain = new Zaldaren.Windows.Forms.PanelEx();
      this.panelExTop.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelExTop
      // 
      this.panelExTop.AllowHitTest = true;
      this.panelExTop.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.labelEx1});
      this.panelExTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelExTop.Location = new System.Drawing.Point(0, 0);
      this.panelExTop.Name = "panelExTop";
      this.panelExTop.Size = new System.Drawing.Size(432, 8);
      this.panelExTop.TabIndex = 0;
      // 
      // labelEx1
      // 
      this.labelEx1.BackColor = System.Drawing.Color.DimGray;
      this.labelEx1.Command = null;
      this.labelEx1.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelEx1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.labelEx1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.labelEx1.Location = new System.Drawing.Point(0, 0);
      this.labelEx1.Name = "labelEx1";
      this.labelEx1.Size = new System.Drawing.Size(432, 23);
      this.labelEx1.TabIndex = 0;
      this.labelEx1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelEx1.Visible = false;
      // 
      // panelMain
      // 
      this.panelMain.AllowHitTest = true;
      this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelMain.Location = new System.Drawing.Point(0, 8);
      this.panelMain.Name = "panelMain";
      this.panelMain.Size = new System.Drawing.Size(432, 400);
      this.panelMain.TabIndex = 1;
      // 
      // basePropertiesTab
      // 
      this.Controls.Add(this.panelMain);
      this.Controls.Add(this.panelExTop);
      this.Name = "basePropertiesTab";
      this.Size = new System.Drawing.Size(432, 408);
      this.panelExTop.ResumeLayout(false);
      this.ResumeLayout(false);

		}
		#endregion

    public SpellingLinkClickedEventArgs SpellingArgs
    {
      get
      {
        return spellingargs;
      }
      set
      {
        spellingargs = value;
      }
    }

    /// <summary>
    /// The value is read through quiz, so it needs a tab built with the Quiz constructor.
    /// </summary>
    public Zaldaren.Quizmaker.Project.QuizProperties Properties
    {
      get
      {
        return quiz.Quizproject.Properties;
      }
    }

    public virtual void PersistSettings()
    {

    }

    public bool IsSurvey
    {
      get
      {
        return isSurvey;
      }
      set
      {
        // Only a real change reruns SetSurveyUI. The call is wrapped in SuspendLayout and
        // ResumeLayout so a derived tab's control changes lay out once.
        if ( isSurvey != value )
        {
          isSurvey = value;
          SuspendLayout();
          SetSurveyUI( isSurvey );
          ResumeLayout();
        }
      }
    }

    /// <summary>
    /// Override this to set the UI for survey
    /// </summary>
    protected virtual void SetSurveyUI( bool survey )
    {
    }

    /// <summary>
    /// The default allows closing, and derived tabs override this to refuse it.
    /// </summary>
    public virtual bool CanClose
    {
      get
      {
        return true;
      }
    }
  }
}
