using System.Collections;

namespace Zaldaren.Design
{
    /// <summary>
    /// The shapes of a slide whose parent is a given shape, in slide order. Adding a shape makes
    /// it a child; removing one leaves it on the slide without a parent.
    /// </summary>
    public class ShapeChildren : IEnumerable
    {
        private readonly Shape parent;

        public ShapeChildren(Shape parent)
        {
            this.parent = parent;
        }

        private ArrayList Items
        {
            get
            {
                ArrayList list = new ArrayList();
                if (parent.Shapes != null)
                {
                    foreach (Shape s in parent.Shapes)
                    {
                        if (s.Parent == parent)
                            list.Add(s);
                    }
                }
                return list;
            }
        }

        public bool Contains(Shape shape)
        {
            return shape != null && shape.Parent == parent;
        }

        public void Remove(Shape shape)
        {
            if (Contains(shape))
                shape.Parent = null;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
