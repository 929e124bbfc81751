using System;
using System.Windows.Forms;

namespace SeatingArrangement
{
    public partial class GuestPartiesGridView : UserControl, IEventPropertiesPanel
    {
        #region Control Event Raising EventHandlers/Delegates declarations

        /// <summary>
        /// Adding is left to AddGuestsClicked subscribers; with none attached the click does
        /// nothing.
        /// </summary>
        private void btAddGuests_Click(object sender, EventArgs e)
        {
            if (AddGuestsClicked != null) AddGuestsClicked(this, e);
        }

        /// <summary>
        /// Raise the AddGuestsClicked event
        /// </summary>
        public event EventHandler AddGuestsClicked;

        private void btDeleteGuests_Click(object sender, EventArgs e)
        {
            if (DeleteGuestsClicked != null) DeleteGuestsClicked(this, e);
            // Checked after the event is raised, so the button reflects the selection the handlers
            // leave behind; it is only disabled here, never re-enabled.
            if (dataGridView1.SelectedRows.Count == 0)
                btDeleteGuests.Enabled = false;
        }
        /// <summary>
        /// Raise the DeleteGuestsClicked event
        /// </summary>
        public event EventHandler DeleteGuestsClicked;

        #endregion

        /// <summary>
        /// Under Mono a bound grid adds a list item as soon as its new row is entered, and fails
        /// when it removes the placeholder row that holds the current cell; the cell is moved off
        /// that row meanwhile.
        /// </summary>
        private class MonoNewRowDataGridView : DataGridView
        {
            internal static readonly System.Reflection.FieldInfo newRowEditing = typeof(DataGridView).GetField("new_row_editing",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            private bool isKeepingNewRow = false;

            /// <summary>
            /// Under Mono a click focuses the grid only while its form holds the focus, which it
            /// does not after a dialog has closed; keys typed into a cell would go elsewhere.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (Type.GetType("Mono.Runtime") != null && !Focused) Focus();
                base.OnMouseDown(e);
            }

            /// <summary>
            /// Under Mono moving to another cell of the new row being added cancels the row and
            /// adds it again, and the grid then fails on the row it took away; the row is kept, as
            /// in .NET.
            /// </summary>
            protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
            {
                bool isWithinNewRow = newRowEditing != null && (bool)newRowEditing.GetValue(this) && !IsCurrentCellInEditMode
                    && rowIndex == NewRowIndex && CurrentCellAddress.Y == NewRowIndex && columnIndex != CurrentCellAddress.X;
                if (isWithinNewRow) newRowEditing.SetValue(this, false);
                isKeepingNewRow = isWithinNewRow;
                bool isSet = base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
                if (isWithinNewRow) newRowEditing.SetValue(this, true);
                isKeepingNewRow = false;
                return isSet;
            }

            protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
            {
                if (isKeepingNewRow) return;
                if (Type.GetType("Mono.Runtime") == null) { base.OnUserAddedRow(e); return; }
                int column = CurrentCellAddress.X;
                CurrentCell = null;
                base.OnUserAddedRow(e);
                CurrentCell = this[column, NewRowIndex];
            }
        }
    }
}
