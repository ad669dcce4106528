/*
 * Adds likert scale tooltip settings to the player template colors tab. OnTemplateChanged loads
 * the checkbox and the delay from the current template. The change handlers write each edit
 * straight back to that template, and the delay spinner is enabled only while the checkbox is
 * checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zaldaren.Quizmaker.Forms
{
	public class QMColorsTab : Zaldaren.Design.UI.PlayerTemplate.ColorsTab
	{
		private Zaldaren.Windows.Forms.CheckBoxEx checkBoxLikertTips;
		private Zaldaren.Windows.Forms.LabelEx labelLikertMs;
		private Zaldaren.Windows.Forms.SpinButtonEx spinLikertMilliseconds;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public QMColorsTab() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// These limits are set after InitializeComponent, so the 60000 maximum replaces the
			// designer's 100.
			spinLikertMilliseconds.DecimalPlaces = 0;
			spinLikertMilliseconds.Minimum = 0;
			spinLikertMilliseconds.Maximum = 60000;
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxLikertTips = new Zaldaren.Windows.Forms.CheckBoxEx();
			this.labelLikertMs = new Zaldaren.Windows.Forms.LabelEx();
			this.spinLikertMilliseconds = new Zaldaren.Windows.Forms.SpinButtonEx();
			((System.ComponentModel.ISupportInitialize)(this.spinLikertMilliseconds)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxLikertTips
			// 
			this.checkBoxLikertTips.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxLikertTips.Location = new System.Drawing.Point(24, 456);
			this.checkBoxLikertTips.Name = "checkBoxLikertTips";
			this.checkBoxLikertTips.Size = new System.Drawing.Size(192, 24);
			this.checkBoxLikertTips.TabIndex = 12;
			this.checkBoxLikertTips.Text = "Display &likert scale tooltips after:";
			this.checkBoxLikertTips.Tooltip = "";
			this.checkBoxLikertTips.CheckedChanged += new System.EventHandler(this.checkBoxLikertTips_CheckedChanged);

			this.labelLikertMs.Command = null;
			this.labelLikertMs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLikertMs.Location = new System.Drawing.Point(264, 456);
			this.labelLikertMs.Name = "labelLikertMs";
			this.labelLikertMs.Size = new System.Drawing.Size(64, 23);
			this.labelLikertMs.TabIndex = 13;
			this.labelLikertMs.Text = "milliseconds";
			this.labelLikertMs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// spinLikertMilliseconds
			// 
			this.spinLikertMilliseconds.AlwaysShowDecimals = false;
			this.spinLikertMilliseconds.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(232)), ((System.Byte)(234)), ((System.Byte)(236)));
			this.spinLikertMilliseconds.DecimalPlaces = 0;
			this.spinLikertMilliseconds.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.spinLikertMilliseconds.Increment = 1;
			this.spinLikertMilliseconds.Indeterminate = false;
			this.spinLikertMilliseconds.Location = new System.Drawing.Point(200, 456);
			this.spinLikertMilliseconds.Maximum = 100;
			this.spinLikertMilliseconds.Minimum = 0;
			this.spinLikertMilliseconds.Name = "spinLikertMilliseconds";
			this.spinLikertMilliseconds.PostFix = "";
			this.spinLikertMilliseconds.Size = new System.Drawing.Size(56, 24);
			this.spinLikertMilliseconds.TabIndex = 14;
			this.spinLikertMilliseconds.TabStop = false;
			this.spinLikertMilliseconds.Value = 0;
			this.spinLikertMilliseconds.ValueChanged += new System.EventHandler(this.spinLikertMilliseconds_ValueChanged);			
			// 
			// QMColorsTab
			// 
			this.Controls.Add(this.spinLikertMilliseconds);
			this.Controls.Add(this.labelLikertMs);
			this.Controls.Add(this.checkBoxLikertTips);
			this.Name = "QMColorsTab";
			this.Size = new System.Drawing.Size(837, 573);
			this.Controls.SetChildIndex(this.checkBoxLikertTips, 0);
			this.Controls.SetChildIndex(this.labelLikertMs, 0);
			this.Controls.SetChildIndex(this.spinLikertMilliseconds, 0);
			((System.ComponentModel.ISupportInitialize)(this.spinLikertMilliseconds)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnTemplateChanged()
		{
			base.OnTemplateChanged();
			checkBoxLikertTips.Checked = QMTemplate.UseLikertTooltips;
			spinLikertMilliseconds.Value = QMTemplate.ShowLikertTooltipsAfter;
			spinLikertMilliseconds.Enabled = (bool)checkBoxLikertTips.Checked;
		}

		/// <summary>
		/// Null when the current template is not a QMPlayerTemplate.
		/// </summary>
		private Zaldaren.Quizmaker.Project.QMPlayerTemplate QMTemplate
		{
			get
			{ 
				return Template as Zaldaren.Quizmaker.Project.QMPlayerTemplate;
			}
		}

		/// <summary>
		/// Writes through QMTemplate, so a QMPlayerTemplate must be loaded when the box is toggled.
		/// </summary>
		private void checkBoxLikertTips_CheckedChanged(object sender, System.EventArgs e)
		{
			QMTemplate.UseLikertTooltips = checkBoxLikertTips.Checked;
			spinLikertMilliseconds.Enabled = (bool)checkBoxLikertTips.Checked;
		}

		private void spinLikertMilliseconds_ValueChanged(object sender, System.EventArgs e)
		{
			// The spinner has no decimal places, so the cast keeps the whole millisecond count.
			QMTemplate.ShowLikertTooltipsAfter = (int)spinLikertMilliseconds.Value;
		}
	}
}
