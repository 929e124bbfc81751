using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SeatingArrangement.Tests
{
    /// <summary>
    /// Main-window jobs as SeatArrMain joins them: the task manager toggle, the Edit Guests grid
    /// (load, shown, combo, spinner and new-row edits, leaving the view), OK of a property dialog
    /// and the shape editor of the floor object properties.
    /// </summary>
    public class MainWindowViewGuestsTests
    {
        static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null) return (T)fi.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        static EventInfo Load(string file)
        {
            return DataStore.LoadEvent(Path.Combine(Application.StartupPath, file));
        }

        static int RowOf(DataGridView dgv, string partyName)
        {
            foreach (DataGridViewRow row in dgv.Rows)
            {
                GuestParty gp = row.DataBoundItem as GuestParty;
                if (gp != null && gp.Name == partyName) return row.Index;
            }
            return -1;
        }

        [Fact]
        public void TaskManagerHidesAndShowsFromTheViewMenuAndTheToolBox()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                main.IsTaskBarVisible = true;
                ToolStripMenuItem menuItem = Field<ToolStripMenuItem>(main, "mmiViewTaskManager");
                ToolStripButton button = Field<SeatArrToolBox>(main, "toolBox").TaskManager;

                menuItem.PerformClick();
                Assert.False(main.IsTaskBarVisible);
                Assert.False(menuItem.Checked);
                Assert.False(button.Checked);

                // The tool box raises ToolBoxClicked for the button, as a click on the strip does.
                typeof(ToolBoxBase).GetMethod("OnToolBoxClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Field<SeatArrToolBox>(main, "toolBox"), new object[] { button });
                Assert.True(main.IsTaskBarVisible);
                Assert.True(menuItem.Checked);
                Assert.True(button.Checked);
            }
        }

        [Fact]
        public void LoadingTheSampleRefillsTheGuestGridAndLeavingEditGuestsKeepsItsEdits()
        {
            using (SeatArrMain main = new SeatArrMain())
            {
                // As File > Load Sample File: the grid still holds the other event's rows.
                main.EventInfo = Load("newevent.xml");
                main.EventInfo = Load("sample.xml");
                main.Mode = SeatingArrangementMode.EditGuests;

                GuestPartiesGridView grid = Field<GuestPartiesGridView>(main, "guestPartiesGridView");
                DataGridView dgv = Field<DataGridView>(grid, "dataGridView1");
                Assert.Equal(main.EventInfo.Guests.Count + 1, dgv.Rows.Count);

                // A row deleted in the grid (row header, Delete key) leaves the event when the
                // view is left.
                int count = main.EventInfo.Guests.Count;
                string name = ((GuestParty)dgv.Rows[0].DataBoundItem).Name;
                dgv.Rows[0].Selected = true;
                typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dgv, new object[] { Keys.Delete });
                Assert.Equal(count, main.EventInfo.Guests.Count);
                main.Mode = SeatingArrangementMode.ReportGuestList;
                Assert.Equal(count - 1, main.EventInfo.Guests.Count);
                foreach (GuestParty gp in main.EventInfo.Guests) Assert.NotEqual(name, gp.Name);
            }
        }

        [Fact]
        public void ShownGuestGridKeepsItsColumnsAndEditsComboAndNumberCells()
        {
            using (Form form = new Form())
            {
                GuestPartiesGridView grid = new GuestPartiesGridView();
                grid.Dock = DockStyle.Fill;
                grid.Visible = false;
                form.Size = new Size(1000, 600);
                form.Controls.Add(grid);
                EventInfo ei = Load("sample.xml");
                grid.UpdateUserInterface(ei, false);
                form.Show();
                // As SeatArrMain.Mode = EditGuests: shown first, then filled again.
                grid.Visible = true;
                grid.UpdateUserInterface(ei, false);
                Application.DoEvents();

                DataGridView dgv = Field<DataGridView>(grid, "dataGridView1");
                Assert.NotNull(dgv.Columns["SocialGroup"]);
                Assert.False(dgv.Columns["EventInfo"].Visible);
                Assert.Equal("RSVP'd", dgv.Columns["IsRsvp"].HeaderText);

                // A click on a cell focuses the grid while another control holds the focus, as
                // after a dialog, so that the keys typed next reach the cell.
                int row = RowOf(dgv, "Mark and Julia Johnson");
                GuestParty mark = (GuestParty)dgv.Rows[row].DataBoundItem;
                TextBox other = new TextBox();
                form.Controls.Add(other);
                other.Focus();
                Rectangle adults = dgv.GetCellDisplayRectangle(dgv.Columns["ColNumAdults"].Index, row, false);
                typeof(DataGridView).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dgv, new object[] { new MouseEventArgs(MouseButtons.Left, 1, adults.X + 5, adults.Y + 5, 0) });
                Assert.True(dgv.Focused);

                // A primary-group cell opens on its own value and keeps it.
                dgv.CurrentCell = dgv["ListPrimaryGroup", row];
                dgv.BeginEdit(true);
                Assert.Equal("Groom", ((ComboBox)dgv.EditingControl).SelectedValue);
                dgv.EndEdit();
                Assert.Equal("Groom", mark.PrimaryGroup);

                // The adults spinner writes the party and leaves the grid when the edit ends.
                dgv.CurrentCell = dgv["ColNumAdults", row];
                dgv.BeginEdit(true);
                NumericUpDown spinner = (NumericUpDown)dgv.EditingControl;
                spinner.Value = 3;
                dgv.CurrentCell = dgv["Name", 0];
                Assert.False(spinner.Visible);
                Assert.Equal(3, mark.NumAdults);

                // A party's social group that the column does not list yet (added since the grid
                // was filled) is shown when its cell opens.
                mark.SocialGroup = "Choir";
                dgv.CurrentCell = dgv["ListSocialGroup", row];
                dgv.BeginEdit(true);
                ComboBox socialGroup = (ComboBox)dgv.EditingControl;
                Assert.Equal("Choir", socialGroup.Text);
                // Its text is selected, so that what is typed replaces it.
                Assert.Equal(socialGroup.Text.Length, socialGroup.SelectionLength);

                // A social group typed that is not in the list yet is kept and offered from then on.
                socialGroup.SelectedIndex = -1;
                socialGroup.Text = "Neighbours";
                dgv.CurrentCell = dgv["Name", 0];
                Assert.Equal("Neighbours", mark.SocialGroup);
                Assert.Contains("Neighbours", ((DataGridViewComboBoxColumn)dgv.Columns["ListSocialGroup"]).Items.Cast<object>());

                // The Seated column of a row being added may still hold the default image.
                DataGridViewCellFormattingEventArgs fe = new DataGridViewCellFormattingEventArgs(
                    dgv.Columns["SeatedImage"].Index, row, new Bitmap(16, 16), typeof(Image), new DataGridViewCellStyle());
                typeof(GuestPartiesGridView).GetMethod("dataGridView1_CellFormatting", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { dgv, fe });
                Assert.IsAssignableFrom<Image>(fe.Value);
            }
        }

        [Fact]
        public void NameTypedIntoTheNewRowOfTheGuestGridReachesTheEvent()
        {
            using (Form form = new Form())
            {
                GuestPartiesGridView grid = new GuestPartiesGridView();
                grid.Dock = DockStyle.Fill;
                form.Size = new Size(1000, 600);
                form.Controls.Add(grid);
                EventInfo ei = Load("sample.xml");
                // The last party, added as Add New Guests adds one.
                GuestParty lastParty = new GuestParty("Zz Party", 1, 0);
                lastParty.EventInfo = ei;
                ei.Guests.AddGuestParty(lastParty);
                grid.UpdateUserInterface(ei, false);
                form.Show();
                Application.DoEvents();

                DataGridView dgv = Field<DataGridView>(grid, "dataGridView1");
                // Enter in the last party's count keeps the count and moves onto the new row in
                // the same column.
                dgv.CurrentCell = dgv["ColNumAdults", RowOf(dgv, "Zz Party")];
                dgv.BeginEdit(true);
                ((NumericUpDown)dgv.EditingControl).Value = 6;
                typeof(DataGridView).GetMethod("ProcessEnterKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dgv, new object[] { Keys.Enter });
                Assert.Equal(6, lastParty.NumAdults);
                Assert.Equal(new Point(dgv.Columns["ColNumAdults"].Index, dgv.NewRowIndex), dgv.CurrentCellAddress);

                // Then the name of that new row.
                dgv.CurrentCell = dgv["Name", dgv.NewRowIndex];
                dgv.BeginEdit(true);
                dgv.EditingControl.Text = "Test Party";
                dgv.NotifyCurrentCellDirty(true);
                dgv.EndEdit();
                Application.DoEvents();

                grid.UpdateDataSource(ei);
                Assert.Contains(ei.Guests, gp => gp.Name == "Test Party");
                // Refilled, the grid shows every party and still has its new row.
                Assert.Equal(ei.Guests.Count + 1, dgv.Rows.Count);
                Assert.Null(dgv.Rows[dgv.NewRowIndex].DataBoundItem);
            }
        }

        [Fact]
        public void ShapeEditorShowsARoundTableAndMakesItRectangular()
        {
            FloorObjectStyle round = new FloorObjectStyle();
            round.Shape = FloorObjectShape.Round;
            using (FloorObjectStyleEditorPanel panel = new FloorObjectStyleEditorPanel(new FloorObjectStyle()))
            {
                panel.Style = round;
                RadioButton rbRound = null, rbRectangle = null;
                foreach (Control c in Find(panel))
                {
                    if (c.Text == "Round") rbRound = (RadioButton)c;
                    if (c.Text == "Rectangle") rbRectangle = (RadioButton)c;
                }
                Assert.True(rbRound.Checked);
                Assert.False(rbRectangle.Checked);

                rbRectangle.Checked = true;
                Assert.Equal(FloorObjectShape.Rectangle, panel.Style.Shape);
            }
        }

        static System.Collections.Generic.List<Control> Find(Control root)
        {
            System.Collections.Generic.List<Control> all = new System.Collections.Generic.List<Control>();
            foreach (Control c in root.Controls)
            {
                all.Add(c);
                all.AddRange(Find(c));
            }
            return all;
        }
    }
}
