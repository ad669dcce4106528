/*
 * Options page that extends the shared general options with two Quizmaker settings: the attempts
 * column toggle and the default view for opening questions. SetState applies the base state first
 * and then loads these controls from QMSettings. GetState also calls the base first, then writes
 * the two settings to QMSettings rather than to the XML writer.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Design;
using Zaldaren.Design.UI.Options;
using Zaldaren.Resources;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Forms.Options
{
	public class GeneralOptions : Zaldaren.Design.UI.Options.GeneralOptions
	{
		private Zaldaren.Windows.Forms.CheckBoxEx checkBoxShowAttempts;
		private Zaldaren.Windows.Forms.LabelEx labelView;
		private Zaldaren.Windows.Forms.ComboBoxEx comboBoxView;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GeneralOptions() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public GeneralOptions(OptionTab tab):base(tab)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Item order matters because GetState and SetState map index 0 to the form view and
			// index 1 to the edit view. The parameterless constructor adds no items.
			comboBoxView.Items.Add("Form View");
			comboBoxView.Items.Add("Slide View");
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
			this.checkBoxShowAttempts = new Zaldaren.Windows.Forms.CheckBoxEx();
			this.labelView = new Zaldaren.Windows.Forms.LabelEx();
			this.comboBoxView = new Zaldaren.Windows.Forms.ComboBoxEx();
			this.SuspendLayout();
			// 
			// checkBoxCheckUpdates
			// 
			this.checkBoxCheckUpdates.Name = "checkBoxCheckUpdates";
			// 
			// checkBoxManualUpload
			// 
			this.checkBoxManualUpload.Name = "checkBoxManualUpload";
			// 
			// buttonResetPrompts
			// 
			this.buttonResetPrompts.Location = new System.Drawing.Point(24, 160);
			this.buttonResetPrompts.Name = "buttonResetPrompts";
			this.buttonResetPrompts.TabIndex = 6;
			// 
			// labelOptions
			// 
			this.labelOptions.Name = "labelOptions";
			// 
			// labelProxySettings
			// 
			this.labelProxySettings.Location = new System.Drawing.Point(24, 272);
			this.labelProxySettings.Name = "labelProxySettings";
			this.labelProxySettings.TabIndex = 10;
			// 
			// radioButtonProxyIE
			// 
			this.radioButtonProxyIE.Location = new System.Drawing.Point(24, 304);
			this.radioButtonProxyIE.Name = "radioButtonProxyIE";
			this.radioButtonProxyIE.TabIndex = 11;
			// 
			// radioButtonProxyServer
			// 
			this.radioButtonProxyServer.Location = new System.Drawing.Point(24, 328);
			this.radioButtonProxyServer.Name = "radioButtonProxyServer";
			this.radioButtonProxyServer.TabIndex = 12;
			// 
			// labelAddress
			// 
			this.labelAddress.Location = new System.Drawing.Point(40, 360);
			this.labelAddress.Name = "labelAddress";
			this.labelAddress.TabIndex = 13;
			// 
			// labelPort
			// 
			this.labelPort.Location = new System.Drawing.Point(40, 392);
			this.labelPort.Name = "labelPort";
			this.labelPort.TabIndex = 15;
			// 
			// textBoxProxyAddress
			// 
			this.textBoxProxyAddress.Location = new System.Drawing.Point(96, 360);
			this.textBoxProxyAddress.Name = "textBoxProxyAddress";
			this.textBoxProxyAddress.TabIndex = 14;
			// 
			// textBoxProxyPort
			// 
			this.textBoxProxyPort.Location = new System.Drawing.Point(96, 392);
			this.textBoxProxyPort.Name = "textBoxProxyPort";
			this.textBoxProxyPort.TabIndex = 16;
			// 
			// buttonSpellingOptions
			// 
			this.buttonSpellingOptions.Location = new System.Drawing.Point(24, 232);
			this.buttonSpellingOptions.Name = "buttonSpellingOptions";
			this.buttonSpellingOptions.TabIndex = 8;
			// 
			// buttonAutoCorrectOptions
			// 
			this.buttonAutoCorrectOptions.Location = new System.Drawing.Point(192, 232);
			this.buttonAutoCorrectOptions.Name = "buttonAutoCorrectOptions";
			this.buttonAutoCorrectOptions.TabIndex = 9;
            // 
            // labelSpelling
            // 
			this.labelSpelling.Location = new System.Drawing.Point(24, 200);
            this.labelSpelling.Name = "labelSpelling";
            this.labelSpelling.TabIndex = 7;
            // 
            // checkBoxShowAttempts
            // 
            this.checkBoxShowAttempts.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxShowAttempts.Location = new System.Drawing.Point(24, 96);
            this.checkBoxShowAttempts.Name = "checkBoxShowAttempts";
            this.checkBoxShowAttempts.Size = new System.Drawing.Size(264, 24);
            this.checkBoxShowAttempts.TabIndex = 3;
            this.checkBoxShowAttempts.Text = "S&how attempts column on question list";
            // 
            // labelView
            // 
            this.labelView.BackColor = System.Drawing.Color.Transparent;
            this.labelView.Location = new System.Drawing.Point(24, 128);
            this.labelView.Name = "labelView";
            this.labelView.TabIndex = 4;
            this.labelView.Text = "Ope&n questions in:";
            this.labelView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxView
            // 
            this.comboBoxView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxView.Location = new System.Drawing.Point(128, 128);
            this.comboBoxView.Name = "comboBoxView";
            this.comboBoxView.Size = new System.Drawing.Size(104, 22);
            this.comboBoxView.TabIndex = 5;
            // 
            // GeneralOptions
            // 
            this.Controls.Add(this.comboBoxView);
            this.Controls.Add(this.labelView);
            this.Controls.Add(this.checkBoxShowAttempts);
            this.Name = "GeneralOptions";
            this.Size = new System.Drawing.Size(456, 440);
            this.Controls.SetChildIndex(this.checkBoxShowAttempts, 0);
            this.Controls.SetChildIndex(this.labelView, 0);
            this.Controls.SetChildIndex(this.comboBoxView, 0);
            this.Controls.SetChildIndex(this.checkBoxCheckUpdates, 0);
            this.Controls.SetChildIndex(this.checkBoxManualUpload, 0);
            this.Controls.SetChildIndex(this.buttonResetPrompts, 0);
            this.Controls.SetChildIndex(this.labelOptions, 0);
            this.Controls.SetChildIndex(this.labelProxySettings, 0);
            this.Controls.SetChildIndex(this.radioButtonProxyIE, 0);
            this.Controls.SetChildIndex(this.radioButtonProxyServer, 0);
            this.Controls.SetChildIndex(this.labelAddress, 0);
            this.Controls.SetChildIndex(this.labelPort, 0);
            this.Controls.SetChildIndex(this.textBoxProxyAddress, 0);
            this.Controls.SetChildIndex(this.textBoxProxyPort, 0);
            this.Controls.SetChildIndex(this.labelSpelling, 0);
            this.Controls.SetChildIndex(this.buttonSpellingOptions, 0);
            this.Controls.SetChildIndex(this.buttonAutoCorrectOptions, 0);
            this.ResumeLayout(false);

		}
		#endregion


		public override void GetState(XmlTextWriter writer)
		{
			// Get Base State
			base.GetState(writer);

			// Get state of quiz specific options
			
			QMSettings.DefaultShowAttemptsColumn = checkBoxShowAttempts.Checked;

			// Any index other than 0, including -1 when nothing is selected, saves the edit view.
			if (comboBoxView.SelectedIndex == 0)
				QMSettings.DefaultEditFormView = Zaldaren.Design.Views.Form;
			else
				QMSettings.DefaultEditFormView = Zaldaren.Design.Views.FormEdit;
		}

		public override void SetState(string state)
		{
			// Set the state of the base class
			base.SetState(state);

			checkBoxShowAttempts.Checked = QMSettings.DefaultShowAttemptsColumn;

			// Edit form view
			if (QMSettings.DefaultEditFormView == Zaldaren.Design.Views.Form)
				comboBoxView.SelectedIndex = 0;
			else
				comboBoxView.SelectedIndex = 1;
		}
	}
}
