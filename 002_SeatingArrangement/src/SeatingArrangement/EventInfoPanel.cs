/*
 * Lets a host edit one EventInfo. UpdateUserInterface copies its fields into the controls,
 * Validate refuses the input while the name is empty, and UpdateDataSource writes the controls
 * back. The event type list is built from the EventType values through EnumList. The date and the
 * time are shown in two pickers and joined again when written. The two guest defaults are read
 * with GetDefaultInt and IsSeatChildrenSeperately and written back as strings through SetDefault.
 */
using System;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Edits the event's name, type, date and time, location and the two guest defaults of an
    /// EventInfo. Nothing reaches the EventInfo until UpdateDataSource runs.
    /// </summary>
    public class EventInfoPanel : UserControl, IEventPropertiesPanel
    {
        private GroupBox groupBox1;
        private Label label1;
        private TextBox tbEventName;
        private Label label2;
        private ComboBox cbEventType;
        private Label label3;
        private DateTimePicker dtpDate;
        private Label label4;
        private DateTimePicker dtpTime;
        private AddressControl adcLocation;
        private GroupBox groupBox2;
        private Label label5;
        private NumericUpDown nudGroupNumAdults;
        private CheckBox cbSeatChildrenSeperately;

        private System.ComponentModel.IContainer components = null;

        public EventInfoPanel()
        {
            InitializeComponent();

            // The list is bound before DisplayMember and ValueMember are set from the same
            // EnumList, so SelectedValue holds an EventType and UpdateDataSource can cast it.
            cbEventType.DataSource = EnumList<EventType>.List;
            cbEventType.DisplayMember = EnumList<EventType>.DisplayMember;
            cbEventType.ValueMember = EnumList<EventType>.ValueMember;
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
                tbEventName.Text = ei.Name;
                cbEventType.SelectedValue = ei.EventType;
                // Both pickers get the whole DateTime; by their Format, dtpDate shows only the
                // date and dtpTime only the time.
                dtpDate.Value = ei.DateTime;
                // For example, a stored time of 14:30 shows in dtpTime, and on write it is added
                // to the midnight of dtpDate's date.
                dtpTime.Value = ei.DateTime;
                adcLocation.SetAddress(ei.Location);

                // The spinner accepts 0 to 20, and NumericUpDown throws for a value outside that
                // range.
                nudGroupNumAdults.Value = ei.GetDefaultInt(EventInfo.DEFAULT_GROUP_NUMBER_ADULTS);
                cbSeatChildrenSeperately.Checked = ei.IsSeatChildrenSeperately;
            }
        }

        public void UpdateDataSource(object state)
        {
            EventInfo ei = state as EventInfo;
            if (ei != null)
            {
                ei.Name = tbEventName.Text;
                // With nothing selected, SelectedIndex is -1 and the event keeps its type.
                if (cbEventType.SelectedIndex > -1) ei.EventType = (EventType)cbEventType.SelectedValue;
                // The date comes from the date picker and the time of day from the time picker.
                ei.DateTime = dtpDate.Value.Date + dtpTime.Value.TimeOfDay;
                ei.Location = adcLocation.GetAddressInfo();

                // SetDefault raises EventDefaultChanged only for a value that differs.
                ei.SetDefault(EventInfo.DEFAULT_GROUP_NUMBER_ADULTS, ((int)nudGroupNumAdults.Value).ToString());
                // The checkbox is stored as the text true or false. The adult count is cast to int
                // first, so it is written as a whole number.
                ei.SetDefault(EventInfo.DEFAULT_SEAT_CHILDREN_SEPERATELY, cbSeatChildrenSeperately.Checked ? "true" : "false");
            }
        }

        /// <summary>
        /// Fixed text, the same whatever state is shown.
        /// </summary>
        public string HelpMessage
        {
            get
            {
                return "Please enter the name of your event, for example: John and Jane's Wedding, along with the type of event, its date and starting time, and where it takes place.\r\n\r\n" +
                    "Under Guest Defaults, choose how many adults a new guest group starts with, and whether children are seated apart from their parents when you assign seating.";
            }
        }

        /// <summary>
        /// Only an empty event name is refused.
        /// </summary>
        public void Validate(object sender, ValidationEventArgs vea)
        {
            // Only the empty string is refused; a name of spaces passes.
            if (tbEventName.Text == "")
            {
                vea.IsValid = false;
                vea.ErrorMessage = "Please enter a name for your event, for example: John and Jane's Wedding.\r\n\r\n" +
                    "If you do not wish to change the event information at this time, please click the Cancel button.";
                // Names the name box as the control the host should focus.
                vea.ControlToFocus = tbEventName;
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
        /// nudGroupNumAdults starts at 2 and allows 0 to 20; UpdateUserInterface replaces the 2
        /// with the event's own default.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbEventName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbEventType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dtpTime = new System.Windows.Forms.DateTimePicker();
            this.adcLocation = new AddressControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nudGroupNumAdults = new System.Windows.Forms.NumericUpDown();
            this.cbSeatChildrenSeperately = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGroupNumAdults)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbEventName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbEventType);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.dtpDate);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.dtpTime);
            this.groupBox1.Location = new System.Drawing.Point(10, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(380, 132);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Event Information";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // tbEventName
            // 
            this.tbEventName.Location = new System.Drawing.Point(70, 19);
            this.tbEventName.Name = "tbEventName";
            this.tbEventName.Size = new System.Drawing.Size(239, 20);
            this.tbEventName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Type:";
            // 
            // cbEventType
            // 
            this.cbEventType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEventType.FormattingEnabled = true;
            this.cbEventType.Location = new System.Drawing.Point(70, 45);
            this.cbEventType.Name = "cbEventType";
            this.cbEventType.Size = new System.Drawing.Size(150, 21);
            this.cbEventType.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(31, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Date:";
            // 
            // dtpDate
            // 
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Long;
            this.dtpDate.Location = new System.Drawing.Point(70, 72);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(200, 20);
            this.dtpDate.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(31, 101);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Time:";
            // 
            // dtpTime
            // 
            this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpTime.Location = new System.Drawing.Point(70, 98);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new System.Drawing.Size(100, 20);
            this.dtpTime.TabIndex = 7;
            // 
            // adcLocation
            // 
            this.adcLocation.Address = "";
            this.adcLocation.City = "";
            this.adcLocation.Country = "";
            this.adcLocation.Location = new System.Drawing.Point(10, 142);
            this.adcLocation.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.adcLocation.Name = "adcLocation";
            this.adcLocation.Size = new System.Drawing.Size(380, 104);
            this.adcLocation.State = "";
            this.adcLocation.TabIndex = 1;
            this.adcLocation.Title = "Event Location";
            this.adcLocation.Zip = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.nudGroupNumAdults);
            this.groupBox2.Controls.Add(this.cbSeatChildrenSeperately);
            this.groupBox2.Location = new System.Drawing.Point(10, 252);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(380, 58);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Guest Defaults";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(115, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Adults in a new group:";
            // 
            // nudGroupNumAdults
            // 
            this.nudGroupNumAdults.Location = new System.Drawing.Point(131, 23);
            this.nudGroupNumAdults.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudGroupNumAdults.Name = "nudGroupNumAdults";
            this.nudGroupNumAdults.Size = new System.Drawing.Size(40, 20);
            this.nudGroupNumAdults.TabIndex = 1;
            this.nudGroupNumAdults.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // cbSeatChildrenSeperately
            // 
            this.cbSeatChildrenSeperately.AutoSize = true;
            this.cbSeatChildrenSeperately.Location = new System.Drawing.Point(196, 24);
            this.cbSeatChildrenSeperately.Name = "cbSeatChildrenSeperately";
            this.cbSeatChildrenSeperately.Size = new System.Drawing.Size(150, 17);
            this.cbSeatChildrenSeperately.TabIndex = 2;
            this.cbSeatChildrenSeperately.Text = "Seat children separately";
            this.cbSeatChildrenSeperately.UseVisualStyleBackColor = true;
            // 
            // EventInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.adcLocation);
            this.Controls.Add(this.groupBox1);
            this.Name = "EventInfoPanel";
            this.Size = new System.Drawing.Size(400, 317);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGroupNumAdults)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
