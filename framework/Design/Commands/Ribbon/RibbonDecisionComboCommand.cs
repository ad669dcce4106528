/*
 * Binds a ribbon combo box to one setting of the current slide's decision. The base class owns the
 * combo and the flow: OnUpdate rebuilds the items from GetValues and GetValue, and a user choice
 * goes through Execute to OnExecute. OnExecute calls SetValue and raises the decision events that
 * refresh every combo of this kind. Subclasses supply only the three accessors, plus captions or
 * enabling rules where needed. The filling flag keeps the rebuild from being read as a user
 * choice.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using Divelements.SandRibbon;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.UI.Ribbon;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// A ribbon combo box for one setting of the current slide's decision: it lists the values
    /// the decision offers, shows the decision's value, and choosing another sets it as one undo
    /// step.
    /// </summary>
    public abstract class RibbonDecisionComboCommand : BaseCommand, IRibbonWidgetCommand
    {
        /// <summary>
        /// Created on the first read of Widget. Until then it is null, and OnUpdate only sets
        /// Enabled.
        /// </summary>
        private RibbonComboBox combo;
        /// <summary>
        /// True while OnUpdate rebuilds the items. Selection changes made by that code must not run
        /// the command.
        /// </summary>
        private bool filling;

        protected RibbonDecisionComboCommand()
        {
            // Decision changes, slide switches and view changes all rebuild the list and the value
            // shown.
            Events = ProjectEvent.CurrentSlideChanged | ProjectEvent.ActiveSlideChanged | ProjectEvent.SlideDecisionChanged
                | ProjectEvent.DecisionChange | ProjectEvent.ViewChanged;
        }

        public WidgetBase Widget
        {
            get
            {
                if (combo == null)
                {
                    combo = new RibbonComboBox();
                    combo.DisplaySize = new Size(100, 22);
                    combo.Stretch = true;
                    combo.Command = this;
                    combo.SelectedItemChanged += ComboSelectedItemChanged;
                    // Fills the new combo at once instead of waiting for the next project event.
                    OnUpdate();
                }
                return combo;
            }
        }

        /// <summary>
        /// Null when there is no current slide, which disables every decision combo.
        /// </summary>
        protected static IDecision Decision
        {
            get { return Design.Project.CurrentSlide != null ? Design.Project.CurrentSlide.Decision : null; }
        }

        /// <summary>The values the decision offers.</summary>
        protected abstract object[] GetValues(IDecision decision);

        /// <summary>
        /// The decision's current setting, which the combo shows as selected.
        /// </summary>
        protected abstract object GetValue(IDecision decision);

        /// <summary>
        /// Called with the Tag of the chosen item, which is one of the objects returned by
        /// GetValues or GetValue.
        /// </summary>
        protected abstract void SetValue(IDecision decision, object value);

        /// <summary>The caption of a value: the words of an enum member, or Yes and No.</summary>
        protected virtual string GetCaption(object value)
        {
            if (value is bool)
                return (bool)value ? "Yes" : "No";
            // Inserts a space at each lowercase-to-uppercase boundary, so a value printing as
            // MultipleTries reads Multiple Tries. Runs of capitals and digits are not split.
            return Regex.Replace(value.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }

        protected override void OnUpdate()
        {
            IDecision decision = Decision;
            Enabled = decision != null;
            if (combo == null)
                return;
            filling = true;
            try
            {
                combo.Items.Clear();
                combo.SelectedItem = null;
                // With no decision the combo is left empty; the return still runs the finally, so
                // filling is reset.
                if (decision == null)
                    return;
                object current = GetValue(decision);
                // The decision's own setting is listed even where it offers other values.
                System.Collections.ArrayList values = new System.Collections.ArrayList(GetValues(decision));
                // Contains and Equals compare boxed enums and bools by value, not by reference. A
                // setting that is not in the list goes last.
                if (!values.Contains(current))
                    values.Add(current);
                foreach (object value in values)
                {
                    RibbonGalleryButton item = new RibbonGalleryButton();
                    item.Text = GetCaption(value);
                    item.Tag = value;
                    combo.Items.Add(item);
                    if (Equals(value, current))
                        combo.SelectedItem = item;
                }
            }
            finally
            {
                filling = false;
            }
        }

        private void ComboSelectedItemChanged(object sender, EventArgs e)
        {
            // Ignores changes made while filling and a cleared selection. The item's Tag, not its
            // caption, is passed on.
            if (!filling && combo.SelectedItem != null)
                Execute(combo.SelectedItem.Tag);
        }

        protected override void OnExecute(params object[] values)
        {
            IDecision decision = Decision;
            if (decision == null || values == null || values.Length == 0)
                return;
            SetValue(decision, values[0]);
            // Both flags are in this class's Events, so after SetValue every decision combo, this
            // one included, rebuilds and selects the new value.
            Command.Notify(ProjectEvent.SlideDecisionChanged | ProjectEvent.DecisionChange);
            // The open editor shows the columns the new setting asks for (feedback, points).
            if (UI.Decision.DecisionFormBase.Instance != null)
                UI.Decision.DecisionFormBase.Instance.UpdateDecision();
        }

        /// <summary>
        /// The single flags of an enum that the supported flags hold; a member of value 0 (such as
        /// no feedback) is always held.
        /// </summary>
        protected static object[] GetFlags(Type type, int supported)
        {
            System.Collections.ArrayList values = new System.Collections.ArrayList();
            foreach (object value in Enum.GetValues(type))
            {
                // Convert.ToInt32 reads the member's underlying number. The order of the result
                // follows Enum.GetValues.
                int flag = Convert.ToInt32(value);
                // Keeps a member only when all of its bits are in supported, so a composite member
                // appears only when every one of its bits is supported. Example: supported = 5
                // against members 0, 1, 2 and 4 keeps 0, 1 and 4.
                if ((supported & flag) == flag)
                    values.Add(value);
            }
            return values.ToArray();
        }
    }

    /// <summary>Chooses the feedback of a graded question.</summary>
    public class RibbonFeedbackTypeCommand : RibbonDecisionComboCommand
    {
        public RibbonFeedbackTypeCommand()
        {
            Text = "Feedback:";
            Tooltip = "Feedback|Choose the kind of feedback the question gives.";
        }

        /// <summary>
        /// Reads the supported feedback types as an int mask and offers only the members that fit
        /// within it.
        /// </summary>
        protected override object[] GetValues(IDecision decision)
        {
            return GetFlags(typeof(FeedbackType), (int)decision.SupportedFeedbackTypes);
        }

        protected override object GetValue(IDecision decision)
        {
            return decision.FeedbackType;
        }

        protected override void SetValue(IDecision decision, object value)
        {
            decision.FeedbackType = (FeedbackType)value;
        }
    }

    /// <summary>Chooses the feedback of a survey question.</summary>
    public class RibbonFeedbackTypeSurveyCommand : RibbonFeedbackTypeCommand
    {
    }

    /// <summary>Chooses how a graded question is scored.</summary>
    public class RibbonScoreTypeCommand : RibbonDecisionComboCommand
    {
        public RibbonScoreTypeCommand()
        {
            Text = "Score:";
            Tooltip = "Score|Choose how the question is scored.";
        }

        protected override object[] GetValues(IDecision decision)
        {
            // Filters ScoreType by SupportedScoreTypes with the same mask rule as the feedback
            // combo.
            return GetFlags(typeof(ScoreType), (int)decision.SupportedScoreTypes);
        }

        protected override object GetValue(IDecision decision)
        {
            return decision.ScoreType;
        }

        protected override void SetValue(IDecision decision, object value)
        {
            decision.ScoreType = (ScoreType)value;
        }
    }

    /// <summary>Chooses whether the choices are shuffled.</summary>
    public class RibbonShuffleTypeCommand : RibbonDecisionComboCommand
    {
        public RibbonShuffleTypeCommand()
        {
            Text = "Shuffle Answers:";
            Tooltip = "Shuffle Answers|Show the choices in a random order.";
        }

        protected override void OnUpdate()
        {
            // base.OnUpdate rebuilds the list and sets Enabled from the decision alone. The next
            // line overrides it, so the combo is off when the decision cannot shuffle but still
            // shows its value.
            base.OnUpdate();
            Enabled = Decision != null && Decision.CanShuffle;
        }

        protected override object[] GetValues(IDecision decision)
        {
            // Both answers are always offered, and GetCaption shows them as Yes and No.
            return new object[] { true, false };
        }

        protected override object GetValue(IDecision decision)
        {
            return decision.Shuffle;
        }

        protected override void SetValue(IDecision decision, object value)
        {
            decision.Shuffle = (bool)value;
        }
    }

    /// <summary>Chooses whether the choices of a survey question are shuffled.</summary>
    public class RibbonShuffleTypeSurveyCommand : RibbonShuffleTypeCommand
    {
    }

    /// <summary>Chooses how many attempts a graded question allows.</summary>
    public class RibbonAttemptsCommand : RibbonDecisionComboCommand
    {
        public RibbonAttemptsCommand()
        {
            Text = "Attempts:";
            Tooltip = "Attempts|Choose how many attempts the user has.";
        }

        protected override object[] GetValues(IDecision decision)
        {
            // A fixed list whatever the decision supports. A setting outside it is still shown
            // because OnUpdate appends it.
            return new object[] { DecisionAttempts.One, DecisionAttempts.Two, DecisionAttempts.Three,
                DecisionAttempts.Four, DecisionAttempts.Five, DecisionAttempts.Unlimited };
        }

        protected override string GetCaption(object value)
        {
            // Unlimited gets its own word; every other member shows its underlying number, not its
            // name.
            return (DecisionAttempts)value == DecisionAttempts.Unlimited ? "Unlimited" : ((int)value).ToString();
        }

        protected override object GetValue(IDecision decision)
        {
            return decision.Attempts;
        }

        protected override void SetValue(IDecision decision, object value)
        {
            decision.Attempts = (DecisionAttempts)value;
        }
    }

    /// <summary>Chooses whether the user may skip a survey question.</summary>
    public class RibbonUserMaySkipComboCommand : RibbonDecisionComboCommand
    {
        public RibbonUserMaySkipComboCommand()
        {
            Text = "User May Skip:";
            Tooltip = "User May Skip|Let the user go on without answering.";
        }

        protected override object[] GetValues(IDecision decision)
        {
            return new object[] { true, false };
        }

        protected override object GetValue(IDecision decision)
        {
            // Only DecisionBase carries UserMaySkip. Any other decision shows No and ignores the
            // choice.
            DecisionBase d = decision as DecisionBase;
            return d != null && d.UserMaySkip;
        }

        protected override void SetValue(IDecision decision, object value)
        {
            DecisionBase d = decision as DecisionBase;
            if (d != null)
                d.UserMaySkip = (bool)value;
        }
    }
}
