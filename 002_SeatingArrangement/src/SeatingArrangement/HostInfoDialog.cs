/*
 * Shows a HostInfoPanel as the content of a properties dialog titled "Host and RSVP Info", and
 * lets that panel's Validate method decide whether OK is accepted.
 */
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class HostInfoDialog : PropertiesDialog
    {
        private HostInfoPanel hostInfoPanel1;

        private System.ComponentModel.IContainer components = null;

        public HostInfoDialog()
        {
            InitializeComponent();
            this.Text = "Host and RSVP Info";

            hostInfoPanel1 = new HostInfoPanel();
            this.SetContentPanel(hostInfoPanel1);

            // OK is refused while the RSVP date is later than the event date.
            this.ValidationMethod = new ValidationDelegate(hostInfoPanel1.Validate);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the empty components container. The content panel is built and attached in
        /// the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
