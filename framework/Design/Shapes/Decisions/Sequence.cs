using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Decisions
{
    /// <summary>
    /// A question answered by putting the choices in order; the order they are entered in is
    /// the right one.
    /// </summary>
    [Serializable]
    public class Sequence : DecisionBase
    {
        public Sequence(Slide slide)
            : this(slide, 0, ChoiceType.DraggableImage, ChoiceControlType.DragDrop)
        {
        }

        public Sequence(Slide slide, int choiceCount, ChoiceType choiceType, ChoiceControlType choiceControlType)
            : base(slide, choiceCount, choiceType, choiceControlType)
        {
            for (int i = 0; i < choiceCount; i++)
                Choices.Add();
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            MinChoices = 2;
        }

        protected Sequence(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
