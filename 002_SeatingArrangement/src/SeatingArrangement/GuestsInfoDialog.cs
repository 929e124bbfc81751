using System;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Edits the name, age group and comments of each guest of one party. UpdateUserInterface and
    /// UpdateDataSource take the GuestParty and reach the panel through the base dialog.
    /// </summary>
    public class GuestsInfoDialog : PropertiesDialog
    {
        private GuestsInfoPanel guestsInfoPanel1;

        private System.ComponentModel.IContainer components = null;

        public GuestsInfoDialog()
        {
            InitializeComponent();
            this.Text = "Edit Guests";

            guestsInfoPanel1 = new GuestsInfoPanel();
            this.SetContentPanel(guestsInfoPanel1);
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

    /// <summary>
    /// One grid row per guest of the party, in the order of GuestsInfo. Nothing reaches the guests
    /// until UpdateDataSource runs.
    /// </summary>
    public class GuestsInfoPanel : UserControl, IEventPropertiesPanel
    {
        private GroupBox groupBox1;
        private DataGridView dgvGuests;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewComboBoxColumn colAgeGroup;
        private DataGridViewTextBoxColumn colComments;

        private System.ComponentModel.IContainer components = null;

        public GuestsInfoPanel()
        {
            InitializeComponent();

            colAgeGroup.DataSource = EnumList<AgeGroup>.List;
            colAgeGroup.DisplayMember = EnumList<AgeGroup>.DisplayMember;
            colAgeGroup.ValueMember = EnumList<AgeGroup>.ValueMember;
        }

        #region IEventPropertiesPanel Members

        /// <summary>
        /// Non-GuestParty state is ignored. isDefault is not used.
        /// </summary>
        public void UpdateUserInterface(object state, bool isDefault)
        {
            GuestParty gp = state as GuestParty;
            if (gp != null)
            {
                dgvGuests.Rows.Clear();
                foreach (GuestInfo gi in gp.GuestsInfo)
                {
                    dgvGuests.Rows.Add(gi.Name, gi.AgeGroup, gi.Comments);
                }
            }
        }

        /// <summary>
        /// Writes each row back to the guest at the same position. A guest whose values did not
        /// change keeps IsDefault, so its party can still get fresh default guests.
        /// </summary>
        public void UpdateDataSource(object state)
        {
            GuestParty gp = state as GuestParty;
            if (gp != null)
            {
                // A cell still being edited when OK is clicked counts too.
                dgvGuests.EndEdit();

                for (int i = 0; i < dgvGuests.Rows.Count; i++)
                {
                    DataGridViewRow row = dgvGuests.Rows[i];
                    GuestInfo gi = gp.GuestsInfo[i];

                    // The Name getter shows the age group for an empty name, so the text is
                    // compared with what the grid was given, not with the stored name.
                    string name = Convert.ToString(row.Cells[colName.Index].Value);
                    if (gi.Name != name) gi.Name = name;

                    gi.AgeGroup = (AgeGroup)row.Cells[colAgeGroup.Index].Value;
                    gi.Comments = Convert.ToString(row.Cells[colComments.Index].Value);
                }
            }
        }

        public string HelpMessage
        {
            get
            {
                return "Enter the name of each guest in the group, and choose the guest's age group.\r\n\r\n" +
                    "You can also add a comment for a guest, for example a special meal or a seating request.";
            }
        }

        public void Validate(object sender, ValidationEventArgs vea)
        {
            // no op; an empty name shows the guest's age group instead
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

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgvGuests = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAgeGroup = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colComments = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGuests)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dgvGuests);
            this.groupBox1.Location = new System.Drawing.Point(10, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(380, 250);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Guests";
            // 
            // dgvGuests
            // 
            this.dgvGuests.AllowUserToAddRows = false;
            this.dgvGuests.AllowUserToDeleteRows = false;
            this.dgvGuests.AllowUserToResizeRows = false;
            this.dgvGuests.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvGuests.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGuests.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colAgeGroup,
            this.colComments});
            this.dgvGuests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGuests.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvGuests.Location = new System.Drawing.Point(6, 19);
            this.dgvGuests.Name = "dgvGuests";
            this.dgvGuests.RowHeadersVisible = false;
            this.dgvGuests.Size = new System.Drawing.Size(368, 225);
            this.dgvGuests.TabIndex = 0;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 130;
            // 
            // colAgeGroup
            // 
            this.colAgeGroup.DropDownWidth = 125;
            this.colAgeGroup.HeaderText = "Age Group";
            this.colAgeGroup.Name = "colAgeGroup";
            this.colAgeGroup.Width = 110;
            // 
            // colComments
            // 
            this.colComments.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colComments.HeaderText = "Comments";
            this.colComments.Name = "colComments";
            // 
            // GuestsInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Name = "GuestsInfoPanel";
            this.Size = new System.Drawing.Size(400, 260);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGuests)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
