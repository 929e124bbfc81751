/*
 * Drives the main window and its dialogs the way their menus and buttons would, reaching private
 * fields, properties and handlers through reflection. Get, Call and Click are the only bridge into
 * private members; every test builds its own window or dialog and disposes it with using. The
 * tests share files on disk: saveToFile writes into the window's saved-events folder, and the
 * sample tests read sample.xml beside the executable and temporarily delete the copy in the
 * saved-events folder, restoring it before they finish.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SeatingArrangement.Tests
{
    /// <summary>
    /// Main-window jobs (File, Edit, Tools, Help) as SeatArrMain joins them, on a SeatArrMain made
    /// as the launcher makes it; private handlers are invoked where no modal box is in the path.
    /// </summary>
    public class MainWindowFileEditPrintTests
    {
        /// <summary>
        /// Instance members only, public or not, so static members cannot be reached through these
        /// helpers.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Looks for a field first and falls back to a property of the same name; if neither
        /// exists, GetProperty returns null and the test fails with a NullReferenceException rather
        /// than a clear message.
        /// </summary>
        static object Get(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, Any);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, Any).GetValue(o, null);
        }

        /// <summary>
        /// GetMethod by name alone throws AmbiguousMatchException when the method is overloaded,
        /// and exceptions thrown inside arrive wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        /// <summary>
        /// Passes a null sender, so this only suits handlers that never read their sender.
        /// </summary>
        static void Click(object o, string handler)
        {
            Call(o, handler, null, EventArgs.Empty);
        }

        static string MenuText(SeatArrMain main, string item)
        {
            return ((ToolStripMenuItem)Get(main, item)).Text;
        }

        /// <summary>
        /// A new event, then a save, then a revert: the revert must restore the saved state from
        /// disk, not just clear the modified flag.
        /// </summary>
        [Fact]
        public void NewSaveAndRevert()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                Call(main, "createNewEventFile");
                Assert.Equal("mywedding.xml", Get(main, "filename"));
                Assert.Equal(0, main.EventInfo.Guests.Count);
                Assert.False(main.IsModified);

                main.EventInfo.Name = "Saved Name";
                Assert.True(main.IsModified); // what makes Exit ask to save
                Call(main, "saveToFile", false);
                Assert.False(main.IsModified);

                // The count is taken here, so the test holds whatever number of meals a new event
                // starts with.
                int meals = main.EventInfo.Meals.Count;
                main.EventInfo.Name = "Changed Name";
                main.EventInfo.Meals.Add(new MealInfo("Fish"));
                // Both the name and the added meal must vanish, which shows that loading replaces
                // the in-memory event with the file's contents.
                Call(main, "loadFromFile"); // File > Revert after its Yes
                Assert.Equal("Saved Name", main.EventInfo.Name);
                Assert.Equal(meals, main.EventInfo.Meals.Count);
                Assert.False(main.IsModified);
            }
        }

        [Fact]
        public void LoadAndUnloadTheSampleOverAnEmptyEvent()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                Call(main, "createNewEventFile");
                Call(main, "saveToFile", false);

                // Over an empty guest grid (as loadFromFile sets it; a failure there would only
                // show a message box): the grid must show the parties without adding one.
                string sample = Path.Combine(Application.StartupPath, "sample.xml");
                // Assigned directly rather than through the menu, to check that setting EventInfo
                // alone refills the grid.
                main.EventInfo = DataStore.LoadEvent(sample);
                int parties = main.EventInfo.Guests.Count;
                Assert.True(parties > 0);
                // The grid control's private guests list is what it displays; it must hold exactly
                // the event's parties, not one extra.
                BindingList<GuestParty> shown = (BindingList<GuestParty>)Get(Get(main, "guestPartiesGridView"), "guests");
                Assert.Equal(parties, shown.Count);
                Assert.Equal(parties, main.EventInfo.Guests.Count);

                // First click: loads the sample from the saved-events folder and flips the menu
                // item to its unload text.
                Click(main, "mmiFileLoadSampleFile_Click");
                Assert.Equal("sample.xml", Get(main, "filename"));
                Assert.Equal("Unload Sample File", MenuText(main, "mmiFileLoadSampleFile"));
                Assert.Equal(parties, main.EventInfo.Guests.Count);

                // Second click: back to the user's file, which was saved empty above, so no guests
                // remain.
                Click(main, "mmiFileLoadSampleFile_Click");
                Assert.Equal("mywedding.xml", Get(main, "filename"));
                Assert.Equal("Load Sample File", MenuText(main, "mmiFileLoadSampleFile"));
                Assert.Equal(0, main.EventInfo.Guests.Count);

                // With the sample deleted the load fails, and the event keeps its own file: a save
                // then writes the user's file, not a new sample.
                string savedSample = Path.Combine(main.SavedEventsFolderPath, "sample.xml");
                // Removing the saved copy makes the next load fail, so the event keeps its own
                // file name.
                File.Delete(savedSample);
                try
                {
                    Click(main, "mmiFileLoadSampleFile_Click");
                    Assert.Equal("mywedding.xml", Get(main, "filename"));
                    Assert.Equal("Load Sample File", MenuText(main, "mmiFileLoadSampleFile"));
                    main.EventInfo.Name = "Still Mine";
                    Call(main, "saveToFile", false);
                    Assert.False(File.Exists(savedSample));
                    Assert.Equal("Still Mine", DataStore.LoadEvent(main.DefaultEventFilePath).Name);
                }
                finally
                {
                    // Restores the copy from the executable's folder; resetting the attributes
                    // clears any, such as read-only, carried over from the source, so a later
                    // File.Delete can remove it.
                    File.Copy(sample, savedSample, true);
                    File.SetAttributes(savedSample, FileAttributes.Normal);
                }
            }
        }

        [Fact]
        public void SavingFromEditGuestsWritesTheGridsEdits()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                main.EventInfo = DataStore.LoadEvent(Path.Combine(Application.StartupPath, "sample.xml"));
                main.Mode = SeatingArrangementMode.EditGuests;
                // The grid inside the guest-parties view, reached in two steps because both fields
                // are private.
                DataGridView dgv = (DataGridView)Get(Get(main, "guestPartiesGridView"), "dataGridView1");

                // A row deleted in the grid (row header, Delete key), then File > Save while the
                // grid is still shown.
                int count = main.EventInfo.Guests.Count;
                dgv.Rows[0].Selected = true;
                // ProcessDeleteKey is protected; calling it with a selected row removes that row,
                // as the Delete key would.
                typeof(DataGridView).GetMethod("ProcessDeleteKey", Any).Invoke(dgv, new object[] { Keys.Delete });
                Call(main, "saveToFile", false);
                // Reloads the file saved under the current name, so the deletion must have reached
                // disk, not only the grid.
                Assert.Equal(count - 1, DataStore.LoadEvent(Path.Combine(main.SavedEventsFolderPath, (string)Get(main, "filename"))).Guests.Count);
                // The in-memory event loses the party too, which shows the grid edits the event's
                // own list.
                Assert.Equal(count - 1, main.EventInfo.Guests.Count);
                Assert.False(main.IsModified);
            }
        }

        [Fact]
        public void SelectingGuestsEnablesTheToolBoxsDeleteButton()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                main.EventInfo = DataStore.LoadEvent(Path.Combine(Application.StartupPath, "sample.xml"));
                main.Mode = SeatingArrangementMode.EditGuests;
                SeatArrToolBox toolBox = (SeatArrToolBox)Get(main, "toolBox");
                Assert.NotNull(toolBox.GetToolStripItem(ToolBoxTools.AddGuestParty));
                Assert.Same(toolBox.ToolBoxButtonDeleteGuestParty, toolBox.GetToolStripItem(ToolBoxTools.DeleteGuestParty));
                // Disabled until a party is selected.
                Assert.False(toolBox.ToolBoxButtonDeleteGuestParty.Enabled);

                // A click on a selected row of the grid.
                object grid = Get(main, "guestPartiesGridView");
                ((DataGridView)Get(grid, "dataGridView1")).Rows[0].Selected = true;
                // The click handler reads the grid's current selection, so the row is selected
                // first.
                Click(grid, "dataGridView1_Click");
                Assert.True(toolBox.ToolBoxButtonDeleteGuestParty.Enabled);
            }
        }

        [Fact]
        public void PrintFloorPlanDialogCountsThePagesAcrossTheShortSide()
        {
            using (PrintFloorPlanDialog dlg = new PrintFloorPlanDialog())
            {
                // As showPrintPreviewFloorPlan sets it: a 1200 x 1000 plan on landscape Letter
                // (900 x 650 printable) over one page wide needs 1000 * 0.75 / 650, so 2 pages long.
                dlg.FloorPlanWorldSize = new Size(1200, 1000);
                // The 0.75 comes from fitting the 1200 width into 900; 750 exceeds 650, so one
                // page is not enough and two are.
                dlg.PrintablePageSize = new Size(900, 650);
                Assert.Equal(new Size(1, 2), dlg.PagesLayout);
                Assert.Equal("2 Pages Long", dlg.Controls.Find("lbPagesAuto", true)[0].Text);
            }
        }

        [Fact]
        public void OkOnAPropertiesDialogIsRefusedWhileTheInputIsInvalid()
        {
            // The event is on 14 June 2031 at 18:00; an RSVP date after it is invalid and one
            // before it is valid.
            EventInfo ei = new EventInfo("Wedding");
            ei.DateTime = new DateTime(2031, 6, 14, 18, 0, 0);
            ei.DateRsvpBy = new DateTime(2031, 5, 1);
            using (HostInfoDialog dlg = new HostInfoDialog())
            {
                dlg.UpdateUserInterface(ei, false);
                DateTimePicker rsvpBy = (DateTimePicker)dlg.Controls.Find("dtpRsvpByDate", true)[0];
                Button ok = (Button)dlg.Controls.Find("btOk", true)[0];
                // OnClick is protected; it raises Click directly, whereas PerformClick acts only
                // when the button can be selected, which a button on an unshown form cannot.
                MethodInfo onClick = typeof(Button).GetMethod("OnClick", Any);

                // 20 June is after the event day, so OK must be refused.
                rsvpBy.Value = new DateTime(2031, 6, 20);
                onClick.Invoke(ok, new object[] { EventArgs.Empty });
                // No result yet (a set result closes a modal form under Mono) and the error shows.
                Assert.Equal(DialogResult.None, dlg.DialogResult);
                // The refusal is shown in the dialog's help panel title.
                Assert.Equal("Please Check Your Input", ((Label)Get(dlg.HelpPanel, "lbTitle")).Text);

                // 1 June is before the event, so OK now sets the result.
                rsvpBy.Value = new DateTime(2031, 6, 1);
                onClick.Invoke(ok, new object[] { EventArgs.Empty });
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
        }

        [Fact]
        public void FloorPlanSettingsResizeTheFloor()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                Call(main, "createNewEventFile");
                using (FloorPlanInfoDialog dlg = new FloorPlanInfoDialog())
                {
                    // Fills the dialog's controls from the new event before the test changes them.
                    dlg.UpdateUserInterface(main.EventInfo, false);
                    ((RadioButton)dlg.Controls.Find("rbMetric", true)[0]).Checked = true;
                    ((NumericUpDown)dlg.Controls.Find("nudWidth", true)[0]).Value = 20;
                    ((NumericUpDown)dlg.Controls.Find("nudLength", true)[0]).Value = 30;
                    // Writes the controls back into the event; the floor plan info changes only
                    // through this call.
                    dlg.UpdateDataSource(main.EventInfo); // what OK does
                }
                FloorDesigner designer = (FloorDesigner)Get(main, "floorDesigner");
                Assert.Equal(FloorUnitType.Metric, main.FloorPlanInfo.FloorUnitType);
                // The assertion expects 100 floor units per metre entered: 20 gives 2000 and 30
                // gives 3000.
                Assert.Equal(new Size(2000, 3000), main.FloorPlanInfo.FloorSize);
                // The plan on screen follows: 30 m long by 20 m wide now stands upright.
                Assert.True(designer.floorPlan.Size.Height > designer.floorPlan.Size.Width);
            }
        }

        [Fact]
        public void BackgroundImageEnablesItsRemoveCommand()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                Call(main, "createNewEventFile");
                ToolStripMenuItem remove = (ToolStripMenuItem)Get(main, "mmiToolsRemoveBackgroundImage");
                Assert.False(remove.Enabled);

                // As Import > Floor Plan > Background Image after its file box.
                main.FloorPlanInfo.BackgroundImage = new Bitmap(main.FloorPlanInfo.FloorSize.Width, main.FloorPlanInfo.FloorSize.Height);
                Assert.True(remove.Enabled);

                // Removing clears the image, and the command disables itself again.
                Click(main, "mmiToolsRemoveBackgroundImage_Click");
                Assert.Null(main.FloorPlanInfo.BackgroundImage);
                Assert.False(remove.Enabled);
            }
        }

        [Fact]
        public void ImportMapsAHeaderRowOfFieldNames()
        {
            using (ImportUtility<GuestParty> import = new ImportUtility<GuestParty>())
            {
                // The grid as loadFileIntoGrid fills it after its file box.
                DataGridView grid = (DataGridView)Get(import, "dataGridView1");
                // Column 0 is the include check box; columns 1 and 2 hold data.
                grid.Columns.Add(new DataGridViewCheckBoxColumn());
                grid.Columns.Add("Col1", "Column 01");
                grid.Columns.Add("Col2", "Column 02");
                grid.Rows.Add(new DataGridViewRow());
                for (int i = 1; i <= 2; i++)
                {
                    DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                    cell.DataSource = import.PortableProperties;
                    cell.ValueType = typeof(FriendlyNamedProperty);
                    // Every column starts unmapped.
                    cell.Value = FriendlyNamedProperty.DoNotImport;
                    grid.Rows[0].Cells[i] = cell;
                }
                // Row 1 carries the header text, row 2 a guest party.
                grid.Rows.Add(true, "Group Name", "Adults");
                grid.Rows.Add(true, "Zoe Quinn", "2");

                ((CheckBox)Get(import, "cbFirstRowContainsFieldNames")).Checked = true;

                // Once the first row is marked as field names, the header row is excluded from the
                // import and its texts choose the matching properties in row 0.
                Assert.False((bool)grid.Rows[1].Cells[0].Value);
                Assert.Equal("Group Name", ((FriendlyNamedProperty)grid.Rows[0].Cells[1].Value).FriendlyName);
                Assert.Equal("Adults", ((FriendlyNamedProperty)grid.Rows[0].Cells[2].Value).FriendlyName);
            }
        }

        [Fact]
        public void TipOfTheDayMovesOnAndKeepsTheStartupChoice()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                object settings = Get(main, "Settings");
                using (TipOfTheDay tip = new TipOfTheDay(main))
                {
                    // Read before the click, so the test holds whatever tip was shown last.
                    int shown = (int)Get(settings, "LastTipOfTheDayShown");
                    Click(tip, "btNextTip_Click");
                    // The index must advance by one and wrap back to 0 after 8.
                    Assert.Equal((shown + 1) % 9, (int)Get(settings, "LastTipOfTheDayShown"));

                    CheckBox onStartup = (CheckBox)Get(tip, "cbShowOnStartup");
                    // Each toggle must reach the settings at once, with no OK step; toggling twice
                    // leaves the box as it started.
                    onStartup.Checked = !onStartup.Checked;
                    Assert.Equal(onStartup.Checked, (bool)Get(settings, "ShowTipOfTheDayOnStartup"));
                    onStartup.Checked = !onStartup.Checked;
                    Assert.Equal(onStartup.Checked, (bool)Get(settings, "ShowTipOfTheDayOnStartup"));
                }
            }
        }
    }
}
