/*
 * Shows a modal dialog that loads a quiz file from disk and lists its questions, each with an
 * Import check box, so the user can pick which ones to bring in. Show builds the dialog and loads
 * the file through SetQuizFile and OpenQuiz under a wait cursor. The window opens only if loading
 * succeeded, and afterwards the loaded quiz is published in the static Quiz field. OpenQuiz first
 * offers to convert .aqm files to the newer format. While it works it swaps the shared
 * ProjectFile.Current and scene, and on every exit it restores both and re-enables the main
 * question list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zaldaren.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.UI;
using Zaldaren.Quizmaker.Shared;

namespace Zaldaren.Quizmaker.Forms
{
	public class ImportQuestions : baseDialog
	{
		#region Designer Fields

		private System.ComponentModel.Container components = null;
		private GridList questionList;
		private PanelEx panelExMiddle;
		private PanelEx panelExControls;
        private ButtonEx buttonCheckAll;
        private ButtonEx buttonCheckNone;
        private ButtonEx buttonPreview;
       
		#endregion

		/// <summary>
		/// Path of the file actually loaded; OpenQuiz may replace the chosen .aqm path with an
		/// existing or newly converted file.
		/// </summary>
		string quizfile;
		/// <summary>
		/// Show writes this after the dialog closes, both on OK and on cancel; only the bool that
		/// Show returns tells which happened.
		/// </summary>
		public static Zaldaren.Quizmaker.Project.Quiz Quiz;
		/// <summary>
		/// Quiz loaded by OpenQuiz; its project backs the grid, and the Include flags the user sets
		/// live on its questions.
		/// </summary>
		internal Zaldaren.Quizmaker.Project.Quiz quiz;
		/// <summary>
		/// Project that was current before loading; loading or converting a file can replace
		/// ProjectFile.Current, so every exit path puts this back, with the group that was selected in it.
		/// </summary>
		ProjectFile oldcurrent;
		/// <summary>
		/// Scene that was current before loading; the finally block in OpenQuiz puts it back
		/// whatever happens.
		/// </summary>
		Scene oldscene;

		#region Constructors & Destructors

		public ImportQuestions()
		{
			InitializeComponent();
            
            // get rid of 'preview' button
            this.buttonPreview.Hide();

            this.buttonCheckAll.Image = Shared.Resources.GetTempImage(Shared.Resources.SharedImages.SelectAll); ;// "SelectAll";
			this.buttonCheckNone.Image = Shared.Resources.GetTempImage(Shared.Resources.SharedImages.SelectNone);// "SelectNone";

            this.buttonCheckAll.Tooltip = "Check all questions";
			this.buttonCheckNone.Tooltip = "Uncheck all questions";

			this.buttonCheckAll.Click += new EventHandler(buttonCheckAll_Click);
			this.buttonCheckNone.Click += new EventHandler(buttonCheckNone_Click);

			this.Title = "Import Questions";
			this.Text = "Import Questions";
			this.HelpLinkText = "Learn more about importing questions";
			this.Content = Shared.Resources.GetString(Shared.Resources.SharedStrings.HelpText_ImportQuestions);

			// Columns are bound by key; the Import check box shows the Include value that CheckAll
			// writes to each question.
			GridListColumn Include = new GridListColumn("Import", "questionInclude", GridListItemDisplayType.Boolean, 60, false);			
			GridListColumn Question = new GridListColumn("Question", "questionText", GridListItemDisplayType.String, 40, true)
				{ CustomImageSize = new Size(65, 40), DrawImageBorder = true };
			GridListColumn Attempts = new GridListColumn("Attempts", "questionAttempts", GridListItemDisplayType.String, 70, false)
				{ CenterText = true };
			GridListColumn Points = new GridListColumn("Points", "questionPoints", GridListItemDisplayType.String, 50, false)
				{ CenterText = true };
			
			
			// These run after InitializeComponent and override it: drag-drop off, fixed group
			// headers, and rows raised from 23 to 51 pixels so the 40-pixel-high question
			// thumbnails fit.
			this.questionList.NumberingStyle = GridListNumberingStyle.Staggered;
			this.questionList.EditableGroupHeaders = false;
			this.questionList.RowHeight = 51;
			this.questionList.Appearance.AlternateRowColors = false;
			this.questionList.AllowDragDrop = false;
			this.questionList.Columns = new GridListColumn[]{Include, Question, Attempts, Points};
            this.questionList.CheckCheckBoxOnClick = true;

			this.MinimumSize = new Size(500, 400);
			this.HelpIndex = 9;
		}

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

		#region Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Zaldaren.Windows.Forms.GridListAppearance GridListAppearance1 = new Zaldaren.Windows.Forms.GridListAppearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportQuestions));
            this.panelExMiddle = new Zaldaren.Windows.Forms.PanelEx();
            this.questionList = new Zaldaren.Windows.Forms.GridList();
            this.panelExControls = new Zaldaren.Windows.Forms.PanelEx();
            this.buttonPreview = new Zaldaren.Quizmaker.Forms.ButtonEx();
            this.buttonCheckNone = new Zaldaren.Quizmaker.Forms.ButtonEx();
            this.buttonCheckAll = new Zaldaren.Quizmaker.Forms.ButtonEx();
            this.bottomPanel.SuspendLayout();
            this.panelExMiddle.SuspendLayout();
            this.panelExControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new System.Drawing.Point(0, 344);
            this.bottomPanel.Size = new System.Drawing.Size(666, 43);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(584, 10);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(504, 10);
            // 
            // informationPanel
            // 
            this.informationPanel.Size = new System.Drawing.Size(666, 66);
            // 
            // learnMoreLabel
            // 
            this.learnMoreLabel.Size = new System.Drawing.Size(562, 32);
            this.learnMoreLabel.Visible = true;
            // 
            // panelExMiddle
            // 
            this.panelExMiddle.BackColor = System.Drawing.Color.Transparent;
            this.panelExMiddle.Controls.Add(this.questionList);
            this.panelExMiddle.Controls.Add(this.panelExControls);
            this.panelExMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExMiddle.Location = new System.Drawing.Point(0, 66);
            this.panelExMiddle.Name = "panelExMiddle";
            this.panelExMiddle.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.panelExMiddle.Size = new System.Drawing.Size(666, 278);
            this.panelExMiddle.TabIndex = 9;
            // 
            // questionList
            // 
            this.questionList.AllowDragDrop = true;
            this.questionList.AllowDrop = true;
            this.questionList.AllowMultiSelect = true;
            GridListAppearance1.EvenRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(248)))), ((int)(((byte)(250)))));
            GridListAppearance1.OddRowColor = System.Drawing.Color.White;
            this.questionList.Appearance = GridListAppearance1;
            this.questionList.CausesValidation = false;
            this.questionList.Columns = null;
            this.questionList.DisplayCountMode = Zaldaren.Windows.Forms.GridListDisplayCount.None;
            this.questionList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.questionList.EditableGroupHeaders = true;
            this.questionList.FixedRowCount = 0;
            this.questionList.Group = null;
            this.questionList.InMouseUp = false;
            this.questionList.LastGroupLocked = false;
            this.questionList.Location = new System.Drawing.Point(8, 40);
            this.questionList.LockedLastGroupCheckText = "Display Quiz Results";
            this.questionList.Name = "questionList";
            this.questionList.NumberingStyle = Zaldaren.Windows.Forms.GridListNumberingStyle.None;
            this.questionList.OverrideUndoRedo = false;
            this.questionList.Padding = new System.Windows.Forms.Padding(2);
            this.questionList.Project = null;
            this.questionList.RowHeight = 23;
            this.questionList.SelectedGroup = null;
            this.questionList.SelectedItem = null;
            this.questionList.SelectedItems = ((Zaldaren.Windows.Forms.GridListItemCollection)(resources.GetObject("questionList.SelectedItems")));
            this.questionList.ShowGroupIncludeCombo = false;
            this.questionList.ShowGroupIncludeOption = true;
            this.questionList.ShowHeader = true;
            this.questionList.ShowItemLinks = true;
            this.questionList.ShowScrollbar = true;
            this.questionList.Size = new System.Drawing.Size(650, 238);
            this.questionList.SmallListMode = false;
            this.questionList.SpellChecker = null;
            this.questionList.SuspendUpdates = false;
            this.questionList.TabIndex = 0;
            this.questionList.UseFixedRowCount = false;
            // 
            // panelExControls
            // 
            this.panelExControls.Controls.Add(this.buttonPreview);
            this.panelExControls.Controls.Add(this.buttonCheckNone);
            this.panelExControls.Controls.Add(this.buttonCheckAll);
            this.panelExControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExControls.Location = new System.Drawing.Point(8, 0);
            this.panelExControls.Name = "panelExControls";
            this.panelExControls.Size = new System.Drawing.Size(650, 40);
            this.panelExControls.TabIndex = 1;
            // 
            // buttonPreview
            // 
            this.buttonPreview.AllowDown = true;
            this.buttonPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPreview.BackColor = System.Drawing.Color.White;
            this.buttonPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPreview.Location = new System.Drawing.Point(568, 8);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(75, 24);
            this.buttonPreview.TabIndex = 2;
            this.buttonPreview.Text = "&Preview";
            this.buttonPreview.UseVisualStyleBackColor = false;
            // 
            // buttonCheckNone
            // 
            this.buttonCheckNone.BackColor = System.Drawing.Color.White;
            this.buttonCheckNone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCheckNone.Location = new System.Drawing.Point(24, 8);
            this.buttonCheckNone.Name = "buttonCheckNone";
            this.buttonCheckNone.Size = new System.Drawing.Size(22, 22);
            this.buttonCheckNone.TabIndex = 1;
            this.buttonCheckNone.UseVisualStyleBackColor = false;
            // 
            // buttonCheckAll
            // 
            this.buttonCheckAll.BackColor = System.Drawing.Color.White;
            this.buttonCheckAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCheckAll.Location = new System.Drawing.Point(0, 8);
            this.buttonCheckAll.Name = "buttonCheckAll";
            this.buttonCheckAll.Size = new System.Drawing.Size(22, 22);
            this.buttonCheckAll.TabIndex = 0;
            this.buttonCheckAll.UseVisualStyleBackColor = false;
            // 
            // ImportQuestions
            // 
            this.ClientSize = new System.Drawing.Size(666, 387);
            this.Controls.Add(this.panelExMiddle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "ImportQuestions";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "ImportQuestions";
            this.Controls.SetChildIndex(this.bottomPanel, 0);
            this.Controls.SetChildIndex(this.informationPanel, 0);
            this.Controls.SetChildIndex(this.panelExMiddle, 0);
            this.bottomPanel.ResumeLayout(false);
            this.panelExMiddle.ResumeLayout(false);
            this.panelExControls.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Methods
		/// <summary>
		/// Stores the path and loads it at once; a false result from OpenQuiz means the dialog must
		/// not be shown.
		/// </summary>
		bool SetQuizFile(string file)
		{
			quizfile = file;
			return this.OpenQuiz();
		
		}
		public static bool Show(string quizFile)
		{
			ImportQuestions dialog = new ImportQuestions();
            // Loading happens before ShowDialog, so a file that cannot be opened, a cancelled
            // conversion or a quiz with no questions never shows an empty dialog.
            using (new WaitCursor())
            {
                if (!dialog.SetQuizFile(quizFile))
                {
                    return false;
                }
            }
			
			bool result = false;
			try
			{
				MainFormBase mf = MainFormBase.Current;
				dialog.ShowDialog(mf);
				result = dialog.DialogResult == DialogResult.OK;
				// Assigned regardless of DialogResult; the returned result, not this field, says
				// whether the user confirmed.
				ImportQuestions.Quiz = dialog.quiz;
			}
			finally
			{
				dialog.Dispose();
			}
			
			return result;
		}
        
		bool OpenQuiz()
		{
			this.oldcurrent = ProjectFile.Current;
			this.oldscene = Zaldaren.Design.Project.CurrentScene;

			// The main window's question list is frozen and disabled while ProjectFile.Current may
			// point at another project; the finally block undoes both.
			Zaldaren.Quizmaker.Quizmaker.MainForm.QuestionList.SuspendUpdates = true;
			Zaldaren.Quizmaker.Quizmaker.MainForm.QuestionList.Enabled = false;
			
			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(quizfile);

				// The extension check ignores case, so QUIZ.AQM takes this path too; for
				// folder\old.aqm, newname is folder\old plus Workspace.DefaultExt.
				if (fi.Extension.ToLower() == ".aqm")
				{
					string mesg = "This quiz must be converted to the new format before it can be imported.";
					bool showmesg = true;
					bool showconvertmessage = true;
					string newname = System.IO.Path.Combine(fi.Directory.FullName, System.IO.Path.GetFileNameWithoutExtension(fi.FullName) + Workspace.DefaultExt);
					// If a converted file already exists: Cancel aborts, Yes loads that file and
					// skips conversion, and No falls through to the conversion prompt without
					// repeating the format notice.
					if (System.IO.File.Exists(newname))
					{
						mesg += "\r\nThere is already a .quiz file with the same name in this folder.";
						mesg += "\r\n\r\nWould you like to open that file instead?";
						DialogResult result = MessageBoxEx.ShowWarning(mesg, MessageBoxButtons.YesNoCancel);
						showconvertmessage = false;

						if (result == DialogResult.Cancel)
							return false;

						if (result == DialogResult.Yes)
						{
							quizfile = newname;
							showmesg = false;
						}
					}

					if (showmesg)
					{
						string message = "Would you like to convert this file now? This will create a new .quiz file in the original folder.";
                        if (showconvertmessage)
                            message = mesg + " " + message;

						DialogResult result = MessageBoxEx.ShowWarning(message, MessageBoxButtons.YesNo);

						if (result == DialogResult.Yes)
						{
							using (new WaitCursor())
							{
								// Conversion leaves its result as ProjectFile.Current; it is saved
								// under the name GetUniqueFileName returns for newname, then
								// closed, and the old project is made current again.
								if (Zaldaren.Quizmaker.Project.Conversion.QM2Convert.ConvertFile(quizfile, true))
								{
									newname = Zaldaren.IO.FileHelper.GetUniqueFileName(newname);

									if (ProjectFile.Current.SaveToFile(newname))
									{
										ProjectFile.Current.Close();
										ProjectFile.Current = this.oldcurrent;
									}
									else
										return false;

									// From here on, the converted file is loaded exactly like a
									// .quiz the user picked.
									quizfile = newname;
								}
								else
								{
									return false;
								}
							}
						}
						else
						{
							return false;
						}
					}
				}

				this.quiz = new Project.Quiz();

				try
				{
					// LoadFromFile can change ProjectFile.Current, so each failure branch restores
					// it; an open the user cancelled shows no message.
					if (!quiz.LoadFromFile(quizfile, true))
					{
						if (ProjectFile.LastOpenResult != Design.Commands.OpenResult.Canceled)
						{
							string mesg = string.Format(Shared.Resources.GetString(Shared.Resources.SharedStrings.Msg_QuizCannotBeOpened), quizfile);
							MessageBoxEx.ShowWarning(mesg, MessageBoxButtons.OK);
						}
						this.Close();
						ProjectFile.Current = this.oldcurrent;
						return false;
					}
				}
				catch
				{
					string mesg = "This quiz could not be opened.";
					MessageBoxEx.ShowError(mesg);
					this.Close();
					ProjectFile.Current = this.oldcurrent;
					return false;
				}

				// A quiz with zero questions is rejected, since there would be nothing to list or
				// import.
				if (this.quiz.Quizproject.QuestionCount == 0)
				{
					string mesg = "This quiz has no questions. If you would like to import questions, please browse for a quiz that contains questions.";
					MessageBoxEx.ShowWarning(mesg, MessageBoxButtons.OK);
					this.Close();
					ProjectFile.Current = this.oldcurrent;
					return false;
				}

				// The grid shows the loaded quiz's own project, independent of
				// ProjectFile.Current, which is restored next.
				this.questionList.Project = this.quiz.Quizproject;

				ProjectFile.Current = oldcurrent;
			}
			finally
			{
				// A failed conversion leaves its half-made project current; it is closed here.
				if (ProjectFile.Current != this.oldcurrent)
				{
					if (ProjectFile.Current != null)
						ProjectFile.Current.Close();
					ProjectFile.Current = this.oldcurrent;
				}
				Zaldaren.Design.Project.CurrentScene = this.oldscene;
				Zaldaren.Quizmaker.Quizmaker.MainForm.QuestionList.Enabled = true;
				Zaldaren.Quizmaker.Quizmaker.MainForm.QuestionList.SuspendUpdates = false;
			}

			return true;
		}
        
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
		}
		

		/// <summary>
		/// Sets Include on every question in every group of the loaded quiz, then calls UpdateGrid
		/// because the model was changed behind the grid; this needs quiz, which exists once
		/// OpenQuiz has succeeded.
		/// </summary>
		void CheckAll(bool check)
		{
			foreach (Project.QuestionGroup qg in this.quiz.Quizproject.QuestionGroups)
			{
				foreach (Project.Question q in qg.Questions )
				{
					q.Include = check;
				}
			}

			questionList.UpdateGrid();
		}
		#endregion

		#region Event Handlers

		private void buttonCheckAll_Click(object sender, EventArgs e)
		{
			CheckAll(true);
		}

		private void buttonCheckNone_Click(object sender, EventArgs e)
		{
			CheckAll(false);
		}

		#endregion

		
	}
}
