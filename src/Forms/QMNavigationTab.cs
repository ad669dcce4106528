/*
 * Edits the navigation and resume settings of the player template held by the base tab.
 * OnTemplateChanged copies template values into the radio buttons and check boxes, and each
 * CheckedChanged handler writes one control back into the template. Setting Checked while loading
 * can raise those handlers whenever a value actually changes. Two dependencies are kept in both
 * directions: finishing without answering is editable only for all-at-once submission, and
 * ignoring the Flash cookie is editable only while resume is on.
 */
namespace Zaldaren.Quizmaker.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

  using Zaldaren.Design.Publish.Player;
  using Zaldaren.Windows.Forms;
  using Zaldaren.Drawing;


  public class QMNavigationTab : Zaldaren.Design.UI.PlayerTemplate.NavigationTab
	{
    private Zaldaren.Windows.Forms.PanelEx panelAnswerSubmission;
    private CheckBoxEx checkBoxFinishWithoutAnswering;
    private RadioButtonEx radioButtonAllAtOnce;
    private RadioButtonEx radioButtonOneAtTime;
    private Zaldaren.Windows.Forms.LabelEx labelAnswerSubmission;
    private System.Windows.Forms.Panel panelResume;
    private Zaldaren.Windows.Forms.LabelEx labelResume;
    private CheckBoxEx checkBoxResume;
    private CheckBoxEx checkBoxRequireScroll;
    private CheckBoxEx checkBoxRunInLMS;
    private System.ComponentModel.Container components = null;

		public QMNavigationTab()
		{
			InitializeComponent();

      // The panels' header drawing is hooked up here rather than in InitializeComponent, so each
      // repaint passes the group's bold label to DrawingHelper.DrawGroupHeader.
      panelAnswerSubmission.Paint += new PaintEventHandler( this.panelAnswerSubmission_Paint );
      panelResume.Paint += new PaintEventHandler( this.panelResume_Paint );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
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
      this.panelAnswerSubmission = new Zaldaren.Windows.Forms.PanelEx();
      this.checkBoxRequireScroll = new CheckBoxEx();
      this.checkBoxFinishWithoutAnswering = new CheckBoxEx();
      this.radioButtonAllAtOnce = new RadioButtonEx();
      this.radioButtonOneAtTime = new RadioButtonEx();
      this.labelAnswerSubmission = new Zaldaren.Windows.Forms.LabelEx();
      this.panelResume = new System.Windows.Forms.Panel();
      this.checkBoxRunInLMS = new CheckBoxEx();
      this.checkBoxResume = new CheckBoxEx();
      this.labelResume = new Zaldaren.Windows.Forms.LabelEx();
      this.panelAnswerSubmission.SuspendLayout();
      this.panelResume.SuspendLayout();
      this.SuspendLayout();
      //
      // panelAnswerSubmission
      //
      this.panelAnswerSubmission.Controls.Add(this.checkBoxRequireScroll);
      this.panelAnswerSubmission.Controls.Add(this.checkBoxFinishWithoutAnswering);
      this.panelAnswerSubmission.Controls.Add(this.radioButtonAllAtOnce);
      this.panelAnswerSubmission.Controls.Add(this.radioButtonOneAtTime);
      this.panelAnswerSubmission.Controls.Add(this.labelAnswerSubmission);
      this.panelAnswerSubmission.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelAnswerSubmission.Location = new System.Drawing.Point(0, 0);
      this.panelAnswerSubmission.Name = "panelAnswerSubmission";
      this.panelAnswerSubmission.Size = new System.Drawing.Size(649, 152);
      this.panelAnswerSubmission.TabIndex = 0;
      //
      // checkBoxRequireScroll
      //
      this.checkBoxRequireScroll.BackColor = System.Drawing.Color.Transparent;
      this.checkBoxRequireScroll.Location = new System.Drawing.Point(24, 120);
      this.checkBoxRequireScroll.Name = "checkBoxRequireScroll";
      this.checkBoxRequireScroll.Size = new System.Drawing.Size(312, 22);
      this.checkBoxRequireScroll.TabIndex = 4;
      this.checkBoxRequireScroll.Text = "&Require user to scroll to bottom on longer questions";
      this.checkBoxRequireScroll.UseVisualStyleBackColor = false;
      this.checkBoxRequireScroll.CheckedChanged += new System.EventHandler(this.checkBoxRequireScroll_CheckedChanged);
      //
      // checkBoxFinishWithoutAnswering
      //
      this.checkBoxFinishWithoutAnswering.BackColor = System.Drawing.Color.Transparent;
      this.checkBoxFinishWithoutAnswering.Enabled = false;
      this.checkBoxFinishWithoutAnswering.Location = new System.Drawing.Point(40, 96);
      this.checkBoxFinishWithoutAnswering.Name = "checkBoxFinishWithoutAnswering";
      this.checkBoxFinishWithoutAnswering.Size = new System.Drawing.Size(312, 22);
      this.checkBoxFinishWithoutAnswering.TabIndex = 3;
      this.checkBoxFinishWithoutAnswering.Text = "&Allow user to finish without answering all questions";
      this.checkBoxFinishWithoutAnswering.UseVisualStyleBackColor = false;
      this.checkBoxFinishWithoutAnswering.CheckedChanged += new System.EventHandler(this.checkBoxFinishWithoutAnswering_CheckedChanged);
      //
      // radioButtonAllAtOnce
      //
      this.radioButtonAllAtOnce.BackColor = System.Drawing.Color.Transparent;
      this.radioButtonAllAtOnce.Location = new System.Drawing.Point(24, 72);
      this.radioButtonAllAtOnce.Name = "radioButtonAllAtOnce";
      this.radioButtonAllAtOnce.Size = new System.Drawing.Size(152, 24);
      this.radioButtonAllAtOnce.TabIndex = 2;
      this.radioButtonAllAtOnce.Text = "S&ubmit all at once";
      this.radioButtonAllAtOnce.UseVisualStyleBackColor = false;
      //
      // radioButtonOneAtTime
      //
      this.radioButtonOneAtTime.BackColor = System.Drawing.Color.Transparent;
      this.radioButtonOneAtTime.Location = new System.Drawing.Point(24, 48);
      this.radioButtonOneAtTime.Name = "radioButtonOneAtTime";
      this.radioButtonOneAtTime.Size = new System.Drawing.Size(232, 24);
      this.radioButtonOneAtTime.TabIndex = 1;
      this.radioButtonOneAtTime.Text = "&Submit one question at a time";
      this.radioButtonOneAtTime.UseVisualStyleBackColor = false;
      this.radioButtonOneAtTime.CheckedChanged += new System.EventHandler(this.radioButtonOneAtTime_CheckedChanged);
      //
      // labelAnswerSubmission
      //
      this.labelAnswerSubmission.BackColor = System.Drawing.Color.Transparent;
      this.labelAnswerSubmission.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.labelAnswerSubmission.Location = new System.Drawing.Point(24, 16);
      this.labelAnswerSubmission.Name = "labelAnswerSubmission";
      this.labelAnswerSubmission.Size = new System.Drawing.Size(152, 23);
      this.labelAnswerSubmission.TabIndex = 0;
      this.labelAnswerSubmission.Text = "Answer Submission";
      this.labelAnswerSubmission.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // panelResume
      //
      this.panelResume.Controls.Add(this.checkBoxRunInLMS);
      this.panelResume.Controls.Add(this.checkBoxResume);
      this.panelResume.Controls.Add(this.labelResume);
      this.panelResume.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelResume.Location = new System.Drawing.Point(0, 152);
      this.panelResume.Name = "panelResume";
      this.panelResume.Size = new System.Drawing.Size(649, 100);
      this.panelResume.TabIndex = 1;
      //
      // checkBoxRunInLMS
      //
      this.checkBoxRunInLMS.BackColor = System.Drawing.Color.Transparent;
      this.checkBoxRunInLMS.Location = new System.Drawing.Point(40, 64);
      this.checkBoxRunInLMS.Name = "checkBoxRunInLMS";
      this.checkBoxRunInLMS.Size = new System.Drawing.Size(312, 22);
      this.checkBoxRunInLMS.TabIndex = 2;
      this.checkBoxRunInLMS.Text = "&When running in LMS, ignore Flash cookie";
      this.checkBoxRunInLMS.UseVisualStyleBackColor = false;
      this.checkBoxRunInLMS.CheckedChanged += new System.EventHandler(this.checkBoxRunInLMS_CheckedChanged);
      //
      // checkBoxResume
      //
      this.checkBoxResume.BackColor = System.Drawing.Color.Transparent;
      this.checkBoxResume.Location = new System.Drawing.Point(24, 40);
      this.checkBoxResume.Name = "checkBoxResume";
      this.checkBoxResume.Size = new System.Drawing.Size(312, 22);
      this.checkBoxResume.TabIndex = 1;
      this.checkBoxResume.Text = "&Prompt to resume on quiz restart";
      this.checkBoxResume.UseVisualStyleBackColor = false;
      this.checkBoxResume.CheckedChanged += new System.EventHandler(this.checkBoxResume_CheckedChanged);
      //
      // labelResume
      //
      this.labelResume.BackColor = System.Drawing.Color.Transparent;
      this.labelResume.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.labelResume.Location = new System.Drawing.Point(24, 8);
      this.labelResume.Name = "labelResume";
      this.labelResume.Size = new System.Drawing.Size(152, 23);
      this.labelResume.TabIndex = 0;
      this.labelResume.Text = "Resume";
      this.labelResume.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // QMNavigationTab
      //
      this.Controls.Add(this.panelResume);
      this.Controls.Add(this.panelAnswerSubmission);
      this.Name = "QMNavigationTab";
      this.Size = new System.Drawing.Size(649, 556);
      this.panelAnswerSubmission.ResumeLayout(false);
      this.panelResume.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

  /// <summary>
  /// The cast uses as, so this is null when the template is not a QMPlayerTemplate, and the members
  /// below dereference it without a check.
  /// </summary>
  private Zaldaren.Quizmaker.Project.QMPlayerTemplate QMTemplate
  {
    get
    {
      return this.Template as Zaldaren.Quizmaker.Project.QMPlayerTemplate;
    }
  }

  protected override void OnTemplateChanged()
  {
    base.OnTemplateChanged();

    // Any value other than AllAtOnce selects the one-at-a-time button.
    if ( QMTemplate.AnswerSubmission == AnswerSubmission.AllAtOnce )
    {
      radioButtonAllAtOnce.Checked = true;
    }
    else
    {
      radioButtonOneAtTime.Checked = true;
    }

    checkBoxRequireScroll.Checked = Template.ForceDecisionScroll;

    // The enabled state is read after the radio button is set, so it follows the same rule as
    // radioButtonOneAtTime_CheckedChanged.
    checkBoxFinishWithoutAnswering.Enabled = radioButtonAllAtOnce.Checked;
    checkBoxFinishWithoutAnswering.Checked = QMTemplate.AllowFinishWithoutAnsweringAll;

    checkBoxResume.Checked = QMTemplate.Resume;
    checkBoxRunInLMS.Checked = QMTemplate.IgnoreResumeFlashCookie;
    // The cookie option is editable only while resume is checked, which is the same rule
    // checkBoxResume_CheckedChanged applies.
    checkBoxRunInLMS.Enabled = checkBoxResume.Checked;

  }

  private void checkBoxFinishWithoutAnswering_CheckedChanged(object sender, System.EventArgs e)
  {
    QMTemplate.AllowFinishWithoutAnsweringAll = checkBoxFinishWithoutAnswering.Checked;
  }

  private void checkBoxResume_CheckedChanged(object sender, System.EventArgs e)
  {
    QMTemplate.Resume = checkBoxResume.Checked;
    checkBoxRunInLMS.Enabled = checkBoxResume.Checked;
  }

  /// <summary>
  /// Only the one-at-a-time button has a handler, and it decides from the all-at-once button's
  /// state, so the result is correct only once the pair have toggled.
  /// </summary>
  private void radioButtonOneAtTime_CheckedChanged(object sender, System.EventArgs e)
  {
    if ( radioButtonAllAtOnce.Checked )
    {
      QMTemplate.AnswerSubmission = AnswerSubmission.AllAtOnce;
    }
    else
    {
      QMTemplate.AnswerSubmission = AnswerSubmission.OneAtATime;
    }

    checkBoxFinishWithoutAnswering.Enabled = radioButtonAllAtOnce.Checked;
  }

  private void panelAnswerSubmission_Paint(object sender, PaintEventArgs e)
  {
    DrawingHelper.DrawGroupHeader(e.Graphics, this.labelAnswerSubmission);
  }

  private void panelResume_Paint(object sender, PaintEventArgs e)
  {
    DrawingHelper.DrawGroupHeader(e.Graphics, this.labelResume);
  }

  private void checkBoxRequireScroll_CheckedChanged(object sender, EventArgs e)
  {
    // This writes the base Template rather than QMTemplate, matching where OnTemplateChanged reads
    // ForceDecisionScroll.
    Template.ForceDecisionScroll = this.checkBoxRequireScroll.Checked;
  }

  private void checkBoxRunInLMS_CheckedChanged(object sender, EventArgs e)
  {
    QMTemplate.IgnoreResumeFlashCookie = this.checkBoxRunInLMS.Checked;
  }

  }
}
