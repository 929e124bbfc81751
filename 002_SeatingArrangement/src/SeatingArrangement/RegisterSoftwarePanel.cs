/*
 * Fills the event-properties panel contract without touching any data: the update and validate
 * members do nothing. The only content is a fixed label filling a captioned group box, plus a help
 * message that points to where the data that is sent can be corrected.
 */
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Tells the user what registering sends. There is nothing to edit: on OK SeatArrMain reads
    /// the data from the event itself and uploads it.
    /// </summary>
    public class RegisterSoftwarePanel : UserControl, IEventPropertiesPanel
    {
        private GroupBox groupBox1;
        private Label lbInfo;

        private System.ComponentModel.IContainer components = null;

        public RegisterSoftwarePanel()
        {
            InitializeComponent();
        }

        #region IEventPropertiesPanel Members

        /// <summary>
        /// Both arguments are ignored, so the text shown never depends on the event passed in.
        /// </summary>
        public void UpdateUserInterface(object state, bool isDefault)
        {
            // no op; the panel only shows fixed text
        }

        public void UpdateDataSource(object state)
        {
            // no op; the panel holds no input
        }

        public void Validate(object sender, ValidationEventArgs vea)
        {
            // no op; there is nothing that can be validated by this class
        }

        public string HelpMessage
        {
            get
            {
                return "Registering sends your event information as it is now.\r\n\r\n" +
                    "To correct the event name, date or location first, click Cancel and use Edit Event Info; for the host's name and email address, use Edit Host and RSVP Info.";
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is docked to fill the group box, so the box's padding of 10 by 6 pixels sets
        /// the text margins, and layout overrides the label's Location and Size.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbInfo = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbInfo);
            this.groupBox1.Location = new System.Drawing.Point(10, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(10, 6, 10, 6);
            this.groupBox1.Size = new System.Drawing.Size(380, 190);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Register Your Copy of Seating Arrangement";
            // 
            // lbInfo
            // 
            this.lbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbInfo.Location = new System.Drawing.Point(10, 19);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(360, 165);
            this.lbInfo.TabIndex = 0;
            this.lbInfo.Text = "When you click OK, the following information is sent over the Internet to register this copy of Seating Arrangement for Weddings:\r\n\r\n" +
                "    - the name, date and location of your event, with its zip code and country\r\n" +
                "    - the host's name and email address\r\n" +
                "    - the program's version and an identifier of this computer\r\n\r\n" +
                "Please make sure that you are connected to the Internet.  If you do not wish to register at this time, click the Cancel button.";
            // 
            // RegisterSoftwarePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Name = "RegisterSoftwarePanel";
            this.Size = new System.Drawing.Size(400, 200);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
