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
            protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
            {
                if (Type.GetType("Mono.Runtime") == null) { base.OnUserAddedRow(e); return; }
                int column = CurrentCellAddress.X;
                CurrentCell = null;
                base.OnUserAddedRow(e);
                CurrentCell = this[column, NewRowIndex];
            }
        }
    }
}
