/*
 * Holds a question's interaction on a slide: a title box with the question text, the choices as
 * child shapes, and the settings for scoring, attempts, shuffling and feedback. The decision
 * refers to its title box and choices only by Guid and looks them up among its child shapes when
 * asked, while the choice control type decides which control class CreateChoice makes. Changing
 * between incompatible control types rebuilds the choices and carries their text and answer
 * settings over. Publishing turns the decision into a ccInteraction with one ccResponse per choice
 * and adds a submit-button action to the slide's entry event.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using Zaldaren.Chico;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Design.Triggers;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// The model of a question's interaction: the title box with the question text, the choices
    /// (child shapes made for the decision's choice and control type), the scoring and the
    /// feedback. The kinds of question derive from it.
    /// </summary>
    [Serializable]
    public class DecisionBase : Shape, IDecision
    {
        /// <summary>
        /// Empty means there is no title box, and TitleBox then returns null.
        /// </summary>
        protected Guid textboxguid = Guid.Empty;
        /// <summary>
        /// Guids of the child shapes that are choices; ChoiceCollection is built over this list,
        /// and OnChildRemoved drops a guid when its shape is removed.
        /// </summary>
        private ArrayList choiceguids = new ArrayList();
        private string typename = string.Empty;
        private DecisionType type = DecisionType.Quiz;
        private ChoiceType choicetype = ChoiceType.Text;
        private ChoiceControlType choicecontroltype = ChoiceControlType.RadioButton;
        /// <summary>
        /// By default between 1 and 10 choices are allowed; a MaxChoices of 0 also makes Validate
        /// pass at once and disables the submit button.
        /// </summary>
        private int minchoices = 1;
        private int maxchoices = 10;
        private int points = 10;
        private int defaultpoints = 10;
        private DecisionAttempts attempts = DecisionAttempts.One;
        private FeedbackType feedbacktype = FeedbackType.Correctness;
        /// <summary>
        /// Combined with |, so several feedback types can be offered at the same time.
        /// </summary>
        private FeedbackType supportedfeedbacktypes = FeedbackType.Correctness | FeedbackType.ChoiceLevel | FeedbackType.None;
        private ScoreType scoretype = ScoreType.Points;
        private ScoreType supportedscoretypes = ScoreType.Points;
        private bool shuffle;
        private bool canshuffle = true;
        private bool usermayskip;
        private bool showcorrectfeedback = true;
        private bool showincorrectfeedback = true;
        private string correctfeedbacktext = string.Empty;
        private string incorrectfeedbacktext = string.Empty;
        /// <summary>
        /// Both triggers are made in the constructor with this decision, and their Owner is set
        /// back to it after loading.
        /// </summary>
        private Trigger correcttrigger;
        private Trigger incorrecttrigger;
        private Branch correctbranch = new Branch();
        private Branch incorrectbranch = new Branch();

        /// <summary>
        /// Chains to the full constructor with no choice count, text choices and radio buttons.
        /// </summary>
        public DecisionBase(Slide slide)
            : this(slide, 0, ChoiceType.Text, ChoiceControlType.RadioButton)
        {
        }

        public DecisionBase(Slide slide, int choiceCount, ChoiceType choiceType, ChoiceControlType choiceControlType)
            : base(slide)
        {
            choicetype = choiceType;
            choicecontroltype = choiceControlType;
            correcttrigger = new Trigger(this);
            incorrecttrigger = new Trigger(this);
            // The decision starts at 40,120 with a height of 300 and a margin of 40 on each side
            // of the slide, so on a 720-wide slide it is 640 wide; without a slide it is also 640
            // wide.
            SetBounds(new RectangleF(40, 120, slide != null ? slide.Size.Width - 80 : 640, 300));
            // A subclass may return null from CreateTextBox, which leaves the decision without a
            // title box and with empty Text.
            TextBox title = CreateTextBox();
            if (title != null)
            {
                textboxguid = title.Guid;
                PlaceTitle(title);
            }
            // Runs last, after the bounds and the title box are set, so overrides can see them.
            InitializeComponent();
        }

        /// <summary>Sets the decision's defaults; runs once, at the end of the constructor.</summary>
        protected virtual void InitializeComponent()
        {
            typename = GetType().Name;
        }

        /// <summary>Makes the title box that holds the question text.</summary>
        protected virtual TextBox CreateTextBox()
        {
            return new TextBox(Slide);
        }

        /// <summary>Puts the title box in the place of the slide's title placeholder, if any.</summary>
        private void PlaceTitle(TextBox title)
        {
            // Without a title placeholder, the box goes 20 from the top, 80 high, as wide as the
            // decision and aligned with its left edge, which puts it above the decision's default
            // top of 120.
            Placeholder p = Slide != null ? Slide.GetPlaceholder(PlaceholderType.Title) : null;
            if (p == null)
            {
                title.SetBounds(new RectangleF(Left, 20, Width, 80));
                return;
            }
            // With a title placeholder, the box takes the placeholder's own placeholder reference
            // and its location.
            title.Placeholder = p.Placeholder;
            title.SetBounds(p.Location);
            if (p.Owner == title.Owner)
                p.Owner = null;
        }

        #region Text and choices

        /// <summary>The box showing the question text.</summary>
        public TextBox TitleBox
        {
            // Looked up by Guid among the decision's child shapes on every read; null when there
            // is no Guid, no child list, or the shape found is not a TextBox.
            get { return textboxguid == Guid.Empty || Shapes == null ? null : Shapes.Find(textboxguid) as TextBox; }
        }

        /// <summary>The question text (RTF), kept in the title box.</summary>
        public virtual string Text
        {
            get { return TitleBox != null ? TitleBox.Text : string.Empty; }
            // Without a title box the value is dropped.
            set
            {
                if (TitleBox != null)
                    TitleBox.Text = value;
            }
        }

        /// <summary>The name of the kind of question, as shown to the author.</summary>
        public string TypeName
        {
            get { return typename; }
            set { typename = value; }
        }

        public ChoiceCollection Choices
        {
            // A new ChoiceCollection is made on each read, over the same guid list.
            get { return new ChoiceCollection(this, choiceguids); }
        }

        /// <summary>
        /// How the choices are shown; changing it turns the existing choices into the new kind
        /// (radio buttons, check boxes and word bank words are one kind).
        /// </summary>
        public ChoiceControlType ChoiceControlType
        {
            get { return choicecontroltype; }
            set
            {
                if (choicecontroltype == value)
                    return;
                AddHistory();
                // RadioButton, CheckBox and WordBank all use ButtonBase, so switching among them
                // keeps the existing choices, while switching from RadioButton to TextBox, for
                // example, rebuilds them.
                bool samekind = IsButton(choicecontroltype) && IsButton(value);
                // The field changes before ReplaceChoices is called, because CreateChoice picks
                // the new control class from it.
                choicecontroltype = value;
                if (!samekind)
                    ReplaceChoices();
                MakeDirty();
            }
        }

        private static bool IsButton(ChoiceControlType t)
        {
            return t == ChoiceControlType.RadioButton || t == ChoiceControlType.CheckBox || t == ChoiceControlType.WordBank;
        }

        private void ReplaceChoices()
        {
            // A snapshot is taken first so that removing and adding choices does not disturb the
            // loop.
            IChoice[] old = Choices.ToArray();
            if (old.Length == 0)
                return;
            ChoiceCollection choices = Choices;
            foreach (IChoice c in old)
            {
                IChoice n = CreateChoice();
                n.Text = c.Text;
                n.IncludeInShuffle = c.IncludeInShuffle;
                // Correctness, feedback and points carry over only when both the old and the new
                // choice are answers; otherwise only the text and the shuffle setting are kept.
                IAnswer a = c as IAnswer, na = n as IAnswer;
                if (a != null && na != null)
                {
                    na.Correct = a.Correct;
                    na.FeedbackText = a.FeedbackText;
                    na.Points = a.Points;
                }
                // Removing each old choice and adding its replacement in turn rebuilds the list in
                // the old order when Add appends at the end.
                choices.Remove(c);
                choices.Add(n);
            }
        }

        /// <summary>Makes a choice shape of the decision's control type, a child of the decision.</summary>
        protected internal virtual IChoice CreateChoice()
        {
            // Types not listed here, such as Likert, Hotspot, Sequencer and DragDrop, get a plain
            // Control.
            switch (choicecontroltype)
            {
                case ChoiceControlType.TextBox:
                    return new TextBoxControl(this);
                case ChoiceControlType.TextNumber:
                    return new NumericAnswerControl(this);
                case ChoiceControlType.MatchingDD:
                case ChoiceControlType.MatchingDropDown:
                    return new MatchingControl(this);
                case ChoiceControlType.RadioButton:
                case ChoiceControlType.CheckBox:
                case ChoiceControlType.WordBank:
                    return new ButtonBase(this);
            }
            return new Control(this);
        }

        /// <summary>Called after a choice was added or removed; lays the choices out again.</summary>
        protected internal virtual void OnChoicesChanged()
        {
            // Lays the choices out again inside the current Location, so the decision keeps its
            // place and only the choices move.
            PerformLayout(Location);
            MakeDirty();
        }

        public virtual int MinChoices
        {
            get { return minchoices; }
            set { minchoices = value; }
        }

        public virtual int MaxChoices
        {
            get { return maxchoices; }
            set { maxchoices = value; }
        }

        protected override void OnChildRemoved(ShapeEventArgs e)
        {
            base.OnChildRemoved(e);
            // Only the removal of a shape listed as a choice changes the choice list and causes a
            // new layout.
            if (choiceguids.Contains(e.Shape.Guid))
            {
                choiceguids.Remove(e.Shape.Guid);
                OnChoicesChanged();
            }
        }

        #endregion

        #region Scoring and feedback

        /// <summary>The attempt counts an author can pick, fewest first.</summary>
        public static object[] AttemptValues
        {
            get
            {
                // Enum.GetValues returns the values sorted by their underlying numbers, and they
                // are copied into a plain object array.
                Array values = Enum.GetValues(typeof(DecisionAttempts));
                object[] list = new object[values.Length];
                values.CopyTo(list, 0);
                return list;
            }
        }

        public DecisionType Type
        {
            get { return type; }
            set
            {
                if (type == value)
                    return;
                AddHistory();
                type = value;
                MakeDirty();
            }
        }

        public int Points
        {
            get { return points; }
            set
            {
                if (points == value)
                    return;
                AddHistory();
                points = value;
                MakeDirty();
            }
        }

        public int DefaultPoints
        {
            get { return defaultpoints; }
            set { defaultpoints = value; }
        }

        public DecisionAttempts Attempts
        {
            get { return attempts; }
            set
            {
                if (attempts == value)
                    return;
                AddHistory();
                attempts = value;
                MakeDirty();
            }
        }

        public virtual FeedbackType FeedbackType
        {
            get { return feedbacktype; }
            set
            {
                if (feedbacktype == value)
                    return;
                AddHistory();
                feedbacktype = value;
                MakeDirty();
            }
        }

        public virtual FeedbackType SupportedFeedbackTypes
        {
            get { return supportedfeedbacktypes; }
            set { supportedfeedbacktypes = value; }
        }

        public ScoreType ScoreType
        {
            get { return scoretype; }
            set
            {
                if (scoretype == value)
                    return;
                AddHistory();
                scoretype = value;
                MakeDirty();
            }
        }

        public virtual ScoreType SupportedScoreTypes
        {
            get { return supportedscoretypes; }
            set { supportedscoretypes = value; }
        }

        public bool Shuffle
        {
            // The stored flag is kept even where shuffling is not allowed: with shuffle true and
            // CanShuffle false this returns false, and it returns true again if CanShuffle is
            // turned back on.
            get { return shuffle && CanShuffle; }
            set
            {
                // The setter compares the stored flag, not the combined value the getter returns.
                if (shuffle == value)
                    return;
                AddHistory();
                shuffle = value;
                MakeDirty();
            }
        }

        /// <summary>
        /// A subclass can override this to forbid shuffling whatever the stored Shuffle value is.
        /// </summary>
        public virtual bool CanShuffle
        {
            get { return canshuffle; }
            set { canshuffle = value; }
        }

        /// <summary>Whether the learner may go on without answering.</summary>
        public bool UserMaySkip
        {
            get { return usermayskip; }
            set
            {
                if (usermayskip == value)
                    return;
                AddHistory();
                usermayskip = value;
                MakeDirty();
            }
        }

        public bool ShowCorrectFeedback
        {
            get { return showcorrectfeedback; }
            set
            {
                AddHistory();
                showcorrectfeedback = value;
            }
        }

        public bool ShowIncorrectFeedback
        {
            get { return showincorrectfeedback; }
            set
            {
                AddHistory();
                showincorrectfeedback = value;
            }
        }

        public string CorrectFeedbackText
        {
            get { return correctfeedbacktext; }
            set
            {
                if (correctfeedbacktext == value)
                    return;
                AddHistory();
                // Null is stored as the empty string, and IncorrectFeedbackText below does the
                // same.
                correctfeedbacktext = value == null ? string.Empty : value;
                MakeDirty();
            }
        }

        public string IncorrectFeedbackText
        {
            get { return incorrectfeedbacktext; }
            set
            {
                if (incorrectfeedbacktext == value)
                    return;
                AddHistory();
                incorrectfeedbacktext = value == null ? string.Empty : value;
                MakeDirty();
            }
        }

        /// <summary>Plays the sound for a right answer.</summary>
        public Trigger CorrectTrigger
        {
            get { return correcttrigger; }
        }

        /// <summary>Plays the sound for a wrong answer.</summary>
        public Trigger IncorrectTrigger
        {
            get { return incorrecttrigger; }
        }

        public Branch CorrectFeedbackBranch
        {
            get { return correctbranch; }
        }

        public Branch IncorrectFeedbackBranch
        {
            get { return incorrectbranch; }
        }

        /// <summary>
        /// Checks the decision can be published: a quiz decision needs a choice, and one marked
        /// correct when its choices can be right or wrong.
        /// </summary>
        public virtual DecisionValidationResult Validate()
        {
            // Decisions that take no choices, or that are not quizzes, always pass.
            if (MaxChoices == 0 || type != DecisionType.Quiz)
                return DecisionValidationResult.Ok;
            IChoice[] choices = Choices.ToArray();
            // A quiz decision with no choices fails before anything else is checked.
            if (choices.Length == 0)
                return DecisionValidationResult.NoChoices;
            bool answers = false;
            foreach (IChoice c in choices)
            {
                // Only ButtonBase choices are looked at for a correct mark, and the first choice
                // of any other type ends the check as Ok.
                ButtonBase b = c as ButtonBase;
                if (b == null)
                    return DecisionValidationResult.Ok;
                answers |= b.Correct;
            }
            // Three ButtonBase choices with none marked correct give NoCorrectChoice, while one
            // correct choice among them gives Ok.
            return answers ? DecisionValidationResult.Ok : DecisionValidationResult.NoCorrectChoice;
        }

        /// <summary>The message shown when Validate finds no correct choice.</summary>
        public virtual string ValidationNoCorrectChoice
        {
            get { return "Please mark at least one choice as correct."; }
        }

        #endregion

        #region Layout and drawing

        /// <summary>Whether the decision's own fill and outline are drawn.</summary>
        protected virtual bool DrawAppearance
        {
            get { return true; }
        }

        /// <summary>The least height the choices fit in: 30 per choice.</summary>
        public virtual float MinimumHeight
        {
            // Three choices need at least 90, and no choices still give 30.
            get { return Math.Max(30, Choices.Count * 30); }
        }

        /// <summary>The height the choices are best shown in: 40 per choice.</summary>
        public virtual float PreferredHeight
        {
            // Three choices give 120, and no choices still give 40.
            get { return Math.Max(40, Choices.Count * 40); }
        }

        /// <summary>The part of the layout rectangle the choices are stacked in.</summary>
        protected virtual RectangleF GetChoicesRectangle(RectangleF layoutRectangle)
        {
            return layoutRectangle;
        }

        /// <summary>Takes the rectangle and stacks the choices in equal rows inside it.</summary>
        public override void PerformLayout(RectangleF layoutRectangle)
        {
            base.PerformLayout(layoutRectangle);
            // The base class sees the whole rectangle first; the choices then use the part
            // GetChoicesRectangle returns, which is all of it unless a subclass narrows it.
            layoutRectangle = GetChoicesRectangle(layoutRectangle);
            ArrayList shapes = new ArrayList();
            foreach (IChoice c in Choices)
            {
                Shape s = c as Shape;
                // Choices the author placed by hand, and hotspot areas, keep their own position;
                // only choices that are Shape objects can be placed at all.
                if (s != null && !s.UserDefinedLocation && !(s is HotspotArea))
                    shapes.Add(s);
            }
            if (shapes.Count == 0)
                return;
            // With a rectangle 120 high starting at 100 and three choices, each row is 40 high,
            // the rows start at 100, 140 and 180, and each takes the full width.
            float h = layoutRectangle.Height / shapes.Count;
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape s = (Shape)shapes[i];
                s.SetBounds(new RectangleF(layoutRectangle.Left, layoutRectangle.Top + i * h, layoutRectangle.Width, h));
            }
        }

        protected override void Paint(Graphics g, RectangleF bounds, Zaldaren.Drawing.Imaging.PaintState state)
        {
            // Subclasses that turn DrawAppearance off skip the base painting of the decision
            // itself.
            if (DrawAppearance)
                base.Paint(g, bounds, state);
        }

        #endregion

        #region Publish

        /// <summary>The interaction the player scores for this decision.</summary>
        public virtual ccInteraction GetInteractionObject(IPublishService service, ccSlide slide)
        {
            ccInteraction interaction = new ccInteraction();
            // The "D" format is the 32-digit form with hyphens, and the responses use the same
            // format for their choices' Guids.
            interaction.Id = Guid.ToString("D");
            interaction.Type = InteractionTypeOf(choicecontroltype);
            // Only quiz decisions are tracked, but the scoring values are copied either way.
            interaction.IsTracked = type == DecisionType.Quiz;
            interaction.Points = points;
            // The attempts setting goes out as its underlying number.
            interaction.Attempts = (int)attempts;
            interaction.CorrectFeedback = Answer.GetPlainText(correctfeedbacktext);
            interaction.IncorrectFeedback = Answer.GetPlainText(incorrectfeedbacktext);
            // The FeedbackType property is used rather than the field, so a subclass override of
            // it decides what is published.
            interaction.FeedbackType = FeedbackType.ToString();
            interaction.ScoreType = scoretype.ToString();
            // Shuffle already takes CanShuffle into account.
            interaction.Shuffle = Shuffle;
            foreach (IChoice choice in Choices)
            {
                ccResponse response = new ccResponse();
                // Choices that are not shapes get an empty id.
                response.Id = choice is Shape ? ((Shape)choice).Guid.ToString("D") : string.Empty;
                // Each response carries the choice's plain text; the scoring fields below are
                // filled only for choices that are answers.
                response.Text = choice.PlainText;
                IAnswer answer = choice as IAnswer;
                if (answer != null)
                {
                    response.Correct = answer.Correct;
                    response.Points = answer.Points;
                    response.Feedback = Answer.GetPlainText(answer.FeedbackText);
                }
                IMatchingChoice matching = choice as IMatchingChoice;
                // A matching choice adds the plain text of its match, when it has one.
                if (matching != null && matching.Match != null)
                    response.Match = matching.Match.PlainText;
                // Numeric choices add the name of the comparison and both numbers as text.
                INumericAnswer numeric = choice as INumericAnswer;
                if (numeric != null)
                {
                    response.Compare = numeric.ValueType.ToString();
                    // The round-trip format with the invariant culture keeps every digit and
                    // always uses a dot, so 0.1 goes out as 0.1 whatever the machine's culture is.
                    response.NumberA = numeric.NumberA.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                    response.NumberB = numeric.NumberB.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                }
                interaction.Responses.Add(response);
            }
            // If the slide has several transition-in events, the last one found receives the
            // action; if it has none, one is made and added, so publishing changes the slide
            // passed in.
            ccSlideTransitionInEvt inEvent = null;
            foreach (ccEvent e in slide.Events)
            {
                if (e is ccSlideTransitionInEvt)
                    inEvent = (ccSlideTransitionInEvt)e;
            }
            if (inEvent == null)
            {
                inEvent = new ccSlideTransitionInEvt();
                slide.Events.Add(inEvent);
            }
            SetSubmitReviewStates(service, inEvent);
            return interaction;
        }

        /// <summary>
        /// RadioButton, CheckBox, WordBank and any other unlisted type are published as a choice
        /// interaction.
        /// </summary>
        private static InteractionType InteractionTypeOf(ChoiceControlType t)
        {
            switch (t)
            {
                case ChoiceControlType.TextBox: return InteractionType.fillIn;
                case ChoiceControlType.TextNumber: return InteractionType.numeric;
                case ChoiceControlType.MatchingDD:
                case ChoiceControlType.MatchingDropDown: return InteractionType.matching;
                case ChoiceControlType.Sequencer:
                case ChoiceControlType.DragDrop: return InteractionType.sequencing;
                case ChoiceControlType.Likert: return InteractionType.likert;
                case ChoiceControlType.Hotspot: return InteractionType.performance;
            }
            return InteractionType.choice;
        }

        /// <summary>Turns an interaction into one the player does not score, keeping its feedback setting.</summary>
        protected ccInteraction GetNeutralInteractionObject(IPublishService service, ccSlide slide, ccInteraction interaction, bool showFeedback, FeedbackType feedbackType)
        {
            // The same interaction object is changed and returned, and its responses and points
            // stay as they were.
            interaction.Type = InteractionType.neutral;
            interaction.IsTracked = false;
            // When showFeedback is false, the feedback type becomes None whatever feedbackType
            // says.
            interaction.FeedbackType = (showFeedback ? feedbackType : FeedbackType.None).ToString();
            return interaction;
        }

        /// <summary>Adds to the slide's entry event the action that sets the submit button: on while there is something to answer.</summary>
        protected virtual void SetSubmitReviewStates(IPublishService service, ccSlideTransitionInEvt inEvent)
        {
            ccActEnableFrameControl act = new ccActEnableFrameControl();
            act.ControlName = "submit_btn";
            // The submit button is enabled only when the decision's type is not None and it allows
            // at least one choice.
            act.Enable = type != DecisionType.None && MaxChoices > 0;
            inEvent.AddAction(act);
        }

        #endregion

        #region Serialization

        protected DecisionBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class's data is written first, then the decision's own fields under their
            // names.
            base.GetObjectData(info, context);
            info.AddValue("textboxguid", textboxguid);
            // The guid list is written as a Guid array and read back as one.
            info.AddValue("choiceguids", choiceguids.ToArray(typeof(Guid)));
            info.AddValue("typename", typename);
            info.AddValue("type", type);
            info.AddValue("choicetype", choicetype);
            info.AddValue("choicecontroltype", choicecontroltype);
            info.AddValue("minchoices", minchoices);
            info.AddValue("maxchoices", maxchoices);
            info.AddValue("points", points);
            info.AddValue("defaultpoints", defaultpoints);
            info.AddValue("attempts", attempts);
            info.AddValue("feedbacktype", feedbacktype);
            info.AddValue("supportedfeedbacktypes", supportedfeedbacktypes);
            info.AddValue("scoretype", scoretype);
            info.AddValue("supportedscoretypes", supportedscoretypes);
            info.AddValue("shuffle", shuffle);
            info.AddValue("canshuffle", canshuffle);
            info.AddValue("usermayskip", usermayskip);
            info.AddValue("showcorrectfeedback", showcorrectfeedback);
            info.AddValue("showincorrectfeedback", showincorrectfeedback);
            info.AddValue("correctfeedbacktext", correctfeedbacktext);
            info.AddValue("incorrectfeedbacktext", incorrectfeedbacktext);
            info.AddValue("correcttrigger", correcttrigger);
            info.AddValue("incorrecttrigger", incorrecttrigger);
            info.AddValue("correctbranch", correctbranch);
            info.AddValue("incorrectbranch", incorrectbranch);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            // The base class gets every entry first, and only entries it does not take reach the
            // switch.
            if (base.SetObjectData(entry, c, context))
                return true;
            switch (entry.Name)
            {
                case "textboxguid": textboxguid = (Guid)entry.Value; return true;
                case "choiceguids":
                    // The loaded guids replace the list's contents, and the list is made first if
                    // the object has none yet.
                    if (choiceguids == null)
                        choiceguids = new ArrayList();
                    choiceguids.Clear();
                    choiceguids.AddRange((Guid[])entry.Value);
                    return true;
                case "type": type = (DecisionType)entry.Value; return true;
                case "choicetype": choicetype = (ChoiceType)entry.Value; return true;
                case "choicecontroltype": choicecontroltype = (ChoiceControlType)entry.Value; return true;
                case "attempts": attempts = (DecisionAttempts)entry.Value; return true;
                case "feedbacktype": feedbacktype = (FeedbackType)entry.Value; return true;
                case "supportedfeedbacktypes": supportedfeedbacktypes = (FeedbackType)entry.Value; return true;
                case "scoretype": scoretype = (ScoreType)entry.Value; return true;
                case "supportedscoretypes": supportedscoretypes = (ScoreType)entry.Value; return true;
                // Each loaded trigger has its Owner set to this decision again.
                case "correcttrigger": correcttrigger = (Trigger)entry.Value; correcttrigger.Owner = this; return true;
                case "incorrecttrigger": incorrecttrigger = (Trigger)entry.Value; incorrecttrigger.Owner = this; return true;
                case "correctbranch": correctbranch = (Branch)entry.Value; return true;
                case "incorrectbranch": incorrectbranch = (Branch)entry.Value; return true;
            }
            // Names the switch does not handle are tried against each helper in turn until one
            // reports a match; false tells the caller that no level of this class knows the name.
            return Serialization.GetString(entry, c, "typename", ref typename)
                || Serialization.GetInt32(entry, c, "minchoices", ref minchoices)
                || Serialization.GetInt32(entry, c, "maxchoices", ref maxchoices)
                || Serialization.GetInt32(entry, c, "points", ref points)
                || Serialization.GetInt32(entry, c, "defaultpoints", ref defaultpoints)
                || Serialization.GetBoolean(entry, c, "shuffle", ref shuffle)
                || Serialization.GetBoolean(entry, c, "canshuffle", ref canshuffle)
                || Serialization.GetBoolean(entry, c, "usermayskip", ref usermayskip)
                || Serialization.GetBoolean(entry, c, "showcorrectfeedback", ref showcorrectfeedback)
                || Serialization.GetBoolean(entry, c, "showincorrectfeedback", ref showincorrectfeedback)
                || Serialization.GetString(entry, c, "correctfeedbacktext", ref correctfeedbacktext)
                || Serialization.GetString(entry, c, "incorrectfeedbacktext", ref incorrectfeedbacktext);
        }

        #endregion
    }
}
