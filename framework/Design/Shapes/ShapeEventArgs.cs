using System;

namespace Zaldaren.Design.Shapes
{
    /// <summary>
    /// Names the shape an event is about.
    /// </summary>
    public class ShapeEventArgs : EventArgs
    {
        private readonly Shape shape;

        public ShapeEventArgs(Shape shape)
        {
            this.shape = shape;
        }

        public Shape Shape
        {
            get { return shape; }
        }
    }

    /// <summary>Handles an event about a shape.</summary>
    public delegate void ShapeEventHandler(object sender, ShapeEventArgs e);
}
