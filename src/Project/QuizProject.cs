/*
 * Adapts the generic design project to quizzes: question groups stand in for scenes, results
 * questions of pass, fail or survey type hold the finish settings, and a QuizProperties object
 * holds the title, passing score, time limit and survey flag. Results questions are found by
 * scanning every group on each access. That lookup feeds the automation properties, the
 * review-response settings, the layout use counts and publishing. When publishing,
 * GetContentObject first resets last-slide branching, then takes the base content and adds named
 * finish action groups that call one another by name, and finally adjusts frame controls from the
 * player template and properties. Serialization stores the properties object under "properties",
 * and OnDeserialization links it back to this project.
 */
using System;
using System.Collections;



using System.Data;




using System.Runtime.Serialization;
using Microsoft.Win32;

using Divelements.SandRibbon;

using Zaldaren;
using Zaldaren.Collections;
using Zaldaren.Design;
using Zaldaren.Design.Publish;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Windows.Forms;
using Zaldaren.Windows.Forms.Spelling;
using Zaldaren.Resources;
using Zaldaren.Runtime;
using Zaldaren.Runtime.Remoting;
using Zaldaren.Runtime.Serialization;
using Zaldaren.Windows;



using Zaldaren.Chico;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Publish.Services;
using Zaldaren.Drawing;
using Zaldaren.Drawing.Imaging;
using Zaldaren.Quizmaker;
using Zaldaren.Quizmaker.Commands;
using Zaldaren.Quizmaker.Forms;
using Microsoft.Win32.SafeHandles;
using Zaldaren.Design.Publish.Services.UploadService;

namespace Zaldaren.Quizmaker.Project
{
  /// <summary>
  /// Serializable through the ISerializable-style constructor and GetObjectData below; the one
  /// field this class adds, properties, is written and read there under the same name.
  /// </summary>
  [Serializable]
  public class QuizProject : Zaldaren.Design.Project, IGridListProject
  {
    /// <summary>
    /// Quiz property of this quiz project. This is an alias for ProjectFile.
    /// </summary>
    public Quiz Quiz
    {
      // Casts the base ProjectFile, so the project must be built with a Quiz; any other file type
      // makes this cast throw, while a null file gives null.
      get { return (Quiz)ProjectFile; }
    }

    /// <summary>
    /// Question groups of this quiz project. This is an alias for Scenes.
    /// </summary>
    public QuestionGroups QuestionGroups
    {
      // CreateScenesInstance below returns a QuestionGroups bound to this project, which is the
      // instance this cast expects to find in Scenes.
      get { return (QuestionGroups)Scenes; }
    }

    #region Feature Support


    /// <summary>
    /// Checks to see if the specific feature is supported.
    /// </summary>
    /// <param name="feature">Feature to check.</param>
    /// <returns>true if feature is supported, otherwise false.</returns>
    public override bool  Supports(ProjectFeature feature)
    {
      // None is never supported, Audacity is turned off while the static
      // Quizmaker.Quiz.InDialogMode is set, and every other feature is reported as supported.
      switch (feature)
      {
        case ProjectFeature.None:
          return false;
        case ProjectFeature.Audacity:
          return !Quizmaker.Quiz.InDialogMode;                      
        default:
          return true;
      }
    }

    #endregion Feature Support

    #region Spell Checker

    /// <summary>
    /// After the base handling, makes the question that owns the misspelled item current, then runs
    /// the EditQuestion command with the context and event args. A shape selects its own slide, and
    /// an answer selects the slide of its decision when that decision is a DecisionBase. If the
    /// owning slide is not a Question, CurrentQuestion becomes null; for any other context it is
    /// left unchanged.
    /// </summary>
    public override void SpellingLinkClicked(object context, SpellingLinkClickedEventArgs e)
    {
      base.SpellingLinkClicked(context, e);

      if (context is Shape)
      {
        Shape s = context as Shape;
        Quizmaker.CurrentQuestion = s.Slide as Question;
      }
      else if (context is Answer)
      {
        Answer a = context as Answer;
        DecisionBase db = a.Decision as DecisionBase;
        if (db != null)
        {
          Quizmaker.CurrentQuestion = db.Slide as Question;
        }
      }

      Zaldaren.Quizmaker.Commands.Command.EditQuestion.Execute(new object[] { context, e });     
    }

    /// <summary>
    /// Appends the quiz title as one more spelling block after the base blocks. The link text is
    /// what the checker shows for it, and the two handlers let a click open the properties dialog
    /// and a correction write back to Title.
    /// </summary>
    protected override void AddBlocksToSpellCheck(BlockCollection blocks)
    {
      base.AddBlocksToSpellCheck(blocks);

      StringTextBlock titleBlock = new StringTextBlock(Title);
      titleBlock.Link = "Quiz Title - Click here to go to this spelling mistake.";
      titleBlock.OnLinkClicked += new SpellingLinkClickedEventHandler(titleBlock_OnLinkClicked);
      titleBlock.OnChanged += new EventHandler(titleBlock_OnChanged);
      blocks.Add(titleBlock);
    }

    /// <summary>
    /// Opens the quiz properties dialog with index 0 passed by reference. Only when the dialog
    /// returns true is the block refreshed from the possibly edited Title and a recheck requested,
    /// so the checker works on the new text instead of the stale one.
    /// </summary>
    void titleBlock_OnLinkClicked(object sender, SpellingLinkClickedEventArgs e)
    {
      PropertiesDialog dlg = new PropertiesDialog();
      int index = 0;
      if (dlg.ShowPropertiesDialog(Quiz, ref index, e))
      {
        StringTextBlock stb = sender as StringTextBlock;
        if (stb != null)
        {
          stb.TextToSpellCheck = this.Title;
          e.Recheck = true;
        }
      }
    }

    /// <summary>
    /// Writes a correction made in the spell checker back to Title, which stores it in
    /// Properties.Title.
    /// </summary>
    void titleBlock_OnChanged(object sender, EventArgs e)
    {
      StringTextBlock stb = sender as StringTextBlock;
      if (stb != null)
      {
        Title = stb.TextToSpellCheck;
      }
    }

    #endregion Spell Checker


    /// <summary>
    /// Cancels publishing when the project has three or fewer slides, but only while the current
    /// question group is not the results group. With the results group current, e.Cancel keeps
    /// whatever value it had. Example: a SlideCount of 3 cancels, and 4 lets publishing go ahead.
    /// </summary>
    public override void OnPublish(Zaldaren.Design.Publish.CancelPublishEventArgs e)
    {
      if (Quizmaker.CurrentQuestionGroup != ResultsQuestionGroup)
      {
        e.Cancel = SlideCount <= 3;
      }
    }

    #region Public Properties / Methods
   
    /// <summary>
    /// Gets or sets the primary scene.
    /// </summary>
    public override Scene Primary
    {
      // Returns the first scene, in collection order, that has at least one slide, or null when
      // every scene is empty. The setter passes the value to the base, and this getter does not
      // read it back.
      get
      {
        foreach (Scene s in Scenes)
        {
          if (s.Slides.Count > 0)
          {
            return s;
          }
        }
        return null;        
      }
      set
      {
        base.Primary = value;
      }
    }

    /// <summary>
    /// Gets or sets the title of this project. 
    /// This is an alias for properties.Title.
    /// </summary>
    public override string Title
    {
      get { return Properties.Title; }
      set { Properties.Title = value; }
    }
    /// <summary>
    /// Players are built from the default template for QMPlayerTemplate. GetContentObject later
    /// casts PlayerTemplate to QMPlayerTemplate to read its display options, so the two must stay
    /// in step.
    /// </summary>
    protected override Zaldaren.Design.Publish.Player.PlayerTemplate CreatePlayerTemplateInstance()
    {
      return PlayerTemplate.GetDefaultTemplate(typeof(QMPlayerTemplate));
    }

    #endregion Public Properties / Methods

    #region Content Overrides
    /// <summary>
    /// Adding a decision to a placeholder has no effect in a quiz project.
    /// </summary>
    public override void AddDecision(Placeholder placeHolder)
    {
    }

    public override void AddContent(Placeholder placeHolder, PlaceholderType placeHolderType)
    {
      base.AddContent(placeHolder, placeHolderType);
    }

    /// <summary>
    /// Reports that no content can be added to any placeholder, whatever the placeholder or content
    /// type.
    /// </summary>
    public override bool CanAddContent(Placeholder placeHolder, PlaceholderType placeHolderType)
    {
      return false;
    }
    #endregion Content Overrides

    #region Overrides

    /// <summary>
    /// Creates the project's scene collection as a QuestionGroups bound to this project; the
    /// QuestionGroups property relies on this type.
    /// </summary>
    protected override Scenes CreateScenesInstance()
    {
      return new QuestionGroups(this);
    }

    /// <summary>
    /// After the base fills props, writes the finish actions for automation. A survey with a survey
    /// results question sets pass_action, and upass for a URL. Otherwise, when both pass and fail
    /// results questions exist, it sets pass_action and upass plus fail_action and ufail. Each
    /// value goes into props and also into Automation.Current when an automation session exists.
    /// </summary>
    public override void SetAutomationProperties(Hashtable props)
    {
      base.SetAutomationProperties(props);
      // A survey without a survey results question falls through to the pass/fail check below, and
      // without both of those nothing is written beyond the base values.
      if (Properties.IsSurvey && ResultsQuestionSurvey != null)
      {
        ResultsDecision rsd = ResultsQuestionSurvey.Decision as ResultsDecision;

        // closeWindow maps to "close"; any other finish action maps to "openurl", with FinishUrl
        // as the pass URL.
        if (rsd.ResultFinishAction == ResultFinishAction.closeWindow)
        {
          if (Automation.Current != null)
          {
            Automation.Current.PassAction = "close";
          }

          props["pass_action"] = "close";
        }
        else
        {
          if (Automation.Current != null)
          {
            Automation.Current.PassAction = "openurl";
            Automation.Current.UrlPass = rsd.FinishUrl;
          }

          props["pass_action"] = "openurl";
          props["upass"] = rsd.FinishUrl;
        }

      }
      else if (ResultsQuestionPass != null &&
               ResultsQuestionFail != null)
      {
        ResultsDecision rsd = ResultsQuestionPass.Decision as ResultsDecision;

        if (rsd.ResultFinishAction == ResultFinishAction.closeWindow)
        {
          if (Automation.Current != null)
          {
            Automation.Current.PassAction = "close";
          }

          props["pass_action"] = "close";
        }
        else
        {
          if (Automation.Current != null)
          {
            Automation.Current.PassAction = "openurl";
            Automation.Current.UrlPass = rsd.FinishUrl;
          }

          props["pass_action"] = "openurl";
          props["upass"] = rsd.FinishUrl;
        }

        // The fail results question goes through the same mapping, writing fail_action, ufail and
        // UrlFail instead of the pass entries.
        rsd = ResultsQuestionFail.Decision as ResultsDecision;

        if (rsd.ResultFinishAction == ResultFinishAction.closeWindow)
        {
          if (Automation.Current != null)
          {
            Automation.Current.FailAction = "close";
          }

          props["fail_action"] = "close";
        }
        else
        {
          if (Automation.Current != null)
          {
            Automation.Current.FailAction = "openurl";
            Automation.Current.UrlFail = rsd.FinishUrl;
          }

          props["fail_action"] = "openurl";
          props["ufail"] = rsd.FinishUrl;
        }
      }
     
    }


    /// <summary>
    /// For a purge, subtracts one from the base count for each results question that uses the
    /// layout. It compares the master slide when the layout is a MasterSlide and the slide layout
    /// otherwise. Example: a base count of 3 with one results question on that layout gives 2.
    /// Other reasons return the base count unchanged.
    /// </summary>
    protected override int GetLayoutUseCount(BaseLayout layout, UseCountReason reason)
    {
      int count = base.GetLayoutUseCount(layout, reason);

      if (reason == UseCountReason.Purge)
      {
        // We don't count any results slides since they don't count towards the total lesson
        // scene count.
        QuestionGroup resultsGroup = ResultsQuestionGroup;
        // ResultsQuestionGroup is the scene of the pass results question, so this path expects
        // that question to exist.
        foreach (Question q in resultsGroup.Questions)
        {
          if (layout is MasterSlide)
          {
            if (q.MasterSlide == layout)
            {
              count = count - 1;
            }
          }
          else
          {
            if (q.Layout == layout)
            {
              count = count - 1;
            }
          }
        }
      }
      return count;
    }
    #endregion Overrides

    #region Publish Overrides
    public override bool ShowReviewResponsesWhenPassed
    {
      get
      {
        // Uses the pass results question's own ShowReviewResponses when that question and its
        // ResultsDecision both exist; otherwise the base setting applies.
        ResultsQuestion rqpass = ResultsQuestionPass;
        if (rqpass != null)
        {
          ResultsDecision rdpass = rqpass.Decision as ResultsDecision;
          if (rdpass != null)
          {
            return rdpass.ShowReviewResponses;
          }
        }
        return base.ShowReviewResponsesWhenPassed;
      }
    }

    public override bool ShowReviewResponsesWhenFailed
    {
      get
      {
        // Same rule as the passed case, read from the fail results question.
        ResultsQuestion rqfail = ResultsQuestionFail;
        if (rqfail != null)
        {
          ResultsDecision rdfail = rqfail.Decision as ResultsDecision;
          if (rdfail != null)
          {
            return rdfail.ShowReviewResponses;
          }
        }
        return base.ShowReviewResponsesWhenFailed;
      }
    }

    /// <summary>
    /// Publishing reads quiz data from the QuizProperties object.
    /// </summary>
    public override IQuizData QuizData
    {
      get { return Properties; }

    }
    #endregion Publish Overrides

    #region Constructor
    /// <summary>
    /// Initializes the quiz project.
    /// </summary>
    /// <param name="quiz">Quiz containing this project.</param>
    public QuizProject(Quiz quiz)
      : base(quiz)
    {

      // Created only for a new project; the deserialization constructor reads this field from the
      // stream instead.
      properties = new QuizProperties(this);
    }
    #endregion Constructor

    #region Helper Methods
    /// <summary>
    /// Gets a value indicating that this project contains graded questions
    /// or surveys.
    /// </summary>
    public bool ContainsGradedQuestions
    {
      get
      {
        // Returns true as soon as any question that is not a results question is also not a
        // survey. A missing group collection, or a project of only survey and results questions,
        // gives false.
        if (this.QuestionGroups == null)
        {
          return false;
        }
        foreach (QuestionGroup g in this.QuestionGroups)
        {
          foreach (Question q in g.Questions)
          {
            if (!(q is ResultsQuestion) && !q.IsSurvey)
            {
              return true;
            }
          }
        }
        return false;
      }
    }

    public int QuestionCount
    {
      get
      {
        // Counts every non-results question in every group, ignoring each group's IncludeCount.
        int retval = 0;
        foreach (QuestionGroup g in this.QuestionGroups)
        {
          foreach (Question q in g.Questions)
          {
            if (!(q is ResultsQuestion))
            {
              retval++;
            }
          }
        }
        return retval;
      }
    }

    /// <summary>
    /// Gets the last question on the last slide that is not the results question
    /// group.
    /// </summary>
    public Question LastQuestion
    {
      get
      {
        // Walks all scenes but skips the last one by index, which the summary treats as the
        // results group. It keeps the final slide of the last non-empty scene seen. Example:
        // scenes A with 2 slides, B with none, then results give A's second slide. The result is
        // null if no earlier scene has slides or that slide is not a Question.
        Slide s = null;
        foreach (Scene group in Scenes)
        {
          if (group.Slides.Count > 0 && group.Index != Scenes.Count - 1)
          {
            s = group.Slides[group.Slides.Count - 1];
          }
        }

        return s as Question;
      }
    }

    /// <summary>
    /// Gets the total number of questions in this quiz that
    /// will be published.
    /// </summary>
    public int PublishQuestionCount
    {
      get
      {
        // Gives the same total as QuestionCount, summed group by group through
        // PublishQuestionCountInGroup.
        int count = 0;
        foreach (QuestionGroup g in QuestionGroups)
        {
          count += PublishQuestionCountInGroup(g);
        }

        return count;
      }
    }

    private static int PublishQuestionCountInGroup(QuestionGroup g)
    {
      int count = 0;
      foreach (Question q in g.Questions)
      {
        if (!(q is ResultsQuestion))
        {
          count++;
        }
      }

      return count;
    }

    /// <summary>
    /// Gets the total number of questions that can be 
    /// displayed during a published quiz.
    /// </summary>
    public int PublishQuestionDisplayedCount
    {
      get
      {
        // Caps the displayed count at the number of real questions. Example: one group with
        // IncludeCount 10 but only 6 questions gives min(10, 6) = 6.
        return Math.Min(QuestionDisplayedCount, PublishQuestionCount);
      }
    }

    /// <summary>
    /// Gets the total number of questions that can be 
    /// displayed during the quiz.
    /// </summary>
    public int QuestionDisplayedCount
    {
      get
      {
        // For each group other than the results group, adds its IncludeCount, or its full question
        // count when IncludeCount is negative. Example: 5 questions with IncludeCount -1 plus 8
        // questions with IncludeCount 3 gives 5 + 3 = 8. The results group is matched by
        // reference.
        int count = 0;
        QuestionGroup resultsGroup = ResultsQuestionGroup;
        foreach (QuestionGroup g in QuestionGroups)
        {
          if (g != resultsGroup)
          {
            if (g.IncludeCount < 0)
            {
              count += g.Questions.Count;
            }
            else
            {
              count += g.IncludeCount;
            }
          }
        }
        return count;
      }
    }
    #endregion Public Properties

    #region Results Specific Information
    /// <summary>
    /// Returns the first results question, in group then question order, whose ResultsDecision has
    /// the given type. Questions without a decision are skipped, and the result is null when there
    /// are no groups or no match.
    /// </summary>
    private ResultsQuestion GetResultQuestionOfType(ResultQuestionType type)
    {
      if (this.QuestionGroups == null)
      {
        return null;
      }
      foreach (QuestionGroup g in this.QuestionGroups)
      {
        foreach (Question q in g.Questions)
        {
          if (q is ResultsQuestion && q.Decision != null)
          {
            if ((q.Decision as ResultsDecision).ResultQuestionType == type)
            {
              return (ResultsQuestion)q;
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Gets the results group.
    /// </summary>
    public QuestionGroup ResultsQuestionGroup
    {
      get
      {
        // Found through the scene of the pass results question rather than by any flag on the
        // group.
        return ResultsQuestionPass.Scene as QuestionGroup;
      }
    }

    public ResultsQuestion ResultsQuestionPass
    {
      get
      {
        return GetResultQuestionOfType(ResultQuestionType.pass);
      }
    }

    public ResultsQuestion ResultsQuestionFail
    {
      get
      {
        return GetResultQuestionOfType(ResultQuestionType.fail);
      }
    }

    public ResultsQuestion ResultsQuestionSurvey
    {
      get
      {
        return GetResultQuestionOfType(ResultQuestionType.survey);
      }
    }


    #endregion Results Specific Information

    #region Properties
    /// <summary>
    /// Holds the quiz-level settings. It is created with this project in the constructor and linked
    /// to it again in OnDeserialization.
    /// </summary>
    private QuizProperties properties = null;
    /// <summary>
    /// QuizProperties property of this quiz project.
    /// </summary>
    public QuizProperties Properties
    {
      get { return properties; }
    }

    /// <summary>
    /// Gets a value indicating if this should be published as a survey?
    /// </summary>
    public bool PublishAsSurvey
    {
      get
      {
        return Properties.IsSurvey;
      }
    }

    /// <summary>
    /// Restores properties from the "properties" entry that GetObjectData writes; the key must
    /// match in both places.
    /// </summary>
    protected QuizProject(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      properties = (QuizProperties)Serialization.GetValue(info, "properties", typeof(QuizProperties));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("properties", properties);
    }

    /// <summary>
    /// Links the restored properties to this project after the whole graph is deserialized; a
    /// stream without properties leaves the field null.
    /// </summary>
    public override void OnDeserialization(object sender)
    {
      base.OnDeserialization(sender);

      if (properties != null)
      {
        properties.Project = this;
      }
    }
    #endregion Properties

    #region Dispose
    /// <summary>
    /// Releases managed and unmanaged resources.
    /// </summary>
    /// <param name="disposing">State determining if Dispose has been called.</param>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
    #endregion Dispose     

    #region Implementation of IGridListProject
    /// <summary>
    /// Lists the groups whose IsResultsGroup flag is false, in collection order, as a QuestionGroup
    /// array. Returns null when there is no group collection.
    /// </summary>
    public IGridListGroup[] GridListGroups
    {
      get
      {
        if (this.QuestionGroups != null)
        {
          System.Collections.ArrayList listGroups = new ArrayList();
          foreach (QuestionGroup qGroup in this.QuestionGroups)
          {
            if (!qGroup.IsResultsGroup)
            {
              listGroups.Add(qGroup);
            }
          }
          return (QuestionGroup[])listGroups.ToArray(typeof(QuestionGroup));
        }
        return null;
      }
    }
    #endregion Implementation of IGridListProject

    /// <summary>
    /// Sets the go-to-end override on every branch of the last question: correct, incorrect and
    /// each button choice. It clears the override on all other slides, so a slide that was last
    /// before no longer keeps it.
    /// </summary>
    private void FixUpLastSlideBranching()
    {
      // LastQuestion is read through the quiz's project reference. A null result matches no slide,
      // so every override is cleared.
      Slide lastSlide = this.Quiz.Quizproject.LastQuestion;
      foreach (Scene group in this.Scenes)
      {
        foreach (Slide qSlide in group.Slides)
        {
          // On the last slide, fix the branch so that the last branch always
          // goes to the end.
          bool outOfBounds = qSlide == lastSlide;
          IDecision qSlideDecision = qSlide.Decision;
          if (qSlideDecision != null)
          {
            // this applies to true/false, multiple choice, and multiple choice multiple answer
            // decision types
            qSlideDecision.CorrectFeedbackBranch.OverrideGotoEnd = outOfBounds;
            qSlideDecision.IncorrectFeedbackBranch.OverrideGotoEnd = outOfBounds;

            foreach (IChoice choice in qSlideDecision.Choices)
            {
              ButtonBase b = choice as ButtonBase;
              if (b != null)
              {
                b.Branch.OverrideGotoEnd = outOfBounds;
              }
            }
          } // if (qSlideDecision != null)
        } // foreach (Slide qSlide in group.Slides)
      } // foreach (Scene group in this.Scenes)
    }

    /// <summary>
    /// Only a publish carrying the Publish flag fixes last-slide branching. This happens before the
    /// base builds the content, so the branch overrides reach the output.
    /// </summary>
    public override ccContent GetContentObject(IPublishService service)
    {
      if ((service.PublishType & PublishType.Publish) != 0)
      {
        FixUpLastSlideBranching();
      }

      ccContent play = base.GetContentObject(service);

      // Finish Actions
      play.ResultInfo = new ccResultInfo();

      // HasBranching is read here and used after the finish groups are built, to put an
      // interaction evaluation first in the last of them.
      bool btg = HasBranching;
      bool bSCORM = (service.PublishType & PublishType.SCORM) != 0;
      bool bLMS = (service.PublishType & PublishType.LMS) != 0;
      // Pro preview means a Preview publish for an LMS that is not SCORM. In that case each
      // completion condition below is ORed with the ShowPreviewComplete variable being true.
      bool bProPreview = (service.PublishType & PublishType.Preview) != 0 && bLMS != false && bSCORM == false;

      if (play.ActionGroups == null)
      {
        play.ActionGroups = new ArrayList();
      }

      // _FinishActions is always added. The branches below fill it with calls to the groups built
      // after it, which are referenced by name through ObjRef, so the names must match exactly.
      ccActionGroup group = new ccActionGroup();
      group.Name = "_FinishActions";
      play.ActionGroups.Add(group);

      if (this.PublishAsSurvey && this.ResultsQuestionSurvey != null)
      {
        #region LMS Survey Completion Events

        // LMS completion
        if (this.ResultsQuestionSurvey.DisplaySlide)
        {
          // The pass slide id is set only when the survey results slide is displayed. When it is
          // not, _SummaryActions runs _FinishActions directly.
          play.ResultInfo.PassSlideId = ((IPublishSlide)this.ResultsQuestionSurvey).Id;
        }

        ccAction action = new ccActExeActionGroup();
        ((ccActExeActionGroup)action).ObjRef = "_PassFinishActions";
        group.Actions.Add(action);

        group = new ccActionGroup();
        group.Name = "_PassFinishActions";
        group.Actions = new ArrayList();

        // The survey finish closes the player for closeWindow and otherwise opens the decision's
        // FinishUrl.
        ResultsDecision decision = this.ResultsQuestionSurvey.Decision as ResultsDecision;
        if (decision.ResultFinishAction == ResultFinishAction.closeWindow)
        {
          group.Actions.Add(new ccActClosePlayer());
        }
        else
        {
          ccActOpenUrl urlAction = new ccActOpenUrl();
          urlAction.Url = decision.FinishUrl;
          group.Actions.Add(urlAction);
        }

        play.ActionGroups.Add(group);

        group = new ccActionGroup();
        group.Name = "_SummaryActions";
        group.Actions = new ArrayList();

        if (this.ResultsQuestionSurvey.DisplaySlide)
        {
          action = new ccActGotoAndPlay();
          ((ccActGotoAndPlay)action).ObjRef = play.ResultInfo.PassSlideId;
        }
        else
        {
          action = new ccActExeActionGroup();
          ((ccActExeActionGroup)action).ObjRef = "_FinishActions";
        }

        group.Actions.Add(action);
        play.ActionGroups.Add(group);
        #endregion LMS Survey Completion Events
      } // if (this.ResultsQuestionSurvey != null)
      else if (this.ResultsQuestionPass != null &&
               this.ResultsQuestionFail != null)
      {
        #region LMS Pass/Fail Completion Events

        // LMS pass/fail
        if (this.ResultsQuestionPass.DisplaySlide)
        {
          play.ResultInfo.PassSlideId = ((IPublishSlide)this.ResultsQuestionPass).Id;
        }
        if (this.ResultsQuestionFail.DisplaySlide)
        {
          play.ResultInfo.FailSlideId = ((IPublishSlide)this.ResultsQuestionFail).Id;
        }


        // _FinishActions gets two conditional calls. _PassFinishActions is tied to comparing
        // _CompletionResult with _PassStatus, and _FailFinishActions to comparing it with
        // _FailStatus.
        if (group.Actions == null)
        {
          group.Actions = new ArrayList();
        }
        ccAction a = new ccActExeActionGroup();
        ((ccActExeActionGroup)a).ObjRef = "_PassFinishActions";

        a.Condition = new ccCondition();

        ccCompare comp = new ccCompare();
        comp.ValueA = "_CompletionResult";
        comp.TypeA = Zaldaren.Chico.ValueType.Variable;
        comp.ValueB = "_PassStatus";
        comp.TypeB = Zaldaren.Chico.ValueType.Variable;
        if (!bProPreview)
        {
          a.Condition.Statement = comp;
        }
        else
        {
          ccCondOr or = new ccCondOr();
          or.Statements.Add(comp);
          or.Statements.Add(service.CreateVariableCondition("ShowPreviewComplete", true).Statement);
          a.Condition.Statement = or;
        }

        group.Actions.Add(a);

        a = new ccActExeActionGroup();
        ((ccActExeActionGroup)a).ObjRef = "_FailFinishActions";

        a.Condition = new ccCondition();

        comp = new ccCompare();
        comp.ValueA = "_CompletionResult";
        comp.TypeA = Zaldaren.Chico.ValueType.Variable;
        comp.ValueB = "_FailStatus";
        comp.TypeB = Zaldaren.Chico.ValueType.Variable;

        // The action is added before its condition statement is assigned. The list holds the same
        // object, so the statement set next still applies.
        group.Actions.Add(a);
        if (!bProPreview)
        {
          a.Condition.Statement = comp;
        }
        else
        {
          ccCondOr or = new ccCondOr();
          or.Statements.Add(comp);
          or.Statements.Add(service.CreateVariableCondition("ShowPreviewComplete", true).Statement);
          a.Condition.Statement = or;
        }


        // _PassFinishActions closes the player or opens the pass decision's FinishUrl.
        group = new ccActionGroup();
        group.Name = "_PassFinishActions";
        group.Actions = new ArrayList();

        ResultsDecision passDecision = this.ResultsQuestionPass.Decision as ResultsDecision;
        if (passDecision.ResultFinishAction == ResultFinishAction.closeWindow)
        {
          group.Actions.Add(new ccActClosePlayer());
        }
        else
        {
          ccActOpenUrl urlAction = new ccActOpenUrl();
          urlAction.Url = passDecision.FinishUrl;

          group.Actions.Add(urlAction);
        }
        play.ActionGroups.Add(group);

        // _FailFinishActions runs ccActContainerPrev first, then closes the player or opens the
        // fail decision's FinishUrl.
        group = new ccActionGroup();
        group.Name = "_FailFinishActions";
        group.Actions = new ArrayList();
        group.Actions.Add(new ccActContainerPrev());

        ResultsDecision failDecision = this.ResultsQuestionFail.Decision as ResultsDecision;
        if (failDecision.ResultFinishAction == ResultFinishAction.closeWindow)
        {
          group.Actions.Add(new ccActClosePlayer());
        }
        else
        {
          ccActOpenUrl urlAction = new ccActOpenUrl();
          urlAction.Url = failDecision.FinishUrl;

          group.Actions.Add(urlAction);
        }
        play.ActionGroups.Add(group);

        // _SummaryActions holds one conditional action per outcome. It goes to that outcome's
        // results slide when the slide is displayed, and otherwise runs _FinishActions. The
        // outcome is chosen by the same comparisons as above.
        group = new ccActionGroup();
        group.Name = "_SummaryActions";
        group.Actions = new ArrayList();

        if (this.ResultsQuestionPass.DisplaySlide)
        {
          a = new ccActGotoAndPlay();
          ((ccActGotoAndPlay)a).ObjRef = play.ResultInfo.PassSlideId;
        }
        else
        {
          a = new ccActExeActionGroup();
          ((ccActExeActionGroup)a).ObjRef = "_FinishActions";
        }

        a.Condition = new ccCondition();
        comp = new ccCompare();
        comp.ValueA = "_CompletionResult";
        comp.TypeA = Zaldaren.Chico.ValueType.Variable;
        comp.ValueB = "_PassStatus";
        comp.TypeB = Zaldaren.Chico.ValueType.Variable;
        if (!bProPreview)
        {
          a.Condition.Statement = comp;
        }
        else
        {
          ccCondOr or = new ccCondOr();
          or.Statements.Add(comp);
          or.Statements.Add(service.CreateVariableCondition("ShowPreviewComplete", true).Statement);
          a.Condition.Statement = or;
        }
        group.Actions.Add(a);


        if (this.ResultsQuestionFail.DisplaySlide)
        {
          a = new ccActGotoAndPlay();
          ((ccActGotoAndPlay)a).ObjRef = play.ResultInfo.FailSlideId;
        }
        else
        {
          a = new ccActExeActionGroup();
           ((ccActExeActionGroup)a).ObjRef = "_FinishActions";
        }

        a.Condition = new ccCondition();
        comp = new ccCompare();
        comp.ValueA = "_CompletionResult";
        comp.TypeA = Zaldaren.Chico.ValueType.Variable;
        comp.ValueB = "_FailStatus";
        comp.TypeB = Zaldaren.Chico.ValueType.Variable;
        if (!bProPreview)
        {
          a.Condition.Statement = comp;
        }
        else
        {
          ccCondOr or = new ccCondOr();
          or.Statements.Add(comp);
          or.Statements.Add(service.CreateVariableCondition("ShowPreviewComplete", true).Statement);
          a.Condition.Statement = or;
        }
        group.Actions.Add(a);
        play.ActionGroups.Add(group);
        #endregion LMS Pass/Fail Completion Events
      } // if (this.ResultsQuestionPass != null && this.ResultsQuestionFail != null)


      // The insert goes into the last group built. That is _SummaryActions when a survey or a
      // pass/fail pair exists, and _FinishActions otherwise.
      if (btg)
      {
        #region Evaluate Interactions
        ccActEvalCompletedInteraction actEvalInteraction = new ccActEvalCompletedInteraction();

        group.Actions.Insert(0, actEvalInteraction);
        #endregion Evaluate Interactions
      }

      // The pass percentage comes from the quiz properties; the pass and fail status values come
      // from the base publish settings.
      play.ResultInfo.PassPercent = properties.PassingScore;
      play.ResultInfo.PassStatus = base.PublishSetting.PassStatus;
      play.ResultInfo.FailStatus = base.PublishSetting.FailStatus;

      // Frame controls are adjusted from the QM template. The cast expects the QMPlayerTemplate
      // that CreatePlayerTemplateInstance supplies.
      QMPlayerTemplate qmPlayerTemplate = base.PlayerTemplate as QMPlayerTemplate;
      ccQuestionNumber qNumber = null;
      foreach (ccFrameControl fc in play.Display.Frame.Controls)
      {
        // A time limit gets the configured duration, or is disabled when the quiz has none.
        if (fc is ccTimelimit)
        {
          ccTimelimit timeLimit = fc as ccTimelimit;
          if (Properties.HasTimeLimit)
          {
            timeLimit.Duration = Properties.TimeLimit;
          }
          else
          {
            timeLimit.Enabled = false;
          }
        }
        else if (fc is ccQuestionPoints)
        {
          // Points and the cumulative score are hidden when the template turns them off, and for
          // every survey.
          if (!qmPlayerTemplate.DisplayQuestionPointValue ||
               this.PublishAsSurvey)
          {
            fc.Enabled = false;
          }
        }
        else if (fc is ccCumulativeScore)
        {
          if (!qmPlayerTemplate.DisplayQuestionCumulativeScore ||
               this.PublishAsSurvey)
          {
            fc.Enabled = false;
          }
        }
        else if (fc is ccReviewQuiz)
        {
          // For surveys, the review controls take their survey wording from the template.
          if (this.PublishAsSurvey)
          {
            fc.Text = qmPlayerTemplate.GetTemplateString(PlayerTemplateStrings.ReviewQuizSurvey);
          }
        }
        else if (fc is ccReviewText)
        {
          if (this.PublishAsSurvey)
          {
            fc.Text = qmPlayerTemplate.GetTemplateString(PlayerTemplateStrings.ReviewTextSurvey);
          }
        }
        else if (fc is ccEmailResults)
        {
          ccEmailResults emailResults = fc as ccEmailResults;
          // Surveys send results to the survey decision's address. Otherwise the pass and fail
          // addresses each come from their own results question, and only when that question and
          // its ResultsDecision exist.
          if (this.PublishAsSurvey)
          {
            ResultsQuestion question = this.ResultsQuestionSurvey;
            if (question != null)
            {
              ResultsDecision decision = question.Decision as ResultsDecision;
              if (decision != null)
              {
                emailResults.PassAddress = decision.EmailAddress;
              }
            }
          }
          else
          {
            ResultsQuestion resultsQuestion = this.ResultsQuestionPass;
            if (resultsQuestion != null)
            {
              ResultsDecision passResultsDecision;
              if ((passResultsDecision = resultsQuestion.Decision as ResultsDecision) != null)
              {
                emailResults.PassAddress = passResultsDecision.EmailAddress;
              }
            }
            resultsQuestion = this.ResultsQuestionFail;
            if (resultsQuestion != null)
            {
              ResultsDecision failResultsDecision;
              if ((failResultsDecision = resultsQuestion.Decision as ResultsDecision) != null)
              {
                emailResults.FailAddress = failResultsDecision.EmailAddress;
              }
            }
          }
        }
        else if (fc is ccNavPane)
        {
          // Builds the numbering text from template labels and the &_CurNavIndex; and &_NavCount;
          // placeholders. Example: with labels "Question" and "of", questionXofY gives "Question
          // &_CurNavIndex; of &_NavCount;", while none uses the Information string.
          string qFormat = string.Empty;
          switch (qmPlayerTemplate.QuestionNumberingStyle)
          {
            case QuestionNumberingStyle.none:
              qFormat = (((QMPlayerTemplate)qmPlayerTemplate).GetTemplateString(PlayerTemplateStrings.Information));
              break;
            case QuestionNumberingStyle.questionX:
              qFormat = ((QMPlayerTemplate)qmPlayerTemplate).GetTemplateString(PlayerTemplateStrings.QuestionLabel) + " &_CurNavIndex;";
              break;
            case QuestionNumberingStyle.questionXofY:
              qFormat = ((QMPlayerTemplate)qmPlayerTemplate).GetTemplateString(PlayerTemplateStrings.QuestionLabel) + " &_CurNavIndex; ";
              qFormat = qFormat + ((QMPlayerTemplate)qmPlayerTemplate).GetTemplateString(PlayerTemplateStrings.OfLabel) + " &_NavCount;";
              break;
            case QuestionNumberingStyle.X:
              qFormat = "&_CurNavIndex;";
              break;
            case QuestionNumberingStyle.XofY:
              qFormat = "&_CurNavIndex; ";
              qFormat = qFormat + ((QMPlayerTemplate)qmPlayerTemplate).GetTemplateString(PlayerTemplateStrings.OfLabel) + " &_NavCount;";
              break;
          }

          // With the nav panel shown, sets its text, points, icons and blank-slide label, and
          // hides both point displays for surveys.
          if (qmPlayerTemplate.DisplayNavPanel)
          {
            ccNavPane npane = fc as ccNavPane;
            npane.PointsAwarded.Enabled = qmPlayerTemplate.DisplayNavPanelPointsAwarded;
            npane.QuestionPoints.Enabled = qmPlayerTemplate.DisplayNavPanelPointValue;
            npane.Text = qFormat;
            if (!qmPlayerTemplate.DisplayNavPanelIcons)
            {
              npane.Icons.Enabled = false;
            }

            if (this.PublishAsSurvey)
            {
              npane.QuestionPoints.Enabled = false;
              npane.PointsAwarded.Enabled = false;
            }
            npane.BlankSlideText = (((QMPlayerTemplate)qmPlayerTemplate).GetTemplateString(PlayerTemplateStrings.QuestionLabel));
          }
          else
          {
            // Without the panel, the pane is disabled. Unless numbering is none, a separate
            // ccQuestionNumber carries the same format and is added after the loop instead of
            // while Controls is being enumerated.
            fc.Enabled = false;
            if (qmPlayerTemplate.QuestionNumberingStyle != QuestionNumberingStyle.none)
            {
              qNumber = new ccQuestionNumber(true, qFormat);
            }
          }
        }
      } // foreach (ccFrameControl fc in play.Display.Frame.Controls)

      if (qNumber != null)
      {
        play.Display.Frame.Controls.Add(qNumber);
      }

      // Clears only the published title when the template hides it; the project Title is not
      // changed.
      if (!qmPlayerTemplate.DisplayQuizTitle)
      {
        play.Title = string.Empty;
      }

      return play;
    }
  }
}
