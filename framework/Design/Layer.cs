using System.Drawing;

namespace Zaldaren.Design
{
    /// <summary>
    /// How a shape shows on the slide canvas: its sizing handles and the area it covers there.
    /// </summary>
    public class Layer
    {
        private readonly Shape shape;
        private Handles sizehandles = Handles.All;
        private float drawrotation;

        public Layer(Shape shape)
        {
            this.shape = shape;
        }

        public Handles SizeHandles
        {
            get { return sizehandles; }
            set { sizehandles = value; }
        }

        /// <summary>The angle, in degrees clockwise, the shape is turned by on the canvas.</summary>
        public float DrawRotation
        {
            get { return drawrotation; }
            set { drawrotation = value; }
        }

        public bool Rotated
        {
            get { return drawrotation % 360 != 0; }
        }

        /// <summary>The area the shape covers on the canvas.</summary>
        public RectangleF Location
        {
            get { return shape.Location; }
        }
    }
}
