using System;

namespace Zaldaren.Design
{
    /// <summary>A layout was applied to a slide; IncludeAllShapes tells whether every shape was placed anew.</summary>
    public class LayoutSlideEventArgs : EventArgs
    {
        private readonly bool includeAllShapes;

        public LayoutSlideEventArgs(Layout layout, bool includeAllShapes)
        {
            this.includeAllShapes = includeAllShapes;
        }

        public bool IncludeAllShapes
        {
            get { return includeAllShapes; }
        }
    }
}
