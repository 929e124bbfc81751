/*
 * A WinForms side panel that lists guest parties in a sorted tree, grouped first by primary group
 * and then by social-or-age group, and ties the selected node to table highlighting on a floor
 * plan. Setting EventInfo subscribes to its change events, builds the colour swatch images and
 * rebuilds the tree, while the FloorDesigner setter subscribes to mode changes that attach or
 * detach the table and timer hooks. Selecting a node sets highlight flags on the tables its
 * parties sit at, and the designer timer blinks one of those tables. Dragging a party onto another
 * node rewrites the party's groups and rebuilds the tree. StandardValuesListBox is an owner-drawn
 * list box that paints each value through a GenericValueEditor, with an optional swatch drawn
 * beside the text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace SeatingArrangement
{
    /// <summary>
    /// Drop-down list whose items are painted by the owning editor: a swatch when the editor can
    /// paint values, and text unless the editor asks for the preview only.
    /// </summary>
    internal class StandardValuesListBox : ListBox
    {
        /// <summary>
        /// Source of paintValueSupported, ShowPreviewOnly, the painting Editor and the text form of
        /// each item, all read on every OnDrawItem.
        /// </summary>
        private GenericValueEditor editor;

        /// <summary>
        /// OwnerDrawVariable, set below, sends each item's painting through OnDrawItem and each
        /// item's height through OnMeasureItem.
        /// </summary>
        public StandardValuesListBox(GenericValueEditor control)
        {
            // The control that activates this drop down.
            editor = control;

            // Don't need a border.
            this.BorderStyle = BorderStyle.None;

            // User will resize instead.
            this.IntegralHeight = false;

            // We need our own drawn items.
            this.DrawMode = DrawMode.OwnerDrawVariable;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The background is drawn before the index check, so a call with no valid item (Index
            // -1 on an empty list) still clears its area.
            e.DrawBackground();

            if (e.Index < 0 || e.Index >= Items.Count)
                return;

            object item = Items[e.Index];

            // Text bounds.
            Rectangle textBounds = e.Bounds;

            // Layout example for a 100 px wide row: in preview-only mode the swatch runs from X+2
            // and is 95 px wide; otherwise the swatch is 20 px wide at X+2 and the text starts at
            // X+22 with 78 px left.
            if (editor.paintValueSupported)
            {
                Pen p = new Pen(this.ForeColor);
                try
                {
                    // Outer bounds.
                    Rectangle outerBounds = e.Bounds;
                    // DrawRectangle paints its outline one pixel beyond Height, so the box is
                    // shortened by one to stay inside the item; OnMeasureItem adds that pixel to
                    // the row.
                    outerBounds.Height -= 1;

                    // Without the preview text only the graphical presentation of the value is available.
                    if (editor.ShowPreviewOnly)
                    {
                        outerBounds.X += 2; outerBounds.Width -= (2 + 3);
                    }
                    else
                    {
                        outerBounds.Width = 20;
                        outerBounds.X += 2;

                        textBounds.X += 22; textBounds.Width -= 22;
                    }

                    // The editor fills the swatch first and the outline is drawn over it, so the
                    // border is never covered.
                    editor.Editor.PaintValue(item, e.Graphics, outerBounds);
                    e.Graphics.DrawRectangle(p, outerBounds);
                }
                finally { p.Dispose(); }
            }

            // Text is skipped only when the editor can paint and preview-only is on; an editor
            // that cannot paint always shows text, even in preview-only mode.
            if (!editor.ShowPreviewOnly || !editor.paintValueSupported)
            {
                // Draw the text version of the item.
                Brush textBrush = new SolidBrush(e.ForeColor);

                StringFormat format = new StringFormat();
                try
                {
                    e.Graphics.DrawString(editor.GetValueAsText(item), this.Font, textBrush, textBounds, format);
                }
                finally { textBrush.Dispose(); format.Dispose(); }
            }
        }

        /// <summary>
        /// Each row gains one pixel to hold the bottom edge of the swatch outline drawn in
        /// OnDrawItem.
        /// </summary>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            //  Increase to fit the outer bounds rectangle.
            e.ItemHeight += 1;
        }
    }

    /// <summary>
    /// Panel that lists guest parties for seating and reflects the current selection as table
    /// highlights on the FloorDesigner's floor plan.
    /// </summary>
    public class SeatingAssigner : UserControl
    {
        private EventInfo eventInfo;
        private FloorDesigner floorDesigner;
        /// <summary>
        /// Shared by every instance and never decremented, so each new panel gets the next number
        /// in its Name.
        /// </summary>
        private static int creationCount = 0;
        /// <summary>
        /// Node under the last mouse press, cleared on release; MouseMove starts a drag from its
        /// Tag while the left button stays down.
        /// </summary>
        private TreeNode nodeMouseDown;
        /// <summary>
        /// Tables that currently carry the HilightExternal flag set through HilightedTables; null
        /// when none are highlighted.
        /// </summary>
        private List<SeaterFloorObject> hilightedTablesExternal;
        /// <summary>
        /// The one table whose HilightInternal flag timer1_Tick toggles on and off.
        /// </summary>
        private SeaterFloorObject hilightedTableInternal;
        /// <summary>
        /// Tables whose MouseEnter and MouseLeave are hooked; null while nothing is hooked, which
        /// is what addNotify checks to avoid hooking twice.
        /// </summary>
        private List<SeaterFloorObject> tables;
        /// <summary>
        /// Placeholder "--" node, made once and re-added after every clear, selected whenever no
        /// party should be selected.
        /// </summary>
        private GroupsTreeNode idleNode;
        private Label label1;
        private TreeView treeView1;
        private DialogHelpPanel dialogHelpPanel1;
        private CheckBox cbShowRsvpd;
        private CheckBox cbShowSeated;
        /// <summary>
        /// Written by DragOver: Up within 16 px of the tree's top, Down within 16 px of its bottom,
        /// Left elsewhere.
        /// </summary>
        private SearchDirectionHint scrollDirection = SearchDirectionHint.Left;
        private IContainer components = null;

        public SeatingAssigner()
        {
            // Name is set after InitializeComponent because that method assigns its own Name; the
            // third panel made becomes "Assigner-03".
            creationCount++;
            InitializeComponent();
            Name = string.Format("Assigner-{0:00}", creationCount);

            treeView1.MouseDown += new MouseEventHandler(treeView1_MouseDown);
            treeView1.MouseMove += new MouseEventHandler(treeView1_MouseMove);
            treeView1.MouseUp += new MouseEventHandler(treeView1_MouseUp);
            treeView1.DragDrop += new DragEventHandler(treeView1_DragDrop);
            treeView1.DragOver += new DragEventHandler(treeView1_DragOver);
            treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);

            treeView1.ShowLines = false;
            treeView1.FullRowSelect = true;
            treeView1.Indent = 0;
            treeView1.HideSelection = false;
            // With sorting on, nodes are placed by text, so the code finds group nodes by key
            // rather than by position.
            treeView1.Sorted = true;

            dialogHelpPanel1.HelpMessage = "To assign guests to a table: first Click a guest party above, and then click a Table on the Floor Plan";
            // Built once here and reused, so the same node object comes back at every rebuild.
            idleNode = new GroupsTreeNode("--", GroupsTreeNodeType.PrimaryGroup);
        }

        public EventInfo EventInfo
        {
            get { return eventInfo; }
            set
            {
                // FloorDesigner sets this on every switch to AssignSeating, so the hooks on the
                // previous value are removed first and each handler stays attached once.
                if (eventInfo != null)
                {
                    eventInfo.EventInfoChanged -= new EventHandler(eventInfo_EventInfoChanged);
                    eventInfo.EventDefaultChanged -= new ValueChangedDelegate(eventInfo_EventDefaultChanged);
                    eventInfo.Guests.GuestPartyAdded -= new GuestPartyAddEventHandler(Guests_GuestPartyAdded);
                }
                // value must be non-null, because its events and Guests are used at once.
                eventInfo = value;
                eventInfo.EventInfoChanged += new EventHandler(eventInfo_EventInfoChanged);
                eventInfo.EventDefaultChanged += new ValueChangedDelegate(eventInfo_EventDefaultChanged);
                eventInfo.Guests.GuestPartyAdded += new GuestPartyAddEventHandler(Guests_GuestPartyAdded);

                // Table and timer hooks go on only while the panel is visible; otherwise
                // floorDesigner_ModeChanged attaches them when AssignSeating mode starts.
                if (Visible)
                    addNotify();

                // Create the image list;
                ImageList imageList = new ImageList();
                // The transparent image is added first under the empty key, so it is index 0,
                // ahead of one 8x8 swatch per primary group keyed by that group's name.
                imageList.ImageSize = new Size(8, 8);

                Image image = createImage(Brushes.Transparent);
                imageList.Images.Add("", image);

                foreach (PrimaryGroup p in eventInfo.PrimaryGroups)
                {
                    image = createImage(p.Brush);
                    imageList.Images.Add(p.Name, image);
                }
                treeView1.ImageList = imageList;

                // The tree is rebuilt last, after the image list it draws from is in place.
                populateTreeView();
            }
        }

        /// <summary>
        /// Default changes are only written to the console; the tree is not rebuilt for them.
        /// </summary>
        private void eventInfo_EventDefaultChanged(object sender, ValueChangedEventArgs ea)
        {
            Console.WriteLine("SeatingAssigner >> Name: {0}\tOld: {1}\tNew: {2}", ea.Name, ea.OldValue, ea.NewValue);
        }

        /// <summary>
        /// A new party triggers a full rebuild rather than a single Add, so the Show Seated and
        /// RSVP filters apply to it.
        /// </summary>
        private void Guests_GuestPartyAdded(object source, GuestPartyEventArgs ea)
        {
            populateTreeView();
        }

        protected override void Dispose(bool disposing)
        {
            // The eventInfo hooks are removed on both the disposing and the finalizer path; the
            // party hooks are removed only for parties still held in eventInfo.Guests.
            if (eventInfo != null)
            {
                eventInfo.EventInfoChanged -= new EventHandler(eventInfo_EventInfoChanged);
                eventInfo.EventDefaultChanged -= new ValueChangedDelegate(eventInfo_EventDefaultChanged);

                if (eventInfo.Guests != null)
                {
                    eventInfo.Guests.GuestPartyAdded -= new GuestPartyAddEventHandler(Guests_GuestPartyAdded);

                    foreach (GuestParty gp in eventInfo.Guests.GuestParties)
                        gp.NumSeatedGuestsModified -= new EventHandler(gp_NumSeatedGuestsModified);
                }                
            }

            // The table, timer and mode hooks go too, so a designer left in AssignSeating mode
            // no longer calls this control.
            if (disposing)
            {
                // removeNotify also sets HilightedTables to null, so no table keeps an external
                // highlight from this panel.
                removeNotify();
                if (floorDesigner != null)
                    floorDesigner.ModeChanged -= new EventHandler(floorDesigner_ModeChanged);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// value must be non-null; its ModeChanged event is what drives addNotify and removeNotify.
        /// </summary>
        public FloorDesigner FloorDesigner
        {
            get { return floorDesigner; }
            set { floorDesigner = value; floorDesigner.ModeChanged += new EventHandler(floorDesigner_ModeChanged); }
        }

        /// <summary>
        /// Puts one party under its primary group node and then its social-or-age group node,
        /// creating either one when the key lookup returns null.
        /// </summary>
        public void Add(GuestParty gp)
        {
            TreeNode nodePrimaryGroup = null;
            TreeNode nodeSocialGroup = null;

            // Party names beginning with an underscore only print a console line; nothing else
            // changes.
            if (gp.Name != null)
                if (gp.Name.StartsWith("_"))
                    Console.WriteLine("debug stop");

            string primaryGroup = gp.PrimaryGroup;

            // A party with an empty primary group is filed under "Other"; populateTreeView's
            // skeleton skips empty primary groups, so "Other" is created here.
            if (primaryGroup == "")
                primaryGroup = "Other";

            nodePrimaryGroup = treeView1.Nodes[primaryGroup];

            if (nodePrimaryGroup == null)
            {
                nodePrimaryGroup = new GroupsTreeNode(primaryGroup, GroupsTreeNodeType.PrimaryGroup);
                treeView1.Nodes.Add(nodePrimaryGroup);
            }

            string socialGroup = gp.GetSocialOrAgeGroup();

            nodeSocialGroup = nodePrimaryGroup.Nodes[socialGroup];

            if (nodeSocialGroup == null)
            {
                nodeSocialGroup = new GroupsTreeNode(socialGroup, GroupsTreeNodeType.SocialGroup);
                // The node key may be an age group, so the plain social group is kept in Tag for
                // DragDrop to read back.
                nodeSocialGroup.Tag = gp.SocialGroup;
                nodePrimaryGroup.Nodes.Add(nodeSocialGroup);
            }

            int numGuests = gp.NumGuests;

            if (IsSeatChildrenSeperately)
            {
                if (gp.AgeGroup == AgeGroup.Children)
                    numGuests = gp.NumChildren;
                else
                    numGuests = gp.NumAdults;
            }

            TreeNode node = new GroupsTreeNode(gp);
            int numSeated = gp.GetNumGuestsSeated(IsSeatChildrenSeperately);

            // Seated parties are drawn gray here; gp_NumSeatedGuestsModified switches the colour
            // as the seating changes.
            if (gp.IsSeated)
                node.ForeColor = Color.Gray;

            nodeSocialGroup.Nodes.Add(node);
            // Every rebuild adds each party again, so the handler is removed before it is added
            // and stays attached once. Dispose detaches from all parties in eventInfo.Guests.
            gp.NumSeatedGuestsModified -= new EventHandler(gp_NumSeatedGuestsModified);
            gp.NumSeatedGuestsModified += new EventHandler(gp_NumSeatedGuestsModified);
            calcNumSeated(nodeSocialGroup);
        }

        /// <summary>
        /// Returns null when the selected node is not a GroupsTreeNode; for a group node it returns
        /// whatever that node's GuestParty holds.
        /// </summary>
        public GuestParty GetSelectedGuestParty()
        {
            GuestParty gp = null;
            GroupsTreeNode gtn = treeView1.SelectedNode as GroupsTreeNode;

            if (gtn != null)
                gp = gtn.GuestParty;
            return gp;
        }

        public void PopulateControl()
        {
            populateTreeView();
        }

        /// <summary>
        /// Moves the selection to the next party node, or to idleNode when none is found, and then
        /// drops the node just left if its party is seated and seated parties are hidden.
        /// </summary>
        public void SelectNextNode()
        {
            GroupsTreeNode gtn = treeView1.SelectedNode as GroupsTreeNode;
            GroupsTreeNode gtnNext = null;

            if (gtn != null)
            {
                gtnNext = gtn.FindNextGuestPartyNode(false);

                if (gtnNext == null  || gtnNext.GuestParty == null)
                    treeView1.SelectedNode = idleNode;
                else
                    treeView1.SelectedNode = gtnNext;

                // The removal comes after the selection moves, so the node being removed is no
                // longer the selected one.
                if (gtn.Type == GroupsTreeNodeType.GuestParty)
                {
                    if (gtn.GuestParty.IsSeated && !cbShowSeated.Checked)
                        gtn.Remove();
                }
            }
        }

        /// <summary>
        /// Returns an 8x8 image with a 6x6 square filled inside a one-pixel border; the new bitmap
        /// starts fully transparent, so the border and the Transparent-brush image show nothing.
        /// </summary>
        private Image createImage(Brush brush)
        {
            Image image = new Bitmap(8, 8);
            using (Graphics g = Graphics.FromImage(image))
                g.FillRectangle(brush, new Rectangle(1, 1, 6, 6));

            return image;
        }

        /// <summary>
        /// Collects the distinct tables of the parties under a node, in first-seen order; parties
        /// at A, A and B give [A, B], and parties with no table are skipped.
        /// </summary>
        private List<SeaterFloorObject> findTables(GroupsTreeNode gtn)
        {
            List<SeaterFloorObject> tables = new List<SeaterFloorObject>();
            List<GuestParty> list = null;

            switch (gtn.Type)
            {
                case GroupsTreeNodeType.PrimaryGroup:
                    // Primary group nodes, idleNode included, are resolved by name through the
                    // guest list, not by walking the tree, so hidden parties count too.
                    list = eventInfo.Guests.GetGuestsByGroup(gtn.Name);
                    break;

                case GroupsTreeNodeType.SocialGroup:
                    list = eventInfo.Guests.GetGuestsByGroup(gtn.Parent.Name, gtn.Name);
                    break;

                case GroupsTreeNodeType.GuestParty:
                    list = new List<GuestParty>(1);
                    list.Add(gtn.GuestParty);
                    break;
            }

            if (list != null)
            {
                SeaterFloorObject fo;

                foreach (GuestParty gp in list)
                {
                    fo = gp.GetTable();

                    if (fo != null)
                        if (!tables.Contains(fo))
                            tables.Add(fo);
                }
            }
            return tables;
        }

        private void calcNumSeated(TreeNode nodeSocialGroup)
        {
        }

        /// <summary>
        /// Keeps a party's node in step with its seating: the colour follows IsSeated, and with
        /// seated parties hidden, a party that becomes unseated is added back.
        /// </summary>
        private void gp_NumSeatedGuestsModified(object sender, System.EventArgs e)
        {
            GuestParty gp = sender as GuestParty;
            int numSeated = gp.GetNumGuestsSeated(IsSeatChildrenSeperately);

            TreeNode node = null;
            node = findNode(gp);

            // A party that has just become seated keeps its node here; SelectNextNode or the next
            // rebuild removes it.
            if (!cbShowSeated.Checked)
            {
                if (node == null)
                {
                    if (!gp.IsSeated)
                    {
                        Add(gp);
                    }
                }
            }

            if (node != null)
            {
                if (gp.IsSeated)
                    node.ForeColor = Color.Gray;
                else
                    node.ForeColor = Color.Black;
            }
        }

        private GroupsTreeNode findNode(GuestParty gp)
        {
            if (treeView1.Nodes.Count > 0)
            {
                // The walk visits every node in tree order, so a party under a collapsed group is
                // found too. A node that is not a GroupsTreeNode ends the walk.
                for (GroupsTreeNode node = treeView1.Nodes[0] as GroupsTreeNode;
                    node != null;
                    node = nextNode(node) as GroupsTreeNode)
                {
                    if (node.GuestParty == gp) return node;
                    // This line only writes to the console; the walk goes on.
                    if (node.TreeView.IsDisposed) Console.WriteLine("TreeView.IsDisposed");
                }
            }

            return null;
        }

        /// <summary>
        /// The node after this one in tree order, expanded or not: its first child, else the next
        /// sibling of it or of its nearest ancestor that has one.
        /// </summary>
        private static TreeNode nextNode(TreeNode node)
        {
            // A node that has children goes down to its first child; a leaf climbs until some
            // ancestor has a next sibling.
            if (node.Nodes.Count > 0)
                return node.Nodes[0];

            // For the last party of the last social group in a primary group, the loop climbs two
            // levels and returns the next primary group; at the very end it returns null.
            while (node != null && node.NextNode == null)
                node = node.Parent;

            return (node == null) ? null : node.NextNode;
        }

        /// <summary>
        /// Rebuilds the whole tree: idleNode, a group skeleton, the parties that pass the filters,
        /// and a Children entry when children sit separately; then it selects idleNode and clears
        /// highlights.
        /// </summary>
        private void populateTreeView()
        {
            if (eventInfo == null)
                return;
            if (treeView1.IsDisposed)
                return;

            // Redraw is held off from the clear until EndUpdate, so the tree does not flicker
            // during a rebuild.
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();
            treeView1.Nodes.Add(idleNode);

            List<string> list = eventInfo.Guests.GetDistinctPrimarySocialGroups();

            foreach (string s in list)
            {
                // Each entry has the form "Primary\Social", so "Family\Cousins" splits into
                // "Family" and "Cousins".
                string[] groups = s.Split('\\');

                if (groups[0] == "")
                    continue;

                GroupsTreeNode nodePrimaryGroup = treeView1.Nodes[groups[0]] as GroupsTreeNode;

                if (nodePrimaryGroup == null)
                {
                    nodePrimaryGroup = new GroupsTreeNode(groups[0], GroupsTreeNodeType.PrimaryGroup);
                    treeView1.Nodes.Add(nodePrimaryGroup);
                }

                // Skeleton social nodes get no Tag, so DragDrop falls back to their Name for them.
                if (nodePrimaryGroup.Nodes[groups[1]] == null)
                {
                    GroupsTreeNode nodeSocialGroup = new GroupsTreeNode(groups[1], GroupsTreeNodeType.SocialGroup);
                    nodePrimaryGroup.Nodes.Add(nodeSocialGroup);
                }
            }

            foreach (GuestParty gp in eventInfo.Guests)
            {
                // With Show Seated unticked and RSVP Only ticked, only unseated parties that have
                // RSVP'd are added.
                if ((cbShowSeated.Checked || !gp.IsSeated) && (!cbShowRsvpd.Checked || gp.IsRsvp))
                    Add(gp);
            }

            if (IsSeatChildrenSeperately)
            {
                // A Children entry, built from the children count under the current RSVP filter
                // and given AgeGroup Children, is made again on every rebuild.
                GuestParty gp = new GuestParty("Children", 0, eventInfo.Guests.CountChildren(cbShowRsvpd.Checked));
                gp.EventInfo = eventInfo;
                gp.AgeGroup = AgeGroup.Children;
                Add(gp);
            }

            treeView1.ExpandAll();
            if (treeView1.Nodes.Count > 0)
                treeView1.TopNode = treeView1.Nodes[0];

            // Selecting idleNode raises AfterSelect, which sets highlights for the "--" group; the
            // line below then clears them.
            treeView1.SelectedNode = idleNode;

            treeView1.EndUpdate();
            HilightedTables = null;             // Cancel any hilit tables
        }

        public bool IsSeatChildrenSeperately
        {
            get
            {
                // With no event loaded, children are treated as seated with their parties.
                if (eventInfo == null)
                    return false;
                else
                   return eventInfo.IsSeatChildrenSeperately;
            }
        }

        private void cbShowSeated_CheckedChanged(object sender, EventArgs e)
        {
            // A checkbox change rebuilds the tree so the new filter applies.
            populateTreeView();
        }

        private void cbShowRsvpd_CheckedChanged(object sender, EventArgs e)
        {
            populateTreeView();
        }

        private void eventInfo_EventInfoChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hovering over a table is only logged to the console.
        /// </summary>
        private void table_MouseEnter(object sender, EventArgs e)
        {
            Console.WriteLine("GroupsTreeView.table_MouseEnter");
        }

        private void floorDesigner_ModeChanged(object sender, EventArgs e)
        {
            // Hooks stay attached only during AssignSeating mode; leaving it also clears the
            // external highlights through removeNotify.
            if (floorDesigner.Mode == FloorDesignerMode.AssignSeating)
                addNotify();
            else
                removeNotify();
        }

        private void table_MouseLeave(object sender, EventArgs e)
        {
            Console.WriteLine("GroupsTreeView.table_MouseLeave");
        }

        private void addNotify()
        {
            if (eventInfo == null)
                return;

            // Existing hooks are removed first, so running this again does not attach the handlers
            // or the timer tick twice.
            if (tables != null)
                removeNotify();

            // The list is read once here, so tables added to the floor plan later are not hooked
            // until the next addNotify.
            tables = eventInfo.FloorPlanInfo.GetTables();

            foreach (SeaterFloorObject table in tables)
            {
                table.MouseEnter += new EventHandler(table_MouseEnter);
                table.MouseLeave += new EventHandler(table_MouseLeave);
            }

            if (floorDesigner != null)
                floorDesigner.Timer.Tick += new EventHandler(timer1_Tick);
        }

        private void removeNotify()
        {
            if (tables != null)
            {
                foreach (SeaterFloorObject table in tables)
                {
                    table.MouseEnter -= new EventHandler(table_MouseEnter);
                    table.MouseLeave -= new EventHandler(table_MouseLeave);
                }
            }

            // Setting tables to null marks the panel as unhooked for the next addNotify.
            tables = null;

            if (floorDesigner != null)
                floorDesigner.Timer.Tick -= new EventHandler(timer1_Tick);

            HilightedTables = null;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Only every tenth tick acts: the flag goes on at multiples of 20 and off otherwise,
            // so ticks 20, 30 and 40 give on, off and on.
            int tickCount = floorDesigner.TickCount;

            if (tickCount % 10 != 0)
                return;
            
            if (hilightedTableInternal != null)
            {
                if (tickCount % 20 == 0)
                {                        
                    hilightedTableInternal.HilightMode |= FloorObjectHilightMode.HilightInternal;
                }
                else
                {
                    hilightedTableInternal.HilightMode &= ~FloorObjectHilightMode.HilightInternal;
                }
            }
        }

        public SeaterFloorObject HilightedTableInternal
        {
            get { return hilightedTableInternal; }
            set
            {
                // The old table loses its flag at once; the new table gets it only at the next
                // tick that is a multiple of 20.
                if (hilightedTableInternal != value)
                {
                    // Unselect old one
                    if (hilightedTableInternal != null)
                        hilightedTableInternal.HilightMode &= ~FloorObjectHilightMode.HilightInternal;

                    hilightedTableInternal = value;     // new object
                }
            }
        }

        public List<SeaterFloorObject> HilightedTables
        {
            get { return hilightedTablesExternal; }
            // Old tables missing from the new list lose HilightExternal, and every table in the
            // new list gets it, so with old [A, B] and new [B, C], A is cleared while B and C are
            // set.
            set
            {
                if (hilightedTablesExternal != null)
                {
                    foreach (SeaterFloorObject fo in hilightedTablesExternal)
                    {
                        if ((value == null) || !value.Contains(fo))
                            fo.HilightMode &= ~FloorObjectHilightMode.HilightExternal;
                    }
                }

                // The caller's list object is kept, so a later change to that list also changes
                // which tables the next assignment clears.
                hilightedTablesExternal = value;

                if (hilightedTablesExternal != null)
                {
                    foreach (SeaterFloorObject fo in hilightedTablesExternal)
                    {
                        fo.HilightMode |= FloorObjectHilightMode.HilightExternal;
                    }
                }
            }
        }

        /// <summary>
        /// A party node blinks its first table and highlights every table of its social group; a
        /// group node blinks nothing and highlights the group's tables.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            GroupsTreeNode gtn = e.Node as GroupsTreeNode;

            if (gtn != null)
            {
                if (gtn.Type == GroupsTreeNodeType.GuestParty)
                {
                    // create a list of all the tables of the selected guest party
                    List<SeaterFloorObject> tablesSelected = findTables(gtn);

                    if (tablesSelected.Count > 0)
                        HilightedTableInternal = tablesSelected[0];
                    else
                        HilightedTableInternal = null;

                    // The parent of a party node is its social group node, so its siblings' tables
                    // are highlighted too.
                    HilightedTables = findTables(gtn.Parent as GroupsTreeNode);
                }
                else
                {
                    HilightedTableInternal = null;
                    HilightedTables = findTables(gtn);
                }
            }
        }

        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeViewHitTestInfo info = treeView1.HitTest(e.Location);

            if ((info != null) && (info.Node != null))
                nodeMouseDown = info.Node;
        }

        private void treeView1_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is down and the pressed node's Tag holds a
            // GuestParty.
            if (e.Button == MouseButtons.Left)          // is the left mouse button down
            {
                GuestParty gp = null;

                if (nodeMouseDown != null)
                    gp = nodeMouseDown.Tag as GuestParty;

                if (gp != null)
                {
                    Console.WriteLine("DoDragDrop({0})", gp);
                    treeView1.DoDragDrop(gp, DragDropEffects.Move);
                }
            }
        }

        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {
            nodeMouseDown = null;
        }

        private void treeView1_DragOver(object sender, DragEventArgs e)
        {
            if (sender == treeView1)
            {
                GuestParty gp = (GuestParty)e.Data.GetData(typeof(GuestParty));
                Point loc = treeView1.PointToClient(new Point(e.X, e.Y));

                if (gp != null)
                {
                    // With the tree 205 px high, Y=10 gives Up, Y=195 gives Down (above 189), and
                    // Y=100 gives Left.
                    if ((loc.Y < 16) || (loc.Y > (treeView1.Height - 16)))
                    {
                        scrollDirection = SearchDirectionHint.Down;

                        if (loc.Y < 16)
                            scrollDirection = SearchDirectionHint.Up;
                    }
                    else
                        scrollDirection = SearchDirectionHint.Left;

                    TreeViewHitTestInfo info = treeView1.HitTest(loc);

                    // Over empty space the effect is left as it was.
                    if (info.Node != null)
                    {
                        GuestParty tgp = info.Node.Tag as GuestParty;
                        string tsg;

                        // The target's social group comes from a party node's Tag, or otherwise
                        // from the node's displayed Text.
                        if (tgp != null)
                            tsg = tgp.SocialGroup;
                        else
                            tsg = info.Node.Text;

                        // A move is allowed only into a different social group; hovering over the
                        // party's own group shows no-drop.
                        if (gp.SocialGroup != tsg)
                            e.Effect = DragDropEffects.Move;
                        else
                            e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        /// <summary>
        /// A drop on a primary group changes only the primary group; a drop on a social group or on
        /// a party copies both groups; the tree is rebuilt only when a value actually changed.
        /// </summary>
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            if (sender == treeView1)
            {
                GuestParty gp = (GuestParty)e.Data.GetData(typeof(GuestParty));
                Point loc = treeView1.PointToClient(new Point(e.X, e.Y));
                bool changed = false;

                if (gp != null)
                {
                    TreeViewHitTestInfo info = treeView1.HitTest(loc);

                    if (info.Node != null)
                    {
                        GroupsTreeNode gtn = info.Node as GroupsTreeNode;

                        if (gtn != null)
                        {
                            switch (gtn.Type)
                            {
                                case GroupsTreeNodeType.PrimaryGroup:
                                    if (gp.PrimaryGroup != gtn.Name)
                                    {
                                        gp.PrimaryGroup = gtn.Name;
                                        changed = true;
                                    }
                                    break;

                                case GroupsTreeNodeType.SocialGroup:
                                    // A node made in Add is keyed by the social-or-age group and
                                    // keeps the plain social group in Tag.
                                    string socialGroup = (gtn.Tag as string) ?? gtn.Name;

                                    // A party in Family\Cousins dropped on Friends\Work becomes
                                    // Friends\Work; dropped on Family\Cousins, nothing changes and
                                    // no rebuild happens.
                                    if ((gp.PrimaryGroup != gtn.Parent.Name) || (gp.SocialGroup != socialGroup))
                                    {
                                        gp.PrimaryGroup = gtn.Parent.Name;
                                        gp.SocialGroup = socialGroup;
                                        changed = true;
                                    }
                                    break;

                                case GroupsTreeNodeType.GuestParty:
                                    GuestParty gp2 = gtn.GuestParty;

                                    if ((gp.PrimaryGroup != gp2.PrimaryGroup) || (gp.SocialGroup != gp2.SocialGroup))
                                    {
                                        gp.PrimaryGroup = gp2.PrimaryGroup;
                                        gp.SocialGroup = gp2.SocialGroup;
                                        changed = true;
                                    }
                                    break;

                            }

                            if (changed)
                                populateTreeView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays out the title, the tree and the two filter checkboxes; Show Seated Guests starts
        /// checked before its handler is attached, so no rebuild runs during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.cbShowRsvpd = new System.Windows.Forms.CheckBox();
            this.cbShowSeated = new System.Windows.Forms.CheckBox();
            this.dialogHelpPanel1 = new DialogHelpPanel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Plum;
            this.label1.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(6, 1, 0, 0);
            this.label1.Size = new System.Drawing.Size(184, 34);
            this.label1.TabIndex = 2;
            this.label1.Text = "Assign Seating";
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.Location = new System.Drawing.Point(3, 78);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(174, 205);
            this.treeView1.TabIndex = 3;
            // 
            // cbShowRsvpd
            // 
            this.cbShowRsvpd.AutoSize = true;
            this.cbShowRsvpd.Location = new System.Drawing.Point(11, 30);
            this.cbShowRsvpd.Name = "cbShowRsvpd";
            this.cbShowRsvpd.Size = new System.Drawing.Size(153, 17);
            this.cbShowRsvpd.TabIndex = 5;
            this.cbShowRsvpd.Text = "Show RSVP'd Guests Only";
            this.cbShowRsvpd.UseVisualStyleBackColor = true;
            this.cbShowRsvpd.CheckedChanged += new System.EventHandler(this.cbShowRsvpd_CheckedChanged);
            // 
            // cbShowSeated
            // 
            this.cbShowSeated.AutoSize = true;
            this.cbShowSeated.Checked = true;
            this.cbShowSeated.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowSeated.Location = new System.Drawing.Point(11, 53);
            this.cbShowSeated.Name = "cbShowSeated";
            this.cbShowSeated.Size = new System.Drawing.Size(126, 17);
            this.cbShowSeated.TabIndex = 6;
            this.cbShowSeated.Text = "Show Seated Guests";
            this.cbShowSeated.UseVisualStyleBackColor = true;
            this.cbShowSeated.CheckedChanged += new System.EventHandler(this.cbShowSeated_CheckedChanged);
            // 
            // dialogHelpPanel1
            // 
            this.dialogHelpPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dialogHelpPanel1.BackColor = System.Drawing.Color.Transparent;
            this.dialogHelpPanel1.HelpMessage = "This is where the context sensitive \r\nhelp text will appear";
            this.dialogHelpPanel1.Location = new System.Drawing.Point(4, 289);
            this.dialogHelpPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.dialogHelpPanel1.Name = "dialogHelpPanel1";
            this.dialogHelpPanel1.Size = new System.Drawing.Size(173, 104);
            this.dialogHelpPanel1.TabIndex = 4;
            // 
            // SeatingAssigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Plum;
            this.Controls.Add(this.cbShowSeated);
            this.Controls.Add(this.cbShowRsvpd);
            this.Controls.Add(this.dialogHelpPanel1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.label1);
            this.Name = "SeatingAssigner";
            this.Size = new System.Drawing.Size(180, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
