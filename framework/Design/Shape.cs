using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Zaldaren.Chico;
using Zaldaren.Design.Publish;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing.Imaging;
using Zaldaren.Runtime.Serialization;

namespace Zaldaren.Design
{
    /// <summary>
    /// Something placed on a slide: its bounds, the placeholder it fills, its parent shape, its
    /// appearance and media. A shape adds itself to its slide's shapes when it is made; child
    /// shapes (a decision's choices and title) sit in the same list and name their parent.
    /// </summary>
    [Serializable]
    public class Shape : ISerializable, IDeserializationCallback, IHistoryData, ICloneable
    {
        private Guid guid = Guid.NewGuid();
        private string name = string.Empty;
        private Guid parentguid = Guid.Empty;
        private RectangleF location = new RectangleF(0, 0, 100, 100);
        private bool userdefinedlocation;
        private bool userdefinedsize;
        private bool candelete = true;
        private bool cancopy = true;
        private bool locked;
        private bool showintimeline = true;
        private Guid placeholderguid = Guid.Empty;
        private Guid assetguid = Guid.Empty;
        private ShapeAudio audio = new ShapeAudio();
        private Hashtable additionalproperties = new Hashtable();
        private ShapeAppearance appearance = new ShapeAppearance();
        [NonSerialized]
        private Layer layer;
        [NonSerialized]
        private Slide slide;
        [NonSerialized]
        private ShapeCollection owner;
        [NonSerialized]
        private Placeholder placeholder;
        [NonSerialized]
        private bool selected;
        [NonSerialized]
        private bool movingchildren;
        [NonSerialized]
        private bool editing;

        public Shape(Slide slide)
        {
            this.slide = slide;
            name = GetType().Name;
            if (slide != null)
                slide.Shapes.Add(this);
        }

        #region Identity

        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    AddHistory();
                    name = value;
                    MakeDirty();
                }
            }
        }

        /// <summary>The slide the shape is on (or was last on).</summary>
        public Slide Slide
        {
            get { return slide; }
        }

        /// <summary>The shapes of the slide holding this shape; setting null takes it off the slide.</summary>
        public ShapeCollection Owner
        {
            get { return owner; }
            set
            {
                if (owner == value)
                    return;
                if (value == null)
                    owner.Remove(this);
                else
                    value.Add(this);
            }
        }

        internal void Attach(ShapeCollection shapes)
        {
            owner = shapes;
            if (shapes.Slide != null)
                slide = shapes.Slide;
        }

        internal void Detach()
        {
            owner = null;
            selected = false;
        }

        /// <summary>The undo history of the slide's project; null while the shape has no slide.</summary>
        public History History
        {
            get { return slide != null ? slide.History : null; }
        }

        /// <summary>Records the shape's state before a change, unless there is no history.</summary>
        public void AddHistory()
        {
            if (History != null)
                History.Add(this);
        }

        /// <summary>Marks the slide (and so the project) changed.</summary>
        public void MakeDirty()
        {
            if (slide != null)
                slide.MakeDirty();
        }

        /// <summary>Marks the slide changed; notify is kept for callers that pass it.</summary>
        public void MakeDirty(bool notify)
        {
            MakeDirty();
        }

        /// <summary>The shapes of the slide this shape is on.</summary>
        public ShapeCollection Shapes
        {
            get { return owner != null ? owner : slide != null ? slide.Shapes : null; }
        }

        /// <summary>The shape's place among the slide's shapes, from the back; -1 when off the slide.</summary>
        public int Index
        {
            get { return owner != null ? owner.IndexOf(this) : -1; }
        }

        /// <summary>The decision the shape belongs to: its parent when that is one, else the slide's.</summary>
        public IDecision Decision
        {
            get
            {
                IDecision d = Parent as IDecision;
                return d != null || slide == null ? d : slide.Decision;
            }
        }

        /// <summary>The shape this one belongs to (a decision for its choices), or null.</summary>
        public Shape Parent
        {
            get { return parentguid == Guid.Empty || Shapes == null ? null : Shapes.Find(parentguid); }
            set
            {
                Shape old = Parent;
                if (old == value)
                    return;
                parentguid = value != null ? value.Guid : Guid.Empty;
                if (old != null)
                    old.OnChildRemoved(new ShapeEventArgs(this));
                if (value != null)
                {
                    value.PerformChildAdded(new ShapeEventArgs(this));
                }
            }
        }

        /// <summary>The shapes whose parent this shape is, in slide order.</summary>
        public ShapeChildren Children
        {
            get { return new ShapeChildren(this); }
        }

        #endregion

        #region Bounds

        public virtual RectangleF Location
        {
            get { return location; }
            set
            {
                if (location == value)
                    return;
                RectangleF old = location;
                location = value;
                if (old.Location != value.Location)
                    userdefinedlocation = true;
                if (old.Size != value.Size)
                    userdefinedsize = true;
                OnLocationChanged(old);
            }
        }

        public float Left
        {
            get { return location.Left; }
            set { Location = new RectangleF(value, location.Top, location.Width, location.Height); }
        }

        public float Top
        {
            get { return location.Top; }
            set { Location = new RectangleF(location.Left, value, location.Width, location.Height); }
        }

        public float Width
        {
            get { return location.Width; }
            set { Location = new RectangleF(location.Left, location.Top, value, location.Height); }
        }

        public float Height
        {
            get { return location.Height; }
            set { Location = new RectangleF(location.Left, location.Top, location.Width, value); }
        }

        public float Right
        {
            get { return location.Right; }
        }

        public float Bottom
        {
            get { return location.Bottom; }
        }

        /// <summary>Set once the shape is moved by hand, so layouts leave its place alone.</summary>
        public bool UserDefinedLocation
        {
            get { return userdefinedlocation; }
            set { userdefinedlocation = value; }
        }

        /// <summary>Set once the shape is sized by hand, so layouts leave its size alone.</summary>
        public bool UserDefinedSize
        {
            get { return userdefinedsize; }
            set { userdefinedsize = value; }
        }

        /// <summary>The size a shape is given when it is made with a click instead of a drag.</summary>
        public virtual Size DefaultSize
        {
            get { return new Size(100, 100); }
        }

        /// <summary>Moves the shape, keeping its size, so that it is centred on the slide.</summary>
        public void Center()
        {
            SizeF size = slide != null ? (SizeF)slide.Size : new SizeF(location.Width, location.Height);
            Center(new RectangleF(PointF.Empty, size));
        }

        /// <summary>Moves the shape, keeping its size, so that it is centred on the rectangle.</summary>
        public void Center(RectangleF rect)
        {
            Location = new RectangleF(rect.Left + (rect.Width - location.Width) / 2, rect.Top + (rect.Height - location.Height) / 2, location.Width, location.Height);
        }

        /// <summary>Moves and sizes the shape without counting it as placed by hand.</summary>
        public void SetBounds(RectangleF bounds)
        {
            bool udl = userdefinedlocation, uds = userdefinedsize;
            Location = bounds;
            userdefinedlocation = udl;
            userdefinedsize = uds;
        }

        /// <summary>Takes the given rectangle and lays out the shape's children in it.</summary>
        public virtual void PerformLayout(RectangleF layoutRectangle)
        {
            SetBounds(layoutRectangle);
        }

        protected virtual void OnLocationChanged(RectangleF oldLocation)
        {
            MakeDirty();
            // Children move along with their parent.
            if (!movingchildren && oldLocation.Location != location.Location && Shapes != null)
            {
                movingchildren = true;
                try
                {
                    float dx = location.Left - oldLocation.Left, dy = location.Top - oldLocation.Top;
                    foreach (Shape child in Children)
                        child.SetBounds(new RectangleF(child.Left + dx, child.Top + dy, child.Width, child.Height));
                }
                finally
                {
                    movingchildren = false;
                }
            }
            Shape parent = Parent;
            if (parent != null && !parent.movingchildren)
                parent.OnChildMoved(new ShapeEventArgs(this));
            if (owner != null)
                owner.OnShapeMoved(this);
        }

        #endregion

        #region Children

        /// <summary>Called when a shape names this one as its parent.</summary>
        protected virtual void PerformChildAdded(ShapeEventArgs e)
        {
            OnChildAdded(e);
        }

        protected virtual void OnChildAdded(ShapeEventArgs e)
        {
            MakeDirty();
        }

        protected virtual void OnChildRemoved(ShapeEventArgs e)
        {
            MakeDirty();
        }

        protected virtual void OnChildMoved(ShapeEventArgs e)
        {
            MakeDirty();
        }

        internal void RaiseRemoved()
        {
            OnRemoved(EventArgs.Empty);
        }

        /// <summary>Called after the shape has left the slide.</summary>
        protected virtual void OnRemoved(EventArgs e)
        {
            Shape parent = Parent;
            if (parent != null)
                parent.OnChildRemoved(new ShapeEventArgs(this));
        }

        #endregion

        #region State

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                if (!value)
                    editing = false;
            }
        }

        public void Select()
        {
            Select(true);
        }

        /// <summary>Selects the shape; clearOthers first clears the selection of the slide.</summary>
        public void Select(bool clearOthers)
        {
            if (clearOthers && owner != null)
                owner.Layers.ClearSelection();
            selected = true;
            if (slide != null)
                slide.RaiseSelectionChanged();
        }

        /// <summary>
        /// Starts typing into the shape on the slide canvas; editing ends when it is deselected.
        /// The canvas is a stand-in (Stage) without text editing, so the shape is only selected
        /// and marked as being edited.
        /// </summary>
        public virtual void InlineEdit()
        {
            Select(true);
            editing = true;
        }

        /// <summary>Whether the shape's text is being typed into on the canvas.</summary>
        public bool IsEditing
        {
            get { return editing && selected; }
        }

        public bool Locked
        {
            get { return locked; }
            set { locked = value; }
        }

        public bool CanDelete
        {
            get { return candelete; }
        }

        public void SetCanDelete(bool value)
        {
            candelete = value;
        }

        public void SetCanCopy(bool value)
        {
            cancopy = value;
        }

        public bool ShowInTimeline
        {
            get { return showintimeline; }
            set { showintimeline = value; }
        }

        /// <summary>True for shapes that only hold settings and are not drawn as themselves.</summary>
        public virtual bool IsNonVisual
        {
            get { return false; }
        }

        public virtual bool AllowsZOrderChanges
        {
            get { return true; }
        }

        /// <summary>Moves the shape to the end of the slide's shapes, on top of the others.</summary>
        public void BringToFront()
        {
            if (owner != null)
                owner.BringToFront(this);
        }

        /// <summary>Free-form values other code keeps on the shape; saved with it.</summary>
        public Hashtable AdditionalProperties
        {
            get { return additionalproperties; }
        }

        public ShapeAppearance Appearance
        {
            get { return appearance; }
        }

        public Layer Layer
        {
            get
            {
                if (layer == null)
                    layer = new Layer(this);
                return layer;
            }
        }

        public virtual Font DefaultFont
        {
            get { return new Font("Arial", DefaultFontSize); }
        }

        public virtual float DefaultFontSize
        {
            get { return 12; }
            set { }
        }

        public virtual ThemeColor DefaultForeColor
        {
            get { return ThemeColor.FromColor(Color.Black); }
        }

        #endregion

        #region Placeholder and media

        /// <summary>
        /// The layout placeholder whose place this shape takes, or null. A placeholder that
        /// stands for no other one (a layout's own) stands for itself.
        /// </summary>
        public Placeholder Placeholder
        {
            get
            {
                if (placeholder == null && placeholderguid != Guid.Empty && slide != null)
                    placeholder = FindPlaceholder(slide, placeholderguid);
                if (placeholder == null && placeholderguid == Guid.Empty)
                    return this as Placeholder;
                return placeholder;
            }
            set
            {
                placeholder = value;
                placeholderguid = value != null ? value.Guid : Guid.Empty;
            }
        }

        /// <summary>Looks for a placeholder by Guid on the slide and on its layouts.</summary>
        private static Placeholder FindPlaceholder(Slide slide, Guid guid)
        {
            for (int depth = 0; slide != null && depth < 4; depth++)
            {
                Placeholder p = slide.Shapes.Find(guid) as Placeholder;
                if (p != null)
                    return p;
                if (slide.Layout == slide)
                    break;
                slide = slide.Layout;
            }
            return null;
        }

        public Guid PlaceholderGuid
        {
            get { return placeholderguid; }
            set
            {
                placeholderguid = value;
                placeholder = null;
            }
        }

        public virtual PlaceholderType PlaceholderType
        {
            get { return Placeholder != null ? Placeholder.PlaceholderType : PlaceholderType.None; }
        }

        /// <summary>The media files of the project the shape is in.</summary>
        public Assets Assets
        {
            get { return slide != null && slide.Project != null ? slide.Project.Assets : null; }
        }

        public Guid AssetGuid
        {
            get { return assetguid; }
            set
            {
                assetguid = value;
                OnAssetChanged();
            }
        }

        /// <summary>The media file the shape shows, or null.</summary>
        public Asset Asset
        {
            get { return assetguid == Guid.Empty || Assets == null ? null : Assets.FindAsset(assetguid); }
            set { AssetGuid = value != null ? value.Guid : Guid.Empty; }
        }

        protected virtual void OnAssetChanged()
        {
            MakeDirty();
        }

        /// <summary>The sound played with the shape.</summary>
        public ShapeAudio Audio
        {
            get { return audio; }
        }

        #endregion

        #region Drawing

        /// <summary>Draws the shape into a metafile of its size.</summary>
        public EnhMetafile GetEnhMetafile(MetafileEventArgs e)
        {
            int w = Math.Max(1, (int)Math.Ceiling(Width)), h = Math.Max(1, (int)Math.Ceiling(Height));
            EnhMetafile meta = new EnhMetafile(w, h);
            using (Graphics g = meta.CreateGraphics())
            {
                Paint(g, new RectangleF(0, 0, Width, Height), e.State);
            }
            return meta;
        }

        /// <summary>Draws the shape at its place on the slide (the slide's thumbnail).</summary>
        internal void PaintTo(Graphics g, PaintState state)
        {
            Paint(g, Location, state);
        }

        /// <summary>Draws the shape in the given bounds with its appearance.</summary>
        protected virtual void Paint(Graphics g, RectangleF bounds, PaintState state)
        {
            Color fill = appearance.SolidFill.Color.Color;
            if (fill.A > 0)
            {
                using (Brush b = new SolidBrush(fill))
                    g.FillRectangle(b, bounds);
            }
        }

        #endregion

        #region Publish

        /// <summary>The object that stands for this shape on a published slide.</summary>
        public virtual ccStageObject GetStageObject(IPublishService service, ccSlide slide)
        {
            ccStageObject stageobj = new ccStageObject();
            stageobj.Name = Guid.ToString("D");
            string fileName = stageobj.Name + ".png";
            RectangleF bounds = Location;
            if (ShouldExport(service, fileName))
                bounds = Export(service, fileName, stageobj);
            InitializeStageObject(stageobj, bounds, service, slide);
            stageobj.Data = CreateObjectDataInstance(stageobj, service, fileName);
            return stageobj;
        }

        protected virtual bool ShouldExport(IPublishService service, string fileName)
        {
            return !IsNonVisual;
        }

        /// <summary>Writes the shape's picture for the player into the content folder; returns the bounds it covers.</summary>
        protected virtual RectangleF Export(IPublishService service, string fileName, ccStageObject stageObj)
        {
            using (Bitmap image = new Bitmap(Math.Max(1, (int)Math.Ceiling(Width)), Math.Max(1, (int)Math.Ceiling(Height))))
            {
                using (Graphics g = Graphics.FromImage(image))
                    Paint(g, new RectangleF(0, 0, Width, Height), PaintState.Normal);
                image.Save(Path.Combine(service.ContentFolder, fileName), System.Drawing.Imaging.ImageFormat.Png);
            }
            return Location;
        }

        protected virtual void InitializeStageObject(ccStageObject stageobj, RectangleF bounds, IPublishService service, ccSlide slide)
        {
            stageobj.XPos = bounds.Left;
            stageobj.YPos = bounds.Top;
            stageobj.Width = bounds.Width;
            stageobj.Height = bounds.Height;
        }

        protected virtual ccObjData CreateObjectDataInstance(ccStageObject stageobj, IPublishService service, string fileName)
        {
            ccObjData od = new ccObjData();
            od.FileName = Asset != null ? ExportAsset(service, Asset) : fileName;
            if (Audio.Guid != Guid.Empty && Assets != null && Assets.FindAsset(Audio.Guid) != null)
                od.SoundFileName = ExportAsset(service, Assets.FindAsset(Audio.Guid));
            return od;
        }

        /// <summary>Copies the media file into the content folder under its Guid; returns its name there.</summary>
        private static string ExportAsset(IPublishService service, Asset asset)
        {
            string name = asset.Guid.ToString("D") + Path.GetExtension(asset.FileName);
            File.WriteAllBytes(Path.Combine(service.ContentFolder, name), asset.GetBuffer());
            return name;
        }

        #endregion

        #region Serialization

        protected Shape(SerializationInfo info, StreamingContext context)
        {
            SetObjectData(info, context);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("guid", guid);
            info.AddValue("name", name);
            info.AddValue("parentguid", parentguid);
            info.AddValue("location", location);
            info.AddValue("userdefinedlocation", userdefinedlocation);
            info.AddValue("userdefinedsize", userdefinedsize);
            info.AddValue("candelete", candelete);
            info.AddValue("cancopy", cancopy);
            info.AddValue("locked", locked);
            info.AddValue("showintimeline", showintimeline);
            info.AddValue("placeholderguid", placeholderguid);
            info.AddValue("assetguid", assetguid);
            info.AddValue("audioguid", audio.Guid);
            info.AddValue("additionalproperties", additionalproperties);
            info.AddValue("appearance", appearance);
            info.AddValue("sizehandles", Layer.SizeHandles);
            info.AddValue("rotation", Layer.DrawRotation);
        }

        /// <summary>Offers each saved entry to SetObjectData(entry, ...).</summary>
        public virtual void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            IFormatterConverter c = new FormatterConverter();
            foreach (SerializationEntry entry in info)
                SetObjectData(entry, c, context);
        }

        /// <summary>Reads one entry; returns true when the name was one of this class's.</summary>
        protected virtual bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            switch (entry.Name)
            {
                case "guid": guid = (Guid)entry.Value; return true;
                case "parentguid": parentguid = (Guid)entry.Value; return true;
                case "location": location = (RectangleF)entry.Value; return true;
                case "placeholderguid": placeholderguid = (Guid)entry.Value; placeholder = null; return true;
                case "assetguid": assetguid = (Guid)entry.Value; return true;
                case "audioguid": audio.Guid = (Guid)entry.Value; return true;
                case "additionalproperties": additionalproperties = (Hashtable)entry.Value; return true;
                case "appearance": appearance = (ShapeAppearance)entry.Value; return true;
                case "sizehandles": Layer.SizeHandles = (Handles)entry.Value; return true;
                case "rotation": Layer.DrawRotation = c.ToSingle(entry.Value); return true;
            }
            if (Serialization.GetString(entry, c, "name", ref name)) return true;
            if (Serialization.GetBoolean(entry, c, "userdefinedlocation", ref userdefinedlocation)) return true;
            if (Serialization.GetBoolean(entry, c, "userdefinedsize", ref userdefinedsize)) return true;
            if (Serialization.GetBoolean(entry, c, "candelete", ref candelete)) return true;
            if (Serialization.GetBoolean(entry, c, "cancopy", ref cancopy)) return true;
            if (Serialization.GetBoolean(entry, c, "locked", ref locked)) return true;
            if (Serialization.GetBoolean(entry, c, "showintimeline", ref showintimeline)) return true;
            return false;
        }

        /// <summary>Called once the whole saved graph is read back.</summary>
        public virtual void OnDeserialization(object sender)
        {
            placeholder = null;
        }

        /// <summary>
        /// The shape's current instance: undoing a change of the whole slide puts copies of its
        /// shapes in their place, so history kept for this instance goes to the copy with its Guid.
        /// </summary>
        private Shape Live
        {
            get
            {
                Shape live = owner == null && slide != null ? slide.Shapes.Find(guid) : null;
                return live != null ? live : this;
            }
        }

        public HistoryState Save()
        {
            return HistoryState.FromISerializable(Live);
        }

        public void Restore(HistoryState state)
        {
            Shape target = Live;
            target.SetObjectData(state.Info, new StreamingContext(StreamingContextStates.Other, state));
            target.MakeDirty();
        }

        /// <summary>A deep copy with the same Guid, not on any slide.</summary>
        public virtual object Clone()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
                formatter.Serialize(stream, this);
                stream.Position = 0;
                Shape copy = (Shape)formatter.Deserialize(stream);
                copy.slide = slide;
                return copy;
            }
        }

        #endregion
    }
}
