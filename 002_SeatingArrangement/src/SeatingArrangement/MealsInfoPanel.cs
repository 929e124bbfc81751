/*
 * A property panel for listing, adding, renaming and deleting an event's meal options.
 * UpdateUserInterface fills the list box with the MealInfo objects from an EventInfo's Meals, and
 * the add, modify and delete handlers work only on the list box. UpdateDataSource later copies the
 * list box back into Meals, so adds and deletes reach the data only through that call. Modify
 * edits the MealInfo object itself, and that object is the one held in Meals, so a rename shows up
 * in Meals at once. Add and Modify both open a PropertiesDialog that hosts a NameDescPanel and is
 * given Validate as its check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class MealsInfoPanel : System.Windows.Forms.UserControl, IEventPropertiesPanel
	{
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button btnModifyMeal;
		private System.Windows.Forms.Button btnDeleteMeal;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ListBox lbxMeals;
		private System.Windows.Forms.Label lbMealInfo;
		private System.Windows.Forms.Button btnAddMeal;
	
		#region Required Designer code 
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.btnAddMeal = new System.Windows.Forms.Button();
			this.btnModifyMeal = new System.Windows.Forms.Button();
			this.btnDeleteMeal = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lbxMeals = new System.Windows.Forms.ListBox();
			this.lbMealInfo = new System.Windows.Forms.Label();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.btnAddMeal);
			this.groupBox5.Controls.Add(this.btnModifyMeal);
			this.groupBox5.Controls.Add(this.btnDeleteMeal);
			this.groupBox5.Controls.Add(this.label11);
			this.groupBox5.Controls.Add(this.label10);
			this.groupBox5.Controls.Add(this.lbxMeals);
			this.groupBox5.Controls.Add(this.lbMealInfo);
			this.groupBox5.Location = new System.Drawing.Point(10, 4);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(380, 283);
			this.groupBox5.TabIndex = 9;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Edit Meal Information";
			// 
			// btnAddMeal
			// 
			this.btnAddMeal.Location = new System.Drawing.Point(19, 32);
			this.btnAddMeal.Name = "btnAddMeal";
			this.btnAddMeal.Size = new System.Drawing.Size(138, 23);
			this.btnAddMeal.TabIndex = 6;
			this.btnAddMeal.Text = "Add New Meal Option";
			this.btnAddMeal.UseVisualStyleBackColor = true;
			this.btnAddMeal.Click += new System.EventHandler(this.btnAddMeal_Click);
			// 
			// btnModifyMeal
			// 
			this.btnModifyMeal.Enabled = false;
			this.btnModifyMeal.Location = new System.Drawing.Point(22, 243);
			this.btnModifyMeal.Name = "btnModifyMeal";
			this.btnModifyMeal.Size = new System.Drawing.Size(61, 23);
			this.btnModifyMeal.TabIndex = 5;
			this.btnModifyMeal.Text = "Modify";
			this.btnModifyMeal.UseVisualStyleBackColor = true;
			this.btnModifyMeal.Click += new System.EventHandler(this.btnModifyMeal_Click);
			// 
			// btnDeleteMeal
			// 
			this.btnDeleteMeal.Enabled = false;
			this.btnDeleteMeal.Location = new System.Drawing.Point(93, 243);
			this.btnDeleteMeal.Name = "btnDeleteMeal";
			this.btnDeleteMeal.Size = new System.Drawing.Size(61, 23);
			this.btnDeleteMeal.TabIndex = 4;
			this.btnDeleteMeal.Text = "Delete";
			this.btnDeleteMeal.UseVisualStyleBackColor = true;
			this.btnDeleteMeal.Click += new System.EventHandler(this.btnDeleteMeal_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(201, 71);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(89, 13);
			this.label11.TabIndex = 3;
			this.label11.Text = "Meal Description:";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(29, 71);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(69, 13);
			this.label10.TabIndex = 2;
			this.label10.Text = "Meal Names:";
			// 
			// lbxMeals
			// 
			this.lbxMeals.FormattingEnabled = true;
			this.lbxMeals.Location = new System.Drawing.Point(19, 88);
			this.lbxMeals.Name = "lbxMeals";
			this.lbxMeals.Size = new System.Drawing.Size(138, 147);
			this.lbxMeals.TabIndex = 1;
			this.lbxMeals.DoubleClick += new System.EventHandler(this.btnModifyMeal_Click);
			this.lbxMeals.SelectedIndexChanged += new System.EventHandler(this.lbxMeals_SelectedIndexChanged);
			// 
			// lbMealInfo
			// 
			this.lbMealInfo.BackColor = System.Drawing.SystemColors.Window;
			this.lbMealInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbMealInfo.Location = new System.Drawing.Point(188, 88);
			this.lbMealInfo.Name = "lbMealInfo";
			this.lbMealInfo.Size = new System.Drawing.Size(172, 175);
			this.lbMealInfo.TabIndex = 7;
			// 
			// MealsInfoPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.groupBox5);
			this.Name = "MealsInfoPanel";
			this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.Size = new System.Drawing.Size(400, 296);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		#endregion Required Designer code
		
		public MealsInfoPanel()
		{// Required by the designer
			InitializeComponent();

			// Set after InitializeComponent, so the list keeps its items in alphabetical order of
			// their shown text. List box positions therefore need not match the order in Meals.
			lbxMeals.Sorted = true;
		}

		#region Interface Methods

		/// <summary>
		/// The list is cleared first, so any state that is not an EventInfo leaves it empty.
		/// DisplayMember "Name" makes each MealInfo show by its Name property.
		/// </summary>
		public void UpdateUserInterface(object state, bool isDefault)
		{
			EventInfo eventInfo = state as EventInfo;
			lbxMeals.Items.Clear();
			if(eventInfo != null)
			{
				lbxMeals.Items.AddRange(eventInfo.Meals.ToArray());
				lbxMeals.DisplayMember = "Name";
			}
		}
		/// <summary>
		/// Replaces the whole Meals collection with the list-box contents, so a delete in the panel
		/// is a delete in the data, and marks the event modified. Non-EventInfo state changes
		/// nothing.
		/// </summary>
		public void UpdateDataSource(object state)
		{
			EventInfo eventInfo = state as EventInfo;
			if(eventInfo != null)
			{
				eventInfo.Meals.Clear();
				foreach(object o in lbxMeals.Items)
				{
					eventInfo.Meals.Add( o as MealInfo);
				}
				eventInfo.IsModified = true;
			}
		}
        public string HelpMessage
        { get { return "Enter the different kinds of main courses that will be offered at your event, along with an optional description for each one.\r\n\r\nThis information can be used later to allow your guests to specify their preference when RSVPing, thus allowing you and your caterer to plan better.\r\n\r\nSome common meal names include Beef, Chicken, Salmon, etc.\r\n\r\nThe description can include more information. For example, the description for a Chicken dish can be something like:\r\n\r\n   Grilled Chicken\r\n   Mashed Potatoes\r\n   Green Salad"; }
        }
		
		
		#endregion Iterface Methods
		
		#region Event Handlers And Validation
		
		private void lbxMeals_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The description label shows the meal that is selected now; the buttons below follow
			// whether anything is selected.
			MealInfo meal =  lbxMeals.SelectedItem as MealInfo;
			if(meal != null)
			{
				lbMealInfo.Text = meal.Description;
			}
			// Delete and Modify work on SelectedItem, so they are enabled only while a MealInfo is
			// selected.
			btnDeleteMeal.Enabled = (meal != null);
			btnModifyMeal.Enabled = (meal != null);
		}		
		private void btnAddMeal_Click(object sender, System.EventArgs e)
		{
			PropertiesDialog dlg = new PropertiesDialog();
			dlg.Text = "Add New Meal";
			NameDescPanel nameDesc = new NameDescPanel();
			nameDesc.Title = "Add New Meal";
			dlg.SetContentPanel(nameDesc);
			// Validate is handed to the dialog so a blank meal name can be flagged with a message
			// and a focus target.
			dlg.ValidationMethod = new ValidationDelegate(Validate);
			dlg.HelpText = "Some common meal names include Beef, Chicken, Salmon, etc.\r\n\r\nThe description can include more information. For example, the description for a Chicken dish can be something like:\r\n\r\n   Grilled Chicken\r\n   Mashed Potatoes\r\n   Green Salad";
			dlg.SetSize();
			dlg.StartPosition = FormStartPosition.CenterParent;
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				string name = nameDesc.NameTextBox.Text;
				MealInfo meal  = new MealInfo(name);
				meal.Description = nameDesc.DescriptionTextBox.Text;

				// Selecting the new meal raises SelectedIndexChanged, which fills the description
				// label and enables Modify and Delete.
				lbxMeals.Items.Add(meal);
					lbxMeals.SelectedItem = meal;
				if(lbxMeals.Items.Count > 0)
					lbxMeals.Focus();
			}
		}	
		/// <summary>
		/// Only input from a NameDescPanel is checked, and only an exactly empty name fails; a name
		/// of spaces passes, and any other control is accepted without change.
		/// </summary>
		public void Validate(object sender, ValidationEventArgs vea)
		{
			NameDescPanel pnl = vea.UserInputControl as NameDescPanel;
			if (pnl != null)
			{
				if(pnl.NameTextBox.Text == "")
				{
					vea.IsValid = false;
					vea.ErrorMessage = "Please enter a valid Meal Name into the text field.\r\n\r\nSome common meal names include Beef, Chicken, Salmon, etc.\r\n\r\nIf you do not wish to add a new meal option at this time, click the Cancel button.";
					vea.ControlToFocus = pnl.NameTextBox;
				}
			}
		}
		/// <summary>
		/// Also wired to the list box's DoubleClick, so a double-click on a meal opens this editor
		/// too.
		/// </summary>
		private void btnModifyMeal_Click(object sender, System.EventArgs e)
		{
			MealInfo meal =  lbxMeals.SelectedItem as MealInfo;
			if(meal != null)
			{
				PropertiesDialog dlg = new PropertiesDialog();
				dlg.Text = "Modify Meal";
				NameDescPanel nameDesc = new NameDescPanel();
				nameDesc.Title = "Modify Meal";
				dlg.SetContentPanel(nameDesc);
				dlg.ValidationMethod = new ValidationDelegate(Validate);
				nameDesc.NameTextBox.Text = meal.Name;
				nameDesc.DescriptionTextBox.Text = meal.Description;
				dlg.HelpText = "Some common meal names include Beef, Chicken, Salmon, etc.\r\n\r\nThe description can include more information. For example, the description for a Chicken dish can be something like:\r\n\r\n   Grilled Chicken\r\n   Mashed Potatoes\r\n   Green Salad";
				dlg.SetSize();
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					meal.Name = nameDesc.NameTextBox.Text;
					meal.Description = nameDesc.DescriptionTextBox.Text;
					// The same object is removed and put back at its index so the list box redraws
					// the changed Name. It would not pick up a change to the property on its own.
					int modifiedItemIndex = lbxMeals.SelectedIndex;
					lbxMeals.Items.RemoveAt(modifiedItemIndex);
					lbxMeals.Items.Insert(modifiedItemIndex, meal);
					lbxMeals.SelectedItem = meal;
				}
				if(lbxMeals.Items.Count > 0)
					lbxMeals.Focus();
			}
		}
	
		private void btnDeleteMeal_Click(object sender, System.EventArgs e)
		{
			MealInfo meal =  lbxMeals.SelectedItem as MealInfo;
			if(meal != null)
			{
				if(MessageBox.Show(
					string.Format("Are you sure that you want to Delete Meal '{0}'?", meal.Name), 
					"Delete Meal?", 
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// After removing the item, the code selects the one that moved into its slot,
					// or the first item if the last one was deleted. For example, with 3 items,
					// deleting index 2 leaves Count 2; 2 <= 1 is false, so index 0 is selected.
					// Deleting index 0 selects the item that was at index 1.
					int deletedItemIndex = lbxMeals.SelectedIndex;
					lbxMeals.Items.RemoveAt(deletedItemIndex);
					lbMealInfo.Text = "";
					if(deletedItemIndex <= (lbxMeals.Items.Count - 1))
						lbxMeals.SelectedIndex = deletedItemIndex ;
					else
						if(lbxMeals.Items.Count > 0)
							lbxMeals.SelectedIndex = 0;
				}
				if(lbxMeals.Items.Count > 0)
					lbxMeals.Focus();
			}
		}
		#endregion Event Handlers
	}
}
