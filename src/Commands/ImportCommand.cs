/*
 * Imports questions from another quiz file into the current question group. The flow is: pick a
 * file (checked by extension), let the import form choose and load the source quiz, then copy
 * every included non-results question into the open quiz inside one history transaction. Assets
 * and master slides are cloned across through AddAsset and AddMaster, and these two methods share
 * lists of what has already been cloned during this run, so shared items are copied once. The
 * finally block unhooks the dialog, clears the importing flag and, if anything was imported, marks
 * the quiz dirty.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using SandRibbon = Divelements.SandRibbon;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.UI;
using Zaldaren.Windows.Forms;
using Zaldaren.Quizmaker.Forms;
using Zaldaren.Quizmaker.Project;
using StockImages = Zaldaren.Quizmaker.Shared.Resources.SharedImages;

using CoreCommand = Zaldaren.Design.Commands.Command;
using CommonSettings = Zaldaren.Design.Workspace;
using CommonUI = Zaldaren.Design.UI;

namespace Zaldaren.Quizmaker.Commands
{
	public class ImportCommand : BaseCommand
  {

		#region Private Variables

		/// <summary>
		/// Guids of source assets already handled during the current import, used to clone each
		/// shared asset only once.
		/// </summary>
		private ArrayList assets = new ArrayList();
		/// <summary>
		/// Master slide clones added during the current import, looked up again when other
		/// questions use the same source master.
		/// </summary>
		private ArrayList masters = new ArrayList();
		#endregion

		#region Constructor

		internal ImportCommand()
		{
			this.Text = "&Import...";
			this.Tooltip = "Import Questions|Import questions from another quiz.";
			this.Shortcut = Shortcut.None;
			this.Image = Shared.Resources.GetSharedImage(StockImages.AddSlide);
			this.Enabled = true;
			this.Visible = true;
			this.Events = ProjectEvent.ProjectLoaded | ProjectEvent.ProjectChanged;
			this.TrackChanges = false;
		}

		#endregion

		#region OnExecute

		protected override void OnExecute(params object[] values)
		{
			// Both lists are cleared so nothing handled in a previous import run suppresses
			// copying in this one.
			assets.Clear();
			masters.Clear();

			// Counts imported questions; it drives the progress bar and decides in the finally
			// block whether the quiz is marked dirty.
			int total = 0;

			OpenFileDialog dialog = new OpenFileDialog();

			try
			{
				Quizmaker.MainForm.Importing = true;

				// With no group selected, imports go into the project's first question group.
				if(Quizmaker.CurrentQuestionGroup == null)
				{
					Quizmaker.CurrentQuestionGroup = (Project.QuestionGroup)Quizmaker.Quiz.Quizproject.QuestionGroups[0];
				}
				dialog.Filter = CommonSettings.ProjectOpenFilter;
				dialog.DefaultExt = CommonSettings.DefaultExt;
				dialog.InitialDirectory = CommonSettings.ProjectBrowseDirectory;
				// FilterIndex is one-based, so this preselects the second entry of the project
				// open filter.
				dialog.FilterIndex = 2;
				dialog.FileOk += new System.ComponentModel.CancelEventHandler(this.dialog_FileOk);
				if(Windows.Forms.VisualStyles.Dialog.ShowDialog(dialog) == DialogResult.OK)
				{
					if(ImportQuestions.Show(dialog.FileName))
					{
						Quizmaker.MainForm.Refresh();

						if(ImportQuestions.Quiz != null)
						{
							Quizmaker.History.BeginTransaction("Import Questions");
							CommonUI.MainFormBase.Current.ProgressBar.Visible = true;
							CommonUI.MainFormBase.Current.ProgressBar.Text = "Importing Questions...";
							CommonUI.MainFormBase.Current.ProgressBar.Minimum = 0;
							CommonUI.MainFormBase.Current.ProgressBar.Maximum = 100;
							CommonUI.MainFormBase.Current.ProgressBar.Value = 1;
							CommonUI.MainFormBase.Current.Suspend();
		
							// Counts the same questions the copy loop considers, giving the
							// denominator for the progress percentage.
							int count = 0;
							// get total count
							foreach(QuestionGroup g in ImportQuestions.Quiz.Quizproject.QuestionGroups)
							{
								foreach(Question q in g.Questions)
								{
									if(q.Include && !(q is ResultsQuestion) )
										count++;
								}
							}

							int insertIndex = 0;

							Question lastQuestion = null;
							
							// Look backward for a question that isn't anti-linked
							for(insertIndex = Quizmaker.CurrentQuestionGroup.Questions.Count-1; insertIndex > -1; insertIndex-- )
							{
								// Walks back from the end of the group past anti-linked questions.
								// Example: with three questions where only the last is
								// anti-linked, the loop stops at index 1 and the insert point
								// becomes 2, so imports land before that last question. If every
								// question is anti-linked, the loop ends at -1, the insert point
								// becomes 0 and lastQuestion is the first question.
								lastQuestion = Quizmaker.CurrentQuestionGroup.Questions[insertIndex] as Question;
								// Not anti-link?
								if((lastQuestion.Link & GridListItemLinkType.Anti) == 0)
									break; // break out
							}
							insertIndex++;

							// We're inserting at the top, 
							if(insertIndex < 1 && lastQuestion != null && (lastQuestion.Link & GridListItemLinkType.Predecessor) > 0)
							{
								// When inserting at the very top, XOR clears the Predecessor flag
								// on that first question; the flag is known to be set here, so XOR
								// only removes it.
								lastQuestion.Link = lastQuestion.Link ^ GridListItemLinkType.Predecessor;
							}
							Question newQuestion = null;
							bool showConfirmPromote = false;
							foreach(QuestionGroup g in ImportQuestions.Quiz.Quizproject.QuestionGroups)
							{
								foreach(Question q in g.Questions)
								{
									// Copy the question and all assets
									if(q.Include && !(q is ResultsQuestion) )
									{
										bool include = true;
										// A graded question arriving in a survey quiz triggers a
										// single prompt per import. If the user keeps the survey,
										// this question and every later graded one are skipped
										// without asking again.
										if(!q.IsSurvey && Quizmaker.Quiz.Quizproject.Properties.IsSurvey)
										{
											if(!showConfirmPromote)
											{
												string msg = "This quiz is currently configured to be a survey. Graded questions can only be imported into a graded quiz. Would you like to change this to a graded quiz?";
												if(DialogResult.Yes == MessageBoxEx.ShowWarning(msg, MessageBoxButtons.YesNo))
												{
													Quizmaker.Quiz.Quizproject.Properties.IsSurvey = false;
												}
												showConfirmPromote = true;
                      }
											include = !Quizmaker.Quiz.Quizproject.Properties.IsSurvey;
		}

										if(include)
										{
											// Percent of counted questions copied so far: with a
											// count of 4, the first import gives 25 and the fourth
											// gives 100. Only included questions advance total,
											// while count also holds graded questions the survey
											// check may skip.
											int pos = (int)(((float)++total / (float)count) * (float)100);
											CommonUI.MainFormBase.Current.ProgressBar.Value = pos;
											CommonUI.MainFormBase.Current.Update();
											// Pumps the message queue so the progress bar repaints
											// during a long import.
											System.Windows.Forms.Application.DoEvents();
											System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
									
											// make a copy
											newQuestion = q.Clone() as Question;
									
											// Add each asset - Assets that already exist will not be added!
											foreach(Design.Asset asset in q.GetAssets())
												this.AddAsset(asset);
	
											// Add the newQuestion to the project, now all assets reference are copied (should be!)
											Quizmaker.CurrentQuestionGroup.Questions.Insert(insertIndex, newQuestion);
											// The master is attached after the question is
											// inserted, then the layout is reset against that
											// master.
											newQuestion.MasterSlide = this.AddMaster(q);
											newQuestion.ResetLayout();
											System.Drawing.Image thumb = newQuestion.Thumbnail;

											// Iterate the question index
											insertIndex++;
										}
									}
								}
							}

							// Select first question copied
							if(newQuestion != null)
							{
								// newQuestion holds the last question copied, so the selection
								// ends on the final imported question.
								Quizmaker.CurrentQuestion = newQuestion;
							}

							Quizmaker.MainForm.Resume();
							
							Quizmaker.MainForm.UpdateQuestionList();
							Quizmaker.View = Views.Results;
							// Committing closes the transaction opened before copying, making the
							// whole import a single history step.
							Quizmaker.History.Commit();
							System.Windows.Forms.Cursor.Current = Cursors.Default;
							CommonUI.MainFormBase.Current.ProgressBar.Visible = false;
						}
					}
					if(ImportQuestions.Quiz != null)
					{
						// The loaded source quiz is disposed whether or not questions were copied.
						ImportQuestions.Quiz.Dispose();
						ImportQuestions.Quiz = null;
					}
				}
			}
			finally
		{
				// Runs even when copying throws, so the dialog handler is always removed and the
				// Importing flag is always cleared.
				dialog.FileOk -= new System.ComponentModel.CancelEventHandler(this.dialog_FileOk);
				dialog.Dispose();
				Quizmaker.MainForm.Importing = false;
				if(total > 0)
		{
					// The flag is reset first, so MakeDirty(true) starts from a clean state.
					Quizmaker.Quiz.IsDirty = false;
					Quizmaker.Quiz.MakeDirty(true);
		}
				Memory.Flush();
			}
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Clones one source asset into the open quiz unless its Guid was already handled this run;
		/// null is ignored. The Guid is recorded before cloning, and any exception is swallowed, so
		/// an asset whose copy fails is not attempted again in the same import.
		/// </summary>
		private void AddAsset(Zaldaren.Design.Asset asset)
		{
			if(asset != null)
			{
				try
				{
					// See if it's already in the list flagged to be added
					foreach(Guid guid in assets)
					{
						if(guid.Equals(asset.Guid))
							return;
					}

					// Add to list
					assets.Add(asset.Guid);

					// Clone the asset
					Zaldaren.Design.Asset cloneAsset = asset.Clone() as Zaldaren.Design.Asset;

					// Add clone to our project, with new guid.
					Quizmaker.Quiz.Assets.Files.Add(cloneAsset);

					// Now, we need to set the file buffer, since it wasn't cloned
					byte[] buffer = asset.GetBuffer();
					// The clone's file data is set from the source buffer after the clone joins
					// the project.
					cloneAsset.SetBuffer(ref buffer);
				}
				catch
{
				}
			}
		}

		/// <summary>
		/// Returns the master slide to use for an imported question: null when the source question
		/// has none, the earlier clone when this source master was already copied, otherwise a new
		/// clone added to the default theme. The master's background and shape assets are looked up
		/// in the source question's project and copied first.
		/// </summary>
		private Design.MasterSlide AddMaster(Project.Question q)
		{
			Design.MasterSlide slide = q.MasterSlide;

			if(slide != null)
			{
				// First search our 
				foreach(Design.MasterSlide master in masters)
				{
					if(master.Guid.Equals(slide.Guid))
	{
						return master; // found match
					}
				}

				// No match in our project. 
				ArrayList assetList = new ArrayList();

				// Get the background
				assetList.Add(q.Project.Assets.FindAsset(slide.AssetGuid));

				// Iterate the shapes for any assets
				foreach(Design.Shape shape in slide.Shapes)
		{
					Design.Asset asset = q.Project.Assets.FindAsset(shape.AssetGuid) as Design.Asset;
					assetList.Add(asset);
				}
				// Combine gathered assets
				foreach(Design.Asset asset in assetList)
				{
					this.AddAsset(asset);
				}

				// Clone our masterslide and it's shapes.
				slide = slide.Clone() as Design.MasterSlide;
				masters.Add(slide);

				// Add our clone to the project
				Quizmaker.Quiz.Quizproject.DefaultTheme.MasterSlides.Add(slide);
				return slide;
			}
			return null;
		}
		#endregion
		#region OnUpdate

		/// <summary>
		/// Override this method to provide updates for
		/// the enabled and visible properties.
		/// </summary>
		protected override void OnUpdate()
		{
			// Import needs an open quiz to receive questions; visibility follows the same rule.
			this.Enabled = Quizmaker.Quiz != null;
			this.Visible = this.Enabled;
		}

		#endregion

		#region OnUndo / OnRedo

		protected override void OnUndo()
		{
		}

		protected override void OnRedo()
		{
		}

		#endregion

		#region Dialog File OK Event

		private void dialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Make sure its a Quizmaker project or template.
			OpenFileDialog dialog = sender as OpenFileDialog;
			// Extensions are compared in lower case, so ".QUIZ" and ".quiz" are treated the same.
			bool validExtention = ( System.IO.Path.GetExtension(dialog.FileName).ToLower() == CommonSettings.DefaultExt.ToLower() ||
				System.IO.Path.GetExtension(dialog.FileName).ToLower() == ".aqm" || System.IO.Path.GetExtension(dialog.FileName).ToLower() == CommonSettings.DefaultTemplateExt.ToLower());

			if(!validExtention)
			{
				string msg = "Please choose a valid Quizmaker .quiz, .quiztemplate, or .aqm file.";
				MessageBoxEx.ShowWarning(msg);
				// Cancelling FileOk keeps the open dialog showing so another file can be chosen.
				e.Cancel = true;
			}
		}
		#endregion
	}
}
