/*
 * Holds one slide's state (guid, title, notes, shapes, layout, master slide and media asset) and
 * ties it to its owning Slides collection, from which it reaches its scene, project, project file
 * and undo history. Each setter that changes state first hands the slide to History.Add, then
 * changes the field, then calls MakeDirty, which marks the project file changed and raises
 * ThumbnailChanged. Save and Restore round-trip the slide through the same
 * GetObjectData/SetObjectData pair that binary serialization uses. After deserialization or a
 * restore, the shapes must be re-attached to the slide. Thumbnails and the player's ccSlide are
 * built from the shapes in collection order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Threading;
using Zaldaren.Chico;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Publish.Player;
using Zaldaren.Design.Shapes;
using Zaldaren.Drawing.Imaging;

namespace Zaldaren.Design
{
    /// <summary>
    /// A slide of a scene: its shapes, the layout and master slide it follows, and the media
    /// asset it shows. Changes are recorded in the project's history.
    /// </summary>
    [Serializable]
    public class Slide : TimeManagerCollectionItem, ISerializable, IDeserializationCallback, IHistoryData, ICloneable, IDisposable, IPublishSlide
    {
        /// <summary>
        /// A single History that every slide without a project file shares, suspended as soon as it
        /// is created, so History never returns null and the setters can call Add unconditionally.
        /// </summary>
        private static readonly History detachedHistory = CreateDetachedHistory();

        private Guid guid = Guid.NewGuid();
        private string title = string.Empty;
        private string note = string.Empty;
        private ShapeCollection shapes;
        private Layout layout;
        private MasterSlide masterSlide;
        private Guid assetGuid = Guid.Empty;
        /// <summary>
        /// Not serialized: a deserialized or copied slide has no owner until SetOwner is called.
        /// </summary>
        [NonSerialized]
        private Slides slides;
        [NonSerialized]
        private object syncRoot = new object();

        public event EventHandler ThumbnailChanged;
        public event EventHandler SelectionChanged;

        public Slide()
        {
            shapes = new ShapeCollection(this);
        }

        /// <summary>Creates the slide at the end of slides, on the project's first master slide.</summary>
        public Slide(Slides slides)
            : this()
        {
            // A null collection yields an unowned slide with no master slide.
            if (slides == null)
                return;
            Project project = slides.Project;
            // The master is set only when the project's default theme has at least one master;
            // otherwise it stays null.
            if (project != null && project.DefaultTheme != null && project.DefaultTheme.MasterSlides.Count > 0)
                masterSlide = project.DefaultTheme.MasterSlides[0];
            slides.Add(this);
        }

        /// <summary>
        /// Field initializers still run here, so the guid and syncRoot start fresh; entries missing
        /// from info keep those defaults.
        /// </summary>
        protected Slide(SerializationInfo info, StreamingContext context)
        {
            SetObjectData(info, context);
            // Old data without a "shapes" entry still gets an empty collection.
            if (shapes == null)
                shapes = new ShapeCollection(this);
        }

        private static History CreateDetachedHistory()
        {
            History h = new History();
            h.Suspend();
            return h;
        }

        public Guid Guid
        {
            get { return guid; }
            set
            {
                if (guid == value)
                    return;
                Guid old = guid;
                guid = value;
                OnGuidChanged(new GuidChangedEventArgs(old, value));
            }
        }

        /// <summary>The collection holding this slide, or null.</summary>
        public Slides Owner
        {
            get { return slides; }
        }

        internal void SetOwner(Slides owner)
        {
            slides = owner;
        }

        public Scene Scene
        {
            get { return slides == null ? null : slides.Scene; }
        }

        public virtual Project Project
        {
            get { return slides == null ? null : slides.Project; }
        }

        public ProjectFile ProjectFile
        {
            get { return Project == null ? null : Project.ProjectFile; }
        }

        /// <summary>The project file's history; a slide outside a project records nothing.</summary>
        public History History
        {
            get { return ProjectFile == null ? detachedHistory : ProjectFile.History; }
        }

        public object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>Position in its scene; setting it moves the slide there.</summary>
        public override int Index
        {
            // -1 when the slide has no owner.
            get { return slides == null ? -1 : slides.IndexOf(this); }
            set
            {
                if (slides != null)
                    slides.Move(this, value);
            }
        }

        /// <summary>Position among all slides of the project.</summary>
        public int IndexInProject
        {
            get
            {
                Project project = Project;
                // Without a project, Index is the answer (-1 if unowned).
                if (project == null)
                    return Index;
                // Sums the slide counts of the scenes before this slide's scene: with scenes of 3
                // and 2 slides, the second slide of the second scene gives 3 + 1 = 4.
                int index = 0;
                foreach (Scene scene in project.Scenes)
                {
                    if (scene == Scene)
                        return index + Index;
                    index += scene.Slides.Count;
                }
                // Reached when the slide's scene is not among the project's scenes.
                return -1;
            }
        }

        public string Title
        {
            // An empty stored title falls back to the position-based DefaultName, so Title is
            // never empty even though an empty string can be stored.
            get { return string.IsNullOrEmpty(title) ? DefaultName : title; }
            set
            {
                if (title == value)
                    return;
                // The history entry is added before the field changes so that it captures the old
                // title.
                History.Add(this, "Rename");
                title = value;
                MakeDirty();
            }
        }

        /// <summary>The author's notes on the slide (rich text); not shown by the player.</summary>
        public string Note
        {
            get { return note; }
            set
            {
                if (note == value)
                    return;
                History.Add(this, "Notes");
                note = value;
                MakeDirty();
            }
        }

        /// <summary>The fonts of the slide's theme.</summary>
        public ThemeFonts ThemeFonts
        {
            get { return ThemeFonts.Default; }
        }

        public string DisplayName
        {
            get { return Title; }
        }

        protected virtual string DefaultName
        {
            // One-based: Index 0 gives "Slide 1"; an unowned slide (Index -1) gives "Slide 0".
            get { return string.Format("Slide {0}", Index + 1); }
        }

        /// <summary>Identifier of the slide for learning management systems.</summary>
        public virtual string LmsId
        {
            // Counts across the whole project, so two scenes cannot produce the same id.
            get { return string.Format("Slide{0}", IndexInProject + 1); }
        }

        /// <summary>Text of the spelling checker's link to this slide.</summary>
        public virtual string SpellingContextLinkText
        {
            get { return "Slide " + (IndexInProject + 1) + " - '" + DisplayName + "'"; }
        }

        public ShapeCollection Shapes
        {
            get { return shapes; }
        }

        /// <summary>The first shape that is a decision (the question's interaction), or null.</summary>
        public IDecision Decision
        {
            get
            {
                // Scans in collection order and stops at the first match.
                foreach (Shape s in shapes)
                {
                    IDecision d = s as IDecision;
                    if (d != null)
                        return d;
                }
                return null;
            }
        }

        public Shape[] SelectedShapes
        {
            get { return shapes.Selected; }
        }

        public override void ClearSelection()
        {
            // The event fires only when the shape collection reports that something was
            // deselected.
            if (shapes.ClearSelection())
                OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Reached from the base class once the outermost BeginTimeUpdate/EndTimeUpdate batch ends.
        /// </summary>
        protected override void OnTimeChanged()
        {
            MakeDirty();
        }

        public Layout Layout
        {
            get { return layout; }
            set
            {
                if (layout == value)
                    return;
                History.Add(this, "Change Layout");
                // Shapes in a placeholder of the old layout take the new one's of the same type;
                // the slide's copies of the old layout's empty placeholders give way to copies of
                // the new layout's remaining ones.
                Shape[] all = shapes.ToArray();
                // Each shape's placeholder type is captured before the layout changes; shapes not
                // linked to a placeholder count as None.
                PlaceholderType[] types = new PlaceholderType[all.Length];
                for (int i = 0; i < all.Length; i++)
                    types[i] = all[i].PlaceholderGuid == Guid.Empty ? PlaceholderType.None : all[i].PlaceholderType;
                layout = value;
                ArrayList taken = new ArrayList();
                // Example: the slide holds an empty Title placeholder copy and a picture filling a
                // Content placeholder, and the new layout has Title and Content. The Title copy is
                // removed, the picture is relinked to the new Content placeholder (now taken), and
                // the loop below adds a fresh copy of the new Title placeholder.
                for (int i = 0; i < all.Length; i++)
                {
                    if (types[i] == PlaceholderType.None)
                        continue;
                    // The slide's own copies of placeholders are dropped rather than relinked; a
                    // fresh copy may be made below.
                    if (all[i] is Placeholder)
                    {
                        shapes.Remove(all[i]);
                        continue;
                    }
                    // With no new layout, or none of this type, the shape ends up linked to null,
                    // and null goes into taken.
                    Placeholder p = value == null ? null : value.GetPlaceholder(types[i]);
                    all[i].Placeholder = p;
                    taken.Add(p);
                }
                if (value != null)
                {
                    // ToArray iterates over a snapshot of the layout's shapes.
                    foreach (Shape s in value.Shapes.ToArray())
                    {
                        Placeholder p = s as Placeholder;
                        if (p == null || taken.Contains(p))
                            continue;
                        // Each copy is constructed with this slide and linked to the layout
                        // placeholder it stands for, at that placeholder's bounds.
                        Placeholder copy = new Placeholder(this, p.PlaceholderType);
                        copy.Placeholder = p;
                        copy.SetBounds(p.Location);
                    }
                }
                MakeDirty();
                OnLayoutApplied(new LayoutSlideEventArgs(value, true));
            }
        }

        public MasterSlide MasterSlide
        {
            get { return masterSlide; }
            set
            {
                if (masterSlide == value)
                    return;
                History.Add(this, "Change Master");
                masterSlide = value;
                MakeDirty();
            }
        }

        /// <summary>The theme the slide's master slide comes from, or null.</summary>
        public Theme Theme
        {
            // Returns the project's default theme whenever a master slide is set and the slide
            // belongs to a project.
            get { return masterSlide == null || Project == null ? null : Project.DefaultTheme; }
        }

        /// <summary>The slide's own media (background), by its Guid in the project's assets.</summary>
        public Guid AssetGuid
        {
            get { return assetGuid; }
            set
            {
                if (assetGuid == value)
                    return;
                History.Add(this, "Change Media");
                assetGuid = value;
                MakeDirty();
            }
        }

        public Asset Asset
        {
            // Empty when there is no guid or no project; otherwise it is whatever FindAsset
            // returns for the guid.
            get { return assetGuid == Guid.Empty || Project == null ? null : Project.Assets.FindAsset(assetGuid); }
            // Assigning null clears the guid; it goes through AssetGuid so that the change is
            // recorded in history.
            set { AssetGuid = value == null ? Guid.Empty : value.Guid; }
        }

        public Size Size
        {
            get { return Project == null ? Project.DefaultSize : Project.Size; }
        }

        public static Size ThumbnailSize
        {
            get { return new Size(96, 72); }
        }

        /// <summary>The slide's own free placeholder of the given type (content that fills one takes it off the slide), or null.</summary>
        public Placeholder GetPlaceholder(PlaceholderType type)
        {
            foreach (Shape s in shapes)
            {
                Placeholder p = s as Placeholder;
                // Returns the first matching placeholder in collection order.
                if (p != null && p.PlaceholderType == type)
                    return p;
            }
            return null;
        }

        /// <summary>The slide's own placeholder that stands for the given layout placeholder.</summary>
        public Placeholder GetPlaceholder(Placeholder placeholder)
        {
            if (placeholder == null)
                return null;
            foreach (Shape s in shapes)
            {
                // A match is either the layout placeholder itself or a slide placeholder linked to
                // it.
                if (s == placeholder || (s is Placeholder && s.Placeholder == placeholder))
                    return (Placeholder)s;
            }
            // Falls back to the given layout placeholder when the slide has no copy of it.
            return placeholder;
        }

        public virtual bool CanDelete(Shape shape)
        {
            return shape != null && shape.CanDelete;
        }

        /// <summary>Records the slide's state before a change.</summary>
        public void AddHistory()
        {
            History.Add(this);
        }

        /// <summary>Marks the project changed and the thumbnail out of date.</summary>
        public void MakeDirty()
        {
            // Unowned slides skip the project bookkeeping but still raise ThumbnailChanged.
            ProjectFile file = ProjectFile;
            if (file != null)
            {
                file.MakeDirty();
                file.RaiseSlideChanged(this);
            }
            OnThumbnailChanged(EventArgs.Empty);
        }

        /// <summary>The slide drawn at thumbnail size.</summary>
        public Image Thumbnail
        {
            // Draws a new bitmap on every read; the caller owns it.
            get { return GetThumbnail(ThumbnailSize, PaintState.Normal); }
        }

        /// <summary>The slide drawn at the given size in the given paint state.</summary>
        public Bitmap GetThumbnail(Size size, PaintState state)
        {
            // The returned Bitmap belongs to the caller, who must dispose it.
            Bitmap image = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                // The shapes, back to front, scaled from the slide's size.
                g.ScaleTransform((float)size.Width / Size.Width, (float)size.Height / Size.Height);
                // Shapes are painted from a snapshot in collection order, so later shapes overlay
                // earlier ones; non-visual shapes are skipped.
                foreach (Shape s in shapes.ToArray())
                {
                    if (!s.IsNonVisual)
                        s.PaintTo(g, state);
                }
                // The transform is reset so that the border is one pixel wide at any scale; width
                // - 1 and height - 1 keep it inside the bitmap.
                g.ResetTransform();
                g.DrawRectangle(Pens.Gray, 0, 0, size.Width - 1, size.Height - 1);
            }
            return image;
        }

        /// <summary>Draws the slide's thumbnail and hands it to callback on the caller's thread.</summary>
        public void GetThumbnailAsync(ThumbnailReadyCallback callback, object asyncState)
        {
            // The thumbnail is drawn at once on the calling thread; only the callback is deferred.
            ThumbnailReadyEventArgs e = new ThumbnailReadyEventArgs(Thumbnail, asyncState);
            SynchronizationContext sc = SynchronizationContext.Current;
            // With a synchronization context (for example a UI thread), the callback is posted to
            // run later; without one, it runs before this method returns.
            if (sc != null)
                sc.Post(delegate { callback(e); }, null);
            else
                callback(e);
        }

        string IPublishSlide.Id
        {
            // The "D" format writes 32 hex digits separated by hyphens, the same form
            // GetSlideObject uses for Id.
            get { return guid.ToString("D"); }
        }

        /// <summary>What kind of slide the player shows.</summary>
        public virtual PublishSlideType SlideType
        {
            get { return PublishSlideType.Normal; }
        }

        /// <summary>The prompt an empty placeholder of the given type shows on this slide.</summary>
        public virtual string GetDefaultPlaceholderText(PlaceholderType placeHolderType)
        {
            return Placeholder.GetDefaultText(this, placeHolderType);
        }

        /// <summary>The slide's description for the player.</summary>
        public virtual ccSlide GetSlideObject(IPublishService service)
        {
            ccSlide o = new ccSlide();
            o.Id = guid.ToString("D");
            o.Name = Title;
            o.Title = Title;
            // Stage objects follow the shape order, and each one is given the slide object it
            // belongs to.
            foreach (Shape shape in shapes)
                o.StageObjects.Add(shape.GetStageObject(service, o));
            // An interaction is added only when the first decision shape derives from
            // DecisionBase.
            DecisionBase decision = Decision as DecisionBase;
            if (decision != null)
                o.Interaction = decision.GetInteractionObject(service, o);
            return o;
        }

        protected virtual void OnGuidChanged(GuidChangedEventArgs e)
        {
        }

        protected virtual void OnLayoutApplied(LayoutSlideEventArgs e)
        {
            Command.Notify(ProjectEvent.SlideChange);
        }

        protected virtual void OnShapeMoved(ShapeEventArgs e)
        {
            MakeDirty();
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
            // Subscribers are called first, then the command system is notified.
            Command.Notify(ProjectEvent.SelectionChanged);
        }

        protected virtual void OnThumbnailChanged(EventArgs e)
        {
            if (ThumbnailChanged != null)
                ThumbnailChanged(this, e);
        }

        internal void RaiseShapeMoved(Shape shape)
        {
            OnShapeMoved(new ShapeEventArgs(shape));
        }

        internal void RaiseSelectionChanged()
        {
            OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>A deep copy with a new Guid, outside any scene; layouts and masters stay shared.</summary>
        public virtual object Clone()
        {
            // A copy made through history state; assigning the guid goes through the setter, so
            // OnGuidChanged fires on the copy.
            Slide copy = (Slide)HistoryState.Copy(this);
            copy.Guid = Guid.NewGuid();
            return copy;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #region Serialization

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("guid", guid);
            info.AddValue("title", title);
            info.AddValue("note", note);
            // The shapes collection is stored as a single object; SetObjectData handles it
            // separately from the scalar fields.
            info.AddValue("shapes", shapes);
            info.AddValue("layout", layout);
            info.AddValue("masterslide", masterSlide);
            info.AddValue("assetguid", assetGuid);
        }

        /// <summary>Offers each entry to SetObjectData(entry, ...); a restored shape list replaces the current shapes.</summary>
        public virtual void SetObjectData(SerializationInfo info, StreamingContext context)
        {
            // One converter is shared by every entry that is passed to the per-entry overload.
            IFormatterConverter c = new FormatterConverter();
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == "shapes")
                {
                    // A restored shape list is not swapped in if a collection already exists: that
                    // same object is kept and given the restored contents through Replace. The
                    // restored list itself is used only when there is none yet.
                    ShapeCollection restored = (ShapeCollection)entry.Value;
                    if (shapes == null)
                        shapes = restored;
                    else if (shapes != restored)
                        shapes.Replace(restored);
                    continue;
                }
                // Names that are not recognised are ignored here; subclasses can override the
                // per-entry overload to read their own names.
                SetObjectData(entry, c, context);
            }
        }

        /// <summary>Reads one entry; returns true when the name was one of this class's.</summary>
        protected virtual bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            // Each case casts directly, so an entry of the wrong type throws InvalidCastException.
            switch (entry.Name)
            {
                case "guid":
                    guid = (Guid)entry.Value;
                    return true;
                case "title":
                    title = (string)entry.Value;
                    return true;
                case "note":
                    note = (string)entry.Value;
                    return true;
                case "layout":
                    layout = (Layout)entry.Value;
                    return true;
                case "masterslide":
                    masterSlide = (MasterSlide)entry.Value;
                    return true;
                case "assetguid":
                    assetGuid = (Guid)entry.Value;
                    return true;
            }
            return false;
        }

        public virtual void OnDeserialization(object sender)
        {
            // Guards the case where the object is built without running field initializers.
            if (syncRoot == null)
                syncRoot = new object();
            // Shapes must be re-attached to this slide after deserialization before they can reach
            // it.
            shapes.Attach(this);
        }

        public HistoryState Save()
        {
            // Captures the same entries GetObjectData writes.
            return HistoryState.FromISerializable(this);
        }

        public void Restore(HistoryState state)
        {
            // The state travels as the streaming context's additional data, marked Other so it can
            // be told apart from file serialization.
            SetObjectData(state.Info, new StreamingContext(StreamingContextStates.Other, state));
            // Needed because SetObjectData may replace the shapes' contents, which then have to be
            // linked back to this slide.
            shapes.Attach(this);
            MakeDirty();
        }

        #endregion
    }
}
