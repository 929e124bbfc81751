using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Hosts a GuestPartyPanel; UpdateUserInterface and UpdateDataSource take a GuestParty and
    /// reach the panel through the base dialog.
    /// </summary>
    public class GuestPartyDialog : PropertiesDialog
    {
        private GuestPartyPanel guestPartyPanel1;

        private System.ComponentModel.IContainer components = null;

        public GuestPartyDialog()
        {
            InitializeComponent();
            this.Text = "Guest Group";

            guestPartyPanel1 = new GuestPartyPanel();
            this.SetContentPanel(guestPartyPanel1);

            // OK is refused for a group without a name or without guests.
            this.ValidationMethod = new ValidationDelegate(guestPartyPanel1.Validate);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
