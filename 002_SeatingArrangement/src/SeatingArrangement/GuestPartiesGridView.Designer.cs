using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeatingArrangement
{
    partial class GuestPartiesGridView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (eventInfo != null))
            {
                eventInfo.Guests.GuestPartyAdded          -= new GuestPartyAddEventHandler(Guests_GuestPartyAdded);
                eventInfo.Guests.SocialGroupAdded         -= new EventHandler(Guests_SocialGroupAdded);
                eventInfo.Guests.GuestPartyRemoved        -= new GuestPartyAddEventHandler(Guests_GuestPartyRemoved);
                eventInfo.Guests.GuestPartyModified       -= new GuestPartyAddEventHandler(Guests_GuestPartyModified);
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new MonoNewRowDataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btDeleteGuests = new System.Windows.Forms.Button();
            this.btAddGuests = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbNames = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rbGroups = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(5, 40);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(590, 355);
            this.dataGridView1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btDeleteGuests);
            this.panel1.Controls.Add(this.btAddGuests);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(6, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(588, 35);
            this.panel1.TabIndex = 1;
            // 
            // btDeleteGuests
            // 
            this.btDeleteGuests.Enabled = false;
            this.btDeleteGuests.Location = new System.Drawing.Point(319, 4);
            this.btDeleteGuests.Name = "btDeleteGuests";
            this.btDeleteGuests.Size = new System.Drawing.Size(96, 23);
            this.btDeleteGuests.TabIndex = 2;
            this.btDeleteGuests.Text = "Delete Guests";
            this.btDeleteGuests.UseVisualStyleBackColor = true;
            this.btDeleteGuests.Click += new System.EventHandler(this.btDeleteGuests_Click);
            // 
            // btAddGuests
            // 
            this.btAddGuests.Location = new System.Drawing.Point(217, 4);
            this.btAddGuests.Name = "btAddGuests";
            this.btAddGuests.Size = new System.Drawing.Size(96, 23);
            this.btAddGuests.TabIndex = 1;
            this.btAddGuests.Text = "Add Guests";
            this.btAddGuests.UseVisualStyleBackColor = true;
            this.btAddGuests.Click += new System.EventHandler(this.btAddGuests_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbNames);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rbGroups);
            this.groupBox1.Location = new System.Drawing.Point(8, -3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(194, 32);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // rbNames
            // 
            this.rbNames.AutoSize = true;
            this.rbNames.Checked = true;
            this.rbNames.Location = new System.Drawing.Point(128, 10);
            this.rbNames.Name = "rbNames";
            this.rbNames.Size = new System.Drawing.Size(58, 17);
            this.rbNames.TabIndex = 2;
            this.rbNames.TabStop = true;
            this.rbNames.Text = "Names";
            this.rbNames.UseVisualStyleBackColor = true;
            this.rbNames.CheckedChanged += new System.EventHandler(this.rbName_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Order By:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbGroups
            // 
            this.rbGroups.AutoSize = true;
            this.rbGroups.Location = new System.Drawing.Point(63, 10);
            this.rbGroups.Name = "rbGroups";
            this.rbGroups.Size = new System.Drawing.Size(59, 17);
            this.rbGroups.TabIndex = 0;
            this.rbGroups.Text = "Groups";
            this.rbGroups.UseVisualStyleBackColor = true;
            this.rbGroups.CheckedChanged += new System.EventHandler(this.rbGroups_CheckedChanged);
            // 
            // GuestPartiesGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Name = "GuestPartiesGridView";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(600, 400);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbNames;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbGroups;
        private System.Windows.Forms.Button btDeleteGuests;
        private System.Windows.Forms.Button btAddGuests;

		#region Control functions

		/// <summary>
		/// Raise SelectedRowChanged event
		/// </summary>
		public event EventHandler SelectedRowChanged;

		#endregion

		#region Constructor

		#region Class fields

		private List<string> socialGroups = new List<string>();
        private BindingList<string> blSocialGroups = new BindingList<string>();
        private int numRows = 0;
        private bool isUpdating = true;
        private bool isInitialized = false;
        private bool isModified = false;

        private BindingList<GuestParty> guests;
        private DataGridViewComboBoxColumn listColPrimaryGroup;
        private DataGridViewComboBoxColumn listColSocialGroup;
        private DataGridViewComboBoxColumn listColAgeGroup;
        private DataGridViewComboBoxColumn listColSeatingPreferences;
        private DataGridViewButtonColumn colButtonEditGuests;
        private DataGridViewNumericUpDownColumn colNumAdults;
        private DataGridViewNumericUpDownColumn colNumChildren;
        private DataGridViewImageColumn colImageSeated;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public GuestPartiesGridView()
        {
            // Required for Windows Form Designer support.
			InitializeComponent();
            // Under Mono the grid rebinds when its handle is created and regenerates the bound
            // columns without the set-up below; creating the handle first keeps it.
            IntPtr handle = dataGridView1.Handle;

            dataGridView1.SuspendLayout();


            // Initialize Data Source unrelated columns
            guests = new BindingList<GuestParty>();
            guests.AllowNew      = true;
            guests.Add(GuestParty.Empty);
            dataGridView1.DataSource = guests;


            // Add Data Sourced columns
            listColAgeGroup = new DataGridViewComboBoxColumn();
            listColAgeGroup.HeaderText = "Age Group";
            listColAgeGroup.Name = "ListAgeGroup";
            listColAgeGroup.DataPropertyName = "AgeGroup";
            listColAgeGroup.DataSource = EnumList<AgeGroup>.List;
            listColAgeGroup.DisplayMember = EnumList<AgeGroup>.DisplayMember;
            listColAgeGroup.ValueMember = EnumList<AgeGroup>.ValueMember;
            listColAgeGroup.DropDownWidth = 125;
            dataGridView1.Columns.Add(listColAgeGroup);

            listColSeatingPreferences = new DataGridViewComboBoxColumn();
            listColSeatingPreferences.HeaderText = "Preferences";
            listColSeatingPreferences.Name = "ListSeatingPreferences";
            listColSeatingPreferences.DataPropertyName = "SeatingPreferences";
            listColSeatingPreferences.DataSource = EnumList<SeatingPreferences>.List;
            listColSeatingPreferences.DisplayMember = EnumList<SeatingPreferences>.DisplayMember;
            listColSeatingPreferences.ValueMember = EnumList<SeatingPreferences>.ValueMember;
            dataGridView1.Columns.Add(listColSeatingPreferences);

            colNumAdults = new DataGridViewNumericUpDownColumn();
            colNumAdults.Name        = "ColNumAdults";
            colNumAdults.HeaderText  = "Adults";
            colNumAdults.Width       = 60;
            colNumAdults.DataPropertyName = "NumAdults";
            dataGridView1.Columns.Add(colNumAdults);

            colNumChildren = new DataGridViewNumericUpDownColumn();
            colNumChildren.Name       = "ColNumChildren";
            colNumChildren.HeaderText = "Children";
            colNumChildren.Width      = 50;
            colNumChildren.DataPropertyName = "NumChildren";
            dataGridView1.Columns.Add(colNumChildren);

            colButtonEditGuests = new DataGridViewButtonColumn();
            colButtonEditGuests.Name = "EditGuestsButtons";
            colButtonEditGuests.Text = "Edit...";
            colButtonEditGuests.UseColumnTextForButtonValue = true;
            colButtonEditGuests.HeaderText = "Edit Guests";
            colButtonEditGuests.Width = 50;
            dataGridView1.Columns.Add(colButtonEditGuests);


            // Hide certain columns
            dataGridView1.Columns["AgeGroup"].Visible             = false;
            dataGridView1.Columns["EventInfo"].Visible            = false;
            dataGridView1.Columns["NumGuests"].Visible            = false;
            dataGridView1.Columns["NumAdults"].Visible            = false;
            dataGridView1.Columns["NumChildren"].Visible          = false;
            dataGridView1.Columns["ContactInfo"].Visible          = false;
            dataGridView1.Columns["PrimaryGroup"].Visible         = false; // visible in data sourced column
            dataGridView1.Columns["SocialGroup"].Visible          = false; // visible in data sourced column
            dataGridView1.Columns["SeatingPreferences"].Visible   = false; // visible in data sourced column
            dataGridView1.Columns["IsRsvp"].HeaderText            = "RSVP'd";
            dataGridView1.Columns["IsRsvp"].Width                 = 50;
            dataGridView1.Columns["IsSeated"].Visible             = false;
            dataGridView1.Columns["State"].Width                  = 50;
            dataGridView1.Columns["Zip"].Width                    = 50;
            dataGridView1.Columns["Country"].Width                = 60;


            // Event handlers
            dataGridView1.CellValidating            += new DataGridViewCellValidatingEventHandler(dataGridView1_CellValidating);
            dataGridView1.CellValidated             += new DataGridViewCellEventHandler(dataGridView1_CellValidated);
            dataGridView1.CellContentClick          += new DataGridViewCellEventHandler(dataGridView1_CellContentClick);
            dataGridView1.CellFormatting            += new DataGridViewCellFormattingEventHandler(dataGridView1_CellFormatting);
            dataGridView1.DataError                 += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);
            dataGridView1.EditingControlShowing     += new DataGridViewEditingControlShowingEventHandler(dataGridView1_EditingControlShowing);
            dataGridView1.Click                     += new EventHandler(dataGridView1_Click);
            dataGridView1.Rows.CollectionChanged    += new System.ComponentModel.CollectionChangeEventHandler(Rows_CollectionChanged);
            dataGridView1.RowEnter                  += new DataGridViewCellEventHandler(dataGridView1_RowEnter);
            dataGridView1.RowLeave                  += new DataGridViewCellEventHandler(dataGridView1_RowLeave);
            dataGridView1.Leave                     += new EventHandler(dataGridView1_Leave);
            dataGridView1.VisibleChanged            += new EventHandler(dataGridView1_VisibleChanged);
            dataGridView1.CellValueChanged          += new DataGridViewCellEventHandler(dataGridView1_CellValueChanged);
                                                       
            colImageSeated = new DataGridViewImageColumn();
            colImageSeated.Name             = "SeatedImage";
            colImageSeated.Image            = Resources.IconBlank16;
            colImageSeated.DataPropertyName = "IsSeated";
            dataGridView1.Columns.Add(colImageSeated);
            dataGridView1.Columns["SeatedImage"].HeaderText = "Seated";
            dataGridView1.Columns["SeatedImage"].Width = 50;

            dataGridView1.ResumeLayout();
            resetColumns();

            isUpdating = false;
        }
        #endregion

        #region Event Handlers

        private void Rows_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            rowCollectionModified();
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            IsModified = true;
        }

        private void dataGridView1_VisibleChanged(object sender, EventArgs e)
        {
            btDeleteGuests.Enabled = false;
        }

        private void dataGridView1_Leave(object sender, EventArgs e)
        {

        }

        private void dataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // for debugging
            DataGridViewCell cell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
            Console.WriteLine("dataGridView1_CellValidated: ({0}, {1})\t{2}", e.RowIndex, e.ColumnIndex, cell.Value);
        }


        #endregion

        #region Control Functions

        /// <summary>
        /// Populate guest list.
        /// This method is called as an event handler to the GuestParty.Modified event
        /// to update the GuestPartyList when a GuestParty object is changed elsewhere.
        /// </summary>
        public void PopulateControl()
        {
            populateControl();
        }

        /// <summary>
        /// SOrt the GuestPartyList by Group
        /// </summary>
        public void SortByGroups()
        {
            if (eventInfo == null) return;

            eventInfo.Guests.SortByGroups();
        }

        /// <summary>
        /// SOrt the GuestPartyList by Name
        /// </summary>
        public void SortByName()
        {
            if (eventInfo == null) return;

            eventInfo.Guests.SortByName();
        }
        #endregion

        #region Row collection helpers

        /// <summary>
        /// Check to see if the rows have been modified,
        /// either initially when editing or while editing
        /// </summary>
        private void rowCollectionModified()
        {
            if (!isInitialized) return;

            if (isUpdating) return;

            if (numRows != dataGridView1.Rows.Count)
            {
                numRows = dataGridView1.Rows.Count;
                IsModified = true;
            }
        }

        #endregion

        #region GuestPartiesGridView Properties

        /// <summary>
        /// GEt or set indicator if the data presented by this control has been changed.
        /// This property is a workaround because of the highjacking of the property grid
        /// 'IsDirty' mechanism.
        /// </summary>
        public Boolean IsModified
        {
            get
            {
                return isModified;
            }
            set
            {
                isModified = value;
                Console.WriteLine(">>>\tGuestPartiesGridView.IsModified = {0}", IsModified);
            }
        }

        /// <summary>
        /// Get the list of GuestParty objects selected in the DataGridView control.
        /// </summary>
        public List<GuestParty> SelectedGuestParties
        {
            get
            {
                List<GuestParty> gpList = new List<GuestParty>();

                GuestParty gp;
                foreach (DataGridViewRow dgvRow in dataGridView1.SelectedRows)
                {
                    // GuestParty added by the GuestList DataSource is unbound.
                    gp = dgvRow.DataBoundItem as GuestParty;
                    if (gp != null) gpList.Add(gp);
                }

                return gpList;
            }
        }

        #endregion



        private void resetColumns()
        {
            int displayIndex = 0;
            dataGridView1.Columns["Name"].DisplayIndex                  = displayIndex++;
            dataGridView1.Columns["Name"].Frozen                        = true;
            if (dataGridView1.Columns["ListPrimaryGroup"] != null)
                dataGridView1.Columns["ListPrimaryGroup"].DisplayIndex  = displayIndex++;
            if (dataGridView1.Columns["ListSocialGroup"]  != null)
                dataGridView1.Columns["ListSocialGroup"].DisplayIndex   = displayIndex++;
            dataGridView1.Columns["SocialGroup"].DisplayIndex           = displayIndex++;
            dataGridView1.Columns["ListAgeGroup"].DisplayIndex          = displayIndex++;
            dataGridView1.Columns["ColNumAdults"].DisplayIndex          = displayIndex++;
            dataGridView1.Columns["ColNumChildren"].DisplayIndex        = displayIndex++;
            dataGridView1.Columns["EditGuestsButtons"].DisplayIndex     = displayIndex++;
            dataGridView1.Columns["SeatedImage"].DisplayIndex           = displayIndex++;
            dataGridView1.Columns["IsSeated"].DisplayIndex              = displayIndex++;
            dataGridView1.Columns["IsRsvp"].DisplayIndex                = displayIndex++;
            dataGridView1.Columns["Email"].DisplayIndex                 = displayIndex++;
            dataGridView1.Columns["Email"].Width = 125;
            dataGridView1.Columns["Phone"].DisplayIndex                 = displayIndex++;
            dataGridView1.Columns["Phone"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridView1.Columns["Fax"].DisplayIndex                   = displayIndex++;
            dataGridView1.Columns["Address"].DisplayIndex               = displayIndex++;
            dataGridView1.Columns["Address"].Width = 140;
            dataGridView1.Columns["City"].DisplayIndex                  = displayIndex++;
            dataGridView1.Columns["State"].DisplayIndex                 = displayIndex++;
            dataGridView1.Columns["Zip"].DisplayIndex                   = displayIndex++;
            dataGridView1.Columns["Country"].DisplayIndex               = displayIndex++;
            dataGridView1.Columns["ListSeatingPreferences"].DisplayIndex = displayIndex++;
        }

        private void populateControl()
        {
            if (eventInfo == null) return;

            dataGridView1.SuspendLayout();

            if (rbNames.Checked)       SortByName();
            else if (rbGroups.Checked) SortByGroups();

            isUpdating = true;
            // Refilled silently and then reset in one go: under Mono the grid fails on the
            // position changes that adding rows one by one raises. Its new row is taken away
            // meanwhile: the reset would move the current cell onto it and add a party.
            dataGridView1.AllowUserToAddRows = false;
            this.guests.RaiseListChangedEvents = false;
            this.guests.Clear();
            GuestParty gp;
            Boolean    isDefault;
            foreach (GuestParty g in eventInfo.Guests)
            {
                guests.Add(g);
            }
            this.guests.RaiseListChangedEvents = true;
            this.guests.ResetBindings();
            // Under Mono a new row left without an edit stays pending and would keep the grid
            // from adding its new row again, so the last party would be shown as the new row.
            if (MonoNewRowDataGridView.newRowEditing != null) MonoNewRowDataGridView.newRowEditing.SetValue(dataGridView1, false);
            dataGridView1.AllowUserToAddRows = true;

            resetColumns();

            // initialize cells
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                gp = row.DataBoundItem as GuestParty;
                if (gp != null)
                {
                    // Set visibility of Num Adults and Num Children controls
                    isDefault = gp.IsAllGuestInfoDefault();
                    row.Cells[colNumAdults.Name].ReadOnly   = !isDefault;
                    row.Cells[colNumChildren.Name].ReadOnly = !isDefault;
                }
            }

            dataGridView1.ResumeLayout();
            isUpdating = false;
            isInitialized = true;
        }

        /// <summary>
        /// Handle the cell mouse click event in the Num Adults and Num Children cells.
        /// Depending on *Individual* checkbox, display the guest info or prompt for adult or child.
        /// If *Group* prompt for the guests info if the checkbox is true.
        /// If *Group* is not true then prompt for guest info.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridView1.CurrentCell.OwningColumn.DisplayIndex ==  dataGridView1.Columns["EditGuestsButtons"].DisplayIndex) {
                // Values updated in UpdateDatatSource() called at end of method.
                GuestsInfoDialog guestsInfoDialog = new GuestsInfoDialog();
                GuestParty gp = dataGridView1.Rows[e.RowIndex].DataBoundItem as GuestParty;

                if (gp != null)
                {
                    guestsInfoDialog.UpdateUserInterface(gp, gp.IsAllGuestInfoDefault());
                    if (guestsInfoDialog.ShowDialog() == DialogResult.OK)
                    {
                        guestsInfoDialog.UpdateDataSource(gp);
                        Boolean isDefault = gp.IsAllGuestInfoDefault();
                        dataGridView1.Rows[e.RowIndex].Cells[colNumAdults.Name].ReadOnly = !isDefault;
                        dataGridView1.Rows[e.RowIndex].Cells[colNumChildren.Name].ReadOnly = !isDefault;
                        dataGridView1.InvalidateRow(e.RowIndex);
                    }
                }
                guestsInfoDialog.Dispose();
            }
        }

        /// <summary>
        /// Show a check mark or a blank image in the Seated column
        /// and shade read-only cells light gray.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The DataGridView will attempt to set a value in the DataGridViewCellCollection
            // after removing them.
            if (e.ColumnIndex == -1 || e.RowIndex == -1) return;

            DataGridViewCell currentCell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
            GuestParty gp = dataGridView1.Rows[e.RowIndex].DataBoundItem as GuestParty;

            if      ( dataGridView1.Columns[e.ColumnIndex].Name ==  colImageSeated.Name)
            {
                // Under Mono a row being added may still hold the column's default image.
                if (gp != null && e.Value is Boolean && (Boolean)e.Value)
                    e.Value = Resources.IconCheckMark16;
                else
                    e.Value = Resources.IconBlank16;
            }
            else if (dataGridView1[e.ColumnIndex,e.RowIndex].ReadOnly) 
            {
                e.CellStyle.BackColor = System.Drawing.Color.LightGray;
            }
        }


        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (isInitialized && dataGridView1.Columns[e.ColumnIndex].Name == "Name")
            {
                if (e.FormattedValue.ToString().Trim() == "")
                {
                    e.Cancel = true;
                    dataGridView1.Rows[e.RowIndex].ErrorText = "Group's Name can not be an empty string";
                }
                else
                {
                    dataGridView1.Rows[e.RowIndex].ErrorText = "";
                }
            }
            else if (dataGridView1.Columns[e.ColumnIndex].Name == "ListSocialGroup")
            {
                String toEqualSocialGroup = null;
                String formattedValue     = e.FormattedValue.ToString();
                String socialGroup;
                foreach (String sg in blSocialGroups)
                {
                    if (String.Compare(sg,formattedValue,true) == 0)
                    {
                        toEqualSocialGroup = sg;
                        break;
                    }
                }
                foreach (Object sg in listColSocialGroup.Items)
                {
                    socialGroup = (String)sg;
                    if (String.Compare(socialGroup, formattedValue, true) == 0)
                    {
                        toEqualSocialGroup = socialGroup;
                        break;
                    }
                }
                
                if (toEqualSocialGroup == null)
                {
                    ComboBox comboBox = dataGridView1.EditingControl as ComboBox;
                    if (comboBox != null)
                    {
                        Int32 i = comboBox.Items.IndexOf(formattedValue);
                        if (i == -1) i = comboBox.Items.Add(formattedValue);
                        if (i > -1) comboBox.SelectedIndex = i;
                    }
                    // Added after the editing combo box selects it: under Mono the column's Add
                    // syncs that combo box, which throws while nothing is selected in it.
                    listColSocialGroup.Items.Add(formattedValue);
                }
            }
        }

        private void dataGridView1_Click(object sender, EventArgs e)
        {
            btDeleteGuests.Enabled = (dataGridView1.SelectedRows.Count > 0);

            if (dataGridView1.SelectedRows.Count > 0)
            {
                if (SelectedRowChanged != null)
                { SelectedRowChanged(this, EventArgs.Empty); }
            }
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (dataGridView1.Columns[e.ColumnIndex].Name == "ListSocialGroup")
            {
                Console.WriteLine(e.Exception);
                String socialGroup = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                DataGridViewComboBoxCell comboCell      = (DataGridViewComboBoxCell)dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
                DataGridViewComboBoxColumn comboColumn  = (DataGridViewComboBoxColumn)dataGridView1.Columns[e.ColumnIndex];

                if (comboCell.Items.IndexOf(socialGroup) == -1 || comboColumn.Items.IndexOf(socialGroup) == -1)
                {
                    List<String> items = new List<String>(comboColumn.Items.Count + 1);
                    foreach (object o in comboColumn.Items)
                    {
                        items.Add((String)o);
                    }
                    items.Add(socialGroup);
                    items.Sort();
                    comboCell.Items.Clear();
                    comboColumn.Items.Clear();
                    foreach (String s in items)
                    {
                        comboCell.Items.Add(s);
                        comboColumn.Items.Add(s);
                    }
                }
            }
        }

        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Under Mono a combo box cell with a DataSource opens on the first item, not on the
            // cell's value, and leaving the cell would store that item.
            ComboBox listComboBox = e.Control as ComboBox;
            if (listComboBox != null && listComboBox.DataSource != null)
                listComboBox.SelectedValue = dataGridView1.CurrentCell.Value;
            if (dataGridView1.CurrentCell.OwningColumn.Name == listColSocialGroup.Name)
            {
                ComboBox comboBox = e.Control as ComboBox;
                if (comboBox != null)
                {
                    comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    // Under Mono a group missing from the column's list raises no DataError that
                    // would add it, and the box would open empty.
                    if (comboBox.SelectedIndex == -1) comboBox.Text = Convert.ToString(dataGridView1.CurrentCell.Value);
                    // Under Mono the box then opens with its text unselected, and what is typed
                    // would be put in front of it.
                    if (Type.GetType("Mono.Runtime") != null) comboBox.SelectAll();
                }
            }
        }


        #region Row and guest list event handlers

        private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
        { 
            GuestParty gp = dataGridView1.Rows[e.RowIndex].DataBoundItem as GuestParty;
            if (SelectedRowChanged != null)
            { SelectedRowChanged(this, EventArgs.Empty); }
        }

        private void dataGridView1_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            GuestParty gp = dataGridView1.Rows[e.RowIndex].DataBoundItem as GuestParty;
            if (gp != null)
            {
                Console.WriteLine("GuestPartiesGridView.dataGridView1_RowLeave: {0}", gp.Name);
            }
        }

        private void Guests_GuestPartyAdded(object sender, GuestPartyEventArgs ea)
        {
            if (isUpdating) return;

            GuestPartyList gpl = sender as GuestPartyList;
            if (gpl != null && eventInfo != null && gpl == eventInfo.Guests)
            {
                populateControl();
            }
        }
        private void Guests_GuestPartyRemoved(object sender, GuestPartyEventArgs ea)
        {
            GuestPartyList gpl = sender as GuestPartyList;
            if (gpl != null && eventInfo != null && gpl == eventInfo.Guests)
            {
                populateControl();
            }
        }


        private void Guests_SocialGroupAdded(object sender, EventArgs e)
        {
        }





        private void rbName_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDataSource(eventInfo);   // updates the EventInfo object with the new sorting
            populateControl();
        }
        private void rbGroups_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDataSource(eventInfo);     // updates the EventInfo object with the new sorting
            populateControl();
        }

        #endregion




        #region IEventPropertiesPanel interface implementation


        #region Class fields
        private EventInfo eventInfo = null;

        #endregion

        public EventInfo EventInfo
        {
            get
            {
                return eventInfo;
            }
            set
            {
                if (eventInfo != value)
                {
                    // unbind if there is an EventInfo object
                    if (eventInfo != null)
                    {
                        eventInfo.Guests.GuestPartyAdded          -= new GuestPartyAddEventHandler(Guests_GuestPartyAdded);
                        eventInfo.Guests.SocialGroupAdded         -= new EventHandler(Guests_SocialGroupAdded);
                        eventInfo.Guests.GuestPartyRemoved        -= new GuestPartyAddEventHandler(Guests_GuestPartyRemoved);
                        eventInfo.Guests.GuestPartyModified       -= new GuestPartyAddEventHandler(Guests_GuestPartyModified);
                    }

                    // Set the EventInfo member variable
                    eventInfo = value;

                    // Add Event Handlers
                    eventInfo.Guests.GuestPartyAdded          += new GuestPartyAddEventHandler(Guests_GuestPartyAdded);
                    eventInfo.Guests.SocialGroupAdded         += new EventHandler(Guests_SocialGroupAdded);
                    eventInfo.Guests.GuestPartyRemoved        += new GuestPartyAddEventHandler(Guests_GuestPartyRemoved);
                    eventInfo.Guests.GuestPartyModified       += new GuestPartyAddEventHandler(Guests_GuestPartyModified);
                }
                // Only add the required columns one time
                if (dataGridView1.Columns["ListPrimaryGroup"] == null)
                {
                    // Add Primary Groups combo box column.
                    // The Primary Groups are maintained in the EventInfo object.
                    listColPrimaryGroup = new DataGridViewComboBoxColumn();
                    listColPrimaryGroup.Name = "ListPrimaryGroup";
                    listColPrimaryGroup.HeaderText = "Primary Group";
                    listColPrimaryGroup.DataPropertyName = "PrimaryGroup";
                    listColPrimaryGroup.DataSource = eventInfo.PrimaryGroups;
                    listColPrimaryGroup.DisplayMember = listColPrimaryGroup.ValueMember = "Name";
                    dataGridView1.Columns.Add(listColPrimaryGroup);

                    // Add Social Groups open ended combo box column
                    // The Social Groups are maintained in the EventInfo object.
                    // Make a unique DataSource copy for control independance.
                    socialGroups = eventInfo.Guests.GetDistinctSocialGroups();
                    foreach (String group in socialGroups)
                    {
                        blSocialGroups.Add(group);
                    }
                    listColSocialGroup = new DataGridViewComboBoxColumn();
                    listColSocialGroup.Name = "ListSocialGroup";
                    listColSocialGroup.HeaderText = "Social Group";
                    listColSocialGroup.DataPropertyName = "SocialGroup";
                    foreach (String group in socialGroups)
                    {
                        listColSocialGroup.Items.Add(group);
                    }
                    dataGridView1.Columns.Add(listColSocialGroup);
                }
                else
                {
                    // The columns added for an earlier event offer this event's groups.
                    listColPrimaryGroup.DataSource = eventInfo.PrimaryGroups;
                    socialGroups = eventInfo.Guests.GetDistinctSocialGroups();
                    blSocialGroups.Clear();
                    listColSocialGroup.Items.Clear();
                    foreach (String group in socialGroups)
                    {
                        blSocialGroups.Add(group);
                        listColSocialGroup.Items.Add(group);
                    }
                }

                populateControl();
                IsModified = false;
            }
        }

        private void Guests_GuestPartyModified(object source, GuestPartyEventArgs ea)
        {
            if (ea.GuestParty == GuestParty.Empty) populateControl();
        }

        /// <summary>
        /// Update the user interface of a data bound control which
        /// displays the EventInfo object
        /// </summary>
        /// <param name="state">The EventInfo object to display.</param>
        public void UpdateUserInterface(Object state, Boolean isDefault)
        {
            EventInfo ei = state as EventInfo;
            if (ei != null)
            {
                this.EventInfo = ei;
            }
        }

        public void UpdateDataSource(Object state)
        {
            if ( isModified ) Console.WriteLine("GuestPartiesGridView.UpdateDataSource: IsModified = {0}", IsModified);

            EventInfo ei = state as EventInfo;
            if (ei != null)
            {
                ei.Guests.BeginUpdate();
                ei.Guests.Clear();

                isUpdating = true;
                foreach (GuestParty gp in guests)
                {
                    gp.EventInfo = ei;   // need an EventInfo object set
                    if (gp.Name != "" )  // see the guests BindingList Empty guest party object as the last row
                        ei.Guests.AddGuestParty(gp);
                }
                isUpdating = false;

                ei.Guests.EndUpdate();


                populateControl();
            }
        }

        public void Validate(Object sender, ValidationEventArgs vea)
        {
        }

        public String HelpMessage
        {
            get
            {
                return "";
            }
        }

        #endregion
    }
}
