/*
 * Drives the property dialogs the way the main window does: it fills each dialog with
 * UpdateUserInterface, runs the dialog's ValidationMethod and writes back with UpdateDataSource.
 * The tests check that edits land in the event, guest party or floor plan, and that invalid input
 * is refused with a control to focus. Controls are found by their designer names inside each
 * dialog's content panel. The final tests run the card printers through a preview print controller
 * and compare page counts with a ceiling division of cards per sheet.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SeatingArrangement.Tests
{
    /// <summary>
    /// The property dialogs as SeatArrMain drives them: UpdateUserInterface, then the
    /// ValidationMethod that OK runs, then UpdateDataSource; never ShowDialog.
    /// </summary>
    public class DialogTests
    {
        static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants and takes the first match; a missing name throws, which
            // fails the test.
            return (T)root.Controls.Find(name, true)[0];
        }

        static ValidationEventArgs Validate(PropertiesDialog dlg)
        {
            // ValidationMethod reads the user's input from UserInputControl, so the content panel
            // is set there first.
            ValidationEventArgs vea = new ValidationEventArgs();
            vea.UserInputControl = dlg.GetContentPanel() as UserControl;
            dlg.ValidationMethod(dlg, vea);
            return vea;
        }

        [Fact]
        public void EventInfoDialogEditsTheEventAndRefusesAnEmptyName()
        {
            EventInfo ei = new EventInfo("Our Wedding");
            using (EventInfoDialog dlg = new EventInfoDialog())
            {
                dlg.UpdateUserInterface(ei, false);
                Control panel = dlg.GetContentPanel();
                TextBox name = Find<TextBox>(panel, "tbEventName");
                // The name box is filled from the event that was created with this name.
                Assert.Equal("Our Wedding", name.Text);

                name.Text = "";
                // An empty event name makes the dialog invalid.
                Assert.False(Validate(dlg).IsValid);

                name.Text = "Jane and John";
                Find<ComboBox>(panel, "cbEventType").SelectedValue = EventType.Wedding;
                // The stored DateTime combines the date from one picker with the time from the
                // other, as the assertions below show.
                Find<DateTimePicker>(panel, "dtpDate").Value = new DateTime(2031, 6, 14);
                Find<DateTimePicker>(panel, "dtpTime").Value = new DateTime(2000, 1, 1, 17, 30, 0);
                Find<TextBox>(panel, "tbZip").Text = "90210";
                Assert.True(Validate(dlg).IsValid);
                // UpdateDataSource is called only after validation passes, as OK does.
                dlg.UpdateDataSource(ei);
            }
            Assert.Equal("Jane and John", ei.Name);
            Assert.Equal(EventType.Wedding, ei.EventType);
            Assert.Equal(new DateTime(2031, 6, 14, 17, 30, 0), ei.DateTime);
            Assert.Equal("90210", ei.Location.Zip);
        }

        [Fact]
        public void HostInfoDialogRefusesAnRsvpDateAfterTheEvent()
        {
            EventInfo ei = new EventInfo("Wedding");
            ei.DateTime = new DateTime(2031, 6, 14, 18, 0, 0);
            ei.DateRsvpBy = new DateTime(2031, 5, 1);
            using (HostInfoDialog dlg = new HostInfoDialog())
            {
                dlg.UpdateUserInterface(ei, false);
                Control panel = dlg.GetContentPanel();
                Find<TextBox>(panel, "tbHostName").Text = "Jane Doe";
                DateTimePicker rsvpBy = Find<DateTimePicker>(panel, "dtpRsvpByDate");

                // An RSVP-by date later than the event date is invalid, and validation names that
                // picker as the control to focus.
                rsvpBy.Value = new DateTime(2031, 6, 20);
                ValidationEventArgs vea = Validate(dlg);
                Assert.False(vea.IsValid);
                Assert.Same(rsvpBy, vea.ControlToFocus);

                rsvpBy.Value = new DateTime(2031, 6, 1);
                Assert.True(Validate(dlg).IsValid);
                dlg.UpdateDataSource(ei);
            }
            Assert.Equal("Jane Doe", ei.HostName);
            // Only the date part is compared, so any time part the picker adds does not matter.
            Assert.Equal(new DateTime(2031, 6, 1), ei.DateRsvpBy.Date);
        }

        [Fact]
        public void MealsDialogAddsModifiesAndDeletesMeals()
        {
            EventInfo ei = new EventInfo("Wedding");
            ei.Meals.Add(new MealInfo("Beef"));
            ei.Meals.Add(new MealInfo("Chicken"));
            using (MealsInfoDialog dlg = new MealsInfoDialog())
            {
                dlg.UpdateUserInterface(ei, false);
                MealsInfoPanel panel = (MealsInfoPanel)dlg.GetContentPanel();
                ListBox meals = Find<ListBox>(panel, "lbxMeals");
                Assert.Equal(2, meals.Items.Count);

                // The Add/Modify Meal dialog validates its NameDescPanel with the panel's Validate.
                NameDescPanel nameDesc = new NameDescPanel();
                ValidationEventArgs vea = new ValidationEventArgs();
                vea.UserInputControl = nameDesc;
                panel.Validate(null, vea);
                Assert.False(vea.IsValid);
                Assert.Same(nameDesc.NameTextBox, vea.ControlToFocus);

                nameDesc.NameTextBox.Text = "Salmon";
                nameDesc.DescriptionTextBox.Text = "Grilled Salmon\r\nGreen Salad";
                vea = new ValidationEventArgs();
                vea.UserInputControl = nameDesc;
                panel.Validate(null, vea);
                Assert.True(vea.IsValid);

                // What btnAddMeal_Click does after OK.
                MealInfo salmon = new MealInfo(nameDesc.NameTextBox.Text);
                salmon.Description = nameDesc.DescriptionTextBox.Text;
                // Selecting the added meal shows its description and enables Delete.
                meals.Items.Add(salmon);
                meals.SelectedItem = salmon;
                Assert.Equal("Grilled Salmon\r\nGreen Salad", Find<Label>(panel, "lbMealInfo").Text);
                Assert.True(Find<Button>(panel, "btnDeleteMeal").Enabled);

                // Modify edits the meal in place; Delete removes the list entry.
                ((MealInfo)meals.Items[meals.FindStringExact("Beef")]).Name = "Roast Beef";
                meals.Items.RemoveAt(meals.FindStringExact("Chicken"));
                dlg.UpdateDataSource(ei);
            }
            Assert.Equal(2, ei.Meals.Count);
            Assert.NotNull(ei.GetMeal("Roast Beef"));
            Assert.NotNull(ei.GetMeal("Salmon"));
            Assert.Null(ei.GetMeal("Chicken"));
        }

        [Fact]
        public void FloorPlanDialogSetsMetricAndAmericanSizes()
        {
            EventInfo ei = new EventInfo("Wedding");
            using (FloorPlanInfoDialog dlg = new FloorPlanInfoDialog())
            {
                dlg.UpdateUserInterface(ei, false);
                Control panel = dlg.GetContentPanel();
                NumericUpDown width = Find<NumericUpDown>(panel, "nudWidth");
                NumericUpDown length = Find<NumericUpDown>(panel, "nudLength");
                // A new event's floor shows as 84 by 56 in the default units.
                Assert.Equal(84m, width.Value);
                Assert.Equal(56m, length.Value);

                Find<RadioButton>(panel, "rbMetric").Checked = true;
                width.Value = 20m;
                length.Value = 12.5m;
                // Metric values come back multiplied by 100: 20 and 12.5 become 2000 and 1250.
                dlg.UpdateDataSource(ei);
                Assert.Equal(FloorUnitType.Metric, ei.FloorPlanInfo.FloorUnitType);
                Assert.Equal(new Size(2000, 1250), ei.FloorPlanInfo.FloorSize);

                // An untouched dialog gives back the same size, also one of no whole feet.
                ei.FloorPlanInfo.FloorUnitType = FloorUnitType.American;
                // An untouched dialog must write back exactly the stored size, even a size that
                // its whole-foot display would otherwise round.
                ei.FloorPlanInfo.FloorSize = new Size(1015, 673);
                dlg.UpdateUserInterface(ei, false);
                Assert.True(Find<RadioButton>(panel, "rbAmerican").Checked);
                dlg.UpdateDataSource(ei);
                Assert.Equal(FloorUnitType.American, ei.FloorPlanInfo.FloorUnitType);
                Assert.Equal(new Size(1015, 673), ei.FloorPlanInfo.FloorSize);
            }
        }

        [Fact]
        public void GuestPartyDialogRefusesAnEmptyNameAndKeepsThePrimaryGroupName()
        {
            EventInfo ei = new EventInfo("Wedding");
            ei.PrimaryGroups.Add(new PrimaryGroup("Bride", Color.HotPink));
            ei.PrimaryGroups.Add(new PrimaryGroup("Groom", Color.RoyalBlue));
            // As SeatArrMain.showGuestPartyDialogBox starts a new group.
            GuestParty gp = new GuestParty("", ei.GetDefaultInt("GroupNumAdults"), 0);
            gp.EventInfo = ei;
            using (GuestPartyDialog dlg = new GuestPartyDialog())
            {
                dlg.UpdateUserInterface(gp, true);
                Control panel = dlg.GetContentPanel();
                // The new party's name is empty, so validation fails.
                Assert.False(Validate(dlg).IsValid);

                Find<TextBox>(panel, "tbGroupName").Text = "John Smith";
                // Index 1 of the primary-group list is Groom, and the party stores the group's
                // name rather than its index.
                Find<ComboBox>(panel, "cbPrimaryGroup").SelectedIndex = 1;
                // A count typed into the spinner's text box is the one kept.
                foreach (Control c in Find<NumericUpDown>(panel, "nudChildren").Controls)
                    if (c is TextBox) c.Text = "2";
                // The child count was only typed into the spinner's inner text box, yet
                // UpdateDataSource must still pick it up.
                Assert.True(Validate(dlg).IsValid);
                dlg.UpdateDataSource(gp);
            }
            Assert.Equal("John Smith", gp.Name);
            Assert.Equal("Groom", gp.PrimaryGroup);
            Assert.Equal(2, gp.NumAdults);
            Assert.Equal(2, gp.NumChildren);

            // Editing an existing group selects its primary group by name, and saving it keeps
            // the seating preference the user did not touch.
            gp.SeatingPreferences = SeatingPreferences.NearExit;
            using (GuestPartyDialog dlg = new GuestPartyDialog())
            {
                dlg.UpdateUserInterface(gp, false);
                // Reopening the dialog finds the stored primary group's position in the list by
                // its name.
                Assert.Equal(1, Find<ComboBox>(dlg.GetContentPanel(), "cbPrimaryGroup").SelectedIndex);
                dlg.UpdateDataSource(gp);
            }
            // Fields left untouched in the dialog are written back unchanged.
            Assert.Equal(SeatingPreferences.NearExit, gp.SeatingPreferences);
        }

        [Fact]
        public void GuestPartyPanelSeededWithTheEventOnlyHasNoGuestsToEdit()
        {
            EventInfo ei = new EventInfo("Wedding");
            using (GuestPartyDialog dlg = new GuestPartyDialog())
            {
                dlg.UpdateUserInterface(ei, true);
                // Seeded with an event instead of a party, the panel has no guests to edit, so
                // Edit Guests stays disabled.
                Assert.False(Find<Button>(dlg.GetContentPanel(), "btnEditGuests").Enabled);
            }
        }

        [Fact]
        public void GuestsInfoDialogEditsTheGuestsOfOneParty()
        {
            GuestParty gp = new GuestParty("The Smiths", 2, 1);
            using (GuestsInfoDialog dlg = new GuestsInfoDialog())
            {
                // OK without changes leaves the guests default, so the counts stay editable.
                dlg.UpdateUserInterface(gp, gp.IsAllGuestInfoDefault());
                // The second argument is whether the party's guest info is still all default;
                // writing back unchanged data must keep it that way.
                dlg.UpdateDataSource(gp);
                Assert.True(gp.IsAllGuestInfoDefault());

                dlg.UpdateUserInterface(gp, gp.IsAllGuestInfoDefault());
                DataGridView grid = Find<DataGridView>(dlg.GetContentPanel(), "dgvGuests");
                // Two adults and one child give three rows, named by default as "Adult 1" and so
                // on.
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal("Adult 1", grid.Rows[0].Cells["colName"].Value);

                grid.Rows[0].Cells["colName"].Value = "John Smith";
                grid.Rows[1].Cells["colAgeGroup"].Value = AgeGroup.Elderly;
                grid.Rows[2].Cells["colComments"].Value = "needs a high chair";
                // Edited cells are written into the matching GuestsInfo entries; untouched values
                // keep their defaults, and the child's row keeps its Children age group.
                dlg.UpdateDataSource(gp);
            }
            Assert.Equal("John Smith", gp.GuestsInfo[0].Name);
            Assert.Equal("Adult 2", gp.GuestsInfo[1].Name);
            Assert.Equal(AgeGroup.Elderly, gp.GuestsInfo[1].AgeGroup);
            Assert.Equal("needs a high chair", gp.GuestsInfo[2].Comments);
            Assert.Equal(AgeGroup.Children, gp.GuestsInfo[2].AgeGroup);
            Assert.False(gp.IsAllGuestInfoDefault());
        }

        /// <summary>
        /// Prints into a PreviewPrintController, as the print preview would, and counts the pages.
        /// </summary>
        static int CountPages(CardsPrinterBase printer)
        {
            // The printer's BeginPrint and PrintPage handlers are non-public, so they are bound to
            // this PrintDocument as delegates on the printer instance.
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            PrintDocument pd = new PrintDocument();
            pd.BeginPrint += (PrintEventHandler)Delegate.CreateDelegate(typeof(PrintEventHandler), printer,
                typeof(CardsPrinterBase).GetMethod("PrintDocument_BeginPrint", flags));
            pd.PrintPage += (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), printer,
                typeof(CardsPrinterBase).GetMethod("PrintDocument_PrintPage", flags));
            // PreviewPrintController records each page as an image instead of sending it to a
            // printer, so the length of its page info is the page count.
            PreviewPrintController controller = new PreviewPrintController();
            pd.PrintController = controller;
            pd.Print();
            return controller.GetPreviewPageInfo().Length;
        }

        static int Pages(int cards, int cardsPerPage)
        {
            // Ceiling division with at least one page: 17 cards at 8 per page give (17 + 7) / 8 =
            // 3, and 0 cards still give 1.
            return Math.Max(1, (cards + cardsPerPage - 1) / cardsPerPage);
        }

        [Fact]
        public void CardPrintersLayOutOnePageForEveryFullSheet()
        {
            EventInfo ei = DataStore.LoadEvent(Path.Combine(Application.StartupPath, "sample.xml"));
            // Unseated parties beyond one sheet of RSVP cards and of mailing labels.
            for (int i = ei.Guests.Count; i < 17; i++)
            {
                // Parties are added until there are 17, each unseated, with 2 adults and linked to
                // the event.
                GuestParty gp = new GuestParty("Party " + i, 2, 0);
                gp.EventInfo = ei;
                ei.Guests.AddGuestParty(gp);
            }
            int parties = ei.Guests.Count;
            int seated = 0;
            foreach (GuestParty gp in ei.Guests)
                if (gp.IsSeated) seated++;
            // Place cards depend on seated parties, so the sample must already seat some.
            Assert.True(seated > 0);

            MailingLabelsPrinter labels = new MailingLabelsPrinter(ei);
            labels.Options = PrintMailingLabelsOptions.MailingLabels;
            // Labels fit 30 to a sheet, so 17 parties make 1 page; Both prints two cards per
            // party, 34 in all, which makes 2 pages.
            Assert.Equal(Pages(parties, 30), CountPages(labels));
            labels.Options = PrintMailingLabelsOptions.Both;
            Assert.Equal(Pages(2 * parties, 30), CountPages(labels));

            // Place cards fit 10 to a sheet, one per seated party.
            Assert.Equal(Pages(seated, 10), CountPages(new PlaceCardsPrinter(ei)));
            // RSVP cards fit 8 to a sheet, one per party.
            Assert.Equal(Pages(parties, 8), CountPages(new RsvpCardsPrinter(ei)));
        }

        [Fact]
        public void PlaceCardsKeepThePagesOwnTransform()
        {
            // Under Mono a printer page's Graphics comes scaled (ControlPrinter's print button).
            EventInfo ei = DataStore.LoadEvent(Path.Combine(Application.StartupPath, "sample.xml"));
            PlaceCardsPrinter printer = new PlaceCardsPrinter(ei);
            MethodInfo printPage = typeof(CardsPrinterBase).GetMethod("PrintDocument_PrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(page))
            {
                // The page's Graphics arrives already scaled by 0.72.
                g.ScaleTransform(0.72f, 0.72f);
                PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                printPage.Invoke(printer, new object[] { null, e });
                // After one page the transform must still be the incoming 0.72 scale, not
                // identity, so the printer restores the transform it was given.
                Assert.Equal(new float[] { 0.72f, 0, 0, 0.72f, 0, 0 }, g.Transform.Elements);
            }
        }

        [Fact]
        public void RsvpCardsPrintBracesInTheHostAndMealNames()
        {
            EventInfo ei = DataStore.LoadEvent(Path.Combine(Application.StartupPath, "sample.xml"));
            // Braces in the host and meal names are printed as text, and the run must finish with
            // the usual page count.
            ei.HostName = "Ann {Host}";
            ei.Meals.Add(new MealInfo("Chef's {Special}"));
            Assert.Equal(Pages(ei.Guests.Count, 8), CountPages(new RsvpCardsPrinter(ei)));
        }
    }
}
