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
    }
}
