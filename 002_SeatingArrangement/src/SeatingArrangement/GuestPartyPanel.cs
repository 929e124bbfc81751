/*
 * Edits one guest party: UpdateUserInterface loads either a GuestParty or an EventInfo's defaults
 * into the controls, Validate checks them, and UpdateDataSource writes them back to a GuestParty.
 * The adult and child spinners keep the age-group combo consistent. The Edit Guests button opens
 * GuestsInfoDialog on the loaded party. After that edit, a flag stops UpdateDataSource from
 * regenerating default guests. The spinners are locked whenever the party's guest details are no
 * longer all default. A GuestParty has to be loaded through UpdateUserInterface before Edit Guests
 * can be used, since the click handler works on the stored party.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class GuestPartyPanel : System.Windows.Forms.UserControl, IEventPropertiesPanel
    {
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown nudChildren;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.TextBox tbPhone;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudAdults;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox tbGroupName;
        private System.Windows.Forms.Label label1;
        private AddressControl addressControl1;
        private System.Windows.Forms.CheckBox cbIsRsvp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnEditGuests;
        private System.Windows.Forms.ComboBox cbAgeGroup;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbPrimaryGroup;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbSocialGroup;
        private System.Windows.Forms.TextBox tbFax;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbSeatingPreference;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label6;

        /// <summary>
        /// This is set only when UpdateUserInterface receives a GuestParty and stays null until
        /// then. btnEditGuests_Click and updateNumericUpDowns both depend on it.
        /// </summary>
        private GuestParty guestParty = null;
        /// <summary>
        /// This becomes true once GuestsInfoDialog returns OK, and nothing shown here sets it back
        /// to false. While it is true, UpdateDataSource leaves the party's individually edited
        /// guests alone.
        /// </summary>
        private bool isGuestInfoEdited = false;

        private System.ComponentModel.IContainer components = null;

        public GuestPartyPanel()
        {
            InitializeComponent();

            cbAgeGroup.DataSource = EnumList<AgeGroup>.List;
            cbAgeGroup.DisplayMember = EnumList<AgeGroup>.DisplayMember;
            cbAgeGroup.ValueMember = EnumList<AgeGroup>.ValueMember;


            cbSeatingPreference.DataSource = EnumList<SeatingPreferences>.List;
            cbSeatingPreference.DisplayMember = EnumList<SeatingPreferences>.DisplayMember;
            cbSeatingPreference.ValueMember = EnumList<SeatingPreferences>.ValueMember;

            // This has to run after the combos are bound, because it casts
            // cbAgeGroup.SelectedValue. The designer sets adults to 1 before the ValueChanged
            // handlers are attached, so this call is what first aligns the age group with those
            // starting counts.
            updateCbAgeGroup();

            cbSocialGroup.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cbSocialGroup.AutoCompleteSource = AutoCompleteSource.ListItems;

            // ParentForm is not yet known in the constructor, so the Activated hook is attached
            // once the panel has been placed in a container.
            ParentChanged += new EventHandler(GuestPartyPanel_ParentChanged);
        }

        private void GuestPartyPanel_ParentChanged(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.Activated += new EventHandler(ParentForm_Activated);
            }
        }

        private void ParentForm_Activated(object sender, EventArgs e)
        {
            // The name box gets focus every time the hosting form is activated, not only the first
            // time.
            tbGroupName.Focus();
        }

        private void nudAdults_ValueChanged(object sender, EventArgs e)
        {
            updateCbAgeGroup();
        }

        private void nudChildren_ValueChanged(object sender, EventArgs e)
        {
            updateCbAgeGroup();
        }

        private void updateCbAgeGroup()
        {
            // With adults 0 and children 2, a non-Children selection switches to Children. With
            // adults 3 and children 0, a Children selection switches to Adults. When both counts
            // are non-zero, or both are zero, the user's choice is left unchanged.
            if ((nudAdults.Value == 0) && (nudChildren.Value != 0) && ((AgeGroup)cbAgeGroup.SelectedValue != AgeGroup.Children))
                cbAgeGroup.SelectedValue = AgeGroup.Children;

            if ((nudAdults.Value != 0) && (nudChildren.Value == 0) && ((AgeGroup)cbAgeGroup.SelectedValue == AgeGroup.Children))
                cbAgeGroup.SelectedValue = AgeGroup.Adults;
        }

        /// <summary>
        /// Gets the name of the Group
        /// </summary>
        public string GroupName
        {
            get { return tbGroupName.Text.Trim(); }
        }

        /// <summary>
        /// Gets the number of adults the user selected in the group panel
        /// </summary>
        public int NumAdults
        {
            // The decimal spinner value is truncated to int. The designer sets the maximum to 20
            // and leaves the minimum at its default.
            get { return (int) nudAdults.Value; }
        }

        /// <summary>
        /// Gets the number of children the user selected in the group panel
        /// </summary>
        public int NumChildren
        {
            get { return (int) nudChildren.Value; }
        }

        /// <summary>
        /// Gets the number of guests (adults + children) in the group panel
        /// </summary>
        public int NumGuests
        {
            get { return NumAdults + NumChildren; }
        }

        #region IEventPropertiesPanel Members

        /// <summary>
        /// Call this method with the GuestParty object or the event object
        /// to set the initial value that shows on the user interface.  When the state
        /// object is the event object, the group will set the number of adults to the 
        /// default value for the event
        /// </summary>
        public void UpdateUserInterface(object state, bool isDefault)
        {
            // This branch only presets the adult count; it does not set guestParty, so the Edit
            // Guests button's state depends on whether a party was loaded earlier.
            if (state is EventInfo)
            {
                EventInfo ei = (EventInfo)state;
                nudAdults.Value = ei.GetDefaultInt(EventInfo.DEFAULT_GROUP_NUMBER_ADULTS);
            }
            else
            {
                GuestParty group = state as GuestParty;

                if (group == null)
                    throw new Exception("Expected GuestParty object.");

                guestParty = group;

                // The display and value members are set before the data source so that the binding
                // uses the groups' Name, and SelectedValue is then a name string.
                cbPrimaryGroup.DisplayMember = cbPrimaryGroup.ValueMember = "Name";
                cbPrimaryGroup.DataSource = group.EventInfo.PrimaryGroups;
                // Social group names already used by the event's guests become autocomplete
                // suggestions. The text box still accepts new names.
                cbSocialGroup.Items.AddRange(group.EventInfo.Guests.GetDistinctSocialGroups().ToArray());

                if (isDefault)
                {
                    // when being used as the default guest group, there is no need to display
                    // anything other than the number of adults
                    if (group.EventInfo != null)
                    {
                        nudAdults.Value = group.EventInfo.GetDefaultInt(EventInfo.DEFAULT_GROUP_NUMBER_ADULTS);
                    }
                }
                else
                {
                    // This call to update is being used when the user is editing this guest group
                    tbGroupName.Text = group.Name;
                    cbIsRsvp.Checked = group.IsRsvp;
                    tbPhone.Text = group.ContactInfo.Phone1;
                    tbFax.Text = group.ContactInfo.Fax;
                    tbEmail.Text = group.ContactInfo.Email;
                    // Setting the counts fires updateCbAgeGroup, but the stored age group is
                    // applied afterwards, so the party's saved value wins.
                    nudAdults.Value = group.NumAdults;
                    nudChildren.Value = group.NumChildren;
                    addressControl1.SetAddress(group.ContactInfo.Address);

                    cbSocialGroup.Text = group.SocialGroup;
                    cbAgeGroup.SelectedValue = group.AgeGroup;
                    cbPrimaryGroup.SelectedValue = group.PrimaryGroup;
                    cbSeatingPreference.SelectedValue = group.SeatingPreferences;
                }

                // This re-reads both counts from the party and disables the spinners if its guest
                // details have been customized.
                updateNumericUpDowns();
            }
            // Guests can be edited only in a guest party the panel holds.
            btnEditGuests.Enabled = (guestParty != null);
        }

        /// <summary>
        /// Call this method with the GuestParty object
        /// </summary>
        /// <param name="state">The guest party to update</param>
        public void UpdateDataSource(object state)
        {
            // A null state or any object that is not a GuestParty throws.
            GuestParty group = state as GuestParty;

            if (group == null)
                throw new Exception("Expected GuestParty object.");

            // The name is stored as typed, while the GroupName property and Validate trim it.
            group.Name = tbGroupName.Text;
            group.IsRsvp = cbIsRsvp.Checked;
            group.ContactInfo.Phone1 = tbPhone.Text;
            group.ContactInfo.Fax = tbFax.Text;
            group.ContactInfo.Email = tbEmail.Text;
            group.ContactInfo.Address = addressControl1.GetAddressInfo();
            
            // Each fixed-list combo is written only when it has a selection, so an empty selection
            // keeps the party's previous value.
            if (cbPrimaryGroup.SelectedIndex > -1) group.PrimaryGroup = cbPrimaryGroup.SelectedValue.ToString();
            // Social group accepts free text: a chosen list item is used if there is one,
            // otherwise whatever was typed, including an empty string.
            if (cbSocialGroup.SelectedIndex > -1) group.SocialGroup = cbSocialGroup.SelectedItem.ToString(); else group.SocialGroup = cbSocialGroup.Text;
            if (cbAgeGroup.SelectedIndex > -1) group.AgeGroup = (AgeGroup)cbAgeGroup.SelectedValue;
            if (cbSeatingPreference.SelectedIndex > -1) group.SeatingPreferences = (SeatingPreferences)cbSeatingPreference.SelectedValue;

            // Recreate the default guests only if the guests were not edited individually
            // and the number of adults or children has changed
            if (!isGuestInfoEdited)
            {
                // If the party had 2 adults and 1 child and the spinners now show 3 and 1, default
                // guests are rebuilt for 3 adults and 1 child. If the counts match, the existing
                // guest list is kept as is.
                if ( (group.NumAdults != (int)nudAdults.Value) || (group.NumChildren != (int)nudChildren.Value) )
                    group.CreateDefaultGuestsInfo((int)nudAdults.Value, (int)nudChildren.Value);
            }
        }

        /// <summary>
        /// Gets the string value that should be displayed in the help panel
        /// </summary>
        public string HelpMessage
        {
            get
            {
                return
 @"The group's name will usually be the name of the primary contact(s) like: John Smith, or John and Jane Smith, and continue with the group's contact information, and number of adults and children.

You may click the ""Edit Guests"" button if you'd like to enter the different names of the people in the group.

Under Seating Preferences, select the Primary Group of these guests -- for example: Bride or Groom.

You can also specify a Social Group to describe the group's affiliation to the event. For example, enter something like ""Groom's Co-Workers"" for all groups that fall under that category.  Later, this information can come handy if you want to seat all of the Groom's Co-Workers in the same area.

";
            }
        }

        #endregion

        /// <summary>
        /// Only failures are written, and the name check runs first. A valid panel leaves vea
        /// untouched, so the caller's initial IsValid stands.
        /// </summary>
        public void Validate(object sender, ValidationEventArgs vea)
        {
            // An empty name, or one made only of spaces, fails here.
            if (tbGroupName.Text.Trim() == "")
            {
                vea.IsValid = false;
                vea.ErrorMessage =
@"Please enter a valid Group Name into the text field.

The group's name will usually be the name of the primary contact(s) like: John Smith, or John and Jane Smith, and continue with the group's contact information, and number of adults and children.

If you do not wish to enter a group at this time, please click the Cancel button.";
                vea.ControlToFocus = tbGroupName;
            }
            else
            if (NumGuests == 0)
            {
                vea.IsValid = false;
                vea.ErrorMessage =
@"The group has no guests.

The group must have at least 1 adult or 1 child.

If you do not wish to enter a group at this time, please click the Cancel button.";
                vea.ControlToFocus = tbGroupName;
            }
        }

        private void btnEditGuests_Click(object sender, EventArgs e)
        {
            // Default the guests information to the default values (names will be "Adult #" and "Child #"
            // only if all of the guest info is currently giving the default values
            if (guestParty.IsAllGuestInfoDefault())
            {
                guestParty.CreateDefaultGuestsInfo((int)nudAdults.Value, (int)nudChildren.Value);
            }

            // Show the Guests Info Dialog for editing
            GuestsInfoDialog dlg = new GuestsInfoDialog();

            // The dialog is filled from the stored party and copies its edits back only on OK, so
            // Cancel leaves the party unchanged.
            dlg.UpdateUserInterface(guestParty, false);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                dlg.UpdateDataSource(guestParty);
                // The spinners now follow the edited party's counts and are locked if any guest
                // detail differs from the defaults.
                updateNumericUpDowns();
                isGuestInfoEdited = true;
            }
            // The dialog is disposed whatever result it returned.
            dlg.Dispose();
        }

        private void updateNumericUpDowns()
        {
            // Before a party is loaded, the spinners keep whatever values they hold and stay
            // enabled.
            if (guestParty == null) return;

            bool isAllGuestInfoDefault = guestParty.IsAllGuestInfoDefault();

            nudAdults.Value = guestParty.NumAdults;
            // Counts are editable only while every guest carries default info. Once guests have
            // custom details, the guest list alone determines the counts.
            nudAdults.Enabled = isAllGuestInfoDefault;

            nudChildren.Value = guestParty.NumChildren;
            nudChildren.Enabled = isAllGuestInfoDefault;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbFax = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btnEditGuests = new System.Windows.Forms.Button();
            this.cbIsRsvp = new System.Windows.Forms.CheckBox();
            // TypedNumericUpDown: under Mono a plain NumericUpDown can drop the number typed.
            this.nudChildren = new TypedNumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.tbPhone = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nudAdults = new TypedNumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.tbGroupName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbSeatingPreference = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbSocialGroup = new System.Windows.Forms.ComboBox();
            this.cbPrimaryGroup = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbAgeGroup = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.addressControl1 = new SeatingArrangement.AddressControl();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudChildren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAdults)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbFax);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.btnEditGuests);
            this.groupBox2.Controls.Add(this.cbIsRsvp);
            this.groupBox2.Controls.Add(this.nudChildren);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.tbEmail);
            this.groupBox2.Controls.Add(this.tbPhone);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.nudAdults);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbGroupName);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(6, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(388, 133);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Guest Group";
            // 
            // tbFax
            // 
            this.tbFax.Location = new System.Drawing.Point(294, 47);
            this.tbFax.Name = "tbFax";
            this.tbFax.Size = new System.Drawing.Size(85, 20);
            this.tbFax.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(261, 50);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(27, 13);
            this.label10.TabIndex = 19;
            this.label10.Text = "Fax:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnEditGuests
            // 
            this.btnEditGuests.Location = new System.Drawing.Point(260, 98);
            this.btnEditGuests.Name = "btnEditGuests";
            this.btnEditGuests.Size = new System.Drawing.Size(113, 23);
            this.btnEditGuests.TabIndex = 18;
            this.btnEditGuests.Text = "Edit Guests";
            this.btnEditGuests.UseVisualStyleBackColor = true;
            this.btnEditGuests.Click += new System.EventHandler(this.btnEditGuests_Click);
            // 
            // cbIsRsvp
            // 
            this.cbIsRsvp.AutoSize = true;
            this.cbIsRsvp.Location = new System.Drawing.Point(260, 21);
            this.cbIsRsvp.Name = "cbIsRsvp";
            this.cbIsRsvp.Size = new System.Drawing.Size(119, 17);
            this.cbIsRsvp.TabIndex = 17;
            this.cbIsRsvp.Text = "Confirmed by RSVP";
            this.cbIsRsvp.UseVisualStyleBackColor = true;
            // 
            // nudChildren
            // 
            this.nudChildren.Location = new System.Drawing.Point(188, 101);
            this.nudChildren.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudChildren.Name = "nudChildren";
            this.nudChildren.Size = new System.Drawing.Size(40, 20);
            this.nudChildren.TabIndex = 5;
            this.nudChildren.ValueChanged += new System.EventHandler(this.nudChildren_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(137, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Children:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(88, 74);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(140, 20);
            this.tbEmail.TabIndex = 3;
            // 
            // tbPhone
            // 
            this.tbPhone.Location = new System.Drawing.Point(88, 47);
            this.tbPhone.Name = "tbPhone";
            this.tbPhone.Size = new System.Drawing.Size(85, 20);
            this.tbPhone.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(47, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Email:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Telephone:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nudAdults
            // 
            this.nudAdults.Location = new System.Drawing.Point(88, 101);
            this.nudAdults.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudAdults.Name = "nudAdults";
            this.nudAdults.Size = new System.Drawing.Size(40, 20);
            this.nudAdults.TabIndex = 4;
            this.nudAdults.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudAdults.ValueChanged += new System.EventHandler(this.nudAdults_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(46, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Adults:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbGroupName
            // 
            this.tbGroupName.Location = new System.Drawing.Point(88, 19);
            this.tbGroupName.Name = "tbGroupName";
            this.tbGroupName.Size = new System.Drawing.Size(140, 20);
            this.tbGroupName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Group Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cbSeatingPreference);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.cbSocialGroup);
            this.groupBox1.Controls.Add(this.cbPrimaryGroup);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.cbAgeGroup);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Location = new System.Drawing.Point(6, 257);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(388, 138);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Seating Preferences";
            // 
            // cbSeatingPreference
            // 
            this.cbSeatingPreference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSeatingPreference.FormattingEnabled = true;
            this.cbSeatingPreference.Location = new System.Drawing.Point(132, 104);
            this.cbSeatingPreference.Name = "cbSeatingPreference";
            this.cbSeatingPreference.Size = new System.Drawing.Size(128, 21);
            this.cbSeatingPreference.TabIndex = 10;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(25, 107);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(101, 13);
            this.label9.TabIndex = 13;
            this.label9.Text = "Seating Preference:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbSocialGroup
            // 
            this.cbSocialGroup.FormattingEnabled = true;
            this.cbSocialGroup.Location = new System.Drawing.Point(132, 47);
            this.cbSocialGroup.Name = "cbSocialGroup";
            this.cbSocialGroup.Size = new System.Drawing.Size(182, 21);
            this.cbSocialGroup.TabIndex = 8;
            // 
            // cbPrimaryGroup
            // 
            this.cbPrimaryGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrimaryGroup.FormattingEnabled = true;
            this.cbPrimaryGroup.Location = new System.Drawing.Point(132, 19);
            this.cbPrimaryGroup.Name = "cbPrimaryGroup";
            this.cbPrimaryGroup.Size = new System.Drawing.Size(128, 21);
            this.cbPrimaryGroup.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(48, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Primary Group:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbAgeGroup
            // 
            this.cbAgeGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAgeGroup.DropDownWidth = 110;
            this.cbAgeGroup.FormattingEnabled = true;
            this.cbAgeGroup.Location = new System.Drawing.Point(132, 75);
            this.cbAgeGroup.Name = "cbAgeGroup";
            this.cbAgeGroup.Size = new System.Drawing.Size(128, 21);
            this.cbAgeGroup.TabIndex = 9;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(65, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Age Group:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Social (Family) Group:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // addressControl1
            // 
            this.addressControl1.Address = "";
            this.addressControl1.City = "";
            this.addressControl1.Country = "";
            this.addressControl1.Location = new System.Drawing.Point(6, 145);
            this.addressControl1.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.addressControl1.Name = "addressControl1";
            this.addressControl1.Size = new System.Drawing.Size(388, 104);
            this.addressControl1.State = "";
            this.addressControl1.TabIndex = 6;
            this.addressControl1.Title = "Mailing Address";
            this.addressControl1.Zip = "";
            // 
            // GuestPartyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.addressControl1);
            this.Controls.Add(this.groupBox2);
            this.Name = "GuestPartyPanel";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.Size = new System.Drawing.Size(400, 400);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudChildren)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAdults)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    
    }
}
