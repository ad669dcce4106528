/*
 * A serializable layout that adds nothing to BaseLayout; the protected constructor lets binary
 * deserialization rebuild it through the base.
 */
using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design
{
    /// <summary>One layout of a master slide.</summary>
    [Serializable]
    public class Layout : BaseLayout
    {
        public Layout()
        {
        }

        protected Layout(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
