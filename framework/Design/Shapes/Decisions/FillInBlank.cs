using System;
using System.Runtime.Serialization;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Decisions
{
    /// <summary>
    /// A question answered by typing: its choices are the accepted answers (text, or numbers
    /// with comparisons), or none for an essay.
    /// </summary>
    [Serializable]
    public class FillInBlank : DecisionBase
    {
        /// <summary>How the answer is typed: a line of text, an essay, or a number.</summary>
        public enum FillInBlankLayout
        {
            Normal,
            Essay,
            Numeric
        }

        /// <summary>Whether a number is right when it satisfies any of the answers or all of them.</summary>
        public enum NumericEvalType
        {
            Any,
            All
        }

        private FillInBlankLayout layout = FillInBlankLayout.Normal;
        private int maxessaychars = 1000;
        private NumericEvalType numericeval = NumericEvalType.Any;
        private bool casesensitive;

        public FillInBlank(Slide slide)
            : this(slide, 0, ChoiceType.Text, ChoiceControlType.TextBox)
        {
        }

        public FillInBlank(Slide slide, int choiceCount, ChoiceType choiceType, ChoiceControlType choiceControlType)
            : base(slide, choiceCount, choiceType, choiceControlType)
        {
            for (int i = 0; i < choiceCount; i++)
                Choices.Add();
        }

        public FillInBlankLayout Layout
        {
            get { return layout; }
            set
            {
                if (layout == value)
                    return;
                AddHistory();
                layout = value;
                MaxChoices = value == FillInBlankLayout.Essay ? 0 : value == FillInBlankLayout.Numeric ? 8 : 10;
                MinChoices = value == FillInBlankLayout.Essay ? 0 : 1;
                MakeDirty();
            }
        }

        /// <summary>The most characters an essay answer may have.</summary>
        public int MaxEssayChars
        {
            get { return maxessaychars; }
            set
            {
                if (maxessaychars == value)
                    return;
                AddHistory();
                maxessaychars = value;
                MakeDirty();
            }
        }

        /// <summary>Whether a typed answer must match an accepted one in upper and lower case.</summary>
        public bool CaseSensitive
        {
            get { return casesensitive; }
            set
            {
                if (casesensitive == value)
                    return;
                AddHistory();
                casesensitive = value;
                MakeDirty();
            }
        }

        public NumericEvalType NumericEval
        {
            get { return numericeval; }
            set
            {
                if (numericeval == value)
                    return;
                AddHistory();
                numericeval = value;
                MakeDirty();
            }
        }

        public override bool CanShuffle
        {
            get { return false; }
            set { base.CanShuffle = value; }
        }

        /// <summary>The interaction also holds how typed answers are checked: case, essay length, any or all numbers.</summary>
        public override Zaldaren.Chico.ccInteraction GetInteractionObject(Zaldaren.Design.Publish.Player.IPublishService service, Zaldaren.Chico.ccSlide slide)
        {
            Zaldaren.Chico.ccInteraction interaction = base.GetInteractionObject(service, slide);
            interaction.CaseSensitive = casesensitive;
            interaction.MaxChars = layout == FillInBlankLayout.Essay ? maxessaychars : 0;
            interaction.MatchAll = layout == FillInBlankLayout.Numeric && numericeval == NumericEvalType.All;
            return interaction;
        }

        protected FillInBlank(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("layout", layout);
            info.AddValue("maxessaychars", maxessaychars);
            info.AddValue("numericeval", numericeval);
            info.AddValue("casesensitive", casesensitive);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            switch (entry.Name)
            {
                case "layout": layout = (FillInBlankLayout)entry.Value; return true;
                case "numericeval": numericeval = (NumericEvalType)entry.Value; return true;
            }
            return Serialization.GetInt32(entry, c, "maxessaychars", ref maxessaychars)
                || Serialization.GetBoolean(entry, c, "casesensitive", ref casesensitive);
        }
    }
}
