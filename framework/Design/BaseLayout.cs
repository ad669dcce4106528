using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design
{
    /// <summary>
    /// A slide that other slides are laid out by: a master slide or one of its layouts. Its
    /// placeholders tell where a slide's title, content and decision go.
    /// </summary>
    [Serializable]
    public class BaseLayout : Slide
    {
        public BaseLayout()
        {
        }

        protected BaseLayout(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
