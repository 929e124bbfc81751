/*
 * Hosts a floor-plan editor: it builds and docks a scrollable panel holding the FloorPlan, two
 * rulers, a toolbox and a seating assigner, then sizes that panel to whatever client area the
 * visible siblings leave. Events from the FloorPlan update the toolbox buttons, the object list
 * and the property grid, and are then passed on through the designer's own events. Toolbox clicks
 * go back into the floor plan as undo, redo and zoom calls. The Mode property swaps the toolbox
 * for the seating assigner, and AssignSeating seats a guest party at a table after confirming any
 * move. Sizing is recalculated on the designer's own Layout and on its current parent's Layout.
 */
namespace SeatingArrangement {
    using System;
    using System.Management;
    using System.Web;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.ComponentModel.Design;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A Panel that owns the floor plan and its surrounding tools, and republishes the floor plan's
    /// notifications to outside listeners.
    /// </summary>
    public class FloorDesigner : System.Windows.Forms.Panel 
    {
        /// <summary>
        /// Docked left with AutoScroll, so a zoomed floor plan larger than the visible area can be
        /// scrolled; SetSize sets its size explicitly.
        /// </summary>
        public System.Windows.Forms.Panel scrollablePanel;
        public FloorPlan floorPlan ;
        public FloorDesignerPropertyTabs tabsProperties ;
        private FloorPlanToolBox toolBox ;
        private ToolBoxButton tbbZoomIn ;
        private ToolBoxButton tbbZoomOut ;
        private ToolBoxButton tbbZoomFit ;
        internal System.Windows.Forms.PropertyGrid propertyGrid;
        internal FloorPlanObjectList fpObjectList;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Starts in design mode, so the toolbox is shown and the seating assigner is hidden until
        /// Mode changes.
        /// </summary>
        private FloorDesignerMode mode = FloorDesignerMode.DesignFloorPlan ;

        /// <summary>
        /// Each public event keeps its own private delegate, and add and remove are synchronized on
        /// the instance so concurrent subscriptions do not lose handlers.
        /// </summary>
        private FloorMouseMovedHandler mouseMovedHandler ;
        public event FloorMouseMovedHandler MouseMoved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mouseMovedHandler += value ;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mouseMovedHandler -= value ;
            }
        }

        private SelectionChangedEventHandler selectionChangedHandler ;
        public event SelectionChangedEventHandler SelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                selectionChangedHandler += value ;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                selectionChangedHandler -= value ;
            }
        }

        private CommandHistoryChangedHandler commandHistoryChangedHandler ;
        public event CommandHistoryChangedHandler CommandHistoryChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                commandHistoryChangedHandler += value ;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                commandHistoryChangedHandler -= value ;
            }
        }

        private ZoomLevelChangedHandler zoomLevelChangedHandler ;
        public event ZoomLevelChangedHandler ZoomLevelChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                zoomLevelChangedHandler += value ;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                zoomLevelChangedHandler -= value ;
            }
        }

        private System.EventHandler zoomToFitChangedHandler ;
        public event System.EventHandler ZoomToFitChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                zoomToFitChangedHandler += value ;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                zoomToFitChangedHandler -= value ;
            }
        }

        private System.EventHandler modeChangedHandler ;
        public event System.EventHandler ModeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                modeChangedHandler += value ;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                modeChangedHandler -= value ;
            }
        }
  
        private EventInfo eventInfo ;
        private FloorObjectFactory floorObjectFactory ;

        /// <summary>
        /// Incremented by timer1 every 50 ms, giving about 20 counts per second; the TickCount
        /// property reads it and can also reset it.
        /// </summary>
        private int tickCount = 0 ;

        /// <summary>
        /// Changing ruler visibility also changes the space left for the floor area, so the setter
        /// recomputes it.
        /// </summary>
        public bool IsShowRulers { 
            get { 
                return this.isShowRulers ; 
            }
            set {
                isShowRulers = value ;
                rulerH.Visible = value ;
                rulerV.Visible = value ;
                calcFloorMaxSize() ;
            }
        }
        private bool isShowRulers = false ;
        private System.Windows.Forms.Timer timer1;
        private SeatingAssigner seatingAssigner;

        private FloorPlanRuler rulerV;
        private FloorPlanRuler rulerH;
        private Control layoutParent;

        /// <summary>
        /// Construction order matters: InitializeComponent creates the timer first, and EventInfo
        /// is set while floorPlan and seatingAssigner are still null, so the setter only subscribes
        /// to floor size changes; the seating assigner receives the EventInfo when assign mode is
        /// first entered.
        /// </summary>
        public FloorDesigner(EventInfo eventInfo)
        {
            this.InitializeComponent();
            this.EventInfo = eventInfo ;
            this.floorObjectFactory = new FloorObjectFactory() ;
            this.BackColor = System.Drawing.Color.DimGray ;

            this.SuspendLayout();
            this.Padding = new System.Windows.Forms.Padding(4);
            
            this.scrollablePanel = new System.Windows.Forms.Panel();
            this.scrollablePanel.BackColor = System.Drawing.SystemColors.Control;
            this.scrollablePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.scrollablePanel.AutoScroll = true ;
            this.Controls.Add(this.scrollablePanel);

            this.rulerV = new FloorPlanRuler(FloorPlanRuler.FloorPlanRulerType.Vertical);
            this.Controls.Add(this.rulerV);

            this.rulerH = new FloorPlanRuler(FloorPlanRuler.FloorPlanRulerType.Horizontal);
            // Offsets the horizontal ruler by the vertical ruler's thickness so both rulers start
            // at the same corner.
            rulerH.BasePoint = this.rulerV.Thickness;
            this.Controls.Add(this.rulerH);

            this.IsShowRulers = false;

            this.toolBox = new FloorPlanToolBox();
            // These casts assume the toolbox returns ToolBoxButton items for these tools; any
            // other item type throws InvalidCastException. Only an item tagged with exactly the
            // tool matches (ZoomIn and ZoomOut share bits with SelectionRect and AddBar), so a
            // toolbox without zoom buttons leaves these null.
            this.tbbZoomIn = (ToolBoxButton) this.toolBox.GetToolStripItems(ToolBoxTools.ZoomIn).Find(tsi => (ToolBoxTools) tsi.Tag == ToolBoxTools.ZoomIn);
            // Zoom out and zoom fit are looked up the same way; all three buttons are enabled or
            // checked later from zoom events.
            this.tbbZoomOut = (ToolBoxButton) this.toolBox.GetToolStripItems(ToolBoxTools.ZoomOut).Find(tsi => (ToolBoxTools) tsi.Tag == ToolBoxTools.ZoomOut) ;
            this.tbbZoomFit = (ToolBoxButton) this.toolBox.GetToolStripItems(ToolBoxTools.ZoomFit).Find(tsi => (ToolBoxTools) tsi.Tag == ToolBoxTools.ZoomFit) ;
            toolBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.Controls.Add(this.toolBox);
            this.toolBox.ToolBoxClicked += new ToolBoxToolClickedDelegate(this.toolBox_ToolBoxClicked);

            this.seatingAssigner = new SeatingAssigner() ;
            this.seatingAssigner.FloorDesigner = this ;
            this.seatingAssigner.Dock = System.Windows.Forms.DockStyle.Left ;
            this.seatingAssigner.Width = 200 ;
            seatingAssigner.Visible = false ;
            this.Controls.Add(this.seatingAssigner) ;

            // The floor plan receives the designer itself, and every notification it raises is
            // routed through a handler here before outside listeners see it.
            this.floorPlan = new FloorPlan(this);
            this.floorPlan.MouseMoved += new FloorMouseMovedHandler(this.floorPlan_MouseMoved);
            this.floorPlan.SelectionChanged += new SelectionChangedEventHandler(this.floorPlan_SelectionChanged);
            this.floorPlan.CommandHistoryChanged += new CommandHistoryChangedHandler(this.floorPlan_CommandHistoryChanged);
            this.floorPlan.FloorObjectAdded += new FloorObjectAddedHandler(this.floorPlan_FloorObjectAdded);
            this.floorPlan.FloorObjectRemoved += new FloorObjectRemovedHandler(this.floorPlan_FloorObjectRemoved);
            this.floorPlan.FloorObjectCollectionChanged += new FloorObjectCollectionChangedHandler(this.floorPlan_FloorObjectCollectionChanged);
            this.floorPlan.ZoomLevelChanged += new ZoomLevelChangedHandler(this.floorPlan_ZoomLevelChanged) ;
            this.scrollablePanel.Controls.Add(this.floorPlan);
            
            // The property tabs are created but not added to this panel's controls; their grid and
            // object list are kept here so selection and collection changes can update them.
            this.tabsProperties = new FloorDesignerPropertyTabs(this);
            this.tabsProperties.IsEnabled = false ;
            this.propertyGrid = this.tabsProperties.propertyGrid ;
            this.fpObjectList = this.tabsProperties.fpObjectList ;

            this.ResumeLayout();

            this.Visible = true;

            this.Layout += new LayoutEventHandler(this_Layout);
            this.ParentChanged += new System.EventHandler(this_ParentChanged);
            
            this.ZoomToFitChanged += new EventHandler(this_ZoomToFitChanged) ;

            // Runs after the property grid is wired, so any selection handling it triggers finds
            // the grid in place.
            floorPlan.DeselectAll();

        }

        /// <summary>
        /// Keeps the zoom-fit button's checked state in step with the floor plan's zoom-to-fit
        /// flag.
        /// </summary>
        private void this_ZoomToFitChanged(object sender, EventArgs e)
        {
            this.tbbZoomFit.Checked = this.IsZoomToFit ;
        }

        /// <summary>
        /// Returns without change when no table is given or the party already sits at this table; a
        /// party seated elsewhere is moved only after the user answers Yes.
        /// </summary>
        public void AssignSeating(SeaterFloorObject foTable, GuestParty gp)
        {
            if (foTable == null ) return;
            
            if (gp.GetTable() == foTable) return ;
            if (gp.IsSeated)
            {
                if (MessageBox.Show(string.Format("These guests are already seated at a different table.\r\n\r\n" +
                    "Are you sure that you want to move them to the selected table?"), 
                    "Move Guests?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }
            // Only a successful seating advances the assigner to its next node and refreshes the
            // table's cursor, so a refused seating leaves the current party selected.
            if (foTable.SeatGuests(gp))
            {
                this.seatingAssigner.SelectNextNode() ;
                foTable.UpdateCursor();
            }
        }

        /// <summary>
        /// For example, an 800 x 600 client area with the default 4-pixel padding gives 792 x 592;
        /// with rulers and assigner hidden and a 30-pixel toolbox, the panel becomes 762 x 592.
        /// </summary>
        public void SetSize(System.Drawing.Size size)
        {
            this.Size = size;
            Size s = this.calcFloorMaxSize();
            // The size comparison means repeated calls with an unchanged result skip the scroll
            // setup and the zoom-to-fit recalculation.
            if (this.scrollablePanel.Size != s)
            {
                this.scrollablePanel.Size = s;
                // The minimum scroll size is the panel minus the scroll bar sizes; with 17-pixel
                // bars, 762 x 592 gives 745 x 575.
                this.scrollablePanel.AutoScrollMinSize = new Size(this.scrollablePanel.Width - SystemInformation.VerticalScrollBarWidth, this.scrollablePanel.Height - SystemInformation.HorizontalScrollBarHeight) ;
                if (this.IsZoomToFit) 
                {
                    this.SetZoomLevelToFit();
                }
            }
            if (this.tabsProperties != null) this.tabsProperties.Height = this.scrollablePanel.Height;
            Invalidate();
        }

        /// <summary>
        /// Fits the designer to its parent's client area, or to an empty size when there is no
        /// parent.
        /// </summary>
        public void SetSize()
        {
            Size s= Size.Empty;
            if (this.Parent != null) s = this.Parent.ClientSize;
            this.SetSize(s);
        }

        public void SetZoomLevel(float f)
        {
            this.floorPlan.SetZoomLevel(f);
        }

        public void SetZoomLevelToFit()
        {
            this.floorPlan.SetZoomLevelToFit();
        }

        public EventInfo EventInfo {
            get {
                return this.eventInfo ;
            }
            set
            {
                // On a real change it moves the floor-size subscription from the old EventInfo to
                // the new one and passes the new value on to the floor plan and the seating
                // assigner when they exist.
                if (this.eventInfo != value)
                {
                    if (this.eventInfo != null) this.eventInfo.FloorPlanInfo.FloorSizeChanged -= new System.EventHandler(this.FloorPlanInfo_FloorSizeChanged);
                    this.eventInfo =  value ;
                    if (this.floorPlan != null) this.floorPlan.EventInfo = this.eventInfo;
                    if (this.seatingAssigner != null) this.seatingAssigner.EventInfo = this.eventInfo ;
                    this.eventInfo.FloorPlanInfo.FloorSizeChanged += new System.EventHandler(this.FloorPlanInfo_FloorSizeChanged);
                }
            }
        }
        public FloorObjectFactory FloorObjectFactory {
            get { return this.floorObjectFactory ; }
        }
        public FloorPlanInfo FloorPlanInfo {
            get { return this.eventInfo.FloorPlanInfo ; }
        }
        public FloorUnitType FloorUnitType {
            get { return this.eventInfo.FloorPlanInfo.FloorUnitType ; }
        }

        public SeatingAssigner GroupsTreeView {
            get { return this.seatingAssigner ; }
            set { this.seatingAssigner = value ; }
        }

        public bool IsZoomToFit {
            get {
                return this.floorPlan.IsZoomToFit ;
            }
        }

        public bool IsToolBoxLockOn {
            get {
                // SelectedTools is a flag set, so the lock is on when its LockFloorPlan bit is
                // set, whatever other tools are selected.
                return (this.SelectedTools & ToolBoxTools.LockFloorPlan) != 0 ;
            }
        }

        public FloorDesignerMode Mode {
            get {
                return this.mode ;
            }
            set {
                // Setting the same mode again does nothing and raises no ModeChanged.
                if (this.mode != value )
                {
                    this.mode = value ;
                    switch (this.mode)
                    {
                        // Assign mode replaces the toolbox with the seating assigner and clears
                        // the selection, so design-time selection handles do not carry over into
                        // seating.
                        case FloorDesignerMode.AssignSeating:
                            this.toolBox.Visible = false ;
                            this.seatingAssigner.Visible = true ;
                            this.seatingAssigner.EventInfo = this.eventInfo ;
                            this.floorPlan.DeselectAll() ;
                            break ;
                        default:
                            this.toolBox.Visible = true ;
                            this.seatingAssigner.Visible = false ;
                            break ;
                    }
                    // make all floorobjects redraw their mode-dependent states
                    foreach (FloorObject o in this.eventInfo.FloorPlanInfo.GetTables())
                    {
                        o.Invalidate() ;
                    }
                    // ModeChanged is raised after the visibility switch and the table redraws.
                    if (this.modeChangedHandler != null) this.modeChangedHandler(this, EventArgs.Empty) ;
                }
            }
        }

        public SelectedFloorObjects SelectedFloorObjects {
            get {
                return this.floorPlan.selectedFloorObjects;
            }
        }

        public ToolBoxTools SelectedTools {
            get {
                return this.toolBox.SelectedTools;
            }
        }

        public ToolBoxTools SelectedToolboxTool {
            get {
                // In assign mode this reports AssignSeating whatever the toolbox has selected.
                if (this.Mode == FloorDesignerMode.AssignSeating) return ToolBoxTools.AssignSeating ;
                else return this.toolBox.SelectedToolboxTool;
            }
        }

        public ToolBoxTools SelectedToolboxZoom {
            get {
                return this.toolBox.SelectedToolboxZoom;
            }
        }

        public int TickCount {
            get { return this.tickCount ; }
            set { this.tickCount = value ; }
        }

        public System.Windows.Forms.Timer Timer {
            get { return this.timer1 ; }
        }

        public FloorPlanToolBox ToolBox {
            get {
                return this.toolBox ;
            }
        }

        /// <summary>
        /// A floor-size change in the plan data makes the floor plan resize itself.
        /// </summary>
        private void FloorPlanInfo_FloorSizeChanged(object sender, System.EventArgs e)
        {
            this.floorPlan.SetSize();
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Removes padding, visible rulers, a visible toolbox and a visible seating assigner from
        /// the client area; hidden or not-yet-created parts take no space.
        /// </summary>
        private System.Drawing.Size calcFloorMaxSize()
        {
            int width = this.ClientSize.Width - this.Padding.Horizontal;
            int height = this.ClientSize.Height - this.Padding.Vertical;
            if (this.rulerH != null && this.rulerH.Visible) height -=  rulerH.Thickness;
            if (this.rulerV != null && this.rulerV.Visible) width -=  (rulerV.Thickness - 3);
            if (this.toolBox != null && this.toolBox.Visible) width -= toolBox.Width ;
            if (this.seatingAssigner != null && this.seatingAssigner.Visible) width -= seatingAssigner.Width ;
            return new Size(width, height);
        }

        internal void floorObject_PropertiesChanged(object o, System.EventArgs e)
        {
            updateProtperyGrid() ;
        }

        /// <summary>
        /// The floor plan's sender and arguments are passed on unchanged.
        /// </summary>
        private void floorPlan_MouseMoved(object o, FloorMouseMovedEventArgs e) {
            if (this.mouseMovedHandler != null) this.mouseMovedHandler(o, e) ;
        }

        /// <summary>
        /// The property grid is updated before listeners are told, so they see the grid for the new
        /// selection.
        /// </summary>
        private void floorPlan_SelectionChanged(object o, SelectedFloorObjectsEventArgs e) {
            this.updateProtperyGrid() ;
            if (this.selectionChangedHandler != null) this.selectionChangedHandler(o, e) ;
        }

        /// <summary>
        /// Undo and redo stay enabled only while their history stacks are non-empty.
        /// </summary>
        private void floorPlan_CommandHistoryChanged(object o, CommandHistoryChangedEventArgs e) {
            this.toolBox.UndoButton.Enabled = !e.UndoEmpty;
            this.toolBox.RedoButton.Enabled = !e.RedoEmpty;
            if (this.commandHistoryChangedHandler != null) this.commandHistoryChangedHandler(o, e);
        }

        /// <summary>
        /// Single additions and removals update the object list item by item; a collection change
        /// resynchronizes the whole list against the floor plan's objects.
        /// </summary>
        private void floorPlan_FloorObjectAdded(FloorObject fo)
        {
            this.fpObjectList.Items.Add(fo);
        }
      
        private void floorPlan_FloorObjectRemoved(FloorObject fo)
        {
            this.fpObjectList.Items.Remove(fo);
        }
      
        private void floorPlan_FloorObjectCollectionChanged()
        {
            this.fpObjectList.SyncListWithObjects(this.floorPlan.floorObjects);
        }

        /// <summary>
        /// With five zoom levels, index 4 disables zoom in and index 0 disables zoom out; unlike
        /// the other relayed events, this one is raised with the designer as sender.
        /// </summary>
        private void floorPlan_ZoomLevelChanged(object o, ZoomLevelChangedEventArgs e)
        {
            if (this.tbbZoomIn != null) this.tbbZoomIn.Enabled = e.ZoomLevelIndex < e.ZoomLevels.Length - 1 ;
            if (this.tbbZoomOut != null) this.tbbZoomOut.Enabled = e.ZoomLevelIndex > 0 ;
            if (this.zoomLevelChangedHandler != null) this.zoomLevelChangedHandler(this, e) ;
        }

        /// <summary>
        /// Hooked to both this panel's and its parent's Layout, so resizing either one refits the
        /// designer to the parent's client area.
        /// </summary>
        private void this_Layout(object sender, LayoutEventArgs e)
        {
            this.SetSize();
        }

        private void this_ParentChanged(object sender, System.EventArgs e)
        {
            // The previous parent's Layout no longer concerns the designer.
            if (this.layoutParent != null) this.layoutParent.Layout -= new LayoutEventHandler(this_Layout);
            // The parent is remembered so that its Layout handler can be removed when the designer
            // is moved again.
            this.layoutParent = this.Parent ;
            if (this.Parent != null)
            {
                this.Parent.Layout += new LayoutEventHandler(this_Layout);
            }
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            tickCount += 1 ;
        }

        /// <summary>
        /// Only undo, redo and the zoom tools call into the floor plan; other tools act only
        /// through the toolbox's selection state, and each click writes that state to the console.
        /// </summary>
        private void toolBox_ToolBoxClicked(object sender, SeatingArrangement.ToolBoxToolClickedEventArgs e)
        {
            FloorPlanToolBox toolbox = sender as FloorPlanToolBox;
            switch (e.Tool) {
                case ToolBoxTools.Undo:
                    this.floorPlan.Undo();
                    break;
                case ToolBoxTools.Redo:
                    this.floorPlan.Redo();
                    break;
                case ToolBoxTools.ZoomIn:
                    this.floorPlan.ZoomNext();
                    break;
                case ToolBoxTools.ZoomOut:
                    this.floorPlan.ZoomPrev();
                    break;
                case ToolBoxTools.Zoom100:
                    this.floorPlan.SetZoomLevel(1F);
                    break;
                case ToolBoxTools.ZoomFit:
                    this.floorPlan.SetZoomLevelToFit();
                    break;
            }
            Console.WriteLine("{0}: {1}\t{2}\t[{3}]\t{4}", toolbox.SelectedTools, toolbox.SelectedToolboxTool, toolbox.SelectedToolboxZoom, (Int32) toolbox.SelectedTools, e.Tool) ;
        }

        /// <summary>
        /// The timer starts enabled at 50 ms and only advances tickCount.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(timer1_Tick);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Without a single selection, including no selection and multiple selections, the grid
        /// shows the floor plan's own property bag.
        /// </summary>
        private void updateProtperyGrid()
        {
            if (this.propertyGrid == null) return;
            // A single selection shows that object's own property bag. The grid is only reassigned
            // when the bag differs, which avoids rebuilding it on every selection event; the same
            // bag is refreshed so changed values show.
            if (this.floorPlan.selectedFloorObjects.Count == 1)
            {
                if (this.propertyGrid.SelectedObject != this.floorPlan.selectedFloorObjects[0].PropertyBag) this.propertyGrid.SelectedObject = this.floorPlan.selectedFloorObjects[0].PropertyBag;
                else this.propertyGrid.Refresh();
            }
            else this.propertyGrid.SelectedObject = this.floorPlan.PropertyBag;        
        }
    }
}
