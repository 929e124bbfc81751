using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;

namespace SeatingArrangement
{
    /// <summary>
    /// A windowless shape on the floor plan; the FloorPlan draws it and hands it its mouse input.
    /// UnscaledBounds, in floor units (inches or centimeters), is the master copy. Bounds,
    /// Location, Size and the edges are control pixels at the plan's zoom level, which is 1 while
    /// the object is not on a plan.
    /// </summary>
    public class FloorObject : ICommand
    {
        private static int numberOfControls = 0;
        /// <summary>
        /// How far outlines and highlights may reach outside Bounds.
        /// </summary>
        private static Size borderSize = new Size(2, 2);
        private static Pen hitTestPen = new Pen(Color.Black, 4f);

        protected FloorPlan floorPlan;
        protected FloorObjectStyle style;
        protected bool isDrawBounds = false;
        protected bool isFlipable = false;
        protected bool isFocused = false;
        protected GrabHandles grabHandles;

        private int id;
        private FloorObjectType type = FloorObjectType.Generic;
        private string name = "";
        private bool isAnchored = false;
        private bool isRubberbandSelectable = true;
        private bool isResizable = true;
        private bool isSelected = false;
        private bool isVisible = true;
        private int angle = 0;
        private Direction2D direction = Direction2D.None;
        private FloorPlanLayer layer = FloorPlanLayer.Standard;
        private FloorObjectHilightMode hilightMode = FloorObjectHilightMode.None;
        private Rectangle unscaledBounds = Rectangle.Empty;
        private Rectangle bounds = Rectangle.Empty;
        private Rectangle labelBounds = Rectangle.Empty;
        private GraphicsPath path;

        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;

        /// <summary>
        /// Subclass constructors may set colours and pattern straight away, because a default
        /// style exists before they run.
        /// </summary>
        public FloorObject(int ID)
        {
            this.id = ID;
            Style = new FloorObjectStyle();
            grabHandles = new GrabHandles(this, GrabHandlesType.EightPoint);
            numberOfControls++;
        }

        #region Static Properties
        /// <summary>
        /// Counts the objects created since the last reset; tables take their default name from
        /// it.
        /// </summary>
        public static int NumberOfControls
        {
            get { return numberOfControls; }
            set { numberOfControls = value; }
        }

        public static Size BorderSize
        {
            get { return borderSize; }
        }
        #endregion

        #region Properties
        public int ID
        {
            get { return id; }
        }

        public FloorObjectType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                Invalidate();
            }
        }

        public bool IsAnchored
        {
            get { return isAnchored; }
            set
            {
                isAnchored = value;
                updateGrabHandles();
                Invalidate();
            }
        }

        public bool IsRubberbandSelectable
        {
            get { return isRubberbandSelectable; }
            set { isRubberbandSelectable = value; }
        }

        public bool IsResizable
        {
            get { return isResizable; }
            set
            {
                isResizable = value;
                updateGrabHandles();
            }
        }

        public bool IsFlipable
        {
            get { return isFlipable; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                if (!isSelected)
                    isFocused = false;
                updateGrabHandles();
                if (isSelected)
                    HilightMode |= FloorObjectHilightMode.SelectedPrimary;
                else
                    HilightMode &= ~FloorObjectHilightMode.SelectedPrimary;
            }
        }

        /// <summary>
        /// Set by the plan on the only selected object.
        /// </summary>
        internal bool IsFocused
        {
            get { return isFocused; }
            set
            {
                isFocused = value;
                Invalidate();
            }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                Invalidate();
            }
        }

        public int Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public Direction2D Direction
        {
            get { return direction; }
            set
            {
                direction = value;
                DestroyCachedPath();
                Invalidate();
            }
        }

        public FloorPlanLayer Layer
        {
            get { return layer; }
            set
            {
                layer = value;
                Invalidate();
            }
        }

        public FloorObjectHilightMode HilightMode
        {
            get { return hilightMode; }
            set
            {
                hilightMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Attaching to a plan rescales Bounds to the plan's zoom level.
        /// </summary>
        public virtual FloorPlan FloorPlan
        {
            get { return floorPlan; }
            set
            {
                floorPlan = value;
                UpdateZoom();
            }
        }

        public FloorDesigner FloorDesigner
        {
            get { return floorPlan == null ? null : floorPlan.FloorDesigner; }
        }

        public EventInfo EventInfo
        {
            get { return floorPlan == null ? null : floorPlan.EventInfo; }
        }

        public FloorDesignerMode Mode
        {
            get { return FloorDesigner == null ? FloorDesignerMode.DesignFloorPlan : FloorDesigner.Mode; }
        }

        /// <summary>
        /// Replacing the style keeps the object's size.
        /// </summary>
        public FloorObjectStyle Style
        {
            get { return style; }
            set
            {
                if ((object)style != null)
                    style.StyleChanged -= new EventHandler(style_StyleChanged);
                style = value;
                style.StyleChanged += new EventHandler(style_StyleChanged);
                DestroyCachedPath();
                Invalidate();
            }
        }

        public FloorObjectShape Shape
        {
            get { return style.Shape; }
        }

        public Color BackColor
        {
            get { return style.BackColor; }
            set { style.BackColor = value; }
        }

        public Color ForeColor
        {
            get { return style.ForeColor; }
        }

        public FloorObjectPattern BrushPattern
        {
            get { return style.Pattern; }
            set { style.Pattern = value; }
        }

        public Rectangle Bounds
        {
            get { return bounds; }
        }

        /// <summary>
        /// Setting it calls OnUnscaledBoundsSet with the value as given (width or height may be
        /// negative while a resize crosses over); Bounds is kept normalized.
        /// </summary>
        public Rectangle UnscaledBounds
        {
            get { return unscaledBounds; }
            set
            {
                Invalidate();
                Size oldSize = unscaledBounds.Size;
                unscaledBounds = value;
                OnUnscaledBoundsSet();
                UpdateZoom();
                if (unscaledBounds.Size != oldSize)
                    OnSizeChanged();
                Invalidate();
            }
        }

        /// <summary>
        /// Bounds less one pixel on the right and bottom, so an outline drawn on it stays inside
        /// Bounds.
        /// </summary>
        public Rectangle DrawableBounds
        {
            get
            {
                Rectangle r = bounds;
                r.Width -= 1;
                r.Height -= 1;
                return r;
            }
        }

        /// <summary>
        /// Keeps the pixel position exactly as given, so a drag follows the mouse at any zoom.
        /// </summary>
        public Point Location
        {
            get { return bounds.Location; }
            set
            {
                Invalidate();
                labelBounds.Offset(value.X - bounds.X, value.Y - bounds.Y);
                bounds.Location = value;
                float z = ZoomLevel;
                unscaledBounds.Location = new Point((int)Math.Round(value.X / z), (int)Math.Round(value.Y / z));
                DestroyCachedPath();
                Invalidate();
            }
        }

        public Size Size
        {
            get { return bounds.Size; }
            set
            {
                Invalidate();
                Size oldSize = unscaledBounds.Size;
                bounds.Size = value;
                float z = ZoomLevel;
                unscaledBounds.Size = new Size((int)Math.Round(value.Width / z), (int)Math.Round(value.Height / z));
                DestroyCachedPath();
                if (unscaledBounds.Size != oldSize)
                    OnSizeChanged();
                Invalidate();
            }
        }

        public int Left
        {
            get { return bounds.Left; }
        }

        public int Top
        {
            get { return bounds.Top; }
        }

        public int Right
        {
            get { return bounds.Right; }
        }

        public int Bottom
        {
            get { return bounds.Bottom; }
        }

        public int Width
        {
            get { return bounds.Width; }
        }

        public int Height
        {
            get { return bounds.Height; }
        }

        public GrabHandles GrabHandles
        {
            get { return grabHandles; }
        }

        /// <summary>
        /// The outline used for hit testing and highlights, in control pixels; created on demand
        /// and dropped whenever the bounds or the zoom change.
        /// </summary>
        public GraphicsPath Path
        {
            get
            {
                if (path == null)
                    path = CreateGraphicsPath();
                return path;
            }
        }

        /// <summary>
        /// The area the object paints: Bounds, the label and the outline, grown by the border and
        /// the grab handles.
        /// </summary>
        public Rectangle InvalidRectangle
        {
            get
            {
                Rectangle r = Rectangle.Union(bounds, Rectangle.Ceiling(Path.GetBounds()));
                if (!labelBounds.IsEmpty)
                    r = Rectangle.Union(r, labelBounds);
                r.Inflate(borderSize + SystemInformation.FrameBorderSize + new Size(2, 2));
                return r;
            }
        }

        public object PropertyBag
        {
            get { return this; }
        }
        #endregion

        #region Methods
        public float Zoom(float f)
        {
            return f * ZoomLevel;
        }

        public Rectangle ZoomInvert(Rectangle r)
        {
            return FloorPlan.ScaleRectangle(r, 1f / ZoomLevel);
        }

        /// <summary>
        /// True when the rectangle, in floor units, encloses the object.
        /// </summary>
        public bool HitTest(Rectangle r)
        {
            return isVisible && r.Contains(normalize(unscaledBounds));
        }

        /// <summary>
        /// True when the point, in control pixels, lies inside the object's path or within two
        /// pixels of its outline; the outline keeps a wall clickable where the graphics library
        /// cannot widen its path (libgdiplus).
        /// </summary>
        public bool HitTest(Point p)
        {
            return isVisible && (Path.IsVisible(p) || Path.IsOutlineVisible(p, hitTestPen));
        }

        /// <summary>
        /// Sizes the object in feet or meters, after the plan's unit type (American without a
        /// plan).
        /// </summary>
        public void SetWorldSize(double worldWidth, double worldHeight)
        {
            FloorUnitType unitType = EventInfo == null ? style.FloorUnitType : EventInfo.FloorPlanInfo.FloorUnitType;
            UnscaledBounds = new Rectangle(unscaledBounds.Location, FloorUnitConverter.ToFloorPlanUnit(unitType, worldWidth, worldHeight));
        }

        public void Invalidate()
        {
            if (floorPlan != null)
                floorPlan.Invalidate(InvalidRectangle);
        }

        /// <summary>
        /// Recomputes Bounds from UnscaledBounds at the plan's current zoom level.
        /// </summary>
        internal void UpdateZoom()
        {
            bounds = normalize(FloorPlan.ScaleRectangle(unscaledBounds, ZoomLevel));
            labelBounds = Rectangle.Empty;
            DestroyCachedPath();
        }

        protected void DestroyCachedPath()
        {
            if (path != null)
            {
                path.Dispose();
                path = null;
            }
        }

        public void Execute(CommandType commandType, object state)
        {
            switch (commandType)
            {
                case CommandType.FloorObjectAnchored:
                    IsAnchored = (bool)state;
                    break;
                case CommandType.FloorObjectAngle:
                    Angle = (int)state;
                    break;
                case CommandType.FloorObjectBackColor:
                    BackColor = (Color)state;
                    break;
                case CommandType.FloorObjectPattColor:
                    style.PattColor = (Color)state;
                    break;
                case CommandType.FloorObjectBounds:
                    UnscaledBounds = (Rectangle)state;
                    break;
                case CommandType.FloorObjectBrushPattern:
                    BrushPattern = (FloorObjectPattern)state;
                    break;
                case CommandType.FloorObjectLayer:
                    Layer = (FloorPlanLayer)state;
                    break;
                case CommandType.FloorObjectLocation:
                    Location = (Point)state;
                    break;
                case CommandType.FloorObjectName:
                    Name = (string)state;
                    break;
                case CommandType.FloorObjectShape:
                    style.Shape = (FloorObjectShape)state;
                    DestroyCachedPath();
                    Invalidate();
                    break;
                case CommandType.FloorObjectSize:
                    Size = (Size)state;
                    break;
                case CommandType.FloorObjectStyle:
                    Style = (FloorObjectStyle)state;
                    break;
            }
        }

        /// <summary>
        /// Writes the element DataStore.ReadFloorObject reads back; every element but Angle is
        /// required there.
        /// </summary>
        public void WriteXml(XmlWriter xw)
        {
            xw.WriteStartElement("FloorObject");
            DataStore.WriteXmlAttribute(xw, "ID", id);
            DataStore.WriteXmlAttribute(xw, "Type", type.ToString());
            DataStore.WriteXmlElement(xw, "Name", name);
            xw.WriteStartElement("UnscaledBounds");
            DataStore.WriteXmlAttribute(xw, "Left", unscaledBounds.Left);
            DataStore.WriteXmlAttribute(xw, "Top", unscaledBounds.Top);
            DataStore.WriteXmlAttribute(xw, "Width", unscaledBounds.Width);
            DataStore.WriteXmlAttribute(xw, "Height", unscaledBounds.Height);
            xw.WriteEndElement();
            DataStore.WriteXmlElement(xw, "Layer", layer.ToString());
            DataStore.WriteXmlElement(xw, "Direction", direction.ToString());
            DataStore.WriteXmlElement(xw, "Angle", angle);
            DataStore.WriteXmlElement(xw, "IsAnchored", isAnchored);
            DataStore.WriteXmlElement(xw, "IsVisible", isVisible);
            xw.WriteStartElement("Style");
            style.WriteXml(xw);
            xw.WriteEndElement();
            writeXmlMoreInfo(xw);
            xw.WriteEndElement();
        }

        protected virtual void writeXmlMoreInfo(XmlWriter xw)
        {
        }

        /// <summary>
        /// Opens the properties dialog; its changes are recorded in the plan's command history.
        /// </summary>
        public virtual void ShowPropertiesDialog()
        {
            FloorUnitType unitType = EventInfo == null ? style.FloorUnitType : EventInfo.FloorPlanInfo.FloorUnitType;
            using (FloorObjectPropertiesDialog dlg = new FloorObjectPropertiesDialog(unitType))
            {
                dlg.UpdateUserInterface(this, false);
                if (dlg.ShowDialog() == DialogResult.OK)
                    dlg.UpdateDataSource(this);
            }
        }

        public override string ToString()
        {
            return name;
        }

        private float ZoomLevel
        {
            get { return floorPlan == null ? 1f : floorPlan.ZoomLevel; }
        }

        private static Rectangle normalize(Rectangle r)
        {
            return Rectangle.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));
        }

        /// <summary>
        /// Grab handles show on a selected object that may be resized and is not anchored.
        /// </summary>
        private void updateGrabHandles()
        {
            grabHandles.IsVisible = isSelected && isResizable && !isAnchored;
        }

        private void style_StyleChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        #endregion

        #region Virtual Methods
        protected virtual GraphicsPath CreateGraphicsPath()
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(bounds);
            return gp;
        }

        /// <summary>
        /// Subclasses paint their body first and call this last; it draws the label, highlight,
        /// focus outline, grab handles and, while designing, the lock of an anchored object.
        /// </summary>
        public virtual void OnPaint(Graphics g)
        {
            OnDrawTextLabel(g);
            if ((hilightMode & (FloorObjectHilightMode.MouseOver | FloorObjectHilightMode.SelectedPrimary
                | FloorObjectHilightMode.SelectedSecondary | FloorObjectHilightMode.HilightExternal)) != 0)
                OnDrawHilight(g);
            if (isFocused)
            {
                Rectangle focusRect = bounds;
                focusRect.Inflate(borderSize);
                OnDrawFocusRectangle(g, focusRect);
            }
            OnDrawSelectedHandles(g);
            if (isAnchored && Mode == FloorDesignerMode.DesignFloorPlan)
                g.DrawImage(Resources.FloorObjectLock, new Rectangle(bounds.Left + 2, bounds.Top + 2, 12, 12));
        }

        /// <summary>
        /// Draws the name centred on the object, in the style's font scaled by the zoom level.
        /// </summary>
        protected virtual void OnDrawTextLabel(Graphics g)
        {
            labelBounds = Rectangle.Empty;
            if (string.IsNullOrEmpty(name))
                return;
            using (Font font = new Font(style.Font.FontFamily, Math.Max(Zoom(style.Font.Size), 1f), style.Font.Style, style.Font.Unit))
            {
                SizeF s = g.MeasureString(name, font);
                RectangleF r = new RectangleF(bounds.Left + (bounds.Width - s.Width) / 2, bounds.Top + (bounds.Height - s.Height) / 2, s.Width, s.Height);
                g.FillRectangle(style.BrushLabelBackground, r);
                g.DrawString(name, font, style.BrushForeColor, r.Location);
                labelBounds = Rectangle.Ceiling(r);
            }
        }

        protected virtual void OnDrawHilight(Graphics g)
        {
            g.DrawRectangle(style.Hilighter, DrawableBounds);
        }

        protected virtual void OnDrawFocusRectangle(Graphics g, Rectangle focusRect)
        {
            ControlPaint.DrawFocusRectangle(g, focusRect);
        }

        protected virtual void OnDrawSelectedHandles(Graphics g)
        {
            if (grabHandles != null && grabHandles.IsVisible)
                grabHandles.OnPaint(g);
        }

        public virtual void OnSizeChanged()
        {
        }

        protected virtual void OnUnscaledBoundsSet()
        {
        }

        /// <summary>
        /// While designing, a left click selects the object (Ctrl toggles it in the selection) and
        /// a double click opens the properties dialog unless the plan is locked.
        /// </summary>
        public virtual void OnMouseDown(MouseEventArgs e)
        {
            if (Mode != FloorDesignerMode.DesignFloorPlan || e.Button != MouseButtons.Left)
                return;
            floorPlan.SelectFloorObject(this, (Control.ModifierKeys & Keys.Control) != 0);
            if (e.Clicks == 2 && !FloorDesigner.IsToolBoxLockOn)
                ShowPropertiesDialog();
        }

        public virtual void OnMouseEnter()
        {
            HilightMode |= FloorObjectHilightMode.MouseOver;
            if (MouseEnter != null)
                MouseEnter(this, EventArgs.Empty);
        }

        public virtual void OnMouseLeave()
        {
            HilightMode &= ~FloorObjectHilightMode.MouseOver;
            if (MouseLeave != null)
                MouseLeave(this, EventArgs.Empty);
        }
        #endregion
    }
}
