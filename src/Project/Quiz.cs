/*
 * Quiz project file that keeps a second undo history for use while dialogs are open, seeds each
 * newly created project with a results question group, and picks a save name for converted files.
 * BeginDialogMode and EndDialogMode must be called in pairs. While their nesting count is above
 * zero, the History property returns the dialog history instead of the base one. The dialog
 * history's events notify commands of changes and supply a context when none is given. On
 * activation they restore that context and refresh the question editing form.
 */
using System;
using Zaldaren.Design;
using Zaldaren.Chico;
using Zaldaren.IO.Storage;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish;
using Zaldaren.Resources;
using Zaldaren.Collections;
using Zaldaren.IO;
using Zaldaren.Web;
using System.IO;
using System.Web;
using Zaldaren.Design.Commands;
using System.Diagnostics.CodeAnalysis;
using Zaldaren.Quizmaker.Project;
using System.Runtime.Serialization;

namespace Zaldaren.Quizmaker.Project
{
  public class Quiz : ProjectFile
  {
    public Quiz()
      : base(Products.IID_IQuizMaker)
    {
      this.dialogHistory = new Zaldaren.Design.History();
      // These handlers are attached only to the dialog history.
      this.dialogHistory.Change += new EventHandler(history_Change);
      // Context restore is subscribed ahead of the question form update below, so a multicast
      // event runs it first.
      this.dialogHistory.Activate +=  new HistoryEventHandler(dialogHistory_Activate);
      this.dialogHistory.QueryContext += new HistoryEventHandler(history_QueryContext);
      this.dialogHistory.Activate += new HistoryEventHandler(this.history_Activate);
    }

    private void history_QueryContext(object sender, HistoryEventArgs e)
    {
      // A context already supplied by another handler is kept; a new QmHistoryContext goes only
      // into an empty slot.
      if (e.Context == null)
      {
        e.Context = CreateHistoryContextInstance();
      }
    }

    private void history_Change(object sender, EventArgs e)
    {
      Command.NotifyHistoryChanged();
    }

    private void history_Activate(object sender, HistoryEventArgs e)
    {
      Quizmaker.MainForm.EditQuestionForm.UpdateQuestion(e);
    }

    protected override HistoryContext CreateHistoryContextInstance()
    {
      return new QmHistoryContext();
    }

    protected override Zaldaren.Design.Project CreateProjectInstance()
    {
      return new QuizProject(this);
    }

    #region History

    private History dialogHistory;


    public override History History
    {
      get
      {
        // Nested dialogs all see the same dialog history until the outermost EndDialogMode.
        if (InDialogMode)
          return dialogHistory;

        return base.History;
      }
    }

    public History MainHistory
    {
      get 
      {
        return base.History;
      }
    }

    #endregion

    public QuizProject Quizproject
    {
      get
      {
        return Project as QuizProject;
      }
    }

    private string originalfilename = string.Empty;

    private int dialogmodecount;

    public virtual void BeginDialogMode()
    {
      // Only the outermost entry clears the dialog history, so a nested dialog keeps the entries
      // of the dialog that opened it.
      if (this.dialogmodecount == 0)
      {
        this.dialogHistory.Clear();
      }
      this.dialogmodecount++;
    }

    public virtual void EndDialogMode()
    {
      this.dialogmodecount--;
      // Throws when EndDialogMode has been called more times than BeginDialogMode.
      if (this.dialogmodecount < 0)
      {
        throw new InvalidOperationException("Unpaired BeginDialogMode - EndDialogMode");
      }
    }

    public bool InDialogMode
    {
      get
      {
        return (this.dialogmodecount > 0);
      }
    }

    private bool isconverted = false;

    public bool IsConverted
    {
      get { return isconverted; }
      set { isconverted = value; }
    }

    public string OriginalFileName
    {
      get
      {
        return originalfilename;
      }
      set
      {
        originalfilename = value;
      }
    }

    public override string FileName
    {
      get
      {
        // Applies only to unsaved, converted projects whose source file is known; otherwise the
        // base name is used.
        if ( IsNew && this.IsConverted && !string.IsNullOrEmpty(this.OriginalFileName) )
        {
          System.IO.FileInfo info = new FileInfo(OriginalFileName);
          // Example: an OriginalFileName of C:\q\old.dat gives C:\q\old followed by
          // Workspace.DefaultExt, in the source file's folder.
          string path =  System.IO.Path.Combine(info.DirectoryName, System.IO.Path.GetFileNameWithoutExtension(info.FullName)) + Workspace.DefaultExt;
          if (!File.Exists(path))
            return path;
          // When that name is already taken, FileHelper.GetUniqueFileName supplies the returned
          // name instead.
          return Zaldaren.IO.FileHelper.GetUniqueFileName(path, true);
        }
        return base.FileName;
      }
    }

    protected override void OnSlideChanged(SlideEventArgs e)
    {
      base.OnSlideChanged(e);
    }

    protected override void OnSceneChanged(SceneEventArgs e)
    {
      base.OnSceneChanged(e);
    }

    public override bool Create()
    {
      bool created = base.Create();
      if (created)
      {
        // The seeding below runs with History suspended, and the finally block resumes it even if
        // adding a question throws.
        History.Suspend();
        try
        {
          QuestionGroup group = new QuestionGroup();
          // The group is marked as the results group before it is added to the project.
          group.IsResultsGroup = true;
          Quizproject.QuestionGroups.Add(group);

          group.Title = "Quiz Results";

          ResultsQuestion question;

          // Three results questions follow, one for each ResultQuestionType: pass, fail and
          // survey. Each decision is cast to ResultsDecision to set the type.
          question = new ResultsQuestion(group);
          question.QuestionText = "Congratulations, you passed.";
          (question.Decision as ResultsDecision).ResultQuestionType = ResultQuestionType.pass;

          question = new ResultsQuestion(group);
          question.QuestionText = "You did not pass.";
          (question.Decision as ResultsDecision).ResultQuestionType = ResultQuestionType.fail;

          question = new ResultsQuestion(group);
          question.QuestionText = "Thank you for completing this survey.";
          (question.Decision as ResultsDecision).ResultQuestionType = ResultQuestionType.survey;
        }
        finally
        {
          History.Resume();
        }
      }
      return created;
    }

    public new void GetObjectData(SerializationInfo info, StreamingContext context)
    {
    }

    private void dialogHistory_Activate(object sender, HistoryEventArgs e)
    {
      // Activations that carry no context are ignored.
      if (e.Context != null)
        e.Context.Restore();
    }

  }
}
