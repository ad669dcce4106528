/*
 * A settings tab for editing the layout options of a QMPlayerTemplate: display settings, a
 * question-list navigation panel and a timer. OnTemplateChanged copies the template's values into
 * the checkboxes and combo boxes. Each control's change handler then writes its value back to the
 * template, and most of them regenerate the template preview. The combo boxes must be filled
 * before a template is loaded, because selecting an item only works once the items exist.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	public class QMLayoutTab : Zaldaren.Design.UI.PlayerTemplate.LayoutTab
	{
		/// <summary>
		/// Hosts the question-list checkbox and its three sub-options; its Paint handler draws a
		/// header for labelNavigationPanel.
		/// </summary>
		private Zaldaren.Windows.Forms.PanelEx panelNavigationPanel;
		/// <summary>
		/// This and the next two checkboxes start disabled and are enabled only while
		/// checkBoxDisplayQuestionList is checked.
		/// </summary>
		private CheckBoxEx checkBoxDisplayActualPoints;
		private CheckBoxEx checkBoxDisplayPointValue;
		private CheckBoxEx checkBoxDisplayIcons;
		private CheckBoxEx checkBoxDisplayQuestionList;
		private Zaldaren.Windows.Forms.LabelEx labelNavigationPanel;
		private Zaldaren.Windows.Forms.PanelEx panelDisplaySettings;
		private ComboBoxEx comboBoxNumberingStyle;
		private Zaldaren.Windows.Forms.LabelEx labelNumberingStyle;
		private CheckBoxEx checkBoxDisplayCumulativeScoreSetting;
		private CheckBoxEx checkBoxDisplayPointValueSetting;
		private Zaldaren.Windows.Forms.LabelEx labelDisplaySettings;
		private Zaldaren.Windows.Forms.PanelEx panelExTimeLimit;
		private ComboBoxEx comboBoxTimeFormat;
		private Zaldaren.Windows.Forms.LabelEx labelExTimeFormat;
		private CheckBoxEx checkBoxDisplayTimer;
		private Zaldaren.Windows.Forms.LabelEx labelExTimeLimit;
		private CheckBoxEx checkBoxDisplayTitle;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public QMLayoutTab()
		{
			InitializeComponent();

			// Runs before any template is assigned, so that OnTemplateChanged can select existing
			// enum items.
			PopulateCombos();

			this.panelDisplaySettings.Paint += new PaintEventHandler(this.panelDisplaySettings_Paint);
			this.panelExTimeLimit.Paint += new PaintEventHandler(this.panelExTimeLimit_Paint);
			this.panelNavigationPanel.Paint += new PaintEventHandler(this.panelNavigationPanel_Paint);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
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
            this.panelNavigationPanel = new Zaldaren.Windows.Forms.PanelEx();
            this.checkBoxDisplayActualPoints = new CheckBoxEx();
            this.checkBoxDisplayPointValue = new CheckBoxEx();
            this.checkBoxDisplayIcons = new CheckBoxEx();
            this.checkBoxDisplayQuestionList = new CheckBoxEx();
            this.labelNavigationPanel = new Zaldaren.Windows.Forms.LabelEx();
            this.panelDisplaySettings = new Zaldaren.Windows.Forms.PanelEx();
            this.checkBoxDisplayTitle = new CheckBoxEx();
            this.comboBoxNumberingStyle = new ComboBoxEx();
            this.labelNumberingStyle = new Zaldaren.Windows.Forms.LabelEx();
            this.checkBoxDisplayCumulativeScoreSetting = new CheckBoxEx();
            this.checkBoxDisplayPointValueSetting = new CheckBoxEx();
            this.labelDisplaySettings = new Zaldaren.Windows.Forms.LabelEx();
            this.panelExTimeLimit = new Zaldaren.Windows.Forms.PanelEx();
            this.comboBoxTimeFormat = new ComboBoxEx();
            this.labelExTimeFormat = new Zaldaren.Windows.Forms.LabelEx();
            this.checkBoxDisplayTimer = new CheckBoxEx();
            this.labelExTimeLimit = new Zaldaren.Windows.Forms.LabelEx();
            this.panelNavigationPanel.SuspendLayout();
            this.panelDisplaySettings.SuspendLayout();
            this.panelExTimeLimit.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelNavigationPanel
            // 
            this.panelNavigationPanel.Controls.Add(this.checkBoxDisplayActualPoints);
            this.panelNavigationPanel.Controls.Add(this.checkBoxDisplayPointValue);
            this.panelNavigationPanel.Controls.Add(this.checkBoxDisplayIcons);
            this.panelNavigationPanel.Controls.Add(this.checkBoxDisplayQuestionList);
            this.panelNavigationPanel.Controls.Add(this.labelNavigationPanel);
            this.panelNavigationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNavigationPanel.Location = new System.Drawing.Point(0, 168);
            this.panelNavigationPanel.Name = "panelNavigationPanel";
            this.panelNavigationPanel.Size = new System.Drawing.Size(939, 144);
            this.panelNavigationPanel.TabIndex = 1;
            // 
            // checkBoxDisplayActualPoints
            // 
            this.checkBoxDisplayActualPoints.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayActualPoints.Enabled = false;
            this.checkBoxDisplayActualPoints.Location = new System.Drawing.Point(48, 112);
            this.checkBoxDisplayActualPoints.Name = "checkBoxDisplayActualPoints";
            this.checkBoxDisplayActualPoints.Size = new System.Drawing.Size(224, 22);
            this.checkBoxDisplayActualPoints.TabIndex = 4;
            this.checkBoxDisplayActualPoints.Text = "Display ac&tual points awarded";
            this.checkBoxDisplayActualPoints.CheckedChanged += new System.EventHandler(this.checkBoxDisplayActualPoints_CheckedChanged);
            // 
            // checkBoxDisplayPointValue
            // 
            this.checkBoxDisplayPointValue.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayPointValue.Enabled = false;
            this.checkBoxDisplayPointValue.Location = new System.Drawing.Point(48, 88);
            this.checkBoxDisplayPointValue.Name = "checkBoxDisplayPointValue";
            this.checkBoxDisplayPointValue.Size = new System.Drawing.Size(224, 22);
            this.checkBoxDisplayPointValue.TabIndex = 3;
            this.checkBoxDisplayPointValue.Text = "Display &question point value";
            this.checkBoxDisplayPointValue.CheckedChanged += new System.EventHandler(this.checkBoxDisplayPointValue_CheckedChanged);
            // 
            // checkBoxDisplayIcons
            // 
            this.checkBoxDisplayIcons.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayIcons.Enabled = false;
            this.checkBoxDisplayIcons.Location = new System.Drawing.Point(48, 64);
            this.checkBoxDisplayIcons.Name = "checkBoxDisplayIcons";
            this.checkBoxDisplayIcons.Size = new System.Drawing.Size(224, 22);
            this.checkBoxDisplayIcons.TabIndex = 2;
            this.checkBoxDisplayIcons.Text = "D&isplay correct/incorrect icons";
            this.checkBoxDisplayIcons.CheckedChanged += new System.EventHandler(this.checkBoxDisplayIcons_CheckedChanged);
            // 
            // checkBoxDisplayQuestionList
            // 
            this.checkBoxDisplayQuestionList.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayQuestionList.Location = new System.Drawing.Point(24, 40);
            this.checkBoxDisplayQuestionList.Name = "checkBoxDisplayQuestionList";
            this.checkBoxDisplayQuestionList.Size = new System.Drawing.Size(288, 22);
            this.checkBoxDisplayQuestionList.TabIndex = 1;
            this.checkBoxDisplayQuestionList.Text = "&Display question list navigation panel";
            this.checkBoxDisplayQuestionList.CheckedChanged += new System.EventHandler(this.checkBoxDisplayQuestionList_CheckedChanged);
            // 
            // labelNavigationPanel
            // 
            this.labelNavigationPanel.BackColor = System.Drawing.Color.Transparent;
            this.labelNavigationPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNavigationPanel.Location = new System.Drawing.Point(24, 8);
            this.labelNavigationPanel.Name = "labelNavigationPanel";
            this.labelNavigationPanel.TabIndex = 0;
            this.labelNavigationPanel.Text = "Question List";
            this.labelNavigationPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelDisplaySettings
            // 
            this.panelDisplaySettings.Controls.Add(this.checkBoxDisplayTitle);
            this.panelDisplaySettings.Controls.Add(this.comboBoxNumberingStyle);
            this.panelDisplaySettings.Controls.Add(this.labelNumberingStyle);
            this.panelDisplaySettings.Controls.Add(this.checkBoxDisplayCumulativeScoreSetting);
            this.panelDisplaySettings.Controls.Add(this.checkBoxDisplayPointValueSetting);
            this.panelDisplaySettings.Controls.Add(this.labelDisplaySettings);
            this.panelDisplaySettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDisplaySettings.Location = new System.Drawing.Point(0, 0);
            this.panelDisplaySettings.Name = "panelDisplaySettings";
            this.panelDisplaySettings.Size = new System.Drawing.Size(939, 168);
            this.panelDisplaySettings.TabIndex = 0;
            // 
            // checkBoxDisplayTitle
            // 
            this.checkBoxDisplayTitle.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayTitle.Location = new System.Drawing.Point(24, 96);
            this.checkBoxDisplayTitle.Name = "checkBoxDisplayTitle";
            this.checkBoxDisplayTitle.Size = new System.Drawing.Size(288, 22);
            this.checkBoxDisplayTitle.TabIndex = 3;
            this.checkBoxDisplayTitle.Text = "Display qui&z title";
            this.checkBoxDisplayTitle.CheckedChanged += new System.EventHandler(this.checkBoxDisplayTitle_CheckedChanged);
            // 
            // comboBoxNumberingStyle
            // 
            this.comboBoxNumberingStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxNumberingStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNumberingStyle.Location = new System.Drawing.Point(168, 129);
            this.comboBoxNumberingStyle.Name = "comboBoxNumberingStyle";
            this.comboBoxNumberingStyle.Size = new System.Drawing.Size(121, 21);
            this.comboBoxNumberingStyle.TabIndex = 5;
            this.comboBoxNumberingStyle.SelectionChangeCommitted += new System.EventHandler(this.comboBoxNumberingStyle_SelectionChangeCommitted);
            // 
            // labelNumberingStyle
            // 
            this.labelNumberingStyle.BackColor = System.Drawing.Color.Transparent;
            this.labelNumberingStyle.Location = new System.Drawing.Point(24, 128);
            this.labelNumberingStyle.Name = "labelNumberingStyle";
            this.labelNumberingStyle.Size = new System.Drawing.Size(168, 23);
            this.labelNumberingStyle.TabIndex = 4;
            this.labelNumberingStyle.Text = "Question &numbering style:";
            this.labelNumberingStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxDisplayCumulativeScoreSetting
            // 
            this.checkBoxDisplayCumulativeScoreSetting.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayCumulativeScoreSetting.Location = new System.Drawing.Point(24, 72);
            this.checkBoxDisplayCumulativeScoreSetting.Name = "checkBoxDisplayCumulativeScoreSetting";
            this.checkBoxDisplayCumulativeScoreSetting.Size = new System.Drawing.Size(288, 22);
            this.checkBoxDisplayCumulativeScoreSetting.TabIndex = 2;
            this.checkBoxDisplayCumulativeScoreSetting.Text = "Display &cumulative score with each question";
            this.checkBoxDisplayCumulativeScoreSetting.CheckedChanged += new System.EventHandler(this.checkBoxDisplayCumulativeScoreSetting_CheckedChanged);
            // 
            // checkBoxDisplayPointValueSetting
            // 
            this.checkBoxDisplayPointValueSetting.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayPointValueSetting.Location = new System.Drawing.Point(24, 48);
            this.checkBoxDisplayPointValueSetting.Name = "checkBoxDisplayPointValueSetting";
            this.checkBoxDisplayPointValueSetting.Size = new System.Drawing.Size(200, 22);
            this.checkBoxDisplayPointValueSetting.TabIndex = 1;
            this.checkBoxDisplayPointValueSetting.Text = "Display qu&estion point value";
            this.checkBoxDisplayPointValueSetting.CheckedChanged += new System.EventHandler(this.checkBoxDisplayPointValueSetting_CheckedChanged);
            // 
            // labelDisplaySettings
            // 
            this.labelDisplaySettings.BackColor = System.Drawing.Color.Transparent;
            this.labelDisplaySettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDisplaySettings.Location = new System.Drawing.Point(24, 16);
            this.labelDisplaySettings.Name = "labelDisplaySettings";
            this.labelDisplaySettings.TabIndex = 0;
            this.labelDisplaySettings.Text = "Display Settings";
            this.labelDisplaySettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelExTimeLimit
            // 
            this.panelExTimeLimit.Controls.Add(this.comboBoxTimeFormat);
            this.panelExTimeLimit.Controls.Add(this.labelExTimeFormat);
            this.panelExTimeLimit.Controls.Add(this.checkBoxDisplayTimer);
            this.panelExTimeLimit.Controls.Add(this.labelExTimeLimit);
            this.panelExTimeLimit.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExTimeLimit.Location = new System.Drawing.Point(0, 312);
            this.panelExTimeLimit.Name = "panelExTimeLimit";
            this.panelExTimeLimit.Size = new System.Drawing.Size(939, 136);
            this.panelExTimeLimit.TabIndex = 2;
            // 
            // comboBoxTimeFormat
            // 
            this.comboBoxTimeFormat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxTimeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTimeFormat.Location = new System.Drawing.Point(96, 73);
            this.comboBoxTimeFormat.Name = "comboBoxTimeFormat";
            this.comboBoxTimeFormat.Size = new System.Drawing.Size(136, 21);
            this.comboBoxTimeFormat.TabIndex = 3;
            this.comboBoxTimeFormat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTimeFormat_SelectionChangeCommitted);
            // 
            // labelExTimeFormat
            // 
            this.labelExTimeFormat.BackColor = System.Drawing.Color.Transparent;
            this.labelExTimeFormat.Location = new System.Drawing.Point(24, 72);
            this.labelExTimeFormat.Name = "labelExTimeFormat";
            this.labelExTimeFormat.TabIndex = 2;
            this.labelExTimeFormat.Text = "Time &format:";
            this.labelExTimeFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxDisplayTimer
            // 
            this.checkBoxDisplayTimer.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDisplayTimer.Location = new System.Drawing.Point(24, 40);
            this.checkBoxDisplayTimer.Name = "checkBoxDisplayTimer";
            this.checkBoxDisplayTimer.TabIndex = 1;
            this.checkBoxDisplayTimer.Text = "Di&splay timer";
            this.checkBoxDisplayTimer.CheckedChanged += new System.EventHandler(this.checkBoxDisplayTimer_CheckedChanged);
            // 
            // labelExTimeLimit
            // 
            this.labelExTimeLimit.BackColor = System.Drawing.Color.Transparent;
            this.labelExTimeLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExTimeLimit.Location = new System.Drawing.Point(24, 8);
            this.labelExTimeLimit.Name = "labelExTimeLimit";
            this.labelExTimeLimit.Size = new System.Drawing.Size(96, 23);
            this.labelExTimeLimit.TabIndex = 0;
            this.labelExTimeLimit.Text = "Timer";
            this.labelExTimeLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // QMLayoutTab
            // 
            this.Controls.Add(this.panelExTimeLimit);
            this.Controls.Add(this.panelNavigationPanel);
            this.Controls.Add(this.panelDisplaySettings);
            this.Name = "QMLayoutTab";
            this.Size = new System.Drawing.Size(939, 457);
            this.panelNavigationPanel.ResumeLayout(false);
            this.panelDisplaySettings.ResumeLayout(false);
            this.panelExTimeLimit.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Is null when Template is not a QMPlayerTemplate, and every handler below dereferences
        /// it, so the tab needs a QMPlayerTemplate.
        /// </summary>
        private QMPlayerTemplate QMTemplate
        {
            get { return (Template as QMPlayerTemplate); }
        }

		protected override void OnTemplateChanged()
		{
			base.OnTemplateChanged ();

			// Setting Checked raises CheckedChanged only when the value actually changes. The
			// guarded handlers then see that the template already matches and skip regenerating
			// the preview.
			this.checkBoxDisplayPointValueSetting.Checked = QMTemplate.DisplayQuestionPointValue;
			this.checkBoxDisplayTitle.Checked = QMTemplate.DisplayQuizTitle;
			this.checkBoxDisplayCumulativeScoreSetting.Checked = QMTemplate.DisplayQuestionCumulativeScore;
			// Setting SelectedItem in code does not raise SelectionChangeCommitted, which fires
			// only for user choices, so loading never writes back.
			this.comboBoxNumberingStyle.SelectedItem = QMTemplate.QuestionNumberingStyle;

			// If this changes the checkbox, its handler also enables or disables the three
			// sub-option checkboxes. If it leaves the checkbox unchanged, they keep their previous
			// Enabled state, starting with the designer's disabled state.
			this.checkBoxDisplayQuestionList.Checked = QMTemplate.DisplayNavPanel;
			this.checkBoxDisplayIcons.Checked = QMTemplate.DisplayNavPanelIcons;
			this.checkBoxDisplayPointValue.Checked = QMTemplate.DisplayNavPanelPointValue;
			this.checkBoxDisplayActualPoints.Checked = QMTemplate.DisplayNavPanelPointsAwarded;

			this.checkBoxDisplayTimer.Checked = QMTemplate.DisplayTimer;
			this.comboBoxTimeFormat.SelectedItem = QMTemplate.TimeFormat;
		}
		
		/// <summary>
		/// Items are the boxed enum values, in the order Enum.GetValues returns them, so
		/// SelectedItem can be cast straight back to the enum. Clear keeps repeated calls from
		/// adding duplicates.
		/// </summary>
		private void PopulateCombos()
		{
			this.comboBoxNumberingStyle.Items.Clear();
			foreach (QuestionNumberingStyle style in Enum.GetValues(typeof (QuestionNumberingStyle)))
				this.comboBoxNumberingStyle.Items.Add(style);

			this.comboBoxTimeFormat.Items.Clear();
			foreach (TimeFormat timeFormat in Enum.GetValues(typeof (TimeFormat)))
				this.comboBoxTimeFormat.Items.Add(timeFormat);
		}

		/// <summary>
		/// Writes the value without an equality check and without regenerating the preview.
		/// </summary>
		private void checkBoxDisplayPointValueSetting_CheckedChanged(object sender, EventArgs e)
		{
			QMTemplate.DisplayQuestionPointValue = this.checkBoxDisplayPointValueSetting.Checked;
		}

		private void checkBoxDisplayCumulativeScoreSetting_CheckedChanged(object sender, EventArgs e)
		{
			QMTemplate.DisplayQuestionCumulativeScore = this.checkBoxDisplayCumulativeScoreSetting.Checked;
		}

		private void comboBoxNumberingStyle_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// A DropDownList combo box only accepts items from PopulateCombos, so the cast always
			// sees a value of that enum.
			QuestionNumberingStyle style = (QuestionNumberingStyle) this.comboBoxNumberingStyle.SelectedItem;
			// Regenerates the preview only when the style really changes; choosing the current
			// style again does nothing.
			if (QMTemplate.QuestionNumberingStyle != style)
			{
				QMTemplate.QuestionNumberingStyle = style;
				Properties.TemplatePreview.Generate(Template);
			}
		}

		/// <summary>
		/// Turning the panel off only disables the sub-options; their checked state and template
		/// values stay as they are and return when it is turned back on.
		/// </summary>
		private void checkBoxDisplayQuestionList_CheckedChanged(object sender, EventArgs e)
		{
			bool enabled = this.checkBoxDisplayQuestionList.Checked;	
		
			QMTemplate.DisplayNavPanel = enabled;
			this.checkBoxDisplayIcons.Enabled = enabled;
			this.checkBoxDisplayPointValue.Enabled = enabled;
			this.checkBoxDisplayActualPoints.Enabled = enabled;
		}

		private void checkBoxDisplayIcons_CheckedChanged(object sender, EventArgs e)
		{
			// The comparison makes the call from OnTemplateChanged a no-op; only a real user
			// change updates the template and rebuilds the preview.
			if (QMTemplate.DisplayNavPanelIcons != this.checkBoxDisplayIcons.Checked)
			{
				QMTemplate.DisplayNavPanelIcons = this.checkBoxDisplayIcons.Checked;
				Properties.TemplatePreview.Generate(Template);
			}
		}

		private void checkBoxDisplayPointValue_CheckedChanged(object sender, EventArgs e)
		{
			if (QMTemplate.DisplayNavPanelPointValue != this.checkBoxDisplayPointValue.Checked)
			{
				QMTemplate.DisplayNavPanelPointValue = this.checkBoxDisplayPointValue.Checked;
				Properties.TemplatePreview.Generate(Template);
			}
		}

		private void checkBoxDisplayActualPoints_CheckedChanged(object sender, EventArgs e)
		{
			if (QMTemplate.DisplayNavPanelPointsAwarded != this.checkBoxDisplayActualPoints.Checked)
			{
				QMTemplate.DisplayNavPanelPointsAwarded = this.checkBoxDisplayActualPoints.Checked;
				Properties.TemplatePreview.Generate(Template);
			}
		}

		private void checkBoxDisplayTimer_CheckedChanged(object sender, EventArgs e)
		{
			bool checkedValue = this.checkBoxDisplayTimer.Checked;
			if (QMTemplate.DisplayTimer != checkedValue)
			{
				QMTemplate.DisplayTimer = checkedValue;
				Properties.TemplatePreview.Generate(Template);
			}
		}

		private void comboBoxTimeFormat_SelectionChangeCommitted(object sender, EventArgs e)
		{
			TimeFormat timeFormat = (TimeFormat) this.comboBoxTimeFormat.SelectedItem;
			if (QMTemplate.TimeFormat != timeFormat)
			{
				QMTemplate.TimeFormat = timeFormat;
				Properties.TemplatePreview.Generate(Template);
			}
		}

		private void panelDisplaySettings_Paint(object sender, PaintEventArgs e)
		{
			// Passes the panel's Graphics and its bold title label to DrawGroupHeader on every
			// repaint of the panel.
			Zaldaren.Drawing.DrawingHelper.DrawGroupHeader(e.Graphics, this.labelDisplaySettings);
		}

		private void panelExTimeLimit_Paint(object sender, PaintEventArgs e)
		{
			Zaldaren.Drawing.DrawingHelper.DrawGroupHeader(e.Graphics, this.labelExTimeLimit);
		}

		private void panelNavigationPanel_Paint(object sender, PaintEventArgs e)
		{
			Zaldaren.Drawing.DrawingHelper.DrawGroupHeader(e.Graphics, this.labelNavigationPanel);
		}

		private void checkBoxDisplayTitle_CheckedChanged(object sender, EventArgs e)
		{
			if (QMTemplate.DisplayQuizTitle != this.checkBoxDisplayTitle.Checked)
			{
				QMTemplate.DisplayQuizTitle = this.checkBoxDisplayTitle.Checked;
				Properties.TemplatePreview.Generate(Template);
			}
		}
	}
}
