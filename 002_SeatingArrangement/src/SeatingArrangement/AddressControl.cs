/*
 * Edits a postal address in five text boxes inside one captioned group box. SetAddress copies an
 * AddressInfo's fields into the boxes, and the properties read or write single boxes directly.
 * GetAddressInfo builds a fresh AddressInfo from the current text. No state is kept outside the
 * text boxes, so whatever was set or typed last is what gets read back.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// A group box, captioned Title, with the address, city, state, zip and country fields of an
    /// AddressInfo.
    /// </summary>
    public class AddressControl : UserControl
    {
        private GroupBox groupBox1;
        private TextBox tbAddress;
        private TextBox tbCity;
        private TextBox tbState;
        private TextBox tbZip;
        private TextBox tbCountry;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;

        private System.ComponentModel.IContainer components = null;

        public AddressControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Needs a non-null address, since each field is read from it; every box's text is replaced
        /// outright.
        /// </summary>
        public void SetAddress(AddressInfo address)
        {
            tbAddress.Text = address.Address;
            tbCity.Text = address.City;
            tbState.Text = address.State;
            tbZip.Text = address.Zip;
            tbCountry.Text = address.Country;
        }

        /// <summary>
        /// Returns a new AddressInfo with an empty Name, so the caller's object is never changed.
        /// </summary>
        public AddressInfo GetAddressInfo()
        {
            // Passes the texts positionally in the order address, city, state, zip, country.
            return new AddressInfo(tbAddress.Text, tbCity.Text, tbState.Text, tbZip.Text, tbCountry.Text);
        }

        #region Properties
        /// <summary>
        /// Changes the group box caption, which starts as "Address".
        /// </summary>
        public string Title
        {
            get { return groupBox1.Text; }
            set { groupBox1.Text = value; }
        }

        /// <summary>
        /// Each property below reads and writes its text box directly, so a value set here shows at
        /// once and is the same value a later GetAddressInfo returns for that field.
        /// </summary>
        public string Address
        {
            get { return tbAddress.Text; }
            set { tbAddress.Text = value; }
        }

        public string City
        {
            get { return tbCity.Text; }
            set { tbCity.Text = value; }
        }

        public string State
        {
            get { return tbState.Text; }
            set { tbState.Text = value; }
        }

        public string Zip
        {
            get { return tbZip.Text; }
            set { tbZip.Text = value; }
        }

        public string Country
        {
            get { return tbCountry.Text; }
            set { tbCountry.Text = value; }
        }
        #endregion

        /// <summary>
        /// components is disposed only on an explicit Dispose; the base call then releases the
        /// control itself.
        /// </summary>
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
            this.label1 = new System.Windows.Forms.Label();
            this.tbAddress = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbState = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbZip = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbCountry = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbAddress);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbCity);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbState);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbZip);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbCountry);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(380, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Address";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Address:";
            // 
            // tbAddress
            // 
            this.tbAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAddress.Location = new System.Drawing.Point(70, 19);
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new System.Drawing.Size(300, 20);
            this.tbAddress.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(37, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "City:";
            // 
            // tbCity
            // 
            this.tbCity.Location = new System.Drawing.Point(70, 45);
            this.tbCity.Name = "tbCity";
            this.tbCity.Size = new System.Drawing.Size(120, 20);
            this.tbCity.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(196, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "State:";
            // 
            // tbState
            // 
            this.tbState.Location = new System.Drawing.Point(233, 45);
            this.tbState.Name = "tbState";
            this.tbState.Size = new System.Drawing.Size(40, 20);
            this.tbState.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(279, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Zip:";
            // 
            // tbZip
            // 
            this.tbZip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZip.Location = new System.Drawing.Point(306, 45);
            this.tbZip.Name = "tbZip";
            this.tbZip.Size = new System.Drawing.Size(64, 20);
            this.tbZip.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 74);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Country:";
            // 
            // tbCountry
            // 
            this.tbCountry.Location = new System.Drawing.Point(70, 71);
            this.tbCountry.Name = "tbCountry";
            this.tbCountry.Size = new System.Drawing.Size(120, 20);
            this.tbCountry.TabIndex = 9;
            // 
            // AddressControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Name = "AddressControl";
            this.Size = new System.Drawing.Size(380, 104);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
