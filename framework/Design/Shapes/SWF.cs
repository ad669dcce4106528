using System;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes.Controls;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// A Flash movie on a slide, kept as an asset of the project.
    /// </summary>
    [Serializable]
    public class SWF : Video
    {
        /// <summary>A Flash movie of the given file, added to the project's assets.</summary>
        public SWF(Slide slide, string path)
            : base(slide, path)
        {
        }

        protected SWF(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
