using System;
using System.Collections;
using System.Runtime.Serialization;
using Zaldaren.Design.Shapes;

namespace Zaldaren.Design
{
    /// <summary>
    /// The shapes of a slide, back to front. Adding a shape puts it on the slide (taking it off
    /// the slide it was on); removing one takes it off and tells it so.
    /// </summary>
    [Serializable]
    public class ShapeCollection : ICollection, ISerializable
    {
        private ArrayList list = new ArrayList();
        [NonSerialized]
        private Slide slide;
        [NonSerialized]
        private ShapeLayers layers;

        public event ShapeEventHandler ShapeAdded;
        public event ShapeEventHandler ShapeRemoved;

        public ShapeCollection(Slide slide)
        {
            this.slide = slide;
        }

        public Slide Slide
        {
            get { return slide; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>The canvas view of the shapes: selection and sizing handles.</summary>
        public ShapeLayers Layers
        {
            get
            {
                if (layers == null)
                    layers = new ShapeLayers(this);
                return layers;
            }
        }

        public Shape[] Selected
        {
            get
            {
                ArrayList selected = new ArrayList();
                foreach (Shape s in list)
                {
                    if (s.Selected)
                        selected.Add(s);
                }
                return (Shape[])selected.ToArray(typeof(Shape));
            }
        }

        /// <summary>Deselects every shape; true when any was selected.</summary>
        public bool ClearSelection()
        {
            bool any = false;
            foreach (Shape s in list)
            {
                any |= s.Selected;
                s.Selected = false;
            }
            return any;
        }

        public void Add(Shape shape)
        {
            if (shape == null || list.Contains(shape))
                return;
            if (shape.Owner != null && shape.Owner != this)
                shape.Owner.Remove(shape);
            if (slide != null)
                slide.History.Add(slide, "Add Shape", ProjectHistory.ChangeTypes.Add);
            list.Add(shape);
            shape.Attach(this);
            if (slide != null)
                slide.MakeDirty();
            if (ShapeAdded != null)
                ShapeAdded(this, new ShapeEventArgs(shape));
        }

        public void Remove(Shape shape)
        {
            if (shape == null || !list.Contains(shape))
                return;
            if (slide != null)
                slide.History.Add(slide, "Delete Shape", ProjectHistory.ChangeTypes.Delete);
            list.Remove(shape);
            shape.Detach();
            shape.RaiseRemoved();
            if (slide != null)
                slide.MakeDirty();
            if (ShapeRemoved != null)
                ShapeRemoved(this, new ShapeEventArgs(shape));
        }

        public int IndexOf(Shape shape)
        {
            return list.IndexOf(shape);
        }

        /// <summary>The shape with the given Guid, or null.</summary>
        public Shape Find(Guid guid)
        {
            foreach (Shape s in list)
            {
                if (s.Guid == guid)
                    return s;
            }
            return null;
        }

        /// <summary>Moves the shape to the top of the others.</summary>
        public void BringToFront(Shape shape)
        {
            if (!list.Contains(shape))
                return;
            list.Remove(shape);
            list.Add(shape);
        }

        public Shape[] ToArray()
        {
            return (Shape[])list.ToArray(typeof(Shape));
        }

        /// <summary>Takes over the shapes of a restored copy (undo), keeping the events; the shapes it replaces are off the slide.</summary>
        public void Replace(ShapeCollection restored)
        {
            foreach (Shape s in list)
            {
                if (!restored.list.Contains(s))
                    s.Detach();
            }
            list = restored.list;
            Attach(slide);
        }

        /// <summary>Makes slide the owner of the collection and of every shape in it.</summary>
        public void Attach(Slide slide)
        {
            this.slide = slide;
            foreach (Shape s in list)
                s.Attach(this);
        }

        internal void OnShapeMoved(Shape shape)
        {
            if (slide != null)
                slide.RaiseShapeMoved(shape);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            list.CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return list.SyncRoot; }
        }

        protected ShapeCollection(SerializationInfo info, StreamingContext context)
        {
            list = (ArrayList)info.GetValue("list", typeof(ArrayList));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("list", list);
        }
    }

    /// <summary>
    /// The shapes of a slide as the canvas shows them.
    /// </summary>
    public class ShapeLayers
    {
        private readonly ShapeCollection shapes;

        public ShapeLayers(ShapeCollection shapes)
        {
            this.shapes = shapes;
        }

        /// <summary>Deselects every shape and tells the slide when the selection changed.</summary>
        public void ClearSelection()
        {
            if (shapes.ClearSelection() && shapes.Slide != null)
                shapes.Slide.RaiseSelectionChanged();
        }
    }
}
