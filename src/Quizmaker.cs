/*
 * Static entry point and access layer for the running editor: it reaches the main form through the
 * application context, and the quiz, history, settings, current group and current question through
 * shared project state. EditQuestion runs the modal edit flow. It builds a type-specific edit
 * control with CreateControl, wraps edits of existing questions in a history transaction, and
 * shows the reusable edit form. On cancel it undoes recorded deletes and reverts the transaction.
 * ChangeSlidesWhileInDialog switches questions while that dialog is open, restarting the
 * transaction. Main loads the remoting host before running the main form.
 */
using System;
using System.Windows.Forms;
using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Ribbon;
using Zaldaren.Diagnostics;
using Zaldaren.Design;
using Zaldaren.Quizmaker.Project;
using Zaldaren.Quizmaker.Shared;
using Zaldaren.Windows.Forms.Spelling;
using Zaldaren.Windows.Forms;

namespace Zaldaren.Quizmaker
{
    public sealed class Quizmaker
    {
        /// <summary>
        /// Private constructor, so no instance is ever created and every member is used statically.
        /// </summary>
        private Quizmaker()
        {
        }

        /// <summary>
        /// Null when no application context is current; the cast throws if the context's main form
        /// is not a QMMainForm.
        /// </summary>
        public static QMMainForm MainForm
        {
            get
            {
                if (ApplicationContextEx.Current != null)
                    return (QMMainForm)ApplicationContextEx.Current.MainForm;
                return null;
            }
        }

        /// <summary>
        /// Null until EditQuestion has created the edit form; because that form is kept and reused,
        /// this afterwards returns its stage.
        /// </summary>
        public static Stage Stage
        {
            get
            {
                Zaldaren.Design.Stage stage = null;

                if (MainForm.EditQuestionForm != null)
                {
                    stage = MainForm.EditQuestionForm.Stage;
                }

                return stage;
            }
        }

        /// <summary>
        /// The as cast makes this null both when no project is open and when the open project is
        /// not a Quiz.
        /// </summary>
        public static Quiz Quiz
        {
            get
            {
                Quiz result = null;
                
                if (ProjectFile.Current != null)
                {
                    result = ProjectFile.Current as Quiz;
                }

                return result;
            }
        }

        /// <summary>
        /// The setter quietly ignores the value when there is no main form; the getter reads the
        /// form directly.
        /// </summary>
        public static Views View
        {
            get
            {
                return MainForm.View;
            }
            set
            {
                if (MainForm != null)
                {
                    MainForm.View = value;
                }
            }
        }

        /// <summary>
        /// The quiz's history; EditQuestion opens and commits its edit transaction on this object.
        /// </summary>
        public static History History
        {
            get
            {
                return Quiz.History;
            }
        }

        /// <summary>
        /// Null when the workspace settings are not a QMSettings instance.
        /// </summary>
        public static QMSettings Settings
        {
            get
            {
                return Workspace.Settings as QMSettings;
            }
        }

        /// <summary>
        /// The getter uses a hard cast, so a current scene that is not a QuestionGroup throws,
        /// while null passes through.
        /// </summary>
        public static QuestionGroup CurrentQuestionGroup
        {
            get { return (QuestionGroup)Zaldaren.Design.Project.CurrentScene; }
            set { Zaldaren.Design.Project.CurrentScene = value; }
        }

        public static Question CurrentQuestion
        {
            get { return Zaldaren.Design.Project.CurrentSlide as Question; }
            // The scene is set before the slide, so the scene always contains the new current
            // question; assigning null leaves the scene as it was and only clears the slide.
            set
            {
                if (value != null)
                {
                    Zaldaren.Design.Project.CurrentScene = value.Scene;
                }
                Zaldaren.Design.Project.CurrentSlide = value;
            }
        }

        /// <summary>
        /// The decision of the current slide; null when there is no current slide.
        /// </summary>
        public static Zaldaren.Design.Shapes.IDecision CurrentDecision
        {
            get
            {
                Slide slide = Zaldaren.Design.Project.CurrentSlide;
                return slide != null ? slide.Decision : null;
            }
        }

        /// <summary>
        /// Picks the edit control for the current slide from its concrete type plus its survey,
        /// multiple-response or essay flags, testing types in order so the first match wins. The
        /// hard cast throws if the current slide is not a Question. A null slide matches no test
        /// and leaves the control unchanged.
        /// </summary>
        public static void CreateControl()
        {
            Zaldaren.Design.UI.Decision.DecisionBase form = null;

            Question slide = (Question)Zaldaren.Design.Project.CurrentSlide;

            if (slide is TrueFalseQuestion)
            {
				
                form = new Zaldaren.Quizmaker.Forms.trueFalse();
            }
            else if (slide is MultipleChoiceQuestion)
            {
                // Multiple response is checked before survey: with both flags true the result is
                // pickMany, with only IsSurvey true it is pickOne, and with neither it is
                // multipleChoice.
                if (((MultipleChoiceQuestion)slide) .IsMultipleResponse)
                {
					if (slide.IsSurvey)
					{
						form = new Zaldaren.Quizmaker.Forms.pickMany();
					}
					else
					{
						form = new Zaldaren.Quizmaker.Forms.multipleResponse();
					}
                }
                else if (slide.IsSurvey)
                {
                    form = new Zaldaren.Quizmaker.Forms.pickOne();
                }
                else
                {
                    form = new Zaldaren.Quizmaker.Forms.multipleChoice();
                }
            }
            else if (slide is FillBlankQuestion)
            {
                // Essay takes precedence over the survey flag, so an essay survey still gets the
                // essay control.
                if (((FillBlankQuestion)slide).IsEssay)
                {
                    form = new Zaldaren.Quizmaker.Forms.essay();
                }
                else if (slide.IsSurvey)
                {
                    form = new Zaldaren.Quizmaker.Forms.shortAnswer();

                }
                else
                {
                    form = new Zaldaren.Quizmaker.Forms.fillBlank();
                }



            }
            else if (slide is ExplanationQuestion)
            {
                form = new Zaldaren.Quizmaker.Forms.explanation();
            }
            else if (slide is SequenceDropDownQuestion)
            {
                if (slide.IsSurvey)
                { 
                    form = new Zaldaren.Quizmaker.Forms.rankingDropDown();
                }
                else
                {
                    form = new Zaldaren.Quizmaker.Forms.sequenceDropDown();
                }

            }
            else if (slide is MatchingDropDownQuestion)
            {
                form = new Zaldaren.Quizmaker.Forms.matchingDropDown();
            }
            else if (slide is NumericQuestion)
            {
                if (slide.IsSurvey)
                {
                    form = new Zaldaren.Quizmaker.Forms.howMany();
                }
                else
                {
                    form = new Zaldaren.Quizmaker.Forms.numeric();
                }
            }
            else if (slide is WordBankQuestion)
            {
                if (slide.IsSurvey)
                {
                    form = new Zaldaren.Quizmaker.Forms.whichWord();
                }
                else
                {
                    form = new Zaldaren.Quizmaker.Forms.wordBank();
                }
            }
            else if (slide is SequenceDragDropQuestion)
            {
                if (slide.IsSurvey)
                {
                    form = new Zaldaren.Quizmaker.Forms.rankingDragDrop();
                }
                else
                {
                    form = new Zaldaren.Quizmaker.Forms.sequenceDragDrop();
                }


            }
            else if (slide is MatchingDragDropQuestion)
            {
                form = new Zaldaren.Quizmaker.Forms.matchingDragDrop();
            }
            else if (slide is LikertQuestion)
            {
                form = new Zaldaren.Quizmaker.Forms.likert();
            }
            else if (slide is HotspotQuestion)
            {
                form = new Zaldaren.Quizmaker.Forms.hotspot();
            }
            else if (slide is ResultsQuestion)
            {
                form = new Zaldaren.Quizmaker.Forms.results();
            }
            // When no type matched, MainForm.EditControl keeps whatever control it held before,
            // and EditQuestion then reuses it.
            if (form != null)
            {
                MainForm.EditControl  = form;
            }

        }

        /// <summary>
        /// Reset to false at the start of every EditQuestion call.
        /// </summary>
        private static bool requestdelete = false;
        public static bool RequestDelete
        {
            get { return requestdelete; }
            set { requestdelete = value; }
        } 

        /// <summary>
        /// Edits with no spelling context and no spelling link arguments.
        /// </summary>
        public static bool EditQuestion(bool isNew)
        {
            return EditQuestion(isNew, null, null);
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK. Pause and update calls made in the try
        /// block are undone in the finally block even if a step throws.
        /// </summary>
        public static bool EditQuestion(bool isNew, object spellingContext, SpellingLinkClickedEventArgs args)
		{
            requestdelete = false;
            Cursor.Current = Cursors.WaitCursor;
            // Saved so the finally block can restore the current form after the edit form has
            // temporarily taken its place.
            MainFormBase oldForm = MainFormBase.Current;
            DialogResult result = DialogResult.Cancel;
            History mainHistory = Quizmaker.History;
            // Saved so that a canceled edit can restore the dirty flag after the history revert.
            bool oldDirtyFlag = Quizmaker.Quiz.IsDirty;
            IBlock spellingBlock = null;

            try
            {
                using (WaitCursor w = new WaitCursor())
                {
                    MainForm.Suspend();
                    MainForm.QuestionList.BeginUpdate();

                    // The edit form is created lazily on first use and kept on the main form for
                    // later calls.
                    if (MainForm.EditQuestionForm == null)
                    {
                        MainForm.EditQuestionForm = new Zaldaren.Quizmaker.Forms.EditQuestionForm();
                    }

                    MainForm.EditQuestionForm.Visible = false;

                    // Only existing questions get a transaction, recording the question before any
                    // change so that a cancel can revert it; new questions are not recorded here.
                    if (!isNew)
                    {
                        History.BeginTransaction("Edit Question");
                        History.Add(Quizmaker.CurrentQuestion, "Edit");


                    }

                    // Paired with EndDialogMode in the finally block.
                    Quiz.BeginDialogMode();
                    CreateControl();

                    // CreateControl leaves its result on the main form, so it is copied from there
                    // to the edit form.
                    MainForm.EditQuestionForm.EditControl = MainForm.EditControl;

                    if (MainForm.EditQuestionForm.EditControl != null)
                    {
                        MainForm.EditQuestionForm.EditControl.SpellingContext = spellingContext;
                    }


                    MainForm.EditQuestionForm.View = QMSettings.DefaultEditFormView;

                    spellingBlock = null;

                    // Without link arguments the spelling block stays null.
                    if (args != null)
                    {
                        spellingBlock = args.Block;
                    }

                    if (MainForm.EditQuestionForm.EditControl != null)
                    {
                        MainForm.EditQuestionForm.EditControl.SpellingBlock = spellingBlock;
                    }


                    // Restored to oldForm in the finally block once the dialog closes.
                    MainFormBase.Current = MainForm.EditQuestionForm;

                    MainForm.EditQuestionForm.IsNew = isNew;
                    MainForm.EditQuestionForm.UpdateCaption();


                }

            
                // Blocks until the dialog closes. If anything earlier throws, result keeps its
                // initial Cancel, so cleanup takes the cancel path and the method returns false.
                result = MainForm.EditQuestionForm.ShowDialog(MainForm);
                MainForm.Refresh();
            }
            catch (Exception e)
            {
                string msg = e.Message + e.StackTrace;
            }
            finally
            {
                MainForm.Resume();

				// On cancel, this walks the undo entries and undoes each one whose change type
				// includes the Delete bit. It runs for new and existing questions alike, before
				// the transaction is committed.
				if (result == DialogResult.Cancel)
				{
					HistoryUndoEnumerator iter = History.GetUndoEnumerator();

					while (iter.MoveNext())
					{
						// A bit test: an entry counts when its Delete bit is set, whatever other
						// change bits it also carries.
						if ((iter.Current.ChangeType & ProjectHistory.ChangeTypes.Delete) > 0)
						{
							iter.Current.Undo();
						}
					}
				}

                Quiz.EndDialogMode();
                MainFormBase.Current = oldForm;

                // The commit closes the transaction opened for existing questions. On cancel,
                // Revert then undoes that transaction, guarded by CanUndo, and the saved dirty
                // flag is put back.
                if (!isNew)
                {
                    History.Commit("Edit Question");

                    if (result == DialogResult.Cancel && History.CanUndo)
                    {
                        // User canceled so undo changes and restore original dirty flag
                        History.Revert();
                        Quizmaker.Quiz.IsDirty = oldDirtyFlag;
                    }
                }

                

                // Ends the list update begun before the dialog, then refreshes the list to reflect
                // any edits or reverts.
                MainForm.QuestionList.EndUpdate();
				MainForm.UpdateQuestionList();
            }

			// After a successful edit the caption is refreshed and, when there are spelling
			// arguments, their Recheck flag is set.
			if (result == DialogResult.OK)
			{
				MainForm.UpdateCaption();

				if (args != null)
				{
					args.Recheck = true;
				}
			}

            return (result == DialogResult.OK);
		}

        /// <summary>
        /// Does nothing when the slide is already current. Otherwise it commits the open
        /// main-history transaction, switches the question, rebuilds the edit control and opens a
        /// fresh Edit Question transaction recording the new question. A slide that is not a
        /// Question becomes null through the as cast.
        /// </summary>
        public static void ChangeSlidesWhileInDialog(Slide slide)
        {
            if (slide != CurrentQuestion)
            {
                Quizmaker.Quiz.MainHistory.Commit();

                CurrentQuestion = slide as Question;
                CreateControl();
                MainForm.EditQuestionForm.EditControl = MainForm.EditControl;

                Quizmaker.Quiz.MainHistory.BeginTransaction("Edit Question");
                Quizmaker.Quiz.MainHistory.Add(CurrentQuestion, "Edit");

                // Clears the History property's entries after the switch, then refreshes the
                // question list.
                History.Clear();
                MainForm.UpdateQuestionList();
            }
        }

        /// <summary>
        /// Reads false and ignores assignments when there is no main form.
        /// </summary>
        public static bool Freeze
        {
            get
            {
                if (MainForm == null)
                    return false;
                
                return MainForm.Freeze;
            }
            set
            {
                if (MainForm != null)
                    MainForm.Freeze = value;
            }
        }

        /// <summary>
        /// Windows Forms requires a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both rendering settings must be applied before any form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

			// Logging starts first so the host loading steps below are logged.
			Log.InitConditionalLogging();

			Log.WriteLineCond("Loading Host");
			
			// If the host fails to load, the program exits without creating any form.
			if (!Zaldaren.Quizmaker.Runtime.Remoting.Host.Load())
            {
				Log.WriteLineCond("Host.Load() returned false. Exiting");
				return;
			}

            Log.WriteLineCond("Running app");
            MainFormBase mainForm = new QMMainForm();
            // Runs the message loop until the context ends; the MainForm property later finds this
            // form through ApplicationContextEx.Current.
            Application.Run(new ApplicationContextEx(mainForm));
        }
    }
}
