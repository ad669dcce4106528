using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes.Controls;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A free text box on a slide, such as a question's title.
    /// </summary>
    [Serializable]
    public class TextBox : TextBoxBase
    {
        public TextBox(Slide slide)
            : base(slide)
        {
        }

        protected TextBox(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
