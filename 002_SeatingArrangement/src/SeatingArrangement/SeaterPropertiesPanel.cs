/*
 * Shows the guests seated at one table, grouped by party, and lets the user unseat whole parties.
 * UpdateUserInterface fills the list from a SeaterFloorObject with one row per party. The button
 * removes rows only from the list. UpdateDataSource later writes the change back by clearing the
 * table of every guest whose party has lost its row. Removals therefore reach the data only if
 * UpdateDataSource runs after the edits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SeatingArrangement {
	/// <summary>
	/// Summary description for SeaterPropertiesPanel.
	/// </summary>
	public class SeaterPropertiesPanel : System.Windows.Forms.UserControl, IEventPropertiesPanel {
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.Button btRemove;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btRemove = new System.Windows.Forms.Button();
			this.listView = new System.Windows.Forms.ListView();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btRemove);
			this.groupBox1.Controls.Add(this.listView);
			this.groupBox1.Location = new System.Drawing.Point(3, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(0);
			this.groupBox1.Size = new System.Drawing.Size(371, 258);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Seated Guests";
			// 
			// btRemove
			// 
			this.btRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btRemove.Enabled = false;
			this.btRemove.Location = new System.Drawing.Point(133, 225);
			this.btRemove.Name = "btRemove";
			this.btRemove.Size = new System.Drawing.Size(104, 23);
			this.btRemove.TabIndex = 2;
			this.btRemove.Text = "Unseat Guests";
			this.btRemove.UseVisualStyleBackColor = true;
			this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
			// 
			// listView
			// 
			this.listView.Location = new System.Drawing.Point(3, 19);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(365, 200);
			this.listView.TabIndex = 1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			// 
			// SeaterPropertiesPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "SeaterPropertiesPanel";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(380, 270);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SeaterPropertiesPanel() {
			InitializeComponent( );
			// Details view is needed for the columns added below to show as a table.
			this.listView.View = View.Details;
			this.listView.Columns.Add("Group", 110);
			this.listView.Columns.Add("Guests", 44, HorizontalAlignment.Center);
			this.listView.Columns.Add("Primary", 110);
			this.listView.Columns.Add("Social", 110);
			this.listView.Columns.Add("Age", 48);
		}
		
		public void UpdateUserInterface(object state, bool isDefault) {
			SeaterFloorObject obj = state as SeaterFloorObject;
			this.listView.Items.Clear();
			if(obj != null) {
				ListViewItem lvi;
				// Counts guests per party; for example, three guests of party A and one of B give
				// two rows, with counts 3 and 1.
				Dictionary<GuestParty, Int32> dict = new Dictionary<GuestParty, int>();
				foreach(GuestInfo info in obj.SeatedGuests) {
					Int32 count = 0;
					dict.TryGetValue(info.GuestParty, out count);
					count++;
					dict[info.GuestParty] = count;
				}
				foreach(KeyValuePair<GuestParty, Int32> kvp in dict) {
					lvi = new ListViewItem(kvp.Key.Name);
					lvi.SubItems.Add(kvp.Value.ToString());
					lvi.SubItems.Add(kvp.Key.PrimaryGroup);
					lvi.SubItems.Add(kvp.Key.SocialGroup);
					lvi.SubItems.Add(kvp.Key.AgeGroup.ToString());
					// The party is kept in Tag so that UpdateDataSource can tell which parties
					// still have a row.
					lvi.Tag = kvp.Key;
					this.listView.Items.Add(lvi);
				}
			}
			// Runs even when the list is empty or state is not a SeaterFloorObject.
			this.listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
		}
		
		public void UpdateDataSource(object state) {
			SeaterFloorObject obj = state as SeaterFloorObject;
			if(obj != null) {
				// Collects the parties whose rows survived any removals.
				List<GuestParty> list = new List<GuestParty>();
				foreach(ListViewItem lvi in this.listView.Items) {
					GuestParty gp = lvi.Tag as GuestParty;
					if(gp !=null) {
						list.Add(gp);
					}
				}
				for(Int32 i=0; i<obj.SeatedGuests.Count; i++) {
					GuestInfo info = obj.SeatedGuests[i];
					if(!list.Contains(info.GuestParty)) {
						// remove this guest party
						info.SeatedAtTable = 0;
						// The index is stepped back so the loop reads position i again after the
						// guest is unseated.
						i--;
					}
				}
			}
		}
		
		public void Validate(object sender, ValidationEventArgs vea) {
			// no op; there is nothing that can
			// be validated by this class
		}
		
		public String HelpMessage {
			get {
				return "To remove guests from the table, select a Group by clicking on its name and then click the \"Unseat Guests\" button.";
			}
		}

		private void listView_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.listView.SelectedItems.Count == 0) {
				this.btRemove.Enabled = false;
			} else {
				// the selected item has changed
				// turn on the delete button
				this.btRemove.Enabled = true;
			}
		}

		private void btRemove_Click(object sender, EventArgs e) {
			// Covers a click arriving when no row is selected.
			if(this.listView.SelectedItems.Count == 0) {
				// disable the remove button; There are no Groups selected
				this.btRemove.Enabled = false;
				return;
			} else {
				lock(this.listView) {
					foreach(ListViewItem lvi in this.listView.SelectedItems) {
						// Only the row goes here; the guests stay seated until UpdateDataSource
						// applies the change.
						this.listView.Items.Remove(lvi);
					}
				}
			}
		}
	}
}
