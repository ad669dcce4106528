using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design.Shapes.Controls
{
    /// <summary>
    /// A choice shown as a text box: an accepted answer of a fill-in question or the body text
    /// of a content slide.
    /// </summary>
    [Serializable]
    public class TextBoxControl : Control
    {
        public TextBoxControl(DecisionBase decision)
            : base(decision)
        {
            Autofit = Autofit.AutofitText;
        }

        protected TextBoxControl(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
