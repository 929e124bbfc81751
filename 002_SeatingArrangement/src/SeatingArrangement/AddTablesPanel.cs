/*
 * Lets the user pick a table shape and count and previews the seats they add. The host hands an
 * EventInfo to UpdateUserInterface, which stores it and fills in the RSVP'd-guest and current-seat
 * counts. Every change to the shape radios or the spinner then recomputes the seats-to-add line
 * from that stored event's default seat counts. The host reads NumberOfTables and TableShape
 * afterwards, and UpdateDataSource writes nothing back.
 */
using System;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Asks for the number and the shape of the tables to add, and shows the seats they add next
    /// to the RSVP'd guests and the seats already on the floor plan.
    /// </summary>
    public class AddTablesPanel : UserControl, IEventPropertiesPanel
    {
        private GroupBox groupBox1;
        private RadioButton rbRectangle;
        private RadioButton rbRound;
        private Label label1;
        private NumericUpDown nudNumberOfTables;
        private GroupBox groupBox2;
        private Label label2;
        private Label lbGuestsRsvpd;
        private Label label3;
        private Label lbSeatsOnFloorPlan;
        private Label label4;
        private Label lbSeatsToAdd;

        /// <summary>
        /// Kept from the last UpdateUserInterface call; while it is null the seats-to-add line is
        /// not recomputed.
        /// </summary>
        private EventInfo eventInfo;

        private System.ComponentModel.IContainer components = null;

        public AddTablesPanel()
        {
            InitializeComponent();
        }

        public int NumberOfTables
        {
            // The spinner's Minimum is 1, so this is at least 1.
            get { return (int)nudNumberOfTables.Value; }
        }

        public FloorObjectShape TableShape
        {
            // Anything but the Round radio counts as Rectangle; rbRectangle starts checked, so the
            // default is Rectangle.
            get { return rbRound.Checked ? FloorObjectShape.Round : FloorObjectShape.Rectangle; }
        }

        #region IEventPropertiesPanel Members

        /// <summary>
        /// Non-EventInfo state is ignored. isDefault is not used.
        /// </summary>
        public void UpdateUserInterface(object state, bool isDefault)
        {
            EventInfo ei = state as EventInfo;
            if (ei != null)
            {
                eventInfo = ei;

                // Sums the seats of every table already on the floor plan; for example, tables of
                // 8, 8 and 10 give 26.
                int seats = 0;
                foreach (SeaterFloorObject table in ei.FloorPlanInfo.GetTables())
                    seats += table.NumSeats;

                lbGuestsRsvpd.Text = ei.Guests.CountGuests(true).ToString();
                lbSeatsOnFloorPlan.Text = seats.ToString();
                updateSeatsToAdd();
            }
        }

        /// <summary>
        /// The caller reads NumberOfTables and TableShape and adds the tables itself.
        /// </summary>
        public void UpdateDataSource(object state)
        {
        }

        public string HelpMessage
        {
            get { return "Select the type of table that you want to add, and how many of them you require."; }
        }

        public void Validate(object sender, ValidationEventArgs vea)
        {
            // no op; the spinner only allows 1 to 100 tables
        }

        #endregion

        /// <summary>
        /// Every new table gets the event's default seat count for its shape.
        /// </summary>
        private void updateSeatsToAdd()
        {
            // Shape or count can change before any UpdateUserInterface call, when no event is
            // stored yet.
            if (eventInfo == null) return;

            int seatsPerTable;
            if (TableShape == FloorObjectShape.Rectangle)
                seatsPerTable = eventInfo.GetDefaultInt(EventInfo.TABLE_RECT_SEATS);
            else
                seatsPerTable = eventInfo.GetDefaultInt(EventInfo.TABLE_OVAL_SEATS);

            // For example, 3 tables at a default of 10 seats show "30  (3 x 10 seats)".
            lbSeatsToAdd.Text = String.Format("{0}  ({1} x {2} seats)", NumberOfTables * seatsPerTable, NumberOfTables, seatsPerTable);
        }

        private void tables_Changed(object sender, EventArgs e)
        {
            // Shared by both radios and the spinner; switching shape raises CheckedChanged on both
            // radios, so the line is recomputed twice with the same result.
            updateSeatsToAdd();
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbRectangle = new System.Windows.Forms.RadioButton();
            this.rbRound = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.nudNumberOfTables = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbGuestsRsvpd = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbSeatsOnFloorPlan = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbSeatsToAdd = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfTables)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbRectangle);
            this.groupBox1.Controls.Add(this.rbRound);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.nudNumberOfTables);
            this.groupBox1.Location = new System.Drawing.Point(10, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(380, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tables To Add";
            // 
            // rbRectangle
            // 
            this.rbRectangle.AutoSize = true;
            this.rbRectangle.Checked = true;
            this.rbRectangle.Location = new System.Drawing.Point(20, 20);
            this.rbRectangle.Name = "rbRectangle";
            this.rbRectangle.Size = new System.Drawing.Size(120, 17);
            this.rbRectangle.TabIndex = 0;
            this.rbRectangle.TabStop = true;
            this.rbRectangle.Text = "Rectangular Tables";
            this.rbRectangle.UseVisualStyleBackColor = true;
            this.rbRectangle.CheckedChanged += new System.EventHandler(this.tables_Changed);
            // 
            // rbRound
            // 
            this.rbRound.AutoSize = true;
            this.rbRound.Location = new System.Drawing.Point(20, 43);
            this.rbRound.Name = "rbRound";
            this.rbRound.Size = new System.Drawing.Size(95, 17);
            this.rbRound.TabIndex = 1;
            this.rbRound.Text = "Round Tables";
            this.rbRound.UseVisualStyleBackColor = true;
            this.rbRound.CheckedChanged += new System.EventHandler(this.tables_Changed);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Number of Tables:";
            // 
            // nudNumberOfTables
            // 
            this.nudNumberOfTables.Location = new System.Drawing.Point(119, 68);
            this.nudNumberOfTables.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumberOfTables.Name = "nudNumberOfTables";
            this.nudNumberOfTables.Size = new System.Drawing.Size(50, 20);
            this.nudNumberOfTables.TabIndex = 3;
            this.nudNumberOfTables.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumberOfTables.ValueChanged += new System.EventHandler(this.tables_Changed);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.lbGuestsRsvpd);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.lbSeatsOnFloorPlan);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.lbSeatsToAdd);
            this.groupBox2.Location = new System.Drawing.Point(10, 110);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(380, 94);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Guests and Seats";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "RSVP'd Guests:";
            // 
            // lbGuestsRsvpd
            // 
            this.lbGuestsRsvpd.AutoSize = true;
            this.lbGuestsRsvpd.Location = new System.Drawing.Point(160, 22);
            this.lbGuestsRsvpd.Name = "lbGuestsRsvpd";
            this.lbGuestsRsvpd.Size = new System.Drawing.Size(13, 13);
            this.lbGuestsRsvpd.TabIndex = 1;
            this.lbGuestsRsvpd.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Seats on the Floor Plan:";
            // 
            // lbSeatsOnFloorPlan
            // 
            this.lbSeatsOnFloorPlan.AutoSize = true;
            this.lbSeatsOnFloorPlan.Location = new System.Drawing.Point(160, 44);
            this.lbSeatsOnFloorPlan.Name = "lbSeatsOnFloorPlan";
            this.lbSeatsOnFloorPlan.Size = new System.Drawing.Size(13, 13);
            this.lbSeatsOnFloorPlan.TabIndex = 3;
            this.lbSeatsOnFloorPlan.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 66);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Seats To Add:";
            // 
            // lbSeatsToAdd
            // 
            this.lbSeatsToAdd.AutoSize = true;
            this.lbSeatsToAdd.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lbSeatsToAdd.Location = new System.Drawing.Point(160, 66);
            this.lbSeatsToAdd.Name = "lbSeatsToAdd";
            this.lbSeatsToAdd.Size = new System.Drawing.Size(13, 13);
            this.lbSeatsToAdd.TabIndex = 5;
            this.lbSeatsToAdd.Text = "0";
            // 
            // AddTablesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "AddTablesPanel";
            this.Size = new System.Drawing.Size(400, 214);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfTables)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
