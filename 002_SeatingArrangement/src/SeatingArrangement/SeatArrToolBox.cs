/*
 * Builds the application's toolbox strip in code. Each ToolBoxButton is tagged with a ToolBoxTools
 * value and set to a fixed size with an unscaled icon: 56x56 for mode and action buttons, 28x28
 * for the smaller ones that stack in pairs. The constructor creates every item, adds them in
 * display order with AddRange, and then registers the zoom and mode groups through
 * AddMutuallyExclusiveGroup. A Layout handler pins the strip's height, and that height decides
 * where the top-down flow wraps into a new column. UpdateUI later syncs the four mode buttons and
 * the zoom group to a SeatingArrangementMode. Read-only properties give other code access to
 * selected buttons.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeatingArrangement
{
	/// <summary>
	/// Derives from ToolBoxBase, which supplies the ToolStrip, AddRange, AddMutuallyExclusiveGroup,
	/// OnToolBoxClicked and the ToolBoxClicked event used here.
	/// </summary>
	public class SeatArrToolBox : ToolBoxBase
	{
		

		#region Initializing The Controls
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		public SeatArrToolBox()
		{
			InitializeComponent();
			// Zero padding and the custom renderer are set before any items are added; only the
			// margins set below space the buttons.
			ToolStrip.Padding = new Padding(0);
			ToolStrip.Renderer = new ToolStripCustomRenderer();
			// Initialize The buttons with Tooltips and icons
			Padding margin = new Padding(2);
			// With Flow layout, LayoutSettings is a FlowLayoutSettings. TopDown makes items stack
			// downward and wrap into a new column when the height runs out. At the height of 64
			// set in the Layout handler, one 56-pixel button with 2+2 margin (60) fills a column.
			// Two 28-pixel buttons with margins 2,2,2,1 and 2,0,2,2 take 31+30 = 61, so they share
			// a column.
			ToolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
			FlowLayoutSettings flow = ToolStrip.LayoutSettings as FlowLayoutSettings;
			flow.FlowDirection = FlowDirection.TopDown;

			#region Initalize Mode Buttons and Group

			// AutoSize is turned off so the fixed 56x56 Size holds. ImageScaling None draws the
			// 48-pixel icon at its own size inside the button. Task Manager alone has CheckOnClick
			// set to false here.
			tbbTaskManager = new ToolBoxButton(ToolBoxTools.TaskManager);
			tbbTaskManager.AutoSize = false; 
			tbbTaskManager.Size = new  Size(56, 56);
			tbbTaskManager.Image = Resources.IconTaskManager48; 
			tbbTaskManager.ToolTipText = "Task Manager"; 
			tbbTaskManager.ImageScaling = ToolStripItemImageScaling.None; 
			tbbTaskManager.CheckOnClick = false; 
			tbbTaskManager.Margin  = margin;

			tbbDesignFloor = new ToolBoxButton(ToolBoxTools.DesignFloorPlan);
			tbbDesignFloor.AutoSize = false; 
			tbbDesignFloor.Size = new  Size(56, 56);
			tbbDesignFloor.Image = Resources.IconFloorPlan48; 
			tbbDesignFloor.ToolTipText = "Design Floor Plan"; 
			tbbDesignFloor.ImageScaling = ToolStripItemImageScaling.None; 
			tbbDesignFloor.Margin  = margin; 

			tbbAssignSeating = new ToolBoxButton(ToolBoxTools.AssignSeating);
			tbbAssignSeating.AutoSize = false; 
			tbbAssignSeating.Size = new  Size(56, 56);
			tbbAssignSeating.Image = Resources.IconSeatGuests48; 
			tbbAssignSeating.ToolTipText = "Assign Seating"; 
			tbbAssignSeating.ImageScaling = ToolStripItemImageScaling.None; 
			tbbAssignSeating.Margin  = margin;

			tbbEditGuests = new ToolBoxButton(ToolBoxTools.EditGuests);
			tbbEditGuests.AutoSize = false; 
			tbbEditGuests.Size = new  Size(56, 56);
			tbbEditGuests.Image = Resources.IconManageGuests48; 
			tbbEditGuests.ToolTipText = "Edit Guest List"; 
			tbbEditGuests.ImageScaling = ToolStripItemImageScaling.None; 
			tbbEditGuests.Margin  = margin; 

			tbbReports = new ToolBoxButton(ToolBoxTools.Reports);
			tbbReports.AutoSize = false; 
			tbbReports.Size = new  Size(56, 56);
			tbbReports.Image = Resources.IconGuestReport48; 
			tbbReports.ToolTipText = "View Guest Report"; 
			tbbReports.ImageScaling = ToolStripItemImageScaling.None; 
			tbbReports.Margin  = margin;
			
			#endregion

			#region Initiaize File Buttons

			tbbSaveFile = new ToolBoxButton(ToolBoxTools.SaveToFile);
			tbbSaveFile.AutoSize = false; 
			tbbSaveFile.Size = new  Size(56, 56);
			tbbSaveFile.Image = Resources.IconSave48; 
			tbbSaveFile.ToolTipText = "Save To File"; 
			tbbSaveFile.ImageScaling = ToolStripItemImageScaling.None; 
			tbbSaveFile.Margin  = margin;
			#endregion

			#region Initiaize Guest Properties Buttons

			// These four buttons are kept only in local variables, so no field or property here
			// refers to them once AddRange has put them on the strip.
			ToolBoxButton tbbPropertiesEvent = new ToolBoxButton(ToolBoxTools.PropertiesEvent);
			tbbPropertiesEvent.AutoSize = false; 
			tbbPropertiesEvent.Size = new  Size(28, 28);
			tbbPropertiesEvent.ToolTipText = "Edit Event Info"; 
			tbbPropertiesEvent.Image = Resources.IconEventProps24; 
			tbbPropertiesEvent.ImageScaling = ToolStripItemImageScaling.None; 
			// The upper button of each pair has a bottom margin of 1 and the lower one a top
			// margin of 0, which keeps the pair within the 64-pixel height.
			tbbPropertiesEvent.Margin  = new Padding(2,2,2,1);
			
			ToolBoxButton tbbPropertiesHost = new ToolBoxButton(ToolBoxTools.PropertiesHost);
			tbbPropertiesHost.AutoSize = false; 
			tbbPropertiesHost.Size = new  Size(28, 28);
			tbbPropertiesHost.ToolTipText = "Edit Host and RSVP Info"; 
			tbbPropertiesHost.Image = Resources.IconHostProps24; 
			tbbPropertiesHost.ImageScaling = ToolStripItemImageScaling.None; 
			tbbPropertiesHost.Margin  = new Padding(2,0,2,2);

			ToolBoxButton tbbPropertiesMeals = new ToolBoxButton(ToolBoxTools.PropertiesMeals);
			tbbPropertiesMeals.AutoSize = false; 
			tbbPropertiesMeals.Size = new  Size(28, 28);
			tbbPropertiesMeals.ToolTipText = "Edit Meal Options"; 
			tbbPropertiesMeals.Image =  Resources.IconMealProps24; 
			tbbPropertiesMeals.ImageScaling = ToolStripItemImageScaling.None; 
			tbbPropertiesMeals.Margin  = new Padding(2,2,2,1);
			
			ToolBoxButton tbbPropertiesFloor = new ToolBoxButton(ToolBoxTools.PropertiesFloor);
			tbbPropertiesFloor.AutoSize = false; 
			tbbPropertiesFloor.Size = new  Size(28, 28);
			tbbPropertiesFloor.ToolTipText = "Edit Floor Plan Settings"; 
			tbbPropertiesFloor.Image = Resources.IconFloorProps24; 
			tbbPropertiesFloor.ImageScaling = ToolStripItemImageScaling.None; 
			tbbPropertiesFloor.Margin  = new Padding(2,0,2,2);
			#endregion

			#region Initialize Online Find Vendor Buttons
			// No Margin is set for the three online buttons, so they keep the default
			// ToolStripButton margin rather than the 2-pixel margin of the other large buttons.
			ToolBoxButton tbbOnlineFindVendors = new ToolBoxButton(ToolBoxTools.OnlineFindVendors);
			tbbOnlineFindVendors.AutoSize = false; 
			tbbOnlineFindVendors.Size = new  Size(56, 56);
			tbbOnlineFindVendors.ToolTipText = "Find Vendors Online"; 
			tbbOnlineFindVendors.Image = Resources.IconWebVendors48; 
			tbbOnlineFindVendors.ImageScaling = ToolStripItemImageScaling.None; 

			ToolBoxButton tbbOnlineBridalShows = new ToolBoxButton(ToolBoxTools.OnlineBridalShows);
			tbbOnlineBridalShows.AutoSize = false; 
			tbbOnlineBridalShows.Size = new  Size(56, 56);
			tbbOnlineBridalShows.ToolTipText = "Online Bridal Shows"; 
			tbbOnlineBridalShows.Image = Resources.IconWebBridalShows48;
			tbbOnlineBridalShows.ImageScaling = ToolStripItemImageScaling.None; 

			ToolBoxButton tbbSpecialOffers = new ToolBoxButton(ToolBoxTools.ShowSpecialOffers);
			tbbSpecialOffers.AutoSize = false; 
			tbbSpecialOffers.Size = new  Size(56, 56);
			tbbSpecialOffers.ToolTipText = "Show Special Offers"; 
			tbbSpecialOffers.Image = Resources.IconSpecialOffers48; 
			tbbSpecialOffers.ImageScaling = ToolStripItemImageScaling.None; 
			#endregion

			#region Initialize Zoom Buttons

			// The zoom buttons are internal fields, so other code in the assembly can reach them
			// directly; they stack in two pairs like the property buttons.
			tbbZoomIn = new ToolBoxButton(ToolBoxTools.ZoomIn);
			tbbZoomIn.Image = Resources.IconZoomIn;
			tbbZoomIn.ToolTipText = "Zoom In";
			tbbZoomIn.Margin = new Padding(2,2,2,1);
			tbbZoomIn.ImageScaling = ToolStripItemImageScaling.None; 
			tbbZoomIn.AutoSize = false; 
			tbbZoomIn.Size = new  Size(28, 28);
			 
			tbbZoomOut = new ToolBoxButton(ToolBoxTools.ZoomOut);
			tbbZoomOut.Image = Resources.IconZoomOut;
			tbbZoomOut.ToolTipText = "Zoom Out";
			tbbZoomOut.Margin = new Padding(2,2,2,1);
			tbbZoomOut.ImageScaling = ToolStripItemImageScaling.None; 
			tbbZoomOut.AutoSize = false; 
			tbbZoomOut.Size = new  Size(28, 28);

			tbbZoom100 = new ToolBoxButton(ToolBoxTools.Zoom100);
			tbbZoom100.Image = Resources.IconZoom100;
			tbbZoom100.ToolTipText = "Zoom 100%";
			tbbZoom100.Margin = new Padding(2,0,2,2);
			tbbZoom100.ImageScaling = ToolStripItemImageScaling.None; 
			tbbZoom100.AutoSize = false; 
			tbbZoom100.Size = new  Size(28, 28);

			tbbZoomFit = new ToolBoxButton(ToolBoxTools.ZoomFit);
			tbbZoomFit.Image = Resources.IconZoomFit;
			tbbZoomFit.ToolTipText = "Zoom To Fit";
			tbbZoomFit.Margin = new Padding(2,0,2,2);
			tbbZoomFit.ImageScaling = ToolStripItemImageScaling.None; 
			tbbZoomFit.AutoSize = false; 
			tbbZoomFit.Size = new  Size(28, 28);

			#endregion

			#region Initialize Seperators

			// AutoSize must be off for the 60-pixel Height to apply. At that height each separator
			// takes up nearly a whole column, so it stands alone between groups.
			tss1 = new ToolStripSeparator();
			tss1.AutoSize = false;
			tss1.Height = 60;
			
			tss2 = new ToolStripSeparator();
			tss2.AutoSize = false;
			tss2.Height = 60;
			
			tss3 = new ToolStripSeparator();
			tss3.AutoSize = false;
			tss3.Height = 60;
		    
			tss4 = new ToolStripSeparator();
			tss4.AutoSize = false;
			tss4.Height = 60;
			
			tssZoom = new ToolStripSeparator();
			tssZoom.AutoSize = false;
			tssZoom.Height = 60;

			#endregion

			#region Initialize Guest Party Buttons

			ToolBoxButton tbbAddGuestParty = new ToolBoxButton(ToolBoxTools.AddGuestParty);
			tbbAddGuestParty.Image = Resources.IconAddGuests;
			tbbAddGuestParty.ToolTipText = "Add New Guests";
			tbbAddGuestParty.ImageScaling = ToolStripItemImageScaling.None; 
			tbbAddGuestParty.AutoSize = false; 
			tbbAddGuestParty.Size = new  Size(28, 28);
			tbbAddGuestParty.Margin = new Padding(2,2,2,1);

			// Delete Guests starts disabled; the ToolBoxButtonDeleteGuestParty property exposes it
			// so its state can be changed from outside.
			tbbDeleteGuestParty = new ToolBoxButton(ToolBoxTools.DeleteGuestParty);
			tbbDeleteGuestParty.Image = Resources.IconDeleteGuests;
			tbbDeleteGuestParty.ToolTipText = "Delete Guests";
			tbbDeleteGuestParty.ImageScaling = ToolStripItemImageScaling.None; 
			tbbDeleteGuestParty.AutoSize = false; 
			tbbDeleteGuestParty.Size = new  Size(28, 28);
			tbbDeleteGuestParty.Margin = new Padding(2,0,2,2);
			tbbDeleteGuestParty.Enabled = false;

			#endregion


			// The array order is the display order of the flowed columns, from the Task Manager
			// button through the online buttons.
			AddRange(new ToolStripItem[]{
										tbbTaskManager, 
										tss1,
										tbbPropertiesEvent, 
										tbbPropertiesHost,
										tbbPropertiesMeals, 
										tbbPropertiesFloor, 
										tss2, 
										tbbDesignFloor,  
										tbbEditGuests, 
										tbbAssignSeating,
							            tbbReports, 
										tbbAddGuestParty,
										tbbDeleteGuestParty,
										tss3, 
										tbbSaveFile , 
										tssZoom,
										tbbZoomIn, 
										tbbZoom100,
										tbbZoomOut, 
										tbbZoomFit,
										tss4,
										tbbSpecialOffers,
										tbbOnlineFindVendors, 								
										tbbOnlineBridalShows, 
										}
						);

			#region Add Toolbox Groups

			// Initialie Mode Buttons and Toolbox Group
			
			tbbGroupZoom = new ToolBoxButtonGroup(this, ToolBoxTools.MaskZoom);
			// The groups are created after AddRange, so the buttons are already on the strip when
			// each group is built from its ToolBoxTools value.
			AddMutuallyExclusiveGroup(tbbGroupZoom);
			
			tbbGroupMode = new ToolBoxButtonGroup(this, ToolBoxTools.GroupExclusiveMode);
			AddMutuallyExclusiveGroup(tbbGroupMode);
			
			#endregion 
			ToolBoxClicked += new ToolBoxToolClickedDelegate(this_ToolBoxClicked);
			Layout += new LayoutEventHandler(SeatArrToolBox_Layout);
		}

		

		private void this_ToolBoxClicked(object source, ToolBoxToolClickedEventArgs e)
		{
		
		}
		/// <summary>
		/// Runs on every layout pass and forces the height back to 64, overriding the 60 set in
		/// InitializeComponent; the column wrapping described above depends on this value.
		/// </summary>
		private void SeatArrToolBox_Layout(object sender, LayoutEventArgs e)
		{
			this.Height = 64;
		}
		
		#endregion
	
		
		#region Event Handlers For Clicking On Buttons & Toolbar

		/// <summary>
		/// Only forwards to the base class; this is the place to add handling that must run for
		/// every toolbox click.
		/// </summary>
		protected override void OnToolBoxClicked(ToolStripButton tsb)
		{
			base.OnToolBoxClicked(tsb);
		}
		#endregion

		/// <summary>
		/// Zoom is enabled only in AssignSeating and DesignFloorPlan. The switch then checks at
		/// most one of the four mode buttons, and any other mode clears all four. For example,
		/// EditGuests disables zoom and checks only EditGuestsButton. Each button is invalidated so
		/// it repaints in its new checked state.
		/// </summary>
		public void UpdateUI( SeatingArrangementMode mode)
		{
			//Seach For Zoomed Mode
			ToolBoxButtonGroupZoom.SetEnabled((mode == SeatingArrangementMode.AssignSeating ||
				 mode == SeatingArrangementMode.DesignFloorPlan) );
			switch (mode)
			{
				case SeatingArrangementMode.AssignSeating:
					AssignSeatingButton.Checked = true;
					DesignFloorButton.Checked = false;
					EditGuestsButton.Checked = false;
					ReportsButton.Checked = false;
					break;
				case SeatingArrangementMode.DesignFloorPlan:
					AssignSeatingButton.Checked = false;
					DesignFloorButton.Checked = true;
					EditGuestsButton.Checked = false;
					ReportsButton.Checked = false;
					break;
				case SeatingArrangementMode.EditGuests:
					AssignSeatingButton.Checked = false;
					DesignFloorButton.Checked = false;
					EditGuestsButton.Checked = true;
					ReportsButton.Checked = false;
					break;
				case SeatingArrangementMode.ReportGuestList:
					AssignSeatingButton.Checked = false;
					DesignFloorButton.Checked = false;
					EditGuestsButton.Checked = false;
					ReportsButton.Checked = true;
					break;
				default:
					AssignSeatingButton.Checked = false;
					DesignFloorButton.Checked = false;
					EditGuestsButton.Checked = false;
					ReportsButton.Checked = false;
					break;
			}
			AssignSeatingButton.Invalidate();
			DesignFloorButton.Invalidate();
			EditGuestsButton.Invalidate();
			ReportsButton.Invalidate();
		}

		#region Property Accessors

		/// <summary>
		/// The zoom group is exposed so UpdateUI and other callers can enable or disable the zoom
		/// buttons together.
		/// </summary>
		public ToolBoxButtonGroup ToolBoxButtonGroupZoom
		{
			get { return tbbGroupZoom; }
		}

		public ToolStripSeparator SeperatorZoom
		{
			get { return tssZoom; }
		}

		public ToolBoxButton TaskManager
		{
			get { return tbbTaskManager; }
		}

		public ToolBoxButton AssignSeatingButton
		{
			get { return tbbAssignSeating; }
		}

		public ToolBoxButton DesignFloorButton
		{
			get { return tbbDesignFloor; }
		}

		public ToolBoxButton EditGuestsButton
		{
			get { return tbbEditGuests; }
		}

		public ToolBoxButton ReportsButton
		{
			get { return tbbReports; }
		}

		/// <summary>
		/// Gives outside code access to the Delete Guests button, which is the only button created
		/// disabled.
		/// </summary>
		public ToolBoxButton ToolBoxButtonDeleteGuestParty
		{
			get { return tbbDeleteGuestParty; }
		}
		#endregion

		#region IDispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SeatArrToolBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "SeatArrToolBox";
			this.Size = new System.Drawing.Size(570, 60);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Private Properties
		/// <summary>
		/// Only buttons that other members of this class use are kept in fields; the rest exist
		/// only as items on the strip.
		/// </summary>
		private ToolBoxButton tbbTaskManager;
		private ToolBoxButton tbbDesignFloor;
		private ToolBoxButton tbbAssignSeating;
		private ToolBoxButton tbbEditGuests;
		private ToolBoxButton tbbReports;
		private ToolBoxButton tbbSaveFile;
		private ToolBoxButton tbbLoadFile;
		private ToolBoxButton tbbPrintPreview;
		/// <summary>
		/// Internal rather than private, unlike the other button fields, so the zoom buttons can be
		/// used elsewhere in the assembly.
		/// </summary>
		internal ToolBoxButton tbbZoomIn;
		internal ToolBoxButton tbbZoomOut;
		internal ToolBoxButton tbbZoom100;
		internal ToolBoxButton tbbZoomFit;
		private ToolBoxButton tbbDeleteGuestParty;

		/// <summary>
		/// Both groups are registered with the base class in the constructor; the zoom group is
		/// also returned by ToolBoxButtonGroupZoom.
		/// </summary>
		private ToolBoxButtonGroup tbbGroupMode;
		private ToolBoxButtonGroup tbbGroupZoom;
	    
		/// <summary>
		/// All five separators are created with AutoSize off and a height of 60.
		/// </summary>
		private ToolStripSeparator tss1;
		private ToolStripSeparator tss2;
		private ToolStripSeparator tss3;
		private ToolStripSeparator tss4;
		private ToolStripSeparator tssZoom;
		#endregion

		#endregion
	}
}
