/*
 * Exercises the floor designer end to end on the blank event template. It covers adding objects,
 * undo and redo, table layout and renumbering, zoom, rectangle selection, dragging, grab handles,
 * the object and seater property dialogs, click-to-seat, image export, and saving and reloading.
 * The designer is hosted in a 1000 by 700 panel as the main window would host it. Mouse and
 * toolbox input reach it by invoking the protected Control and ToolStrip handlers with made-up
 * event args. Tests that drag with the mouse first set zoom to 1, so screen points and unscaled
 * floor coordinates coincide.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SeatingArrangement.Tests
{
    public class FloorDesignerTests
    {
        static EventInfo NewEvent()
        {
            // Each call loads a new copy of the blank template.
            return DataStore.LoadEvent(Path.Combine(Application.StartupPath, "newevent.xml"));
        }

        // As SeatArrMain.createFloorDesigner: the designer goes into the main panel and fits it.
        static FloorDesigner Designer(EventInfo ei)
        {
            // The panel's size is what SetSize fits the designer to.
            Panel primaryGuiPanel = new Panel();
            primaryGuiPanel.Size = new Size(1000, 700);
            FloorDesigner fd = new FloorDesigner(ei);
            primaryGuiPanel.Controls.Add(fd);
            fd.SetSize();
            return fd;
        }

        static void Mouse(FloorPlan fp, string handler, MouseButtons button, int clicks, Point p)
        {
            // Protected mouse handlers are invoked directly with a MouseEventArgs at a point in
            // the plan's client coordinates.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(fp, new object[] { new MouseEventArgs(button, clicks, p.X, p.Y, 0) });
        }

        static void Drag(FloorPlan fp, Point from, Point to)
        {
            // A press, one move with the left button held, and a release at the target make one
            // drag with no intermediate points.
            Mouse(fp, "OnMouseDown", MouseButtons.Left, 1, from);
            Mouse(fp, "OnMouseMove", MouseButtons.Left, 0, to);
            Mouse(fp, "OnMouseUp", MouseButtons.Left, 1, to);
        }

        // A mouse click on a toolbox button reaches the tool strip's ItemClicked.
        static void Click(ToolBoxBase toolBox, ToolBoxTools tool)
        {
            // Toolbox items are identified by the ToolBoxTools value stored in their Tag.
            ToolStripItem item = toolBox.GetToolStripItems(tool).Find(tsi => (ToolBoxTools)tsi.Tag == tool);
            Assert.NotNull(item);
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(toolBox.ToolStrip, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        static Point Centre(FloorObject fo)
        {
            // Integer centre of the object's current bounds; for a 60-wide object at x 100, the
            // centre x is 130.
            return new Point(fo.Bounds.Left + fo.Bounds.Width / 2, fo.Bounds.Top + fo.Bounds.Height / 2);
        }

        static GuestParty Party(EventInfo ei, string name, int adults)
        {
            // Each helper party belongs to Bride and Family, so it appears in the seating tree
            // under those nodes.
            GuestParty gp = new GuestParty(name, adults, 0);
            gp.EventInfo = ei;
            gp.PrimaryGroup = "Bride";
            gp.SocialGroup = "Family";
            ei.Guests.AddGuestParty(gp);
            return gp;
        }

        static GroupsTreeNode FindNode(TreeNodeCollection nodes, GuestParty gp)
        {
            // Depth-first search over the whole tree for the node that carries this party; returns
            // null when the party is not listed.
            foreach (TreeNode n in nodes)
            {
                GroupsTreeNode g = n as GroupsTreeNode;
                if (g != null && g.GuestParty == gp) return g;
                GroupsTreeNode found = FindNode(n.Nodes, gp);
                if (found != null) return found;
            }
            return null;
        }

        static T FindControl<T>(Control parent) where T : Control
        {
            // Depth-first search that returns the first descendant of type T, or null.
            foreach (Control c in parent.Controls)
            {
                if (c is T) return (T)c;
                T found = FindControl<T>(c);
                if (found != null) return found;
            }
            return null;
        }

        // SeatArrMain.doAddTables after the dialog returned: a grid in the middle two-thirds.
        static void AddTables(FloorDesigner fd, EventInfo ei, int totalTables)
        {
            // Rows and columns for a near-square grid: 10 tables give 4 per row and 10 / 4 = 2
            // rows, raised to 3 because 4 × 2 = 8 is less than 10.
            int tablesPerRow = (int)Math.Ceiling(Math.Sqrt((double)totalTables));
            int tablesPerCol = totalTables / tablesPerRow;
            if (tablesPerRow * tablesPerCol < totalTables) tablesPerCol++;
            Rectangle bounds = new Rectangle(Point.Empty, ei.FloorPlanInfo.FloorSize);
            FloorObjectStyle style = ei.GetDefaultFloorObjectStyle(ToolBoxTools.AddTableOval);
            // Shrinking by a sixth on every side leaves the middle two-thirds; for a 1008-wide
            // floor, the bounds start at x 168 and are 672 wide.
            bounds.Inflate(-ei.FloorPlanInfo.FloorSize.Width / 6, -ei.FloorPlanInfo.FloorSize.Height / 6);
            Point pt = bounds.Location;
            int dx = 0, dy = 0;
            // The gaps spread the leftover width and height evenly between tables; with a single
            // table per row or column the gap stays 0, which also avoids dividing by zero.
            if (tablesPerRow > 1) dx = (bounds.Width - tablesPerRow * style.FloorSize.Width) / (tablesPerRow - 1);
            if (tablesPerCol > 1) dy = (bounds.Height - tablesPerCol * style.FloorSize.Height) / (tablesPerCol - 1);
            int row = 1;
            for (int i = 0; i < totalTables; i++)
            {
                FloorObject fo = fd.FloorObjectFactory.Create(style.FloorObjectType);
                // Each table gets its own copy of the default style, so later edits to one table
                // do not reach the others.
                fo.Style = (FloorObjectStyle)style.Clone();
                fo.Size = style.FloorSize;
                fo.Location = pt;
                fd.floorPlan.DoAdd(fo);
                pt.Offset(fo.Size.Width + dx, 0);
                // The post-increment compares before counting: after the last table of a row, the
                // point goes back to the left edge and moves down by one table height plus the
                // gap.
                if (row++ == tablesPerRow)
                {
                    pt.X = bounds.X;
                    pt.Offset(0, fo.Size.Height + dy);
                    row = 1;
                }
            }
        }

        [Fact]
        public void AddStageDanceFloorAndTablesThenUndoAndRedo()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            // Cleared so the later assertion shows that the additions set it.
            ei.FloorPlanInfo.IsModified = false;

            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddStage, new Point(150, 150));
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddDanceFloor, new Point(240, 240));
            AddTables(fd, ei, 2);

            FloorObjectCollection objects = ei.FloorPlanInfo.FloorObjects;
            Assert.Equal(4, objects.Count);
            Assert.IsType<StageFloorObject>(objects[0]);
            // The stage's top-left is the given point, and it takes the default size of 360 by
            // 240.
            Assert.Equal(new Rectangle(150, 150, 360, 240), objects[0].UnscaledBounds);
            Assert.Equal(FloorObjectType.DanceFloor, objects[1].Type);
            Assert.True(fd.ToolBox.UndoButton.Enabled);
            Assert.True(ei.FloorPlanInfo.IsModified);

            // Four undos remove both tables, the dance floor and the stage, leaving nothing to
            // undo.
            for (int i = 0; i < 4; i++) fd.floorPlan.Undo();
            Assert.Equal(0, objects.Count);
            Assert.False(fd.ToolBox.UndoButton.Enabled);

            // Two redos bring back the stage and the dance floor in their old order; redo stays
            // enabled for the two table additions.
            fd.floorPlan.Redo();
            fd.floorPlan.Redo();
            Assert.Equal(2, objects.Count);
            Assert.Equal(FloorObjectType.DanceFloor, objects[1].Type);
            Assert.True(fd.ToolBox.RedoButton.Enabled);
        }

        [Fact]
        public void AddTablesPlacesEveryTableOnTheFloor()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            // Fitted into the 1000 by 700 panel, the floor is shown below 100 percent.
            Assert.True(fd.floorPlan.ZoomLevel < 1f);

            AddTables(fd, ei, 10);

            Rectangle floor = new Rectangle(Point.Empty, ei.FloorPlanInfo.FloorSize);
            Assert.Equal(10, ei.FloorPlanInfo.GetTables().Count);
            // Every table's unscaled bounds must lie within the floor.
            foreach (SeaterFloorObject table in ei.FloorPlanInfo.GetTables())
                Assert.True(floor.Contains(table.UnscaledBounds), table.Name + " " + table.UnscaledBounds);
        }

        [Fact]
        public void RenumberTablesKeepsIdsAndSeating()
        {
            EventInfo ei = NewEvent();
            GuestParty gp = Party(ei, "Smith", 2);
            FloorDesigner fd = Designer(ei);
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddTableRect, new Point(500, 100));
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddTableRect, new Point(100, 110));
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddTableRect, new Point(300, 400));
            // Objects are in the order they were added: the first at x 500, the second further
            // left and 10 lower, and the third well below both.
            SeaterFloorObject right = (SeaterFloorObject)ei.FloorPlanInfo.FloorObjects[0];
            SeaterFloorObject left = (SeaterFloorObject)ei.FloorPlanInfo.FloorObjects[1];
            SeaterFloorObject below = (SeaterFloorObject)ei.FloorPlanInfo.FloorObjects[2];
            int rightId = right.ID;
            Assert.True(right.SeatGuests(gp));

            // Renumbering names tables by position: the table at x 100 comes before the one at x
            // 500 despite being 10 lower, and the table below comes last. IDs and seating are
            // unchanged, and the seated party reports its table's new name.
            fd.floorPlan.RenumberTables();

            Assert.Equal("Table 01", left.Name);
            Assert.Equal("Table 02", right.Name);
            Assert.Equal("Table 03", below.Name);
            Assert.Equal(rightId, right.ID);
            Assert.Equal(2, right.NumSeated);
            Assert.Equal("Table 02", gp.GetTableName());
        }

        [Fact]
        public void ZoomStopsAtTheEndsAndFits()
        {
            FloorDesigner fd = Designer(NewEvent());
            FloorPlan fp = fd.floorPlan;
            ZoomLevelChangedEventArgs last = null;
            fd.ZoomLevelChanged += delegate(object o, ZoomLevelChangedEventArgs e) { last = e; };
            ToolStripItem rectSelection = fd.ToolBox.GetToolStripItems(ToolBoxTools.SelectionRect)
                .Find(tsi => (ToolBoxTools)tsi.Tag == ToolBoxTools.SelectionRect);
            ToolStripItem addBar = fd.ToolBox.GetToolStripItems(ToolBoxTools.AddBar)[0];

            // Stepping past either end stops at the first or last level, and the last
            // ZoomLevelChanged args report that index.
            for (int i = 0; i < fp.ZoomLevels.Length + 2; i++) fp.ZoomNext();
            Assert.Equal(fp.ZoomLevels[fp.ZoomLevels.Length - 1], fp.ZoomLevel);
            Assert.Equal(fp.ZoomLevels.Length - 1, last.ZoomLevelIndex);
            Assert.False(fd.IsZoomToFit);
            // At a fixed zoom level, the plan is sized to the zoomed world size.
            Assert.Equal(fp.Zoom(fp.WorldSize), fp.Size);
            Assert.True(rectSelection.Enabled);

            for (int i = 0; i < fp.ZoomLevels.Length + 2; i++) fp.ZoomPrev();
            Assert.Equal(fp.ZoomLevels[0], fp.ZoomLevel);
            Assert.Equal(0, last.ZoomLevelIndex);
            Assert.True(addBar.Enabled);

            fp.SetZoomLevelToFit();
            Assert.True(fd.IsZoomToFit);
            Size client = fp.Parent.ClientSize;
            // Fit makes the plan no larger than the parent's client area while touching it, within
            // a pixel, in at least one direction.
            Assert.True(fp.Width <= client.Width && fp.Height <= client.Height);
            Assert.True(fp.Width >= client.Width - 1 || fp.Height >= client.Height - 1);
        }

        [Fact]
        public void ToolBoxZoomButtonsZoomThePlan()
        {
            FloorDesigner fd = Designer(NewEvent());
            FloorPlan fp = fd.floorPlan;

            // Zoom100 sets 1, ZoomIn goes above 1, and ZoomOut steps back to 1.
            Click(fd.ToolBox, ToolBoxTools.Zoom100);
            Assert.Equal(1f, fp.ZoomLevel);
            Click(fd.ToolBox, ToolBoxTools.ZoomIn);
            Assert.True(fp.ZoomLevel > 1f);
            Click(fd.ToolBox, ToolBoxTools.ZoomOut);
            Assert.Equal(1f, fp.ZoomLevel);
            Click(fd.ToolBox, ToolBoxTools.ZoomFit);
            Assert.True(fd.IsZoomToFit);
        }

        [Fact]
        public void RectangleSelectionSelectsWhatItEncloses()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            FloorPlan fp = fd.floorPlan;
            fp.SetZoomLevel(1f);
            fp.AddNewFloorObject(ToolBoxTools.AddTableOval, new Point(100, 100));
            fp.AddNewFloorObject(ToolBoxTools.AddTableOval, new Point(200, 100));
            fp.AddNewFloorObject(ToolBoxTools.AddTableOval, new Point(300, 100));
            Rectangle reported = Rectangle.Empty;
            // SelectionChanged reports the bounding rectangle of the current selection.
            fd.SelectionChanged += delegate(object o, SelectedFloorObjectsEventArgs e) { reported = e.BoundingRectangle; };

            // From empty space the arrow tool draws a selection rectangle: it encloses the first two
            // tables and half of the third.
            Drag(fp, new Point(90, 90), new Point(290, 170));

            FloorObjectCollection objects = ei.FloorPlanInfo.FloorObjects;
            Assert.Equal(2, fd.SelectedFloorObjects.Count);
            Assert.True(objects[0].IsSelected && objects[1].IsSelected);
            Assert.False(objects[2].IsSelected);
            // The reported rectangle spans x 100 to 260 and y 100 to 160: the union of the two
            // selected tables, each 60 by 60 here.
            Assert.Equal(new Rectangle(100, 100, 160, 60), reported);
        }

        [Fact]
        public void MovingAnAnchoredObjectDoesNothing()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            FloorPlan fp = fd.floorPlan;
            fp.SetZoomLevel(1f);
            fp.AddNewFloorObject(ToolBoxTools.AddStage, new Point(100, 100));
            fp.AddNewFloorObject(ToolBoxTools.AddTableRect, new Point(600, 100));
            FloorObject stage = ei.FloorPlanInfo.FloorObjects[0];
            FloorObject table = ei.FloorPlanInfo.FloorObjects[1];
            stage.IsAnchored = true;
            ei.FloorPlanInfo.IsModified = false;
            bool historyChanged = false;
            // Set when any command is added to the undo history.
            fd.CommandHistoryChanged += delegate(object o, CommandHistoryChangedEventArgs e) { historyChanged = true; };

            // Dragging the anchored stage must change neither its location, nor the history, nor
            // the modified flag.
            Drag(fp, Centre(stage), Centre(stage) + new Size(50, 40));
            Assert.Equal(new Point(100, 100), stage.UnscaledBounds.Location);
            Assert.False(historyChanged);
            Assert.False(ei.FloorPlanInfo.IsModified);

            // At zoom 1 a (50, 40) drag moves the table from (600, 100) to (650, 140), and one
            // undo moves it back.
            Drag(fp, Centre(table), Centre(table) + new Size(50, 40));
            Assert.Equal(new Point(650, 140), table.UnscaledBounds.Location);
            Assert.True(ei.FloorPlanInfo.IsModified);
            fp.Undo();
            Assert.Equal(new Point(600, 100), table.UnscaledBounds.Location);
        }

        [Fact]
        public void DraggingASelectionWhoseFirstObjectIsAnchoredIsOneUndoableStep()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            FloorPlan fp = fd.floorPlan;
            fp.SetZoomLevel(1f);
            fp.AddNewFloorObject(ToolBoxTools.AddTableRect, new Point(100, 100));
            fp.AddNewFloorObject(ToolBoxTools.AddTableRect, new Point(300, 100));
            FloorObject anchored = ei.FloorPlanInfo.FloorObjects[0];
            FloorObject table = ei.FloorPlanInfo.FloorObjects[1];
            anchored.IsAnchored = true;

            // A selection rectangle drawn from empty space takes both tables, with the anchored
            // one first in the selection.
            Drag(fp, new Point(90, 90), new Point(table.UnscaledBounds.Right + 10, table.UnscaledBounds.Bottom + 10));
            Assert.Equal(2, fd.SelectedFloorObjects.Count);
            Assert.Same(anchored, fd.SelectedFloorObjects[0]);
            // Dragging the free table moves it by (30, 20) while the anchored one stays put; the
            // move undoes as a single step and removes nothing.
            Drag(fp, Centre(table), Centre(table) + new Size(30, 20));
            Assert.Equal(new Point(330, 120), table.UnscaledBounds.Location);
            Assert.Equal(new Point(100, 100), anchored.UnscaledBounds.Location);

            fp.Undo();
            Assert.Equal(new Point(300, 100), table.UnscaledBounds.Location);
            Assert.Equal(2, ei.FloorPlanInfo.FloorObjects.Count);
        }

        [Fact]
        public void WallDraggedPastItsCornerOnBothAxesKeepsItsDiagonal()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            FloorPlan fp = fd.floorPlan;
            fp.SetZoomLevel(1f);
            fp.AddNewFloorObject(ToolBoxTools.AddWall, new Point(100, 100));
            FloorObject wall = ei.FloorPlanInfo.FloorObjects[0];
            // The bounds are set directly so the handle positions are known; a click at the centre
            // then selects the wall.
            wall.UnscaledBounds = new Rectangle(100, 100, 200, 150);
            Mouse(fp, "OnMouseDown", MouseButtons.Left, 1, Centre(wall));
            Mouse(fp, "OnMouseUp", MouseButtons.Left, 1, Centre(wall));
            Assert.True(wall.IsSelected);

            // The bottom-right handle goes up and left past the top-left corner: the wall still
            // runs from top left to bottom right.
            Drag(fp, new Point(300, 250), new Point(50, 60));
            // The bottom-right handle starts at (300, 250). Moved to (50, 60), it passes the fixed
            // corner at (100, 100) on both axes, so the bounds normalise to x 50 to 100 and y 60
            // to 100. Flipping both axes keeps the diagonal running DownRight.
            Assert.Equal(new Rectangle(50, 60, 50, 40), wall.UnscaledBounds);
            Assert.Equal(Direction2D.DownRight, wall.Direction);
        }

        [Fact]
        public void LocationCommandOnATableUndoesToTheOldLocation()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddTableRect, new Point(300, 300));
            SeaterFloorObject table = ei.FloorPlanInfo.GetTables()[0];
            Point start = table.Location;

            // The command is run by hand and then added to the history, so Add must not run it
            // again; undo restores the start location.
            Command command = new ConcreteCommand(table, CommandType.FloorObjectLocation, start + new Size(40, 20));
            command.Do();
            fd.floorPlan.CommandHistory.Add(command);
            Assert.Equal(start + new Size(40, 20), table.Location);
            fd.floorPlan.Undo();
            Assert.Equal(start, table.Location);
        }

        [Fact]
        public void GrabHandlesWithoutAnObjectFindNoHandle()
        {
            // Handles with no object attached must still answer hit tests and paint without
            // failing.
            GrabHandles handles = new GrabHandles();
            Assert.False(handles.Contains(new Point(5, 5)));
            Assert.Equal(Cursors.Default, handles.GetCursor(new Point(5, 5)));
            using (Bitmap bm = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bm))
                handles.OnPaint(g);
        }

        [Fact]
        public void PropertiesDialogEditsNamePositionAndSize()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddStage, new Point(150, 150));
            FloorObject stage = ei.FloorPlanInfo.FloorObjects[0];
            ei.FloorPlanInfo.IsModified = false;

            // The dialog is built with the floor's unit type, which the position and size editors
            // work in.
            using (FloorObjectPropertiesDialog dlg = new FloorObjectPropertiesDialog(ei.FloorPlanInfo.FloorUnitType))
            {
                dlg.UpdateUserInterface(stage, false);
                FloorObjectPropertiesPanel panel = (FloorObjectPropertiesPanel)dlg.GetContentPanel();
                // The editors show the stage's unscaled left edge and width.
                Assert.Equal(150, panel.PositionEditor.FloorObjectLeft);
                Assert.Equal(360, panel.SizeEditor.FloorObjectWidth);
                panel.NameEditor.Text = "Band";
                panel.PositionEditor.FloorObjectLeft = 24;
                panel.PositionEditor.FloorObjectTop = 36;
                panel.SizeEditor.FloorObjectWidth = 240;
                panel.SizeEditor.FloorObjectHeight = 120;
                // Writing back applies the name, position and size, and marks the floor plan
                // modified.
                dlg.UpdateDataSource(stage);
            }

            Assert.Equal("Band", stage.Name);
            Assert.Equal(new Rectangle(24, 36, 240, 120), stage.UnscaledBounds);
            Assert.True(ei.FloorPlanInfo.IsModified);

            // The dialog's changes are one step in the history.
            fd.floorPlan.Undo();
            Assert.NotEqual("Band", stage.Name);
            Assert.Equal(new Rectangle(150, 150, 360, 240), stage.UnscaledBounds);
        }

        [Fact]
        public void SeatByClickRefuseTooLargePartyAndUnseatThroughRoster()
        {
            EventInfo ei = NewEvent();
            GuestParty smith = Party(ei, "Smith", 2);
            GuestParty crowd = Party(ei, "Crowd", 12);
            FloorDesigner fd = Designer(ei);
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddTableRect, new Point(300, 300));
            SeaterFloorObject table = ei.FloorPlanInfo.GetTables()[0];
            // A default rectangular table has 10 seats, so the 12-adult party cannot fit.
            Assert.Equal(10, table.NumSeats);

            fd.Mode = FloorDesignerMode.AssignSeating;
            TreeView tree = FindControl<TreeView>(fd.GroupsTreeView);
            // The checkbox is found by its text; unticking it hides seated parties from the tree.
            foreach (Control c in fd.GroupsTreeView.Controls)
                if (c.Text == "Show Seated Guests") ((CheckBox)c).Checked = false;

            tree.SelectedNode = FindNode(tree.Nodes, smith);
            // With a party selected, a mouse press on a table seats the party there.
            Mouse(fd.floorPlan, "OnMouseDown", MouseButtons.Left, 1, Centre(table));
            Assert.Same(table, smith.GetTable());
            Assert.Equal(2, table.NumSeated);
            // With "Show Seated Guests" off the seated party leaves the list.
            Assert.Null(FindNode(tree.Nodes, smith));

            tree.SelectedNode = FindNode(tree.Nodes, crowd);
            // The 12-guest party is refused, and the table keeps its 2 guests.
            Mouse(fd.floorPlan, "OnMouseDown", MouseButtons.Left, 1, Centre(table));
            Assert.False(crowd.IsSeated);
            Assert.Equal(2, table.NumSeated);

            using (SeaterPropertiesDialog dlg = new SeaterPropertiesDialog())
            {
                dlg.UpdateUserInterface(table, false);
                // Filled again, the roster is rebuilt rather than appended to.
                dlg.UpdateUserInterface(table, false);
                ListView roster = FindControl<ListView>(dlg.GetContentPanel());
                // The roster lists the one seated party; removing it and writing back unseats the
                // party, which then returns to the tree.
                Assert.Single(roster.Items);
                roster.Items.RemoveAt(0);
                dlg.UpdateDataSource(table);
            }
            Assert.Equal(0, table.NumSeated);
            Assert.False(smith.IsSeated);
            Assert.NotNull(FindNode(tree.Nodes, smith));
        }

        [Fact]
        public void ExportToImageDrawsTheWorldSize()
        {
            EventInfo ei = NewEvent();
            FloorDesigner fd = Designer(ei);
            FloorPlan fp = fd.floorPlan;
            fp.AddNewFloorObject(ToolBoxTools.AddStage, new Point(150, 150));
            float zoom = fp.ZoomLevel;

            // As SeatArrMain.mmiFileExportFloorPlanToImage_Click.
            Size floorSize = fp.WorldSize;
            // Deselecting keeps grab handles out of the image, and zoom 1 makes the drawing match
            // world coordinates; the earlier zoom is restored afterwards.
            fp.DeselectAll();
            fp.SetZoomLevel(1.0f);
            Bitmap bm = new Bitmap(floorSize.Width, floorSize.Height);
            Graphics g = Graphics.FromImage(bm);
            g.FillRectangle(Brushes.White, 0, 0, bm.Width, bm.Height);
            fp.DrawAll(g);
            fp.SetZoomLevel(zoom);

            // The image matches the world size. Point (160, 160) lies inside the stage at (150,
            // 150), sized 360 by 240, while (900, 600) lies outside every object and stays white.
            Assert.Equal(new Size(1008, 672), bm.Size);
            Assert.NotEqual(Color.White.ToArgb(), bm.GetPixel(160, 160).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bm.GetPixel(900, 600).ToArgb());
            Assert.Equal(zoom, fp.ZoomLevel);
        }

        [Fact]
        public void PlanWithObjectsAndSeatingSurvivesSaveAndLoad()
        {
            EventInfo ei = NewEvent();
            GuestParty smith = Party(ei, "Smith", 3);
            FloorDesigner fd = Designer(ei);
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddStage, new Point(150, 150));
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddWall, new Point(10, 20));
            fd.floorPlan.AddNewFloorObject(ToolBoxTools.AddTableOval, new Point(600, 300));
            FloorObject stage = ei.FloorPlanInfo.FloorObjects[0];
            SeaterFloorObject table = ei.FloorPlanInfo.GetTables()[0];
            stage.IsAnchored = true;
            stage.Name = "Band";
            Assert.True(table.SeatGuests(smith));

            string file = Path.GetTempFileName();
            try
            {
                DataStore.Save(file, ei);
                EventInfo loaded = DataStore.LoadEvent(file);
                new FloorDesigner(loaded);

                FloorObjectCollection objects = loaded.FloorPlanInfo.FloorObjects;
                Assert.Equal(3, objects.Count);
                Assert.IsType<StageFloorObject>(objects[0]);
                Assert.Equal("Band", objects[0].Name);
                Assert.True(objects[0].IsAnchored);
                Assert.Equal(new Size(360, 240), objects[0].Style.FloorSize);
                Assert.IsType<WallFloorObject>(objects[1]);
                Assert.Equal(Direction2D.DownRight, objects[1].Direction);
                // A wall added at (10, 20) is a vertical line: zero width and 240 high, running
                // down and right.
                Assert.Equal(new Rectangle(10, 20, 0, 240), objects[1].UnscaledBounds);
                // The table is found by its saved ID, and the reloaded party links back to that
                // same reloaded object.
                SeaterFloorObject loadedTable = (SeaterFloorObject)objects.GetFloorObjectById(table.ID);
                Assert.Equal(table.UnscaledBounds, loadedTable.UnscaledBounds);
                Assert.Equal(3, loadedTable.NumSeated);
                Assert.Same(loadedTable, loaded.Guests.Find("Smith").GetTable());

                // A stored ID is kept and new objects are numbered past it.
                FloorObjectFactory factory = new FloorObjectFactory();
                // An explicit ID is used as given, and even a new factory instance numbers past
                // it, so ID numbering is shared across factories.
                Assert.Equal(100000, factory.Create(FloorObjectType.Stage, 100000).ID);
                Assert.True(new FloorObjectFactory().Create(FloorObjectType.Table).ID > 100000);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
