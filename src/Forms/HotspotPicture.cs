/*
 * Shows the current slide's hotspot picture in a panel and lets the user create, select, move and
 * resize the hotspot shapes drawn over it. Shapes keep their positions in slide coordinates, so
 * every hit test, preview and commit shifts by the picture's Left and Top to convert between slide
 * and panel space. Mouse moves hit-test and set the active hotspot and cursor. Mouse down turns
 * that into a selection and starts a drag, a corner resize or a creation gesture. Mouse up writes
 * the result to the shape inside a History transaction. Paint redraws the picture, each hotspot's
 * metafile, then feedback for the gesture in progress, all driven by shared mode flags, drag
 * points and the polygon point list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Windows.Forms;
using Zaldaren.Design;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Design.Shapes.Decisions;
using Zaldaren.Design.UI;
using Zaldaren.Design.UI.Decision;
using Zaldaren.Drawing.Imaging;

namespace Zaldaren.Quizmaker.Forms {
    using Project = Zaldaren.Design.Project;
    /// <summary>
    /// Panel that paints the whole hotspot editor itself and turns mouse gestures into changes on
    /// the hotspot choices of Project.CurrentSlide's decision.
    /// </summary>
    internal class HotspotPicture : Panel {
        /// <summary>
        /// Explicitly assigned owner; when it is null the HotspotControl property falls back to the
        /// parent control.
        /// </summary>
        private HotspotControl ctrl = null;
        private Image sizehandleround;
        private Image sizehandlesquare;
        /// <summary>
        /// Asset id of the picture that cachedimage was cloned from; a different id on the current
        /// picture forces a fresh clone.
        /// </summary>
        private Guid cachedguid = Guid.Empty;
        private Image cachedimage = null;


        /// <summary>
        /// Translucent white (alpha 90) used as the solid under-stroke of the polygon preview, so
        /// the dashed blue stroke on top stays visible on dark and light images.
        /// </summary>
        private Color whitecolor = Color.FromArgb(90, Color.White);
        private Color boundscolor = Color.Blue;
        /// <summary>
        /// Same hue as the shared hotspot colour but fully opaque, so preview outlines stand out
        /// against the translucent fill.
        /// </summary>
        private Color strokecolor = Color.FromArgb(255, Zaldaren.Design.Shapes.Controls.HotspotPicture.HotspotColor);
        private Color fillcolor = Zaldaren.Design.Shapes.Controls.HotspotPicture.HotspotColor;
        private float thickness = Zaldaren.Design.Shapes.Controls.HotspotPicture.HotspotLineThickness;
        /// <summary>
        /// Gap between a preview outline and its fill; the fill rectangle is shrunk by margin plus
        /// thickness on every side.
        /// </summary>
        private float margin = Zaldaren.Design.Shapes.Controls.HotspotPicture.HotspotMargin;
        private Color solidboundscolor = Color.FromArgb(77, 115, 153);


        /// <summary>
        /// The editor repaints the picture and every hotspot on each mouse move, so user painting
        /// with double buffering keeps those repaints from flickering.
        /// </summary>
        internal HotspotPicture() {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            BackColor = Color.DarkGray;
        }

        /// <summary>
        /// Returns the explicitly set control when there is one; otherwise the parent cast to
        /// HotspotControl, which is null when the parent is some other control.
        /// </summary>
        internal HotspotControl HotspotControl { get { return ctrl == null ? Parent as HotspotControl : ctrl; } set { ctrl = value; } }


        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (sizehandleround != null) {
                    sizehandleround.Dispose();
                    sizehandleround = null;
                }
                if (sizehandlesquare != null) {
                    sizehandlesquare.Dispose();
                    sizehandlesquare = null;
                }
                if (cachedimage != null) {
                    // The cached clone belongs to this panel, so it is disposed here along with
                    // the lazily loaded handle images.
                    cachedimage.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads the round drag-handle image on first use and keeps it until Dispose; it is both
        /// drawn at each corner and used for the hit-test size in GetHandleAtPoint.
        /// </summary>
        private Image SizeHandleRound { get { if (sizehandleround == null) { sizehandleround = Shared.Resources.GetTempImage(Shared.Resources.SharedImages.pbDragRound); } return sizehandleround; } }

        private Image SizeHandleSquare { get { if (sizehandlesquare == null) { sizehandlesquare = Shared.Resources.GetTempImage(Shared.Resources.SharedImages.pbDragSquare); } return sizehandlesquare; } }


        /// <summary>
        /// Resizes the panel to the picture's size, or to 1×1 when there is none, and repaints, so
        /// the panel area matches the image one-to-one.
        /// </summary>
        public void UpdateImage() {
            Size = PictureSize;
            Invalidate();
        }



        /// <summary>
        /// Picture of the current slide's decision when that decision is a Hotspot; null when there
        /// is no slide or the decision is of another kind.
        /// </summary>
        private static Zaldaren.Design.Shapes.Picture Picture {
            get {
                if (Project.CurrentSlide != null) {
                    Hotspot hotspot = Project.CurrentSlide.Decision as Hotspot;
                    if (hotspot != null) {
                        return hotspot.Picture;
                    }
                }
                return null;
            }
        }

        private static Size PictureSize {
            get {
                // Starts at 1×1 so the panel never collapses to zero size when there is no
                // picture; real sizes are truncated from the picture's float size.
                int w = 1, h = 1;
                Zaldaren.Design.Shapes.Picture pic = Picture;
                if (pic != null) {
                    w = (int)pic.Width;
                    h = (int)pic.Height;
                }
                return new Size(w, h);
            }
        }


        /// <summary>
        /// Gives a cached clone of the picture's image, refreshed only when the asset id changes or
        /// no clone is held, so repeated paints do not clone on every call.
        /// </summary>
        private Image Image {
            get {
                Zaldaren.Design.Shapes.Picture pic = Picture;
                if (pic != null) {
                    if (pic.AssetGuid != cachedguid || cachedimage == null) {
                        // The old clone is disposed before the new clone is attempted, so a failed
                        // clone leaves the cache empty and the next access tries again.
                        if (cachedimage != null) {
                            cachedimage.Dispose();
                            cachedimage = null;
                        }
                        try {
                            cachedimage = pic.Image.Clone() as Image;
                            cachedguid = pic.AssetGuid;
                        } catch { }
                    }
                    return cachedimage;
                }
                return null;
            }
        }

        /// <summary>
        /// Creation mode flags; the BeginCreate methods keep at most one of them set, and creation
        /// or polygon completion clears them.
        /// </summary>
        private bool creatingoval = false;
        private bool creatingrectangle = false;
        private bool creatingpolygon = false;

        /// <summary>
        /// Hotspot under the mouse, found by OnMouseMove; mouse down copies it into
        /// selectedhotspot, so selection depends on the last hit test.
        /// </summary>
        private Shape activehotspot = null;
        private Shape selectedhotspot = null;




        /// <summary>
        /// True while any creation mode is armed; in this mode mouse down on empty space starts a
        /// new shape instead of only clearing selection.
        /// </summary>
        private bool CreateMode { get { return creatingoval | creatingrectangle | creatingpolygon; } }

        /// <summary>
        /// Arms oval creation: the other modes are cleared first so only one creation gesture is
        /// armed, and a cross cursor signals it.
        /// </summary>
        public void BeginCreateOval() {
            creatingpolygon = false;
            creatingrectangle = false;
            Cursor = Cursors.Cross;
            creatingoval = true;
        }

        public void BeginCreateRectangle() {
            creatingpolygon = false;
            creatingoval = false;
            Cursor = Cursors.Cross;
            creatingrectangle = true;
        }

        public void BeginCreatePolygon() {
            creatingrectangle = false;
            creatingoval = false;
            Cursor = Cursors.Cross;
            creatingpolygon = true;
        }



        /// <summary>
        /// Converts a shape's float bounds to an integer rectangle by truncation, still in slide
        /// coordinates; callers offset it by the picture position to get panel coordinates.
        /// </summary>
        private static Rectangle GetShapeLoc(Shape s) {
            Rectangle location = new Rectangle((int)s.Left, (int)s.Top, (int)s.Width, (int)s.Height);
            return location;
        }

        /// <summary>
        /// Snapshot of the current hotspot decision's choices as shapes, in choice order; an empty
        /// array when there is no slide or no hotspot decision.
        /// </summary>
        private static Shape[] Hotspots {
            get {
                ArrayList list = new ArrayList();
                if (Project.CurrentSlide != null) {
                    Zaldaren.Design.Shapes.Decisions.Hotspot hs = Project.CurrentSlide.Decision as Zaldaren.Design.Shapes.Decisions.Hotspot;
                    if (hs != null) {
                        foreach (IChoice c in hs.Choices) {
                            list.Add(c as Shape);
                        }
                    }
                }
                return (Shape[])list.ToArray(typeof(Shape));
            }
        }

        /// <summary>
        /// Everything after the base paint runs inside one try block, so any exception while
        /// drawing ends this paint quietly instead of reaching the message loop.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            // Draw the image first

            if (Image != null) {
                try {
                    Image pic = Image;
                    Graphics g = e.Graphics;
                    Size size = PictureSize;
                    g.DrawImage(pic, 0, 0, size.Width, size.Height);

                    // what is the picture region?

                    Zaldaren.Design.Shapes.Picture picture = Picture;
                    Rectangle picBounds = GetShapeLoc(picture);

                    Shape selectedShape = null;

                    // Load and draw the metafile images before we handle any mouse logic. 
                    // We need to draw all the metafiles at once to ensure they don't overlay each other.

                    MetafileEventArgs args = new MetafileEventArgs(picture.Slide, string.Empty);
                    // One argument object is shared by every hotspot, asking for the normal
                    // design-time rendering of a decision.
                    args.State = PaintState.Normal | PaintState.DesignerMode | PaintState.Decision;
                    foreach (Shape metashape in Hotspots) {
                        Rectangle loc = GetShapeLoc(metashape);
                        // Moves the shape from slide coordinates into panel coordinates; for
                        // example a shape at (150,120) over a picture at (100,100) is drawn at
                        // (50,20).
                        loc.Offset(-picBounds.Left, -picBounds.Top);
                        using (EnhMetafile meta = metashape.GetEnhMetafile(args)) {
                            Image metafile = meta.Metafile;
                            // Shapes one pixel or less wide or tall are skipped when drawing the
                            // metafile, but a selected one is still recorded for the handles
                            // below.
                            if (loc.Width > 1 && loc.Height > 1) {
                                g.DrawImage(metafile, loc.Left, loc.Top, loc.Width, loc.Height);
                            }
                            // When several hotspots are selected, the last one in choice order
                            // gets the handles.
                            if (metashape.Selected) {
                                selectedShape = metashape;
                            }
                        }
                    }

                    // What is the mouse position?

                    Point pt = System.Windows.Forms.Control.MousePosition;
                    pt = PointToClient(pt);

                    // Draw selected/moused over shape last with bounding box/handles

                    if (activehotspot != null || selectedShape != null) {
                        Rectangle loc = GetShapeLoc(selectedShape);
                        loc.Offset(-picBounds.Left, -picBounds.Top);
                        
                        // While dragging, the preview rectangle keeps the shape's size and its
                        // top-left follows the mouse minus the grab offset stored in dragpoint at
                        // mouse down.
                        if (dragging && activehotspot != null) {
                            loc = GetShapeLoc(activehotspot);
                            loc.Offset(-picBounds.Left, -picBounds.Top);
                            Rectangle scarfrect = new Rectangle(pt, loc.Size);
                            scarfrect.Offset(-dragpoint.X, -dragpoint.Y);
                            DrawBoundsRect(g, scarfrect);
                        } else if (sizinghandle != HSSizeHandles.None) {
                            Rectangle scarfrect = GetSizeRect(pt);
                            DrawBoundsRect(g, scarfrect);
                        } else if (selectedShape != null) {
                            DrawHandles(e.Graphics, selectedShape.Location);
                        }
                    }
                    if (CreateMode) {
                        // createpoint is Point.Empty until mouse down in oval or rectangle mode,
                        // so no rubber-band preview appears before the press, nor for a press
                        // exactly at the panel origin.
                        if ((creatingoval || creatingrectangle) && createpoint != Point.Empty) {
                            Rectangle scarfrect = RectFromPoints(createpoint, pt);
                            DrawMode dm = DrawMode.Rectangle;
                            if (creatingoval) dm = DrawMode.Oval;
                            DrawBoundsRect(g, scarfrect, dm);
                        }
                        if (creatingpolygon) {
                            DrawPolygon(g);
                        }


                    }

                } catch { }
            }
        }

        /// <summary>
        /// Works out the resized bounds, in panel coordinates, of the active hotspot for the corner
        /// handle being dragged. The two edges at the dragged corner follow the mouse. The opposite
        /// edges take the union of the shape and the mouse, so passing beyond them moves them too.
        /// Example: shape (10,10)-(110,60) with SE dragged to (50,40) gives (10,10,40,30).
        /// </summary>
        private Rectangle GetSizeRect(Point mouse) {
            // Copied shape position info
            Zaldaren.Design.Shapes.Picture picture = Picture;
            Rectangle picLoc = GetShapeLoc(picture);
            Rectangle shapeloc = GetShapeLoc(activehotspot);
            shapeloc.Offset(-picLoc.Left, -picLoc.Top);
            Rectangle newRect = new Rectangle(shapeloc.Location, shapeloc.Size);

            // Union edges for the untouched sides; e.g. NW dragged to (130,20) on the shape above
            // gives l=130, t=20, r=130, b=60, a zero-width rectangle that OnMouseUp rejects.
            int t = shapeloc.Top < mouse.Y ? shapeloc.Top : mouse.Y;
            int l = shapeloc.Left < mouse.X ? shapeloc.Left : mouse.X;
            int r = shapeloc.Right > mouse.X ? shapeloc.Right : mouse.X;
            int b = shapeloc.Bottom > mouse.Y ? shapeloc.Bottom : mouse.Y;

            switch (sizinghandle) {
                case HSSizeHandles.NW:
                    l = mouse.X;
                    t = mouse.Y;
                    break;
                case HSSizeHandles.NE:
                    r = mouse.X;
                    t = mouse.Y;
                    break;
                case HSSizeHandles.SE:
                    r = mouse.X;
                    b = mouse.Y;
                    break;
                case HSSizeHandles.SW:
                    l = mouse.X;
                    b = mouse.Y;
                    break;
            }

            newRect = Rectangle.FromLTRB(l, t, r, b);

            return newRect;
        }

        /// <summary>
        /// Draws a plain selection-style outline without fill.
        /// </summary>
        private void DrawBoundsRect(Graphics g, Rectangle sizerect) {
            DrawBoundsRect(g, sizerect, DrawMode.Bounds);
        }
        /// <summary>
        /// Oval and Rectangle modes draw a creation preview with the hotspot stroke and inset fill;
        /// Bounds mode draws only a thin outline in the solid bounds colour.
        /// </summary>
        private void DrawBoundsRect(Graphics g, Rectangle sizerect, DrawMode drawMode) {


            using (Pen p = new Pen(strokecolor, thickness)) {


                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                if (drawMode == DrawMode.Oval) {
                    g.DrawEllipse(p, sizerect);
                } else if (drawMode == DrawMode.Rectangle) {
                    g.DrawRectangle(p, sizerect);
                } else {
                    using (Pen p2 = new Pen(solidboundscolor)) {
                        g.DrawRectangle(p2, sizerect);
                    }
                }
            }

            if (drawMode != DrawMode.Bounds) {
                using (Brush b = new SolidBrush(fillcolor)) {
                    Rectangle fillRect = sizerect;
                    // Shrinks the fill by margin plus thickness on every side, so it sits inside
                    // the stroked outline with a gap.
                    fillRect.Inflate(-(int)(margin + thickness), -(int)(margin + thickness));
                    if (drawMode == DrawMode.Oval) {
                        g.FillEllipse(b, fillRect);
                    } else {
                        g.FillRectangle(b, fillRect);
                    }
                }
            }

        }
        /// <summary>
        /// Draws the selection outline and one round handle image centred on each corner of the
        /// shape, whose location is converted from slide to panel coordinates.
        /// </summary>
        private void DrawHandles(Graphics g, RectangleF shapeloc) {

            RectangleF picLoc = GetShapeLoc(Picture);
            shapeloc.Offset(-picLoc.Left, -picLoc.Top);

            using (Pen p = new Pen(solidboundscolor)) {
                g.DrawRectangle(p, shapeloc.X, shapeloc.Y, shapeloc.Width, shapeloc.Height);
            }

            // Handles are centred using a fixed 12-pixel size, while GetHandleAtPoint sizes its
            // hit areas from the handle image itself.
            float length = 12;
            float width = 12;

            g.DrawImageUnscaled(SizeHandleRound,
                (int)(shapeloc.X - (length / 2)),
                (int)(shapeloc.Y - (width / 2)));
            g.DrawImageUnscaled(SizeHandleRound,
                    (int)(shapeloc.Right - (length / 2)),
                    (int)(shapeloc.Y - (width / 2)));
            g.DrawImageUnscaled(SizeHandleRound,
                    (int)(shapeloc.X - (length / 2)),
                    (int)(shapeloc.Bottom - (width / 2)));
            g.DrawImageUnscaled(SizeHandleRound,
                    (int)(shapeloc.Right - (length / 2)),
                    (int)(shapeloc.Bottom - (width / 2)));
        }

        /// <summary>
        /// Draws the polygon being built as an open line path: a translucent white solid stroke
        /// under a blue 4-on-4 dashed stroke.
        /// </summary>
        private void DrawPolygon(Graphics g) {
            if (polypoints == null || polypoints.Count == 0) return;

            Point pt = System.Windows.Forms.Control.MousePosition;
            pt = PointToClient(pt);

            using (Pen p = new Pen(whitecolor))
            using (Pen p2 = new Pen(boundscolor)) {
                p2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                float[] array = { 4, 4 };
                p2.DashPattern = array;

                // Works on a copy so the rubber-band point added below never becomes part of the
                // stored polygon.
                ArrayList polyPoints = (ArrayList)polypoints.Clone();
                // With the button up, the last point is joined to the cursor to preview the next
                // click; with the button down, the traced points already end at the mouse.
                if (!drawingpoly) {
                    polyPoints.Add(pt);
                }

                Point[] points = (Point[])polyPoints.ToArray(typeof(Point));
                byte[] pathtypes = new byte[points.Length];
                // Every point is a plain line segment, so the path is a polyline through the
                // points in click or trace order.
                for (int i = 0; i < pathtypes.Length; i++) { pathtypes[i] = (byte)System.Drawing.Drawing2D.PathPointType.Line; }

                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(points, pathtypes);
                g.DrawPath(p, path);
                g.DrawPath(p2, path);
            }
        }
        /// <summary>
        /// Last mouse position seen during a gesture; repeated move events at the same position are
        /// ignored, so they neither repaint nor add duplicate polygon points.
        /// </summary>
        private Point lastmouseloc = Point.Empty;

        /// <summary>
        /// During a drag, resize, creation or polygon trace, repaints for the new mouse position
        /// and, while the polygon button is held, appends it so the outline is traced freehand.
        /// </summary>
        private void OnDraggingSizingShape(MouseEventArgs e) {
            Point loc = new Point(e.X, e.Y);
            if (lastmouseloc != loc) {
                Invalidate();
                if (drawingpoly && polypoints != null) {
                    polypoints.Add(loc);
                }
                lastmouseloc = loc;
            }
        }

        /// <summary>
        /// Guard that makes OnMouseMove ignore calls that arrive while one is still running; every
        /// return path clears it again.
        /// </summary>
        private bool processingmouse = false;
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if (processingmouse) return;
            processingmouse = true;
            // In creation mode no hotspot stays active, so the next mouse down starts a new shape
            // instead of selecting an existing one.
            if (CreateMode) activehotspot = null;
            // While a gesture is in progress, hit testing and cursor changes are skipped; the move
            // only feeds the preview.
            if (dragging || drawingpoly || sizinghandle != HSSizeHandles.None || CreateMode) {
                OnDraggingSizingShape(e);
                processingmouse = false;
                return;
            }

            // Copied shape position info
            Zaldaren.Design.Shapes.Picture picture = Picture;
            Rectangle picLoc = GetShapeLoc(picture);

            Point pt = new Point(e.X, e.Y);
            bool overHotspot = false;
            bool overSizehandle = false;
            int activeZIndex = -1;

            Shape activeshape = null;
            HSSizeHandles hsHandle = GetHandleAtPoint(pt, out activeshape);
            // Corner handles of the selected hotspot take priority; the shape bodies are tested
            // only when the mouse is not over a handle.
            if (hsHandle == HSSizeHandles.None) {
                // Test to see whether mouse is over any of the shapes
                foreach (Shape hotspot in Hotspots) {
                    Rectangle loc = GetShapeLoc(hotspot);
                    loc.Offset(-picLoc.Left, -picLoc.Top);
                    if (loc.Contains(pt)) {
                        // activeZIndex stays at -1 here, so each hotspot containing the point
                        // passes this test and the last one in choice order becomes active.
                        if (hotspot.Index > activeZIndex) {
                            activehotspot = hotspot;
                        }
                        overHotspot = true;
                    }
                }
            } else {
                overSizehandle = true;
                activehotspot = activeshape;

                // focus cursor on direction
                switch (hsHandle) {
                    case HSSizeHandles.NW:
                        Cursor = Cursors.SizeNWSE;
                        break;
                    case HSSizeHandles.NE:
                        Cursor = Cursors.SizeNESW;
                        break;
                    case HSSizeHandles.SE:
                        Cursor = Cursors.SizeNWSE;
                        break;
                    case HSSizeHandles.SW:
                        Cursor = Cursors.SizeNESW;
                        break;
                }
            }

            // The move cursor wins over a handle cursor set above only when the point is also
            // inside a shape body; when over nothing, the active hotspot is cleared so a click
            // deselects.
            if (overHotspot || dragging) {
                Cursor = Cursors.SizeAll;
            } else if (CreateMode) {
                Cursor = Cursors.Cross;
            } else if (!overSizehandle) {
                Cursor = Cursors.Default;
                activehotspot = null;
            }

            processingmouse = false;
        }

        /// <summary>
        /// Gesture state set by OnMouseDown and cleared at the end of OnMouseUp; at most one of
        /// dragging and sizinghandle is set by a single press.
        /// </summary>
        private bool dragging = false;
        private HSSizeHandles sizinghandle = HSSizeHandles.None;
        private bool drawingpoly = false;

        /// <summary>
        /// After mouse down on a shape body this holds the grab offset from the shape's top-left,
        /// in pixels, not an absolute position.
        /// </summary>
        private Point dragpoint = Point.Empty;
        /// <summary>
        /// Panel-space start corner of an oval or rectangle being created; reset to Point.Empty
        /// once the shape is made.
        /// </summary>
        private Point createpoint = Point.Empty;
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);

            // passing the focus through to the parent fixes problems with updating
            // properties on nested tabs
            this.Parent.Focus();

            // Selection comes from the hotspot found by the last mouse move, so a press with no
            // prior move over a shape selects nothing.
            selectedhotspot = activehotspot;
            if(selectedhotspot != null) {
                selectedhotspot.Select(true);

                dragpoint = new Point(e.X, e.Y);
                // what is the handle are we over?
                Shape shape;
                HSSizeHandles handle = GetHandleAtPoint(dragpoint, out shape);
                // A press on the body starts a move; a press on one of the selected hotspot's
                // corner handles starts a resize from that corner.
                if (handle == HSSizeHandles.None) {
                    dragging = true;
                    // scarf
                    Rectangle scarfrect = GetShapeLoc(selectedhotspot);
                    Zaldaren.Design.Shapes.Picture picture = Picture;
                    Rectangle picLoc = GetShapeLoc(picture);
                    scarfrect.Offset(-picLoc.Left, -picLoc.Top);
                    // Converts the press into an offset inside the shape; e.g. a press at (60,40)
                    // on a shape drawn at (50,20) stores (10,20).
                    dragpoint.Offset(-scarfrect.Left, -scarfrect.Top);
                } else {
                    sizinghandle = handle;
                }
            } else {
                // A press on empty space clears the selection on every hotspot before any creation
                // starts.
                foreach(Shape s in Hotspots) {
                    s.Selected = false;
                }
                Invalidate();
                if(CreateMode) {
                    if(creatingpolygon) {
                        drawingpoly = true;
                        if(polypoints == null) polypoints = new ArrayList();
                        Point pt = new Point(e.X, e.Y);
                        polypoints.Add(pt);
                        // A click back within 10 pixels of the first point closes the polygon once
                        // there are at least three points, counting this click.
                        if(PointIsNearStart(pt) && polypoints.Count > 2) {
                            CreatePolygon();
                        }
                    } else {
                        createpoint = new Point(e.X, e.Y);
                    }
                }
            }
        }

        /// <summary>
        /// True when the point lies strictly within 10 pixels of the first polygon point on both
        /// axes; e.g. with a start at (100,100), (109,95) is near and (110,100) is not.
        /// </summary>
        private bool PointIsNearStart(Point pt) {
            bool inside = false;

            if (polypoints != null && polypoints.Count > 0) {
                Point p0 = (Point)polypoints[0];
                int dist = Math.Abs(pt.X - p0.X);
                int dist2 = Math.Abs(pt.Y - p0.Y);
                int margin = 10;
                inside = dist < margin && dist2 < margin;
            }

            return inside;
        }
        /// <summary>
        /// True once any stored point lies outside the start box; it tells a freehand trace that
        /// has left and come back apart from a press that never moved.
        /// </summary>
        private bool DraggedOutsideStart {
            get {
                if (polypoints != null && polypoints.Count > 0) {
                    foreach (Point pt in polypoints) {
                        if (!PointIsNearStart(pt)) return true;
                    }
                }
                return false;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

            // Copied shape position info
            Zaldaren.Design.Shapes.Picture picture = Picture;
            Rectangle picLoc = GetShapeLoc(picture);

            // Commits a move: the new top-left is the mouse minus the grab offset, moved back into
            // slide coordinates, and history records the old state only when the position really
            // changed.
            if(dragging && selectedhotspot != null) {
                selectedhotspot.History.BeginTransaction("Move Hotspot");
                Rectangle scarfrect = GetShapeLoc(selectedhotspot);
                Point scarfMouseDelta = new Point(e.X, e.Y);
                scarfMouseDelta.Offset(-dragpoint.X, -dragpoint.Y);
                Rectangle newpoint = new Rectangle(scarfMouseDelta, new Size(scarfrect.Width, scarfrect.Height));
                newpoint.Offset(picLoc.Left, picLoc.Top);
                // Compares the shape's current position with the new one before it is assigned, so
                // a click without movement adds no history entry.
                if(selectedhotspot.Left != newpoint.Left || selectedhotspot.Top != newpoint.Top) {
                    selectedhotspot.History.Add(selectedhotspot);
                }
                selectedhotspot.Left = newpoint.Left;
                selectedhotspot.Top = newpoint.Top;
                EnsureHotspotIsInPicture(selectedhotspot);
                Invalidate();
                selectedhotspot.History.Commit();

            } else if(sizinghandle != HSSizeHandles.None && selectedhotspot != null) {
                //update hotspot size
                selectedhotspot.History.BeginTransaction("Resize Hotspot");
                Point mousePos = new Point(e.X, e.Y);
                Rectangle newloc = GetSizeRect(mousePos);
                // GetSizeRect works in panel space, so the picture position is added back to store
                // slide coordinates.
                newloc.X += picLoc.X;
                newloc.Y += picLoc.Y;
                if(newloc.Width > 0 && newloc.Height > 0) {
                    selectedhotspot.History.Add(selectedhotspot);
                    selectedhotspot.Location = new RectangleF(newloc.X, newloc.Y, newloc.Width, newloc.Height);
                    EnsureHotspotIsInPicture(selectedhotspot);
                }
                Invalidate();
                selectedhotspot.History.Commit();
            } else if(CreateMode) {
                if (creatingpolygon) {
                    // On release, a freehand polygon closes only if the trace ended near its start
                    // after leaving it; otherwise points stay for further clicks.
                    if (PointIsNearStart(new Point(e.X, e.Y))) {
                        if (DraggedOutsideStart) CreatePolygon();
                    }
                } else {
                    CreateShape(new Point(e.X, e.Y));
                }
            }

            // Gesture flags are reset on every release, whatever branch ran, so the next move goes
            // back to hit testing.
            sizinghandle = HSSizeHandles.None;
            dragging = false;
            drawingpoly = false;
        }

        /// <summary>
        /// A double click closes the polygon being created with whatever points have been
        /// collected.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e) {
            base.OnDoubleClick(e);
            if (creatingpolygon) CreatePolygon();
        }
        /// <summary>
        /// Points of the polygon under construction in panel coordinates; null when no polygon is
        /// being built.
        /// </summary>
        ArrayList polypoints = null;

        /// <summary>
        /// Turns the collected points into a HotspotPolygon choice inside one "Create Hotspot"
        /// transaction, refreshes the decision form and selects the new shape. The point list and
        /// polygon mode are cleared even when the current decision is not a DecisionBase.
        /// </summary>
        private void CreatePolygon() {
            Zaldaren.Design.Shapes.DecisionBase db = Project.CurrentSlide.Decision as Zaldaren.Design.Shapes.DecisionBase;
            if (db != null) {
                db.History.BeginTransaction("Create Hotspot");

                Zaldaren.Design.Shapes.Picture picture = Picture;
                Rectangle picLoc = GetShapeLoc(picture);

                ArrayList plist = new ArrayList();
                foreach (Point p in polypoints) {
                    p.Offset(picLoc.Left, picLoc.Top);
                    plist.Add(new PointF(p.X, p.Y));
                }
                PointF[] points = (PointF[])plist.ToArray(typeof(PointF));
                HotspotPolygon hp = new HotspotPolygon(db, points);
                db.Choices.Add(hp);
                Invalidate();
                DecisionFormBase.Instance.UpdateDecision();
                selectedhotspot = hp;
                db.History.Commit();
            }
            polypoints = null;
            creatingpolygon = false;
        }

        /// <summary>
        /// Builds an oval or rectangle hotspot from the press point and this release point,
        /// converted to slide coordinates, inside one "Add Hotspot" transaction, then leaves
        /// creation mode.
        /// </summary>
        private void CreateShape(Point endpoint) {
            Rectangle location = RectFromPoints(createpoint, endpoint);
            Zaldaren.Design.Shapes.DecisionBase db = Project.CurrentSlide.Decision as Zaldaren.Design.Shapes.DecisionBase;
            if (db != null) {
                db.History.BeginTransaction("Add Hotspot");
                Shape sizer = null;
                if (creatingoval) {
                    sizer = new HotspotOval(db);
                } else if (creatingrectangle) {
                    sizer = new HotspotRectangle(db);
                }
                Zaldaren.Design.Shapes.Picture picture = Picture;
                Rectangle picLoc = GetShapeLoc(picture);
                location.Offset(picLoc.Left, picLoc.Top);
                // A click with almost no drag, under 2 pixels either way, gets the shape's default
                // size at the press point instead of a sliver.
                if (location.Height < 2 || location.Width < 2) {
                    location.Size = sizer.DefaultSize;
                }
                // Grows the rectangle by the line width on every side; with a line width of 2, a
                // 40×30 drag becomes 44×34 and moves 2 pixels up and left.
                location.Inflate((int)sizer.Appearance.LineStyle.LineWidth, (int)sizer.Appearance.LineStyle.LineWidth);
                sizer.Location = location;
                sizer.BringToFront();
                db.Choices.Add(sizer as IChoice);
                DecisionFormBase.Instance.UpdateDecision();
                selectedhotspot = sizer;
                creatingrectangle = false;
                creatingoval = false;
                Cursor = Cursors.Default;
                createpoint = Point.Empty;
                db.History.Commit();
            }
        }

        /// <summary>
        /// Normalises two corners into a rectangle whatever direction the drag went; e.g. (80,10)
        /// and (20,50) give (20,10,60,40).
        /// </summary>
        private static Rectangle RectFromPoints(Point start, Point end) {
            int top = Math.Min(start.Y, end.Y);
            int bottom = Math.Max(start.Y, end.Y);
            int left = Math.Min(start.X, end.X);
            int right = Math.Max(start.X, end.X);
            Rectangle loc = Rectangle.FromLTRB(left, top, right, bottom);
            return loc;
        }

        private static void EnsureHotspotIsInPicture(Shape hotspot) {
            Hotspot hs = Project.CurrentSlide.Decision as Hotspot;
            if (hs == null) return;
        }

        /// <summary>
        /// Hit-tests the corner handles of selected hotspots and returns which corner the point is
        /// over, also reporting a selected shape through the out parameter. Each corner area is a
        /// handle-sized square centred on the corner, found by intersecting the edge strips. For a
        /// 12×12 handle image on a shape at (10,10,100,50), the top-left square is (4,4,12,12).
        /// </summary>
        private HSSizeHandles GetHandleAtPoint(Point point, out Shape shape) {

            // Copied shape position info
            Zaldaren.Design.Shapes.Picture picture = Picture;
            Rectangle picLoc = GetShapeLoc(picture);

            shape = null;
            Size size = SizeHandleRound.Size;
            foreach (Shape hotspot in Hotspots) {
                Rectangle shapeloc = GetShapeLoc(hotspot);
                shapeloc.Offset(-picLoc.Left, -picLoc.Top);
                if (hotspot.Selected) {
                    shape = hotspot;
                    // Despite their names, topleft is the strip along the top edge and top is the
                    // strip along the bottom edge; left and right are the vertical side strips.
                    Rectangle topleft = new Rectangle(shapeloc.Left - (size.Width / 2), shapeloc.Top - (size.Height / 2), shapeloc.Width + size.Width, size.Height);
                    Rectangle top = new Rectangle(shapeloc.Left - (size.Width / 2), shapeloc.Bottom - (size.Height / 2), shapeloc.Width + size.Width, size.Height);
                    Rectangle left = new Rectangle(shapeloc.Left - (size.Width / 2), shapeloc.Top - (size.Height / 2), size.Width, shapeloc.Height + size.Height);
                    Rectangle right = new Rectangle(shapeloc.Right - (size.Width / 2), shapeloc.Top - (size.Height / 2), size.Width, shapeloc.Height + size.Height);
                    Rectangle tlBounds = Rectangle.Intersect(topleft, left);
                    Rectangle trBounds = Rectangle.Intersect(topleft, right);
                    Rectangle lbBounds = Rectangle.Intersect(top, left);
                    Rectangle rbBounds = Rectangle.Intersect(top, right);
                    // Corners are tested NW, NE, SW, SE, so where squares overlap on a very small
                    // shape the earlier corner wins.
                    if (tlBounds.Contains(point)) {
                        return HSSizeHandles.NW;
                    }
                    if (trBounds.Contains(point)) {
                        return HSSizeHandles.NE;
                    }
                    if (lbBounds.Contains(point)) {
                        return HSSizeHandles.SW;
                    }
                    if (rbBounds.Contains(point)) {
                        return HSSizeHandles.SE;
                    }
                }
            }
            return HSSizeHandles.None;
        }
        /// <summary>
        /// Leaving the control drops the remembered selection and repaints.
        /// </summary>
        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
            selectedhotspot = null;
            Invalidate();
        }
        /// <summary>
        /// Moving the panel repaints it, because the paint also depends on the mouse position in
        /// screen space.
        /// </summary>
        protected override void OnMove(EventArgs e) {
            base.OnMove(e);
            Invalidate();
        }

        /// <summary>
        /// Corner values are produced by GetHandleAtPoint and used by GetSizeRect and the cursor
        /// switch; None means no resize is in progress.
        /// </summary>
        private enum HSSizeHandles {
            None, NSTop, NSBottom, EWLeft, EWRight, NW, NE, SE, SW
        }
        private enum DrawMode {
            Oval, Rectangle, Bounds
        }

    }
}
