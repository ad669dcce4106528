/*
 * Defines an abstract quiz question slide built around a decision shape that holds the question
 * text, points, attempts, feedback and shuffle settings. It exposes those settings both as
 * properties and as a row of grid list cells. Construction suspends undo history while the
 * decision is set up, placed on a decision placeholder and filled from project defaults; DoInit
 * then hooks shape removal and lays out the title box and decision. LayoutQuestion keeps the
 * decision below the title box, using a gap taken from the layout's placeholders, and a flag stops
 * it from running inside itself. Thumbnails are fetched asynchronously and cached, and custom
 * serialization together with GetRealObject lets undo history restore the live question rather
 * than a copy.
 */
using System;
using System.Collections;
using System.Drawing;
using Zaldaren.Chico;
using Zaldaren.Collections;
using Zaldaren.Design;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Triggers;
using Zaldaren.Drawing;
using Zaldaren.Runtime.Serialization;
using Zaldaren.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Threading;

namespace Zaldaren.Quizmaker.Project
{
  /// <summary>
  /// Serializable so that DeepClone and the undo history can send the question through a
  /// BinaryFormatter; GetObjectData and SetObjectData carry its own fields by key.
  /// </summary>
  [Serializable]
  public abstract class Question : Slide, IGridListItem, IGridListGroup, IDeepCloneable, IObjectReference
  {
    /// <summary>
    /// Data IDs for the grid list columns; each one seeds one of the cell fields below.
    /// </summary>
    public const string dataIDQuestionIncludeCheck = "questionInclude";
    public const string dataIDQuestionType = "questionType";
    public const string dataIDQuestionText = "questionText";
    public const string dataIDQuestionAttempts = "questionAttempts";
    public const string dataIDQuestionPoints = "questionPoints";
    /// <summary>
    /// Only changes made through LayoutMode record history and raise OnLayoutModeChanged;
    /// SetObjectData assigns this field directly.
    /// </summary>
    QuestionLayoutMode layoutmode;
    private bool includeinquestioncount = true;
    private bool showinquizreview = true;
    protected string navpanetext = string.Empty;
    /// <summary>
    /// One cell per grid column. The same instances are reused on every Values read, which lets
    /// OnItemEvent tell columns apart by reference.
    /// </summary>
    protected GridListItemValue glivInclude = new GridListItemValue(dataIDQuestionIncludeCheck);
    protected QuestionGridListItemValue glivType = new QuestionGridListItemValue(dataIDQuestionType);
    protected QuestionGridListItemValue glivText = new QuestionGridListItemValue(dataIDQuestionText);
    protected GridListItemValue glivAttempts = new GridListItemValue(dataIDQuestionAttempts);
    protected GridListItemValue glivPoints = new GridListItemValue(dataIDQuestionPoints);
    /// <summary>
    /// Starts true so that the first GridListDisplayImage read starts a thumbnail fetch.
    /// </summary>
    bool thumbnaildirty = true;
    bool visible = true;
    /// <summary>
    /// Grid checkbox state. It is held only in memory: GetObjectData does not write it and its
    /// setter records no history.
    /// </summary>
    bool include = false;
    /// <summary>
    /// Reentry guard for LayoutQuestion.
    /// </summary>
    bool layingout = false;
    /// <summary>
    /// Owned by this question: it is replaced by a clone in OnThumbnailReady and disposed in
    /// Dispose.
    /// </summary>
    Image displayimage = null;
    /// <summary>
    /// Token for the most recent thumbnail request; callbacks that carry any other token are
    /// ignored.
    /// </summary>
    object asyncstate = null;
    /// <summary>
    /// Flag set combining Next and Previous, read by GetSlideObject.
    /// </summary>
    GridListItemLinkType link = GridListItemLinkType.None;

    /// <summary>
    /// Gets the type of this question.
    /// </summary>
    public abstract QuestionTypes QuestionType { get; }

    /// <summary>
    /// Builds a new question inside a group. CreateIDecision must run before PositionDecision,
    /// which reads Decision. LayoutMode is set to Media here and DoInit sets it back to Normal.
    /// Suspending history keeps all of this setup out of undo, and the finally block resumes
    /// history even if a step throws.
    /// </summary>
    protected Question(QuestionGroup questionGroup)
      : base(questionGroup.Slides)
    {
      History.Suspend();
      try
      {
        this.CreateIDecision();
        this.LayoutMode = QuestionLayoutMode.Media;
        this.PositionDecision();
        this.DoInit();
      }
      finally
      {
        History.Resume();
      }
    }

    /// <summary>
    /// Builds a question in a Questions collection. Unlike the group constructor, it skips decision
    /// creation and placement and runs only DoInit, again with history suspended.
    /// </summary>
    protected Question(Questions questions)
      : base(questions)
    {
      History.Suspend();
      try
      {
        this.DoInit();
      }
      finally
      {
        History.Resume();
      }
    }

    /// <summary>
    /// Names the decision, and sets its type name, after QuestionTypeDescription. Decision must be
    /// a DecisionBase for this to succeed.
    /// </summary>
    public void DoDecisionInit()
    {
      (Decision as DecisionBase).Name = QuestionTypeDescription;
      (Decision as DecisionBase).TypeName = QuestionTypeDescription;
    }
    /// <summary>
    /// Binds the text and type cells to this slide's Guid so that their thumbnails resolve to it.
    /// It then subscribes to shape removal, applies the defaults, marks the decision as not
    /// deletable and runs a forced layout so that the title and decision snap to their
    /// placeholders.
    /// </summary>
    protected virtual void DoInit()
    {
      this.glivText.SlideGuid = Guid;
      this.glivType.SlideGuid = Guid;

      // OnDeserialization repeats this subscription for questions loaded from a stream.
      Shapes.ShapeRemoved += new ShapeEventHandler(Shapes_ShapeRemoved);

      this.InitDecision();
      this.LayoutMode = QuestionLayoutMode.Normal;
      (Decision as DecisionBase).SetCanDelete(false);

      this.LayoutQuestion(true, null);
    }

    /// <summary>
    /// Copies project defaults onto the decision; Points and DefaultPoints both come from
    /// DefaultPoints. ResetDecision calls this again after clearing the choices.
    /// </summary>
    protected virtual void InitDecision()
    {
      this.Points = QuizProject.Properties.DefaultPoints;
      DefaultPoints = QuizProject.Properties.DefaultPoints;
      IncorrectPoints = QuizProject.Properties.DefaultIncorrectPoints; ;
      Attempts = QuizProject.Properties.DefaultAttempts;
      // Shuffle is set only for decisions that support it, so the default is skipped for the
      // others.
      if (Decision.CanShuffle)
        ShuffleAnswers = QuizProject.Properties.DefaultShuffleAnswers;
      QuestionCorrectFeedback = QuizProject.Properties.DefaultCorrectFeedback;
      QuestionIncorrectFeedback = QuizProject.Properties.DefaultIncorrectFeedback;
      // When the project turns feedback off by default, the feedback type is forced to None after
      // the feedback texts have been set.
      if (!QuizProject.Properties.DefaultProvideFeedback)
        (Decision as DecisionBase).FeedbackType = FeedbackType.None;
    }

    /// <summary>
    /// Disposes base resources first, then releases the cached display image. The field is cleared
    /// so that DisplayImage would build a fresh placeholder on the next read.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if (disposing)
      {
        if (displayimage != null)
        {
          displayimage.Dispose();
          displayimage = null;
        }
      }
    }

    /// <summary>
    /// Null when the owning project is not a QuizProject; Quiz and InitDecision dereference it
    /// without checking.
    /// </summary>
    public QuizProject QuizProject
    {
      get { return base.Project as QuizProject; }
    }

    public Quiz Quiz
    {
      get { return QuizProject.Quiz; }
    }

    /// <summary>
    /// Gets an instance of a QuestionGroup object.
    /// </summary>
    public QuestionGroup QuestionGroup
    {
      get { return Scene as QuestionGroup; }
    }

    /// <summary>
    /// Gets or sets whether or not this question should be included in the question count when number question is checked.
    /// </summary>
    public bool IncludeInQuestionCount
    {
      get { return includeinquestioncount; }
      set
      {
        // History and dirty marking happen only on a real change, so assigning the current value
        // adds no undo entry.
        if (includeinquestioncount != value)
        {
          AddHistory();
          includeinquestioncount = value;
          MakeDirty();
        }
      }
    }
    /// <summary>
    /// Gets or sets whether or not this question should be included on the quiz review page.
    /// </summary>
    public bool ShowInQuizReview
    {
      get { return showinquizreview; }
      set
      {
        if (showinquizreview != value)
        {
          AddHistory();
          showinquizreview = value;
          MakeDirty();
        }
      }
    }

    /// <summary>
    /// Gets or sets the text that should be shown in the navigation pane.
    /// </summary>
    public virtual string NavPaneText
    {
      // The base returns empty text and ignores sets. GetSlideObject overrides the player title
      // only when this is non-empty, so such questions keep their slide title.
      get { return string.Empty; }
      set { }
    }

    /// <summary>
    /// This text will be used in the Layout Gallery / New Question dialog.
    /// </summary>
    public virtual string QuestionTypeDescription { get { return "Question"; } }

    public QuestionLayoutMode LayoutMode
    {
      get { return layoutmode; }
      set
      {
        // Equal values are ignored. Otherwise the object is snapshotted into history before the
        // change and the hook runs after it.
        if (layoutmode != value)
        {
          History.Add(this);
          layoutmode = value;
          OnLayoutModeChanged();
        }
      }
    }

    protected virtual void OnLayoutModeChanged()
    {
    }

    /// <summary>
    /// After the base applies a layout, the question is laid out again; IncludeAllShapes decides
    /// whether title and decision are forced back onto their placeholders.
    /// </summary>
    protected override void OnLayoutApplied(LayoutSlideEventArgs e)
    {
      base.OnLayoutApplied(e);
      this.LayoutQuestion(e.IncludeAllShapes, null);
    }

    /// <summary>
    /// Re-runs the layout mode hook without changing the mode or recording history.
    /// </summary>
    public void ResetLayout()
    {
      OnLayoutModeChanged();
    }

    /// <summary>
    /// Set from the grid's include checkbox through OnItemEvent.
    /// </summary>
    public bool Include
    {
      get { return include; }
      set
      {
        include = value;
      }
    }

    //-----------------------------------------------------
    // Question Properties
    //-----------------------------------------------------
    public string QuestionText
    {
      // These accessors tolerate a missing decision: reads return a default and writes are
      // dropped. The accessors from FeedbackType onward dereference Decision directly.
      get { return (Decision != null ? Decision.Text : string.Empty); }
      set { if (Decision != null) Decision.Text = value; }
    }

    public int Points
    {
      get { return Decision != null ? Decision.Points : 0; }
      set { if (Decision != null) Decision.Points = value; }
    }

    public int DefaultPoints
    {
      get { return Decision != null ? (Decision as DecisionBase).DefaultPoints : 0; }
      set { if (Decision != null) (Decision as DecisionBase).DefaultPoints = value; }
    }

    public int IncorrectPoints
    {
      get { return 0; }
      set { }
    }

    public DecisionAttempts Attempts
    {
      get { return Decision != null ? Decision.Attempts : DecisionAttempts.One; }
      set { if (Decision != null) Decision.Attempts = value; }
    }

    public FeedbackType FeedbackType
    {
      get { return Decision.FeedbackType; }
      set { Decision.FeedbackType = value; }
    }

    public ScoreType ScoreType
    {
      get { return Decision.ScoreType; }
      set { Decision.ScoreType = value; }
    }

    public bool ShowQuestionCorrectFeedback
    {
      get { return this.Decision.ShowCorrectFeedback; }
      set { this.Decision.ShowCorrectFeedback = value; }
    }

    public bool ShowQuestionIncorrectFeedback
    {
      get { return this.Decision.ShowIncorrectFeedback; }
      set { this.Decision.ShowIncorrectFeedback = value; }
    }

    public string QuestionCorrectFeedback
    {
      get { return Decision.CorrectFeedbackText; }
      set { Decision.CorrectFeedbackText = value; }
    }

    public string QuestionIncorrectFeedback
    {
      get { return Decision.IncorrectFeedbackText; }
      set { Decision.IncorrectFeedbackText = value; }
    }

    public bool ShuffleAnswers
    {
      get { return Decision.Shuffle; }
      set { Decision.Shuffle = value; }
    }

    public bool SupportsShuffle { get { return Decision.CanShuffle; } }

    public virtual bool IsSurvey
    {
      // Reports true when there is no decision. Setting true switches the decision to Survey,
      // renames it and replaces the correct feedback with the project's survey default. Setting
      // false only switches the type back and keeps that feedback.
      get { return (this.Decision == null || this.Decision.Type == DecisionType.Survey); }
      set
      {
        if (value)
        {
          this.Decision.Type = DecisionType.Survey;
          (Decision as DecisionBase).Name = QuestionTypeDescription;
          QuestionCorrectFeedback = QuizProject.Properties.DefaultSurveyFeedback;
        }
        else
          Decision.Type = DecisionType.Quiz;
      }
    }

    /// <summary>
    /// Gets the supported score types for this question.
    /// </summary>
    public ScoreType SupportedScoreTypes
    {
      get { return this.Decision.SupportedScoreTypes; }
    }

    /// <summary>
    /// Gets the supported feedback types for this question.
    /// </summary>
    public FeedbackType SupportedFeedbackTypes
    {
      get { return FeedbackType.AfterAttempts; }
    }

    /// <summary>
    /// Gets the maximum choice count for this quiestion.
    /// </summary>
    public int MaxChoices
    {
      get { return 10; }
    }

    /// <summary>
    /// Gets whether or not a choice can be added to this question.
    /// </summary>
    public bool CanAddChoice
    {
      get { return true; }
    }

    /// <summary>
    /// Gets whether or not a choice can be removed from this question.
    /// </summary>
    public bool CanRemoveChoice
    {

      // For example, with MinChoices 2, three choices give true and two give false; with no
      // decision the result is false.
      get { return Decision != null && (Decision.Choices.Count > Decision.MinChoices); }
    }

    /// <summary>
    /// Called when an answer choice is to be added to this question.
    /// </summary>
    protected virtual IGridListItem AddChoiceInternal()
    {
      return null;
    }

    /// <summary>
    /// Called when an answer choice is to be removed from this question.
    /// </summary>
    protected virtual void RemoveChoiceInternal(IGridListItem item)
    {
    }

    /// <summary>
    /// Adds an answer choice to this question.
    /// </summary>
    /// <returns>An IGridListItem representing the newly added answer choice.</returns>
    public IGridListItem AddChoice()
    {
      // The transaction groups everything AddChoiceInternal changes into one "Add Choice" undo
      // step. It is committed in finally, so it is closed even if the subclass throws; the base
      // version returns null.
      History.BeginTransaction("Add Choice");
      try
      {
        IGridListItem item = AddChoiceInternal();
        return item;
      }
      finally
      {
        History.Commit();
      }
    }

    /// <summary>
    /// Removes an answer choice from this question.
    /// </summary>
    public void RemoveChoice(IGridListItem item)
    {
      // Same transaction pattern as AddChoice, under the name "Remove Choice".
      History.BeginTransaction("Remove Choice");
      try
      {
        RemoveChoiceInternal(item);
      }
      finally
      {
        History.Commit();
      }
    }
    //-------------------------------------------------------
    // Private methods
    //-------------------------------------------------------
    protected virtual IDecision CreateIDecision()
    {
      return null;
    }

    /// <summary>
    /// Does nothing unless Decision is a DecisionBase. The choices are copied into a separate list
    /// first because removing items while enumerating the live collection would break the
    /// enumeration. The appearance is reset and the defaults are reapplied afterwards.
    /// </summary>
    public virtual void ResetDecision()
    {
      DecisionBase d = Decision as DecisionBase;
      if (d != null)
      {
        d.Appearance.Reset();
        ArrayList items = new ArrayList(d.Choices);
        foreach (IChoice c in items)
          d.Choices.Remove(c);
        InitDecision();
      }
    }

    /// <summary>
    /// Positions the IDecision shape of this question.
    /// </summary>
    private void PositionDecision()
    {
      // Gives the decision the placeholder's reference and location, then detaches the placeholder
      // by clearing its Owner. When no decision placeholder exists, the decision keeps its current
      // location.
      Placeholder p = GetDecisionPlaceholder();
      IDecision d = this.Decision;
      if (p != null)
      {
        (d as Shape).Placeholder = (p as Shape).Placeholder;
        (d as Shape).Location = (p as Shape).Location;
        p.Owner = null;
      }
    }

    private IDecision GetDecision()
    {
      if (Decision == null)
        CreateIDecision();
      return Decision;
    }

    /// <summary>
    /// Tries the slide's own decision placeholder first. Failing that, it walks the master's
    /// layouts in order: the first layout with a decision placeholder becomes this slide's Layout,
    /// and that placeholder is mapped to the slide's own copy. As a side effect the slide's layout
    /// can change. The result is null if no layout has one.
    /// </summary>
    private Placeholder GetDecisionPlaceholder()
    {
      Placeholder placeholder = GetPlaceholder(PlaceholderType.Decision);

      if (placeholder == null && MasterSlide != null)
      {
        Layouts layouts = MasterSlide.Layouts;
        foreach (Layout layout in layouts)
        {
          placeholder = layout.GetPlaceholder(PlaceholderType.Decision);
          if (placeholder != null)
          {
            this.Layout = layout;
            placeholder = GetPlaceholder(placeholder);
            break;
          }
        }
      }

      return placeholder;
    }

    /// <summary>
    /// Gets the index of this question in the parent quiz.
    /// </summary>
    public int IndexInQuiz
    {
      get { return base.IndexInProject; }
    }

    /// <summary>
    /// One-based: a question at index 0 gets "Question1".
    /// </summary>
    public override string LmsId
    {
      get
      {
        return String.Format("Question{0}", this.IndexInQuiz + 1);
      }
    }

    public override string SpellingContextLinkText
    {
      get
      {
        // For example, index 2 with display name "Capital?" gives "Question 3 - 'Capital?'".
        return "Question " + (this.IndexInQuiz + 1) + " - '" + this.DisplayName + "'";
      }
    }

    /// <summary>
    /// Collects the slide's asset, each shape's asset, each shape's audio asset looked up by Guid,
    /// and the sound assets of the correct and incorrect triggers on decision shapes. There is no
    /// de-duplication, so an asset used in several places appears once for each use.
    /// </summary>
    public ArrayList GetAssets()
    {
      ArrayList assets = new ArrayList();
      if (Asset != null)
        assets.Add(Asset);
      foreach (Shape s in Shapes)
      {
        if (s.Asset != null)
          assets.Add(s.Asset);
        if (s.Audio.Guid != Guid.Empty)
        {
          Asset a = s.Assets.FindAsset(s.Audio.Guid) as Asset;
          if (a != null)
            assets.Add(a);
        }
        DecisionBase d = s as DecisionBase;
        if (d != null)
        {
          ArrayList list = new ArrayList();
          list.Add(d.CorrectTrigger);
          list.Add(d.IncorrectTrigger);
          foreach (Trigger trigger in list)
          {
            Guid assetguid = trigger.Data.PlaySoundGuid;
            if (assetguid != Guid.Empty)
              assets.Add(trigger.Assets.FindAsset(assetguid));
          }
        }
      }
      return assets;
    }

    //-----------------------------------------------------------
    // Serialization
    //-----------------------------------------------------------
    protected Question(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // When the context carries a HistoryItem, its Data is the live question, and the stream's
      // values are applied onto that object. Undo therefore restores state into the existing
      // question, and GetRealObject then hands that object back in place of this one.
      if (context.Context is HistoryItem)
      {
        Question q = (context.Context as HistoryItem).Data as Question;
        q.SetObjectData(info, context);
      }
    }

    /// <summary>
    /// Writes the question's own fields after the base data. The keys must match the ones
    /// SetObjectData looks for; include, the grid cells and the thumbnail are not written.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("link", link);
      info.AddValue("visible", visible);
      info.AddValue("layoutmode", layoutmode);
      info.AddValue("includeinquestioncount", includeinquestioncount);
      info.AddValue("showinquizreview", showinquizreview);
      info.AddValue("navpanetext", navpanetext);
    }

    /// <summary>
    /// Restores what is not carried in the stream: the shape removal handler and the Guid on the
    /// text and type cells. Each step is guarded against null.
    /// </summary>
    public override void OnDeserialization(object sender)
    {
      base.OnDeserialization(sender);
      if (Shapes != null)
        Shapes.ShapeRemoved += new ShapeEventHandler(Shapes_ShapeRemoved);
      if (glivText != null)
        glivText.SlideGuid = Guid;
      if (glivType != null)
        glivType.SlideGuid = Guid;

    }

    public override bool CanDelete(Shape shape)
    {
      bool candelete = base.CanDelete(shape);
      return candelete;
    }

    /// <summary>
    /// Called when the user moves an answer
    /// </summary>
    public virtual void OnAnswerMoved()
    {
    }

    /// <summary>
    /// Moves of the decision itself are ignored here. Moving a text placeholder shape triggers an
    /// unforced layout that passes the moved shape, so that shape is not snapped back under the
    /// user.
    /// </summary>
    protected override void OnShapeMoved(ShapeEventArgs e)
    {
      base.OnShapeMoved(e);
      if (e.Shape is DecisionBase)
        return;

      if (e.Shape.PlaceholderType == PlaceholderType.Text)
      {
        this.LayoutQuestion(false, e.Shape);
      }
    }

    /// <summary>
    /// LayoutQuestion is called when the title is manually moved, the decision shape is manually moved, when the layout is applied
    /// or when the question is initialized. This method determines the correct position of the title and decision shapes depending
    /// on what has been manually moved.
    /// </summary>
    public void LayoutQuestion(bool forcePlaceholders, Shape movedShape)
    {
      // Nested calls, such as one from OnShapeMoved while this method is moving shapes, return at
      // once.
      if (layingout)
        return;

      layingout = true;

      try
      {
        // Clearing the selection first matters because selected title boxes are skipped below; a
        // forced layout could not otherwise move them.
        if (forcePlaceholders)
          this.ClearSelection();

        DecisionBase d = Decision as DecisionBase;
        if (d != null)
        {
          Shape titlebox = d.TitleBox;

          if (titlebox != null && titlebox.Placeholder != null)
          {
            // Always keep the title in it's proper position using the layout as a guide.
            if (!titlebox.UserDefinedLocation || forcePlaceholders)
            {
              // A selected title, or the shape just moved, is left where the user put it. A title
              // that shrinks its text is refitted after it moves.
              if (!titlebox.Selected && titlebox != movedShape)
              {
                titlebox.Location = titlebox.Placeholder.Location;
                if ((titlebox as TextBox).Autofit == Autofit.ShrinkText)
                  (titlebox as TextBox).ResizeToFitText();
              }
            }
          }

          // Defaults to 24 when either placeholder is missing. Otherwise it is the gap in the
          // layout, for example a decision placeholder top of 150 below a title placeholder bottom
          // of 120 gives 30.
          float padding = 24;
          if (d.Placeholder != null && titlebox != null && titlebox.Placeholder != null)
            padding = d.Placeholder.Top - titlebox.Placeholder.Bottom;

          if (titlebox != null)
          {
            if (!d.UserDefinedLocation || forcePlaceholders)
            {
              // The decision is placed only when the title sits above it and the decision has not
              // been positioned by the user, unless the layout is forced.
              if (titlebox.Top < d.Top)
              {
                // make sure the title's bottom is not too close to the decision's top, layout the decision
                if ((titlebox.Bottom + padding) > (d.Top - (padding / 2)) || (titlebox.Bottom + padding) < d.Top)
                {
                  // Calculate the optimal position of the decision shape.
                  float h = d.Height;

                  // The lower of the title bottom and its placeholder bottom is used, so a title
                  // that has shrunk does not pull the decision up past the layout.
                  float bottom = titlebox.Bottom;
                  if (titlebox.Placeholder != null && titlebox.Placeholder.Bottom > bottom)
                    bottom = titlebox.Placeholder.Bottom;

                  // For example, a bottom of 100 and padding of 30 put the decision's top at 130.
                  float ty = bottom + padding;
                  float lx = d.Left;
                  float w = d.Width;

                  // If MinimumHeight fits above the placeholder's bottom, the decision stretches
                  // down to it: top 130 and bottom 500 give height 370. Top 450 with MinimumHeight
                  // 100 would pass 500, so PreferredHeight is used instead. Left and width always
                  // follow the placeholder.
                  if (d.Placeholder != null)
                  {
                    if ((ty + d.MinimumHeight) <= d.Placeholder.Bottom)
                    {
                      h = d.Placeholder.Bottom - ty;
                    }
                    else if ((ty + d.MinimumHeight) > d.Placeholder.Bottom)
                    {
                      h = d.PreferredHeight;
                    }
                    lx = d.Placeholder.Left;
                    w = d.Placeholder.Width;
                  }

                  // The history entry is taken before the move so that undo restores the old
                  // rectangle; PerformLayout then arranges the decision's contents within the new
                  // bounds.
                  History.Add(d, "Move");
                  d.Location = new RectangleF(lx, ty, w, h);
                  d.PerformLayout(d.Location);
                }
              }
            }
          }
        }
      }
      finally
      {
        // Cleared in finally so that an exception does not leave layout disabled for good.
        layingout = false;
      }
    }


    #region IGridListGroup Members

    public virtual void OnGridListItemsMoved(IGridListItem[] items)
    {
    }

    #endregion

    /// <summary>
    /// Uses the question's plain text when there is any; otherwise a one-based name, so Index 0
    /// gives "Question 1".
    /// </summary>
    protected override string DefaultName
    {
      get
      {
        string text = Answer.GetPlainText(QuestionText);
        if (text.Length > 0)
          return text;
        return String.Format("Question {0}", this.Index + 1);
      }
    }

    //--------------------------------------------------------------------
    public override string ToString()
    {
      return QuestionText + " - " + Points + " points";
    }

    /// <summary>
    /// Adds question settings to the player slide built by the base. The link flags map to LinkNext
    /// and LinkPrev, and ShuffleInclude is set when the last slide links to the next one or the
    /// first slide links to the previous one. Numbering and review are turned off only when
    /// disabled here; otherwise the base values stand.
    /// </summary>
    public override ccSlide GetSlideObject(IPublishService service)
    {
      ccSlide o = base.GetSlideObject(service);
      o.Name = QuestionTypeDescription;
      o.LinkNext = (Link & GridListItemLinkType.Next) > 0;
      o.LinkPrev = (Link & GridListItemLinkType.Previous) > 0;
      if (o.LinkNext && Index == Scene.Slides.Count - 1)
        o.ShuffleInclude = true;
      else if (o.LinkPrev && Index == 0)
        o.ShuffleInclude = true;

      if (!IncludeInQuestionCount)
        o.NumberSlide = false;
      if (!ShowInQuizReview)
        o.ShowReview = false;
      if (!string.IsNullOrEmpty(NavPaneText))
      {
        o.Title = NavPaneText;

        // The title text is registered for embedding in the player template's font in bold.
        service.AddTextToEmbed(Project.PlayerTemplate.FontName, FontStyle.Bold, o.Title);
      }

      return o;
    }

    #region ThumbNails

    /// <summary>
    /// Builds a ThumbnailSize bitmap filled with flat gray only when no image is cached. It stands
    /// in until a real thumbnail arrives.
    /// </summary>
    private Image DisplayImage
    {
      get
      {
        if (displayimage == null)
        {
          Size s = ThumbnailSize;
          displayimage = new Bitmap(s.Width, s.Height);
          using (Graphics g = Graphics.FromImage(displayimage))
          {
            g.Clear(Color.FromArgb(197, 200, 209));
          }
        }
        return displayimage;
      }
    }

    /// <summary>
    /// Goes through GridListDisplayImage, which may start a fetch, only when the cell belongs to a
    /// grid that is not updating. Otherwise it returns whatever image is cached.
    /// </summary>
    public Image GetGridListDisplayImage(QuestionGridListItemValue itemValue)
    {
      if (itemValue != null && itemValue.Item != null && itemValue.Item.Row != null && itemValue.Item.Row.GridList != null && !itemValue.Item.Row.GridList.Updating)
      {
        return this.GridListDisplayImage;
      }
      return this.DisplayImage;
    }

    public virtual Image GridListDisplayImage
    {
      get
      {
        // The dirty flag is cleared as soon as the request starts, so repeated reads during a
        // fetch do not start more fetches. Until the callback arrives, the returned image is the
        // gray placeholder or the older thumbnail.
        if (displayimage == null || thumbnaildirty)
        {
          this.GetThumbnail();
          thumbnaildirty = false;
        }
        return DisplayImage;
      }
    }

    private void GetThumbnail()
    {
      // A new token object per request makes any earlier, still pending callback stale.
      asyncstate = new object();
      GetThumbnailAsync(OnThumbnailReady, asyncstate);
    }

    private void OnThumbnailReady(ThumbnailReadyEventArgs e)
    {
      // Stale callbacks are dropped by reference comparison with the token. The thumbnail is
      // cloned under SyncRoot so that this question owns its copy, and both image cells are
      // refreshed to repaint.
      if (e.AsyncState == asyncstate)
      {
        lock (SyncRoot)
        {
          displayimage = (Image)e.Thumbnail.Clone();
        }
        if (glivType != null)
          glivType.Refresh();
        if (glivText != null)
          glivText.Refresh();
      }
    }

    protected override void OnThumbnailChanged(EventArgs e)
    {
      // Marks the cache dirty so the next grid read fetches a new thumbnail.
      thumbnaildirty = true;
      base.OnThumbnailChanged(e);
    }

    #endregion

    public virtual GridListItemValues Values
    {
      get
      {
        // Strips " Question" from the type description, so "True/False Question" shows as
        // "True/False". The base value "Question" stays unchanged because it has no leading space.
        string type = QuestionTypeDescription.Replace(" Question", "");

        glivInclude.Value = Include;
        glivType.Value = type;
        glivType.Image = this.GridListDisplayImage;
        glivText.Value = QuestionText;
        glivText.Heading = type;
        glivText.Image = this.GridListDisplayImage;
        glivAttempts.ComboValues = AttemptValues;
        glivAttempts.Value = Attempts;
        // Surveys show attempts and points as read-only.
        glivAttempts.Editable = !IsSurvey;
        glivPoints.Value = Points;
        glivPoints.Editable = !IsSurvey;
        // The cell order here must match the grid's column order.
        GridListItemValue[] items = new GridListItemValue[] { glivInclude, glivType, glivText, glivAttempts, glivPoints };
        GridListItemValues vals = new GridListItemValues(items);

        return vals;
      }
    }


    public string ID
    {
      get
      {
        // Format "D" gives 32 hex digits grouped with hyphens.
        return Guid.ToString("D");
      }
    }

    public static object[] AttemptValues
    {
      get
      {
        ArrayList l = new ArrayList();
        // Lists every DecisionAttempts member in Enum.GetValues order, which is sorted by
        // underlying value, as a boxed array for the attempts combo.
        foreach (DecisionAttempts da in Enum.GetValues(typeof(DecisionAttempts)))
        {
          l.Add(da);
        }
        return (object[])l.ToArray(typeof(object));
      }
    }

    public GridListItemLinkType Link
    {
      get { return link; }
      set
      {
        // A change is recorded in history and marks the whole project dirty; the command layer is
        // then told that the current slide changed.
        if (link != value)
        {
          History.Add(this, "Change Question Lock");
          QuizProject.MakeDirty();
          link = value;
          Command.NotifyCurrentSlideChanged();
        }
      }
    }

    public bool IsCurrentItem
    {
      get { return (Quizmaker.CurrentQuestion == this); }
      set
      {
        // Any assignment, true or false, makes this question the current one.
        Quizmaker.CurrentQuestion = this;
      }
    }

    public bool Visible
    {
      get { return visible; }
      set { visible = value; }
    }

    public void OnItemEvent(GridListItemValue val, GridListItemEvent eventType, params object[] values)
    {
      // Only value changes are handled, and the column is identified by cell reference. Points may
      // arrive as an int or a float; a float is truncated, so 7.9 becomes 7.
      if (eventType == GridListItemEvent.ValueChanged)
      {
        if (val == glivPoints)
        {
          if (val.Value is int)
            this.Points = (int)val.Value;
          else
            this.Points = (int)(float)val.Value;
        }
        else if (val == glivAttempts)
          this.Attempts = (DecisionAttempts)val.Value;
        else if (val == glivInclude)
        {
          this.Include = (bool)val.Value;
        }
      }
    }

    public IGridListItem[] GridListItems
    {
      get { return null; }
    }

    public bool IsCurrentGroup
    {
      get
      {
        return this == Quizmaker.CurrentQuestion;
      }
      set
      {
        Quizmaker.CurrentQuestion = this;
      }
    }

    public IGridListItem AddItem()
    {
      return null;
    }

    public virtual void RemoveItem(IGridListItem item)
    {
    }

    public int IncludeCount
    {
      get { return 0; }
      set { }
    }

    /// <summary>
    /// The group title maps onto the slide's own title.
    /// </summary>
    string IGridListGroup.Title
    {
      get
      {
        return base.Title;

      }
      set
      {
        base.Title = value;
      }
    }

    /// <summary>
    /// Shares the decision's shuffle flag with ShuffleAnswers.
    /// </summary>
    public bool Randomize
    {
      get { return Decision.Shuffle; }
      set { Decision.Shuffle = value; }
    }

    public Font DefaultRTFFont
    {
      get { return ThemeFonts.BodyStyle; }
    }

    public Color DefaultRTFColor
    {
      get { return Color.Black; }
    }

    public Font AlternateRTFFont
    {
      get { return null; }
    }

    public Color AlternateRTFColor
    {
      get { return Color.Black; }
    }

    public bool Expanded
    {
      get
      {
        return true;
      }
      set
      {
      }
    }

    #region Serialization

    public override void SetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.SetObjectData(info, context);
    }

    /// <summary>
    /// Each entry is matched by key. Base entries are tried first, and true means the entry was
    /// consumed. Fields are assigned directly, so restoring adds no history and does not run the
    /// LayoutMode hook.
    /// </summary>
    protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
    {
      if (base.SetObjectData(entry, c, context))
        return true;
      object o;

      if ((o = Serialization.GetValue(entry, "link")) != null)
      {
        link = (GridListItemLinkType)o;
        return true;
      }

      if (Serialization.GetBoolean(entry, c, "visible", ref visible))
        return true;
      if ((o = Serialization.GetValue(entry, "layoutmode")) != null)
      {
        layoutmode = (QuestionLayoutMode)o;
        return true;
      }
      if (Serialization.GetBoolean(entry, c, "includeinquestioncount", ref includeinquestioncount))
        return true;
      if (Serialization.GetBoolean(entry, c, "showinquizreview", ref showinquizreview))
        return true;
      if (Serialization.GetString(entry, c, "navpanetext", ref navpanetext))
        return true;

      return false;
    }

    #endregion

    public object DeepClone()
    {
      using (MemoryStream stream = new MemoryStream())
      {
        // The Clone streaming context carries no HistoryItem, so the serialization constructor
        // applies nothing onto a live question and GetRealObject keeps the new object, giving an
        // independent copy.
        BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
        formatter.Serialize(stream, this);
        stream.Seek(0, SeekOrigin.Begin);
        object item = formatter.Deserialize(stream);
        return item;
      }
    }

    /// <summary>
    /// This method is used by the serialization manager to substitute the question object for a serialization info data.
    /// We need to do this so that slide references this object instead of it's cloned info. Some serialization information
    /// is lost when using the GetObjectData method.
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public object GetRealObject(StreamingContext context)
    {
      // During undo, the deserialized object is replaced by the live question held in the history
      // item; in every other context this object is returned.
      if (context.Context is HistoryItem)
        return (context.Context as HistoryItem).Data;
      return this;
    }

    protected override void OnGuidChanged(GuidChangedEventArgs e)
    {
      // A new Guid must reach the image cells, and the thumbnail is marked dirty so that it is
      // fetched for the new Guid.
      base.OnGuidChanged(e);
      UpdateThumbGuids();
    }

    public override object Clone()
    {
      // After the base clone, the copy's cells are rebound to the copy's own Guid and its
      // thumbnail is marked dirty.
      object item = base.Clone();
      Question q = item as Question;
      if (q != null)
      {
        q.UpdateThumbGuids();
      }
      return item;
    }

    internal void UpdateThumbGuids()
    {
      glivType.SlideGuid = Guid;
      glivText.SlideGuid = Guid;
      thumbnaildirty = true;
    }

    void Shapes_ShapeRemoved(object sender, ShapeEventArgs e)
    {
      // The subclass hook runs first. Removing a non-placeholder shape that sat in a media
      // placeholder then switches the question back to Normal layout, which records history.
      this.OnShapeRemoved(e);
      if (!(e.Shape is Placeholder) && e.Shape.Placeholder != null && (e.Shape.Placeholder as Placeholder).PlaceholderType == PlaceholderType.Media)
        LayoutMode = QuestionLayoutMode.Normal;
    }

    /// <summary>
    /// No-op hook for subclasses; it runs before the media layout check.
    /// </summary>
    protected virtual void OnShapeRemoved(ShapeEventArgs e)
    { }
  }
}
