/*
 * Exercises the event data model against the sample and blank-event templates. It covers loading,
 * a save-and-reload round trip through a temporary file, guest counts, tab-separated export, and
 * import merging. It also checks modification tracking, null comparison of addresses, and two
 * seating-list interactions driven through the WinForms controls. Most tests load a new copy of
 * sample.xml, so each one changes only its own copy, and the asserted counts depend on that file's
 * contents. Non-public handlers and fields are reached by reflection where the application exposes
 * them only through UI events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SeatingArrangement.Tests
{
    public class DataModelTests
    {
        /// <summary>
        /// Looks for a data file first beside Application.StartupPath and, if nothing exists there,
        /// beside the test assembly; when the test host runs from another folder, the second path
        /// is the one that finds the copied file. The fallback path is returned even if it does not
        /// exist, so a missing file shows up as a load failure.
        /// </summary>
        private static string runTimeFile(string name)
        {
            string path = Path.Combine(Application.StartupPath, name);
            if (!File.Exists(path))
                path = Path.Combine(Path.GetDirectoryName(typeof(DataModelTests).Assembly.Location), name);
            return path;
        }

        /// <summary>
        /// Each call loads a new EventInfo, so tests that change guests or defaults cannot affect
        /// one another.
        /// </summary>
        private static EventInfo loadSample()
        {
            return DataStore.LoadEvent(runTimeFile("sample.xml"));
        }

        [Fact]
        public void NewEventTemplateLoadsEmpty()
        {
            EventInfo ei = DataStore.LoadEvent(runTimeFile("newevent.xml"));

            // The blank template's expected shape: two primary groups, no guests, meals or floor
            // objects, nine toolbox templates, and a default of 10 seats for rectangular tables.
            Assert.Equal(2, ei.PrimaryGroups.Count);
            Assert.Equal(0, ei.Guests.Count);
            Assert.Equal(0, ei.Meals.Count);
            Assert.Equal(0, ei.FloorPlanInfo.FloorObjects.Count);
            Assert.Equal(9, ei.FloorPlanInfo.ToolboxFloorObjectTemplates.Count);
            Assert.Equal(10, ei.GetDefaultInt(EventInfo.TABLE_RECT_SEATS));
        }

        [Fact]
        public void SampleSurvivesSaveAndReload()
        {
            EventInfo ei = loadSample();
            // The event type, a renamed guest who is not seated, and a party age group, must come
            // back as saved.
            ei.EventType = EventType.Party;
            // The party is looked up by name, and its first guest is renamed so its guest info is
            // no longer all default; the reload must keep that.
            GuestParty peter = ei.Guests.Find("Peter Miller");
            peter.GuestsInfo[0].Name = "Peter Miller";
            peter.AgeGroup = AgeGroup.YoungAdults;

            // GetTempFileName creates the file, and the finally block deletes it whatever the
            // outcome.
            string path = Path.GetTempFileName();
            try
            {
                DataStore.Save(path, ei);
                EventInfo again = DataStore.LoadEvent(path);

                Assert.Equal(ei.EventId, again.EventId);
                Assert.Equal(ei.Name, again.Name);
                Assert.Equal(EventType.Party, again.EventType);
                Assert.Equal(ei.DateTime, again.DateTime);
                Assert.Equal(ei.HostName, again.HostName);
                Assert.Equal(ei.HostAddress, again.HostAddress);
                Assert.Equal(ei.Location, again.Location);
                // Meals and primary groups are compared as ordered name lists, so saving must also
                // keep their order.
                Assert.Equal(new string[] { "Chicken", "Salmon" }, again.Meals.ConvertAll(m => m.Name).ToArray());
                Assert.Equal(ei.Meals[1].Description, again.Meals[1].Description);
                Assert.Equal(new string[] { "Bride", "Groom" }, again.PrimaryGroups.ConvertAll(p => p.Name).ToArray());
                Assert.Equal(System.Drawing.Color.HotPink, again.FindPrimaryGroup("Bride").Color);

                FloorObjectCollection before = ei.FloorPlanInfo.FloorObjects;
                FloorObjectCollection after = again.FloorPlanInfo.FloorObjects;
                Assert.Equal(8, after.Count);
                // Objects are matched by position, so a reload must keep the collection order as
                // well as each ID, type, name and unscaled bounds.
                for (int i = 0; i < before.Count; i++)
                {
                    Assert.Equal(before[i].ID, after[i].ID);
                    Assert.Equal(before[i].Type, after[i].Type);
                    Assert.Equal(before[i].Name, after[i].Name);
                    Assert.Equal(before[i].UnscaledBounds, after[i].UnscaledBounds);
                }
                Assert.Single(after.GetFloorObjects(FloorObjectType.Stage));
                Assert.Single(after.GetFloorObjects(FloorObjectType.DanceFloor));
                // The object with ID 3 is a seater holding six guests, which shows that seating
                // links are restored by ID.
                Assert.Equal(6, ((SeaterFloorObject)after.GetFloorObjectById(3)).NumSeated);

                Assert.Equal(ei.Guests.Count, again.Guests.Count);
                foreach (GuestParty gp in ei.Guests)
                {
                    GuestParty gp2 = again.Guests.Find(gp.Name);
                    // Each reloaded party must point back to the new EventInfo, not the one it was
                    // saved from.
                    Assert.Same(again, gp2.EventInfo);
                    Assert.Equal(gp.NumAdults, gp2.NumAdults);
                    Assert.Equal(gp.NumChildren, gp2.NumChildren);
                    Assert.Equal(gp.IsRsvp, gp2.IsRsvp);
                    Assert.Equal(gp.PrimaryGroup, gp2.PrimaryGroup);
                    Assert.Equal(gp.SocialGroup, gp2.SocialGroup);
                    Assert.Equal(gp.Email, gp2.Email);
                    Assert.Equal(gp.IsSeated, gp2.IsSeated);
                    Assert.Equal(gp.GetTableName(), gp2.GetTableName());
                    Assert.Equal(gp.IsAllGuestInfoDefault(), gp2.IsAllGuestInfoDefault());
                }
                Assert.Equal("Table 01", again.Guests.Find("Robert and Linda Carter").GetTableName());
                // An unseated party reports an empty table name rather than null.
                Assert.Equal("", again.Guests.Find("Jessica and Tom Brown").GetTableName());
                Assert.True(again.Guests.Find("Jessica and Tom Brown").IsAllGuestInfoDefault());

                GuestParty peter2 = again.Guests.Find("Peter Miller");
                Assert.Equal(AgeGroup.YoungAdults, peter2.AgeGroup);
                Assert.Equal("Peter Miller", peter2.GuestsInfo[0].Name);
                Assert.False(peter2.IsAllGuestInfoDefault());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReportCountsAdultsChildrenAndRsvps()
        {
            EventInfo ei = loadSample();

            // Passing true counts only RSVP'd parties: 14 adults, of whom 10 RSVP'd, and 6
            // children, all RSVP'd. The total of 20 is 14 + 6.
            Assert.Equal(14, ei.Guests.CountAdults(false));
            Assert.Equal(10, ei.Guests.CountAdults(true));
            Assert.Equal(6, ei.Guests.CountChildren(false));
            Assert.Equal(6, ei.Guests.CountChildren(true));
            Assert.Equal(20, ei.Guests.CountGuests(false));

            // Every guest who is not a child counts as an adult, whatever the age group.
            ei.Guests.Find("Anna Lee").GuestsInfo[0].AgeGroup = AgeGroup.Elderly;
            // Moving one guest into the elderly age group leaves both the adult count and the
            // total unchanged.
            Assert.Equal(14, ei.Guests.CountAdults(false));
            Assert.Equal(20, ei.Guests.CountGuests(false));
        }

        [Fact]
        public void ExportWritesHeaderAndOneRowPerParty()
        {
            EventInfo ei = loadSample();
            // An unset (null) social group is exported as an empty field.
            ei.Guests.Find("Michael and Susan Carter").SocialGroup = null;

            ExportUtility<GuestParty> export = new ExportUtility<GuestParty>();
            export.ExportableData = ei.Guests.GuestParties;
            // Export is called with tab fields, CRLF rows and a header row; splitting with
            // StringSplitOptions.None keeps empty entries, so blank fields and any trailing empty
            // line are counted.
            string[] lines = export.Export('\t', "\r\n", true).Split(new string[] { "\r\n" }, StringSplitOptions.None);

            Assert.Equal("Group Name\tAdults\tChildren\tPrimary Group\tSocial Group\tAge Group\tRSVP'd\tSeating Preferences\t"
                + "Phone\tFax\tEmail\tAddress\tCity\tState\tZip\tCountry", lines[0]);
            // Count + 1 lines means one header plus one row per party, with no line break after
            // the last row.
            Assert.Equal(ei.Guests.Count + 1, lines.Length);
            // lines[2] is the second party's row; its null social group appears as two adjacent
            // tabs after the primary group.
            Assert.Equal("Michael and Susan Carter\t2\t2\tBride\t\tAdults\tTrue\tNone\t"
                + "555-0102\t\tmcarter@example.com\t48 Elm Avenue\tSpringfield\tIL\t62704\tUSA", lines[2]);
        }

        [Theory]
        [InlineData(ImportDuplicateHandling.CreateDuplicates, 11)]
        [InlineData(ImportDuplicateHandling.IgnoreDuplicates, 10)]
        [InlineData(ImportDuplicateHandling.OverwriteData, 10)]
        public void ImportGuestListMergesByDuplicateHandling(ImportDuplicateHandling handling, int expectedCount)
        {
            EventInfo ei = loadSample();
            GuestParty anna = ei.Guests.Find("Anna Lee");
            // The header names must match the friendly names of GuestParty's portable properties.
            // The first row differs from an existing party only in letter case, and the RSVP
            // column holds "yes", an empty field and "True".
            string text =
                "Group Name\tAdults\tChildren\tRSVP'd\tPrimary Group\tPhone\n" +
                "anna lee\t1\t0\tyes\tBride\t555-0999\n" +
                "Paul Young\t2\t1\t\tGroom\t555-0200\n" +
                "Rita Stone\t1\t0\tTrue\tBride\t555-0300\n";

            List<GuestParty> imported = import(text);

            // The empty RSVP field parses as false and "True" as true; the second row has 2 adults
            // and 1 child, so 3 guests.
            Assert.Equal(3, imported.Count);
            Assert.False(imported[1].IsRsvp);
            Assert.True(imported[2].IsRsvp);
            Assert.Equal(3, imported[1].NumGuests);

            // The merge of SeatArrMain.mmiFileImportGuestList_Click.
            ei.Guests.BeginUpdate();
            foreach (GuestParty g in imported)
            {
                // The lower-case imported name finds the existing party, so Find ignores case.
                // With eight parties in the sample, CreateDuplicates adds all three (11),
                // IgnoreDuplicates skips the match (10), and OverwriteData removes one party and
                // adds three (10).
                GuestParty gp = ei.Guests.Find(g.Name);
                if (gp != null)
                {
                    if (handling == ImportDuplicateHandling.IgnoreDuplicates) continue;
                    if (handling == ImportDuplicateHandling.OverwriteData) ei.Guests.RemoveGuestParty(gp);
                }
                ei.Guests.AddGuestParty(g);
            }
            ei.Guests.EndUpdate();

            Assert.Equal(expectedCount, ei.Guests.Count);
            // The original party object survives unless overwritten, and the phone number found
            // under its name shows which of the two parties was kept.
            Assert.Equal(handling != ImportDuplicateHandling.OverwriteData, ei.Guests.GuestParties.Contains(anna));
            Assert.Equal(handling == ImportDuplicateHandling.OverwriteData ? "555-0999" : "555-0103", ei.Guests.Find("Anna Lee").Phone);
            GuestParty paul = ei.Guests.Find("Paul Young");
            // Adding the imported party attaches it to the event, and it starts unseated.
            Assert.Same(ei, paul.EventInfo);
            Assert.Equal("", paul.GetTableName());
        }

        /// <summary>
        /// Parses each row the way ImportUtility.doImport does, columns mapped by the file's header
        /// row: SeatArrMain's parser first, then ImportUtility's parsing of known types.
        /// (doImport itself always ends in a modal message box, so the test cannot call it.)
        /// </summary>
        private static List<GuestParty> import(string text)
        {
            // Both parsing methods are non-public instance methods, so they are found with these
            // flags.
            BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
            ImportUtility<GuestParty> import = new ImportUtility<GuestParty>();
            MethodInfo parser = typeof(SeatArrMain).GetMethod("import_PropertyParsing", any);
            PropertyParsingEventHandler parse = (PropertyParsingEventHandler)Delegate.CreateDelegate(typeof(PropertyParsingEventHandler), null, parser);
            MethodInfo parseKnownTypes = typeof(ImportUtility<GuestParty>).GetMethod("parseKnownTypes", any);

            // Trimming the final newline keeps Split from producing an empty last row; row 0 is
            // the header.
            string[] lines = text.TrimEnd('\n').Split('\n');
            string[] header = lines[0].Split('\t');
            List<GuestParty> imported = new List<GuestParty>();
            for (int row = 1; row < lines.Length; row++)
            {
                string[] fields = lines[row].Split('\t');
                GuestParty gp = new GuestParty();
                for (int i = 0; i < header.Length; i++)
                {
                    // Each column is mapped to a property by its header text, so the columns may
                    // come in any order.
                    FriendlyNamedProperty property = import.PortableProperties.Find(p => p.FriendlyName == header[i]);
                    PropertyParsingEventArgs ea = new PropertyParsingEventArgs(property.PropertyInfo, fields[i]);
                    // The application's parser runs first; generic known-type parsing fills
                    // ParsedValue only when the first parser leaves IsParsed false.
                    parse(import, ea);
                    if (!ea.IsParsed) parseKnownTypes.Invoke(import, new object[] { ea });
                    property.PropertyInfo.SetValue(gp, ea.ParsedValue, null);
                }
                imported.Add(gp);
            }
            return imported;
        }

        [Fact]
        public void MealOptionsMarkTheEventModified()
        {
            EventInfo ei = loadSample();
            // Cleared so that only the panel's write-back can set it again.
            ei.IsModified = false;

            MealsInfoPanel panel = new MealsInfoPanel();
            panel.UpdateUserInterface(ei, false);
            // Writing the panel back with no edits still marks the event modified, and both meals
            // remain.
            panel.UpdateDataSource(ei);

            Assert.True(ei.IsModified);
            Assert.Equal(2, ei.Meals.Count);
        }

        [Fact]
        public void GuestsAddedToANewEventMarkItModified()
        {
            EventInfo ei = new EventInfo();
            GuestParty gp = new GuestParty("Anna Lee", 1, 0);

            // Adding a party to a new event both attaches it and raises the event's modified flag.
            ei.Guests.AddGuestParty(gp);

            Assert.True(ei.IsModified);
            Assert.Same(ei, gp.EventInfo);
        }

        [Fact]
        public void AddressComparesWithNull()
        {
            AddressInfo none = null;
            AddressInfo home = new AddressInfo("48 Elm Avenue", "Springfield", "IL", "62704", "USA");

            // The overloaded operators must accept null on either side: null equals null, and a
            // real address never equals null.
            Assert.True(none == null);
            Assert.False(none != null);
            Assert.False(home == none);
            Assert.True(home != none);
        }

        [Fact]
        public void DropOntoTheChildrenGroupKeepsThePlainSocialGroup()
        {
            EventInfo ei = loadSample();
            // Seating children separately adds a Children node under Other in the tree.
            ei.SetDefault(EventInfo.DEFAULT_SEAT_CHILDREN_SEPERATELY, "true");
            GuestParty anna = ei.Guests.Find("Anna Lee");

            using (SeatingAssigner sa = new SeatingAssigner())
            {
                sa.EventInfo = ei;
                TreeView tree = (TreeView)sa.Controls["treeView1"];
                // With children seated separately, one "Children" party is listed under "Other".
                TreeNode children = tree.Nodes["Other"].Nodes["Children"];
                // A point just inside the node's left edge at mid-height, converted to screen
                // coordinates because DragEventArgs carries screen positions.
                Point p = tree.PointToScreen(new Point(children.Bounds.X + 2, children.Bounds.Y + children.Bounds.Height / 2));

                // OnDragDrop is protected on Control, so it is invoked by reflection, with a move
                // of the party's data object.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree,
                    new object[] { new DragEventArgs(new DataObject(anna), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move) });

                // The party ends with an empty social group instead of taking the Children node's
                // name.
                Assert.Equal("", anna.SocialGroup);
            }
        }

        [Fact]
        public void SeatingListHooksEachPartyOnceAndLetsGoWhenDisposed()
        {
            EventInfo ei = loadSample();
            GuestParty carters = ei.Guests.Find("Robert and Linda Carter");
            SeaterFloorObject table = carters.GetTable();

            using (Form form = new Form())
            {
                // As SeatArrMain.createFloorDesigner and its AssignSeating mode.
                form.Size = new Size(1000, 700);
                // The designer is added to a shown form and sized before it enters AssignSeating
                // mode, which builds the seating tree.
                FloorDesigner fd = new FloorDesigner(ei);
                form.Controls.Add(fd);
                fd.SetSize();
                form.Show();
                fd.Mode = FloorDesignerMode.AssignSeating;
                SeatingAssigner sa = fd.GroupsTreeView;
                TreeView tree = (TreeView)sa.Controls["treeView1"];
                CheckBox rsvpOnly = (CheckBox)sa.Controls["cbShowRsvpd"];

                // Each filter change rebuilds the list, adding every party again.
                rsvpOnly.Checked = true;
                // The two toggles rebuild the list twice, yet the party's private event field must
                // still hold exactly one handler, so each rebuild drops its earlier subscriptions.
                rsvpOnly.Checked = false;
                FieldInfo seatedChanged = typeof(GuestParty).GetField("NumSeatedGuestsModified", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Single(((Delegate)seatedChanged.GetValue(carters)).GetInvocationList());

                // Selecting the party makes its table the one to blink; then the designer is
                // replaced while still in AssignSeating mode.
                tree.SelectedNode = tree.Nodes["Bride"].Nodes["Family"].Nodes[carters.Name];
                // The selected party's table becomes the highlighted one.
                Assert.Same(table, sa.HilightedTableInternal);
                form.Controls.Remove(fd);
                fd.Dispose();

                // The designer is already disposed when its timer tick is fired by hand; that tick
                // must clear the internal highlight flag from the table rather than leave it set.
                fd.TickCount = 19;
                typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fd.Timer, new object[] { EventArgs.Empty });
                Assert.Equal(FloorObjectHilightMode.None, table.HilightMode & FloorObjectHilightMode.HilightInternal);
            }
        }

        [Fact]
        public void RebuildingGuestsUnseatsTheOldOnes()
        {
            EventInfo ei = loadSample();
            GuestParty carters = ei.Guests.Find("Robert and Linda Carter");
            SeaterFloorObject table = carters.GetTable();
            bool modified = false;
            ei.IsModified = false;
            ei.Modified += delegate { modified = true; };

            // Changing the head count of a seated party unseats it: the table's count drops to 4,
            // the guest details are rebuilt as defaults with the third guest named "Adult 3", and
            // the Modified event fires.
            carters.NumAdults = 3;

            Assert.Equal(4, table.NumSeated);
            Assert.False(carters.IsSeated);
            Assert.True(carters.IsAllGuestInfoDefault());
            Assert.Equal("Adult 3", carters.GuestsInfo[2].Name);
            Assert.True(modified);
        }
    }
}
