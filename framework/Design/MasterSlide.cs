/*
 * A master slide that owns a list of layouts, finds one by Guid, and saves and loads that list
 * under the "layouts" entry next to its base state.
 */
using System;
using System.Runtime.Serialization;

namespace Zaldaren.Design
{
    /// <summary>
    /// The slide a theme gives every slide's background and shapes; it holds the layouts slides
    /// choose from.
    /// </summary>
    [Serializable]
    public class MasterSlide : BaseLayout
    {
        private Layouts layouts = new Layouts();

        public MasterSlide()
        {
        }

        protected MasterSlide(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public Layouts Layouts
        {
            get { return layouts; }
        }

        /// <summary>The layout with the given Guid, or null.</summary>
        public Layout GetLayout(Guid id)
        {
            // A linear scan that returns the first layout whose Guid matches, so the earliest of
            // any duplicates wins.
            foreach (Layout layout in layouts)
            {
                if (layout.Guid == id)
                    return layout;
            }
            return null;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("layouts", layouts);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            // The base class claims its own entries first; returning false tells the caller no
            // class here recognised the entry.
            if (base.SetObjectData(entry, c, context))
                return true;
            if (entry.Name != "layouts")
                return false;
            // Replaces the whole list rather than filling the existing one.
            layouts = (Layouts)entry.Value;
            return true;
        }
    }
}
