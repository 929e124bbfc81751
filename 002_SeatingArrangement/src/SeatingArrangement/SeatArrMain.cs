/*
 * Main window of a wedding seating planner: it keeps one EventInfo, loaded from and saved to an
 * XML file in the user's Events folder, and shows it through four views stacked in the right half
 * of a split container (guest grid, floor designer, HTML report and welcome page) while the left
 * half holds a collapsible task bar. Menu items, toolbox buttons and task bar commands all lead
 * into the same private helpers for mode changes, property dialogs, print previews, import/export
 * and save/load. Assigning the EventInfo property is the single path by which a loaded or new
 * event reaches the screen: it rewires the floor plan, rebuilds the floor designer and refreshes
 * every view. The Mode property decides which view is visible, and unsaved state is the
 * combination of four modified flags that the closing handler checks before it stores window and
 * mode settings. A timer and the activation dialog work together to remind unregistered users at
 * fixed intervals.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace SeatingArrangement {
   public class SeatArrMain : System.Windows.Forms.Form {
      /// <summary>
      /// Raised by the Mode setter after the views have been swapped and laid out, and before the
      /// task bar and toolbox refresh their own state.
      /// </summary>
      public event EventHandler ModeChanged;

      #region SeatArrMain Variables
      public const string PRODUCT_NAME = "Seating Arrangement for Weddings";

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.StatusBar sbStatus;
      /// <summary>
      /// First status panel, so SetStatusBarMessage writes here too; floorPlan_MouseMoved
      /// overwrites it with floor coordinates on every mouse move.
      /// </summary>
      private System.Windows.Forms.StatusBarPanel sbpMousePosition;
      private System.Windows.Forms.Panel pnlMain;
      /// <summary>
      /// Shows the bounding rectangle of the current floor selection, set by
      /// floorPlan_SelectionChanged.
      /// </summary>
      private System.Windows.Forms.StatusBarPanel sbpSelectedBounds;
      private System.Windows.Forms.SplitContainer splitContainer1;
      /// <summary>
      /// Assigned to splitContainer1.Panel2 in the constructor; every main view is added to it and
      /// only their Visible flags change between modes.
      /// </summary>
      private System.Windows.Forms.SplitterPanel primaryGuiPanel;
      /// <summary>
      /// Lives in Panel1 of the split container; hiding it collapses that panel rather than hiding
      /// the control.
      /// </summary>
      private SeatArrTaskBar taskBar;
      private SeatArrToolBox toolBox;
      /// <summary>
      /// Created with the components container and enabled by the designer, so it ticks from
      /// start-up; its ticks drive the activation reminder in timer1_Tick.
      /// </summary>
      private System.Windows.Forms.Timer timer1;
      /// <summary>
      /// True when the loaded file name is sample.xml; updateMenuItemTextLoadSampleFile sets it,
      /// and the Load Sample File handler reads it to decide between loading and unloading the
      /// sample.
      /// </summary>
      private bool isSampleFile;
      /// <summary>
      /// Copied from SoftwareUpdateChecker when the start-up check reports a new version.
      /// </summary>
      private bool isUpdateAvailable;
      private AdRotatorStrip toolStripAd1;
      /// <summary>
      /// Created at the end of the constructor and kept hidden until Special Offers is chosen from
      /// the menu or the toolbox.
      /// </summary>
      private SponsorPanel sponsorPanel;
      /// <summary>
      /// Built from RegistrationFilePath; the Shown handler and the timer ask it whether the
      /// software is registered and whether its dialog is already open.
      /// </summary>
      private ActivateSoftware activator;
      private System.Windows.Forms.MenuStrip menuStrip1;
      private System.Windows.Forms.ToolStripMenuItem mmiFile;
      private System.Windows.Forms.ToolStripMenuItem mmiFileNew;
      private System.Windows.Forms.ToolStripMenuItem mmiFileOpen;
      private System.Windows.Forms.ToolStripMenuItem mmiFileSave;
      private System.Windows.Forms.ToolStripMenuItem mmiFileSaveAs;
      private System.Windows.Forms.ToolStripMenuItem mmiFileRevert;
      private System.Windows.Forms.ToolStripMenuItem mmiFileLoadSampleFile;
      private System.Windows.Forms.ToolStripMenuItem mmiFileImport;
      private System.Windows.Forms.ToolStripMenuItem mmiFileImportGuestList;
      private System.Windows.Forms.ToolStripMenuItem mmiFileImportFloorPlan;
      private System.Windows.Forms.ToolStripMenuItem mmiFileExport;
      private System.Windows.Forms.ToolStripMenuItem mmiFileExportGuestList;
      private System.Windows.Forms.ToolStripMenuItem mmiFileExportFloorPlan;
      private System.Windows.Forms.ToolStripMenuItem mmiFileExportFloorPlanToData;
      private System.Windows.Forms.ToolStripMenuItem mmiFileExportFloorPlanToImage;
      private System.Windows.Forms.ToolStripMenuItem mmiFileImportFloorPlanData;
      private System.Windows.Forms.ToolStripMenuItem mmiFileImportFloorPlanBackgroundImage;
      private System.Windows.Forms.ToolStripMenuItem mmiFilePrint;
      private System.Windows.Forms.ToolStripMenuItem mmiFilePrintPreview;
      private System.Windows.Forms.ToolStripMenuItem mmiFileExit;
      private System.Windows.Forms.ToolStripMenuItem mmiEdit;
      private System.Windows.Forms.ToolStripMenuItem mmiEditUndo;
      private System.Windows.Forms.ToolStripMenuItem mmiEditRedo;
      private System.Windows.Forms.ToolStripMenuItem mmiEditCut;
      private System.Windows.Forms.ToolStripMenuItem mmiEditCopy;
      private System.Windows.Forms.ToolStripMenuItem mmiEditPaste;
      private System.Windows.Forms.ToolStripMenuItem mmiEditSelectAll;
      private System.Windows.Forms.ToolStripMenuItem mmiEditEventInfo;
      private System.Windows.Forms.ToolStripMenuItem mmiEditHostRsvpInfo;
      private System.Windows.Forms.ToolStripMenuItem mmiEditMealOptions;
      private System.Windows.Forms.ToolStripMenuItem mmiEditFloorPlan;
      private System.Windows.Forms.ToolStripMenuItem mmiTools;
      private System.Windows.Forms.ToolStripMenuItem mmiToolsCustomize;
      private System.Windows.Forms.ToolStripMenuItem mmiToolsOptions;
      private System.Windows.Forms.ToolStripMenuItem mmiToolsAddNewGuests;
      private System.Windows.Forms.ToolStripMenuItem mmiToolsRemoveBackgroundImage;
      private System.Windows.Forms.ToolStripMenuItem mmiToolsRenumberTables;
      private System.Windows.Forms.ToolStripMenuItem mmiToolsUnseatAllGuests;
      private System.Windows.Forms.ToolStripMenuItem mmiView;
      private System.Windows.Forms.ToolStripMenuItem mmiViewTaskManager;
      private System.Windows.Forms.ToolStripMenuItem mmiViewDesignFloorPlan;
      private System.Windows.Forms.ToolStripMenuItem mmiViewEditGuests;
      private System.Windows.Forms.ToolStripMenuItem mmiViewAssignSeating;
      private System.Windows.Forms.ToolStripMenuItem mmiViewGuestList;
      private System.Windows.Forms.ToolStripMenuItem mmiViewFloorPlanRulers;
      private System.Windows.Forms.ToolStripMenuItem mmiViewWelcomeScreen;
      private System.Windows.Forms.ToolStripMenuItem mmiPrint;
      private System.Windows.Forms.ToolStripMenuItem mmiPrintRsvpCards;
      private System.Windows.Forms.ToolStripMenuItem mmiPrintFloorPlan;
      private System.Windows.Forms.ToolStripMenuItem mmiPrintGuestList;
      private System.Windows.Forms.ToolStripMenuItem mmiPrintPlaceCards;
      private System.Windows.Forms.ToolStripMenuItem mmiPrintMailingLabels;
      private System.Windows.Forms.ToolStripMenuItem mmiHelp;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpContents;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpIndex;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpSearch;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpTechSupport;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpShowTipOfTheDay;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpFindVendors;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpOnlineBridalShows;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpCheckForUpdates;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpAbout;
      private System.Windows.Forms.ToolStripMenuItem mmiHelpRegisterSoftware;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator1;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator2;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator3;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator4;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator5;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator6;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator7;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator8;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator9;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator10;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator11;
      private System.Windows.Forms.ToolStripSeparator mmsiSeperator12;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator13;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator14;
      /// <summary>
      /// Its HelpNamespace is set to the help file in the constructor, and the designer code makes
      /// F1 on the form open that file's table of contents.
      /// </summary>
      private System.Windows.Forms.HelpProvider helpProvider1;
      private System.Windows.Forms.ToolStripMenuItem mmiViewSpecialOffers;
      private System.Windows.Forms.ToolStripSeparator mmsiSeparator15;

      /// <summary>
      /// The event being edited; set only through the EventInfo property so that event handlers and
      /// views stay in step with it.
      /// </summary>
      EventInfo         eventInfo = null;
      /// <summary>
      /// Recreated by createFloorDesigner each time FloorPlanInfo is assigned, so a reference kept
      /// elsewhere goes stale after a load or import.
      /// </summary>
      FloorDesigner     floorDesigner = null;
      /// <summary>
      /// One viewer serves both the guest list report (SetHtmlCode) and the welcome page (SetUrl).
      /// </summary>
      HtmlViewer        htmlReports = null;
      GuestPartiesGridView  guestPartiesGridView = null;

      /// <summary>
      /// Starts as None so that the constructor's first assignment of Welcome differs from it and
      /// the Mode setter runs its body and lays out the views.
      /// </summary>
      SeatingArrangementMode mode = SeatingArrangementMode.None;

      /// <summary>
      /// User-scoped settings; changes are written out by this_Closing and by a successful
      /// registration.
      /// </summary>
      SeatingArrangement.Properties.Settings settings = SeatingArrangement.Properties.Settings.Default;

      /// <summary>
      /// Number of timer ticks since start-up; timer1_Tick checks it modulo the reminder interval.
      /// </summary>
      int timerTicks = 0;
      /// <summary>
      /// Only the form's own flag; the IsModified property ORs it with the grid, event and floor
      /// plan flags.
      /// </summary>
      bool isModified = false;
      
      /// <summary>
      /// Put into report cells whose text would otherwise be empty, so the cell still holds
      /// content.
      /// </summary>
      const string NBSP = "&nbsp;";

      string onlineFindVendorsUrl = "http://www.partypop.com/list_categories.html";
      string onlineBridalShowsUrl = "http://www.onlinebridalshows.com/";
      /// <summary>
      /// The full version from DataStore is added as a query string value, so the support page is
      /// opened for the running version.
      /// </summary>
      string onlineHelpUrl = String.Format("http://www.planner-help.example/support.htm?version={0}", DataStore.VersionFull);
      string registerEventUrl = "http://data.planner-help.example/sa7/register_event/";
      /// <summary>
      /// A bare file name, not a path; it is given both to Help.ShowHelp and to the HelpProvider.
      /// </summary>
      string helpChmFile = "Seating Arrangement Help.chm";
      string helpFilename = "help.html";
      /// <summary>
      /// File name only, without folder: loadFromFile and saveToFile join it to
      /// SavedEventsFolderPath. The constructor replaces this initial value with the name stored in
      /// settings.
      /// </summary>
      string filename = "sample.xml";
      string helpFilePath;
      string gettingStartedFilePath;

      /// <summary>
      /// The timer's interval is not set, so it keeps the Windows Forms default of 100 ms, and 600
      /// ticks make one minute.
      /// </summary>
      int numTicksOneMinute = 600;

      string softwareRegisteredToName = String.Empty;
      string softwareRegisteredToEmail = String.Empty;
      Guid softwareRegisteredToGuid = Guid.Empty;

      bool isApplicationActive = true;
      #endregion
      #region SeatArrMain Constructor
      public SeatArrMain() {
         // Must run first: every control used below, including taskBar, toolBox and
         // splitContainer1, is created here.
         InitializeComponent();

         this.Text = "Seating Arrangement for Weddings " + DataStore.Version;

         // Runs before any load so that an event file moved from the old install folder is the one
         // found by the load below.
         this.addressBackwardCompatibilityIssues();

         this.helpFilePath          = Application.StartupPath + Path.DirectorySeparatorChar + "Help" + Path.DirectorySeparatorChar + this.helpFilename;
         this.gettingStartedFilePath = Application.StartupPath + Path.DirectorySeparatorChar + "Help" + Path.DirectorySeparatorChar + "welcome.html";

         // The panel and both views must exist before the first load, because the EventInfo setter
         // calls into the grid and the report viewer and createFloorDesigner adds the designer to
         // this panel.
         this.primaryGuiPanel       = this.splitContainer1.Panel2;
         this.guestPartiesGridView  = new GuestPartiesGridView();
         this.htmlReports   = new HtmlViewer();

         string machineId = DataStore.MachineID;

         // The file name used at the last session; loadFromFile resolves it inside the saved
         // events folder.
         this.filename = this.Settings.FileName;
         // A missing or unreadable file leaves no event at start: the default file is tried next,
         // and failing that the event starts new from the template.
         if( !this.loadFromFile() && this.filename != this.DefaultEventFileName ) {
            this.filename = this.DefaultEventFileName;
            this.loadFromFile();
         }
         if( this.eventInfo == null ) this.createNewEventFile();

         // Created after an event is in place, because updateRegisterSoftwareUI, called a few
         // lines below, reads the event's zip code and date.
         this.activator = new ActivateSoftware(SeatArrMain.RegistrationFilePath);

         this.guestPartiesGridView.Dock    = DockStyle.Fill;
         this.guestPartiesGridView.Visible = false;
         // Keeps the toolbox's delete button in step with the grid's row selection.
         this.guestPartiesGridView.SelectedRowChanged += new EventHandler( guestPartiesGridView_SelectedRowChanged );
         
         this.guestPartiesGridView.AddGuestsClicked    += new EventHandler( guestPartiesGridView_AddGuestsClicked );
         this.guestPartiesGridView.DeleteGuestsClicked += new EventHandler( guestPartiesGridView_DeleteGuestsClicked );
         // Added hidden; the Mode setter shows it only in EditGuests mode.
         this.primaryGuiPanel.Controls.Add( this.guestPartiesGridView );

         this.htmlReports.Dock    = DockStyle.Fill;
         this.htmlReports.Visible = false;
         this.primaryGuiPanel.Controls.Add( this.htmlReports );

         this.toolBox.ToolBoxClicked += new ToolBoxToolClickedDelegate( toolBox_ToolBoxClicked );
         ((ToolStripButton)toolBox.GetToolStripItem(ToolBoxTools.TaskManager)).Checked = true;
         ((ToolStripButton)toolBox.GetToolStripItem(ToolBoxTools.Reports)).Checked = true;
         
         // The Closing handler can cancel the close when the user cancels the save prompt or the
         // save fails.
         this.Closing += new System.ComponentModel.CancelEventHandler( this_Closing );
         this.Load    += new System.EventHandler( this_Load );
         this.Shown   += new System.EventHandler( this_Shown );
         this.helpProvider1.HelpNamespace = this.helpChmFile;

         // Both thread-modal handlers only write to the console.
         Application.EnterThreadModal += new EventHandler( Application_EnterThreadModal );
         Application.LeaveThreadModal += new EventHandler( Application_LeaveThreadModal );

         this.Activated += new EventHandler(this_Activated);
         this.Deactivate += new EventHandler(this_Deactivate);

         // Shows the welcome page; this_Load may switch afterwards to the mode saved at the last
         // session.
         this.Mode = SeatingArrangementMode.Welcome;
         // Lets the registration state, once saved, refresh the register menu item and task bar
         // entry.
         this.Settings.PropertyChanged += new PropertyChangedEventHandler( Settings_PropertyChanged );
         this.updateRegisterSoftwareUI();

         // Rulers start off, and the menu item that would turn them back on is hidden.
         mmiViewFloorPlanRulers.Visible = false;
         this.floorDesigner.IsShowRulers = false;

         // Added after the other views; showSponsorPanel calls BringToFront, so its place in the
         // Controls order does not matter.
         this.sponsorPanel = new SponsorPanel();
         this.sponsorPanel.Visible = false;
         primaryGuiPanel.Controls.Add( this.sponsorPanel );
      }

      /// <summary>
      /// Centres the panel in the main area at the moment it is shown, using integer division; for
      /// example a 590-pixel-wide area and a 400-pixel panel give Left = 95. Later resizes do not
      /// re-centre it.
      /// </summary>
      private void showSponsorPanel() {
         if( this.sponsorPanel != null ) {
            this.sponsorPanel.Left = (this.primaryGuiPanel.Width  - this.sponsorPanel.Width) / 2;
            this.sponsorPanel.Top  = (this.primaryGuiPanel.Height - this.sponsorPanel.Height) / 2;
            this.sponsorPanel.BringToFront();
            this.sponsorPanel.Visible = true;
         }
      }

      /// <summary>
      /// Only hides the panel, so showSponsorPanel can show the same instance again.
      /// </summary>
      private void hideSponsorPanel() {
         this.sponsorPanel.Visible = false;
      }

      /// <summary>
      /// The thread-modal and activation handlers below write to the console and change no state.
      /// </summary>
      private void Application_LeaveThreadModal( object sender, EventArgs e ) {
         Console.WriteLine("Application_LeaveThreadModal" );
      }

      private void Application_EnterThreadModal( object sender, EventArgs e ) {
         Console.WriteLine("Application_EnterThreadModal" );
      }

      private void this_Deactivate( object sender, EventArgs e ) {
         Console.WriteLine("SeatArr DeActivated" );
      }

      private void this_Activated( object sender, EventArgs e ) {
         Console.WriteLine("SeatArr Activated" );
      }

      /// <summary>
      /// Only the IsRegistered setting matters here; changes to any other setting are ignored.
      /// </summary>
      private void Settings_PropertyChanged( object sender, PropertyChangedEventArgs e ) {
         if( e.PropertyName == "IsRegistered" ) {
            this.updateRegisterSoftwareUI();
         }
      }

      #endregion SeatArrMain Constructor
      #region Dispose
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing ) {
         // components owns timer1, which was constructed with it, so disposing the container
         // releases the timer; views added to primaryGuiPanel are child controls and are disposed
         // through base.Dispose.
         if( disposing ) {
            if(components != null) {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }
      #endregion Dispose
      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeatArrMain));
          this.sbStatus = new System.Windows.Forms.StatusBar();
          this.sbpMousePosition = new System.Windows.Forms.StatusBarPanel();
          this.sbpSelectedBounds = new System.Windows.Forms.StatusBarPanel();
          this.pnlMain = new System.Windows.Forms.Panel();
          this.splitContainer1 = new System.Windows.Forms.SplitContainer();
          this.taskBar = new SeatingArrangement.SeatArrTaskBar();
          this.menuStrip1 = new System.Windows.Forms.MenuStrip();
          this.mmiFile = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileNew = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileOpen = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileSave = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator1 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiFileRevert = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileLoadSampleFile = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator2 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiFileImport = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileImportGuestList = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileImportFloorPlan = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileImportFloorPlanData = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileImportFloorPlanBackgroundImage = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileExport = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileExportGuestList = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileExportFloorPlan = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileExportFloorPlanToData = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFileExportFloorPlanToImage = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFilePrint = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator8 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiFileExit = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiEdit = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiEditEventInfo = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiEditHostRsvpInfo = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiEditMealOptions = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiEditFloorPlan = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator7 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiEditUndo = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiEditRedo = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator3 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiEditCut = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiEditCopy = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiEditPaste = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator4 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiView = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiViewTaskManager = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator6 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiViewDesignFloorPlan = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiViewEditGuests = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiViewAssignSeating = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiViewGuestList = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiViewWelcomeScreen = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiViewSpecialOffers = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeperator12 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiViewFloorPlanRulers = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiTools = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiToolsCustomize = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiToolsAddNewGuests = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator9 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiToolsRenumberTables = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator10 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiToolsUnseatAllGuests = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator15 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiToolsRemoveBackgroundImage = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiPrint = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiPrintMailingLabels = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiPrintRsvpCards = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiPrintFloorPlan = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiPrintGuestList = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiPrintPlaceCards = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiHelp = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiHelpContents = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiHelpIndex = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiHelpSearch = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator5 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiHelpTechSupport = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiHelpShowTipOfTheDay = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiHelpFindVendors = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiHelpOnlineBridalShows = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator11 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiHelpRegisterSoftware = new System.Windows.Forms.ToolStripMenuItem();
          this.mmiHelpCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
          this.mmsiSeparator13 = new System.Windows.Forms.ToolStripSeparator();
          this.mmiHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
          this.timer1 = new System.Windows.Forms.Timer(this.components);
          this.helpProvider1 = new System.Windows.Forms.HelpProvider();
          this.toolBox = new SeatingArrangement.SeatArrToolBox();
          this.toolStripAd1 = new SeatingArrangement.AdRotatorStrip();
          ((System.ComponentModel.ISupportInitialize)(this.sbpMousePosition)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.sbpSelectedBounds)).BeginInit();
          this.pnlMain.SuspendLayout();
          this.splitContainer1.Panel1.SuspendLayout();
          this.splitContainer1.SuspendLayout();
          this.menuStrip1.SuspendLayout();
          this.SuspendLayout();
          // 
          // sbStatus
          // 
          this.sbStatus.Location = new System.Drawing.Point(0, 564);
          this.sbStatus.Name = "sbStatus";
          this.sbStatus.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbpMousePosition,
            this.sbpSelectedBounds});
          this.sbStatus.ShowPanels = true;
          this.sbStatus.Size = new System.Drawing.Size(772, 22);
          this.sbStatus.TabIndex = 0;
          // 
          // sbpMousePosition
          // 
          this.sbpMousePosition.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
          this.sbpMousePosition.Name = "sbpMousePosition";
          this.sbpMousePosition.Width = 377;
          // 
          // sbpSelectedBounds
          // 
          this.sbpSelectedBounds.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
          this.sbpSelectedBounds.Name = "sbpSelectedBounds";
          this.sbpSelectedBounds.Width = 377;
          // 
          // pnlMain
          // 
          this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.pnlMain.BackColor = System.Drawing.Color.Red;
          this.pnlMain.Controls.Add(this.splitContainer1);
          this.pnlMain.Location = new System.Drawing.Point(0, 109);
          this.pnlMain.Name = "pnlMain";
          this.pnlMain.Size = new System.Drawing.Size(772, 455);
          this.pnlMain.TabIndex = 2;
          // 
          // splitContainer1
          // 
          this.splitContainer1.BackColor = System.Drawing.Color.MidnightBlue;
          this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
          this.splitContainer1.IsSplitterFixed = true;
          this.splitContainer1.Location = new System.Drawing.Point(0, 0);
          this.splitContainer1.Name = "splitContainer1";
          // 
          // splitContainer1.Panel1
          // 
          this.splitContainer1.Panel1.Controls.Add(this.taskBar);
          this.splitContainer1.Panel1MinSize = 16;
          this.splitContainer1.Size = new System.Drawing.Size(772, 455);
          this.splitContainer1.SplitterDistance = 180;
          this.splitContainer1.SplitterWidth = 2;
          this.splitContainer1.TabIndex = 0;
          // 
          // taskBar
          // 
          this.taskBar.Dock = System.Windows.Forms.DockStyle.Fill;
          this.taskBar.Location = new System.Drawing.Point(0, 0);
          this.taskBar.Margin = new System.Windows.Forms.Padding(5);
          this.taskBar.MinimumSize = new System.Drawing.Size(182, 200);
          this.taskBar.Name = "taskBar";
          this.taskBar.Size = new System.Drawing.Size(182, 455);
          this.taskBar.TabIndex = 0;
          this.taskBar.EmbededControlClicked += new SeatingArrangement.ControlClickDelegate(this.taskBar_EmbededControlClicked);
          // 
          // menuStrip1
          // 
          this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiFile,
            this.mmiEdit,
            this.mmiView,
            this.mmiTools,
            this.mmiPrint,
            this.mmiHelp});
          this.menuStrip1.Location = new System.Drawing.Point(0, 0);
          this.menuStrip1.Name = "menuStrip1";
          this.menuStrip1.Size = new System.Drawing.Size(772, 24);
          this.menuStrip1.TabIndex = 4;
          this.menuStrip1.Text = "menuStrip1";
          // 
          // mmiFile
          // 
          this.mmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiFileNew,
            this.mmiFileOpen,
            this.mmiFileSave,
            this.mmiFileSaveAs,
            this.mmsiSeparator1,
            this.mmiFileRevert,
            this.mmiFileLoadSampleFile,
            this.mmsiSeparator2,
            this.mmiFileImport,
            this.mmiFileExport,
            this.mmiFilePrint,
            this.mmiFilePrintPreview,
            this.mmsiSeparator8,
            this.mmiFileExit});
          this.mmiFile.Name = "mmiFile";
          this.mmiFile.Size = new System.Drawing.Size(35, 20);
          this.mmiFile.Text = "&File";
          // 
          // mmiFileNew
          // 
          this.mmiFileNew.Image = ((System.Drawing.Image)(resources.GetObject("mmiFileNew.Image")));
          this.mmiFileNew.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.mmiFileNew.Name = "mmiFileNew";
          this.mmiFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
          this.mmiFileNew.Size = new System.Drawing.Size(153, 22);
          this.mmiFileNew.Text = "&New";
          this.mmiFileNew.Click += new System.EventHandler(this.mmiFileNew_Click);
          // 
          // mmiFileOpen
          // 
          this.mmiFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("mmiFileOpen.Image")));
          this.mmiFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.mmiFileOpen.Name = "mmiFileOpen";
          this.mmiFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
          this.mmiFileOpen.Size = new System.Drawing.Size(153, 22);
          this.mmiFileOpen.Text = "&Open";
          this.mmiFileOpen.Visible = false;
          this.mmiFileOpen.Click += new System.EventHandler(this.mmiFileOpen_Click);
          // 
          // mmiFileSave
          // 
          this.mmiFileSave.Image = ((System.Drawing.Image)(resources.GetObject("mmiFileSave.Image")));
          this.mmiFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.mmiFileSave.Name = "mmiFileSave";
          this.mmiFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
          this.mmiFileSave.Size = new System.Drawing.Size(153, 22);
          this.mmiFileSave.Text = "&Save";
          this.mmiFileSave.Click += new System.EventHandler(this.mmiFileSave_Click);
          // 
          // mmiFileSaveAs
          // 
          this.mmiFileSaveAs.Name = "mmiFileSaveAs";
          this.mmiFileSaveAs.Size = new System.Drawing.Size(153, 22);
          this.mmiFileSaveAs.Text = "Save &As";
          this.mmiFileSaveAs.Visible = false;
          this.mmiFileSaveAs.Click += new System.EventHandler(this.mmiFileSaveAs_Click);
          // 
          // mmsiSeparator1
          // 
          this.mmsiSeparator1.Name = "mmsiSeparator1";
          this.mmsiSeparator1.Size = new System.Drawing.Size(150, 6);
          // 
          // mmiFileRevert
          // 
          this.mmiFileRevert.Name = "mmiFileRevert";
          this.mmiFileRevert.Size = new System.Drawing.Size(153, 22);
          this.mmiFileRevert.Text = "Revert";
          this.mmiFileRevert.Click += new System.EventHandler(this.mmiFileRevert_Click);
          // 
          // mmiFileLoadSampleFile
          // 
          this.mmiFileLoadSampleFile.Name = "mmiFileLoadSampleFile";
          this.mmiFileLoadSampleFile.Size = new System.Drawing.Size(153, 22);
          this.mmiFileLoadSampleFile.Text = "Load Sample File";
          this.mmiFileLoadSampleFile.Click += new System.EventHandler(this.mmiFileLoadSampleFile_Click);
          // 
          // mmsiSeparator2
          // 
          this.mmsiSeparator2.Name = "mmsiSeparator2";
          this.mmsiSeparator2.Size = new System.Drawing.Size(150, 6);
          // 
          // mmiFileImport
          // 
          this.mmiFileImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiFileImportGuestList,
            this.mmiFileImportFloorPlan});
          this.mmiFileImport.Name = "mmiFileImport";
          this.mmiFileImport.Size = new System.Drawing.Size(153, 22);
          this.mmiFileImport.Text = "Import";
          // 
          // mmiFileImportGuestList
          // 
          this.mmiFileImportGuestList.Name = "mmiFileImportGuestList";
          this.mmiFileImportGuestList.Size = new System.Drawing.Size(121, 22);
          this.mmiFileImportGuestList.Text = "Guest List";
          this.mmiFileImportGuestList.Click += new System.EventHandler(this.mmiFileImportGuestList_Click);
          // 
          // mmiFileImportFloorPlan
          // 
          this.mmiFileImportFloorPlan.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiFileImportFloorPlanData,
            this.mmiFileImportFloorPlanBackgroundImage});
          this.mmiFileImportFloorPlan.Name = "mmiFileImportFloorPlan";
          this.mmiFileImportFloorPlan.Size = new System.Drawing.Size(121, 22);
          this.mmiFileImportFloorPlan.Text = "Floor Plan";
          this.mmiFileImportFloorPlan.Click += new System.EventHandler(this.mmiFileImportFloorPlan_Click);
          // 
          // mmiFileImportFloorPlanData
          // 
          this.mmiFileImportFloorPlanData.Name = "mmiFileImportFloorPlanData";
          this.mmiFileImportFloorPlanData.Size = new System.Drawing.Size(163, 22);
          this.mmiFileImportFloorPlanData.Text = "From Data File";
          this.mmiFileImportFloorPlanData.Click += new System.EventHandler(this.mmiFileImportFloorPlanData_Click);
          // 
          // mmiFileImportFloorPlanBackgroundImage
          // 
          this.mmiFileImportFloorPlanBackgroundImage.Name = "mmiFileImportFloorPlanBackgroundImage";
          this.mmiFileImportFloorPlanBackgroundImage.Size = new System.Drawing.Size(163, 22);
          this.mmiFileImportFloorPlanBackgroundImage.Text = "Background Image";
          this.mmiFileImportFloorPlanBackgroundImage.Click += new System.EventHandler(this.mmiFileImportFloorPlanBackgroundImage_Click);
          // 
          // mmiFileExport
          // 
          this.mmiFileExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiFileExportGuestList,
            this.mmiFileExportFloorPlan});
          this.mmiFileExport.Name = "mmiFileExport";
          this.mmiFileExport.Size = new System.Drawing.Size(153, 22);
          this.mmiFileExport.Text = "Export";
          // 
          // mmiFileExportGuestList
          // 
          this.mmiFileExportGuestList.Name = "mmiFileExportGuestList";
          this.mmiFileExportGuestList.Size = new System.Drawing.Size(121, 22);
          this.mmiFileExportGuestList.Text = "Guest List";
          this.mmiFileExportGuestList.Click += new System.EventHandler(this.mmiFileExportGuestList_Click);
          // 
          // mmiFileExportFloorPlan
          // 
          this.mmiFileExportFloorPlan.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiFileExportFloorPlanToData,
            this.mmiFileExportFloorPlanToImage});
          this.mmiFileExportFloorPlan.Name = "mmiFileExportFloorPlan";
          this.mmiFileExportFloorPlan.Size = new System.Drawing.Size(121, 22);
          this.mmiFileExportFloorPlan.Text = "Floor Plan";
          this.mmiFileExportFloorPlan.Click += new System.EventHandler(this.mmiFileExportFloorPlan_Click);
          // 
          // mmiFileExportFloorPlanToData
          // 
          this.mmiFileExportFloorPlanToData.Name = "mmiFileExportFloorPlanToData";
          this.mmiFileExportFloorPlanToData.Size = new System.Drawing.Size(138, 22);
          this.mmiFileExportFloorPlanToData.Text = "To Data File";
          this.mmiFileExportFloorPlanToData.Click += new System.EventHandler(this.mmiFileExportFloorPlanToData_Click);
          // 
          // mmiFileExportFloorPlanToImage
          // 
          this.mmiFileExportFloorPlanToImage.Name = "mmiFileExportFloorPlanToImage";
          this.mmiFileExportFloorPlanToImage.Size = new System.Drawing.Size(138, 22);
          this.mmiFileExportFloorPlanToImage.Text = "To Image File";
          this.mmiFileExportFloorPlanToImage.Click += new System.EventHandler(this.mmiFileExportFloorPlanToImage_Click);
          // 
          // mmiFilePrint
          // 
          this.mmiFilePrint.Image = ((System.Drawing.Image)(resources.GetObject("mmiFilePrint.Image")));
          this.mmiFilePrint.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.mmiFilePrint.Name = "mmiFilePrint";
          this.mmiFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
          this.mmiFilePrint.Size = new System.Drawing.Size(153, 22);
          this.mmiFilePrint.Text = "&Print";
          this.mmiFilePrint.Visible = false;
          this.mmiFilePrint.Click += new System.EventHandler(this.mmiFilePrint_Click);
          // 
          // mmiFilePrintPreview
          // 
          this.mmiFilePrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("mmiFilePrintPreview.Image")));
          this.mmiFilePrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.mmiFilePrintPreview.Name = "mmiFilePrintPreview";
          this.mmiFilePrintPreview.Size = new System.Drawing.Size(153, 22);
          this.mmiFilePrintPreview.Text = "Print Pre&view";
          this.mmiFilePrintPreview.Visible = false;
          this.mmiFilePrintPreview.Click += new System.EventHandler(this.mmiFilePrintPreview_Click);
          // 
          // mmsiSeparator8
          // 
          this.mmsiSeparator8.Name = "mmsiSeparator8";
          this.mmsiSeparator8.Size = new System.Drawing.Size(150, 6);
          // 
          // mmiFileExit
          // 
          this.mmiFileExit.Name = "mmiFileExit";
          this.mmiFileExit.Size = new System.Drawing.Size(153, 22);
          this.mmiFileExit.Text = "E&xit";
          this.mmiFileExit.Click += new System.EventHandler(this.mmiFileExit_Click);
          // 
          // mmiEdit
          // 
          this.mmiEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiEditEventInfo,
            this.mmiEditHostRsvpInfo,
            this.mmiEditMealOptions,
            this.mmiEditFloorPlan,
            this.mmsiSeparator7,
            this.mmiEditUndo,
            this.mmiEditRedo,
            this.mmsiSeparator3,
            this.mmiEditCut,
            this.mmiEditCopy,
            this.mmiEditPaste,
            this.mmsiSeparator4,
            this.mmiEditSelectAll});
          this.mmiEdit.Name = "mmiEdit";
          this.mmiEdit.Size = new System.Drawing.Size(37, 20);
          this.mmiEdit.Text = "&Edit";
          // 
          // mmiEditEventInfo
          // 
          this.mmiEditEventInfo.Name = "mmiEditEventInfo";
          this.mmiEditEventInfo.Size = new System.Drawing.Size(189, 22);
          this.mmiEditEventInfo.Text = "Edit Event Info";
          this.mmiEditEventInfo.Click += new System.EventHandler(this.mmiEditEventInfo_Click);
          // 
          // mmiEditHostRsvpInfo
          // 
          this.mmiEditHostRsvpInfo.Name = "mmiEditHostRsvpInfo";
          this.mmiEditHostRsvpInfo.Size = new System.Drawing.Size(189, 22);
          this.mmiEditHostRsvpInfo.Text = "Edit Host and RSVP Info";
          this.mmiEditHostRsvpInfo.Click += new System.EventHandler(this.mmiEditHostRsvpInfo_Click);
          // 
          // mmiEditMealOptions
          // 
          this.mmiEditMealOptions.Name = "mmiEditMealOptions";
          this.mmiEditMealOptions.Size = new System.Drawing.Size(189, 22);
          this.mmiEditMealOptions.Text = "Edit Meal Options";
          this.mmiEditMealOptions.Click += new System.EventHandler(this.mmiEditMealOptions_Click);
          // 
          // mmiEditFloorPlan
          // 
          this.mmiEditFloorPlan.Name = "mmiEditFloorPlan";
          this.mmiEditFloorPlan.Size = new System.Drawing.Size(189, 22);
          this.mmiEditFloorPlan.Text = "Edit Floor Plan Settings";
          this.mmiEditFloorPlan.Click += new System.EventHandler(this.mmiEditFloorPlan_Click);
          // 
          // mmsiSeparator7
          // 
          this.mmsiSeparator7.Name = "mmsiSeparator7";
          this.mmsiSeparator7.Size = new System.Drawing.Size(186, 6);
          this.mmsiSeparator7.Visible = false;
          // 
          // mmiEditUndo
          // 
          this.mmiEditUndo.Name = "mmiEditUndo";
          this.mmiEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
          this.mmiEditUndo.Size = new System.Drawing.Size(189, 22);
          this.mmiEditUndo.Text = "&Undo";
          this.mmiEditUndo.Visible = false;
          this.mmiEditUndo.Click += new System.EventHandler(this.mmiEditUndo_Click);
          // 
          // mmiEditRedo
          // 
          this.mmiEditRedo.Name = "mmiEditRedo";
          this.mmiEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
          this.mmiEditRedo.Size = new System.Drawing.Size(189, 22);
          this.mmiEditRedo.Text = "&Redo";
          this.mmiEditRedo.Visible = false;
          this.mmiEditRedo.Click += new System.EventHandler(this.mmiEditRedo_Click);
          // 
          // mmsiSeparator3
          // 
          this.mmsiSeparator3.Name = "mmsiSeparator3";
          this.mmsiSeparator3.Size = new System.Drawing.Size(186, 6);
          this.mmsiSeparator3.Visible = false;
          // 
          // mmiEditCut
          // 
          this.mmiEditCut.Image = ((System.Drawing.Image)(resources.GetObject("mmiEditCut.Image")));
          this.mmiEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.mmiEditCut.Name = "mmiEditCut";
          this.mmiEditCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
          this.mmiEditCut.Size = new System.Drawing.Size(189, 22);
          this.mmiEditCut.Text = "Cu&t";
          this.mmiEditCut.Visible = false;
          this.mmiEditCut.Click += new System.EventHandler(this.mmiEditCut_Click);
          // 
          // mmiEditCopy
          // 
          this.mmiEditCopy.Image = ((System.Drawing.Image)(resources.GetObject("mmiEditCopy.Image")));
          this.mmiEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.mmiEditCopy.Name = "mmiEditCopy";
          this.mmiEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
          this.mmiEditCopy.Size = new System.Drawing.Size(189, 22);
          this.mmiEditCopy.Text = "&Copy";
          this.mmiEditCopy.Visible = false;
          this.mmiEditCopy.Click += new System.EventHandler(this.mmiEditCopy_Click);
          // 
          // mmiEditPaste
          // 
          this.mmiEditPaste.Image = ((System.Drawing.Image)(resources.GetObject("mmiEditPaste.Image")));
          this.mmiEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.mmiEditPaste.Name = "mmiEditPaste";
          this.mmiEditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
          this.mmiEditPaste.Size = new System.Drawing.Size(189, 22);
          this.mmiEditPaste.Text = "&Paste";
          this.mmiEditPaste.Visible = false;
          this.mmiEditPaste.Click += new System.EventHandler(this.mmiEditPaste_Click);
          // 
          // mmsiSeparator4
          // 
          this.mmsiSeparator4.Name = "mmsiSeparator4";
          this.mmsiSeparator4.Size = new System.Drawing.Size(186, 6);
          this.mmsiSeparator4.Visible = false;
          // 
          // mmiEditSelectAll
          // 
          this.mmiEditSelectAll.Name = "mmiEditSelectAll";
          this.mmiEditSelectAll.Size = new System.Drawing.Size(189, 22);
          this.mmiEditSelectAll.Text = "Select &All";
          this.mmiEditSelectAll.Visible = false;
          this.mmiEditSelectAll.Click += new System.EventHandler(this.mmiEditSelectAll_Click);
          // 
          // mmiView
          // 
          this.mmiView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiViewTaskManager,
            this.mmsiSeparator6,
            this.mmiViewDesignFloorPlan,
            this.mmiViewEditGuests,
            this.mmiViewAssignSeating,
            this.mmiViewGuestList,
            this.mmiViewWelcomeScreen,
            this.mmiViewSpecialOffers,
            this.mmsiSeperator12,
            this.mmiViewFloorPlanRulers});
          this.mmiView.Name = "mmiView";
          this.mmiView.Size = new System.Drawing.Size(41, 20);
          this.mmiView.Text = "View";
          // 
          // mmiViewTaskManager
          // 
          this.mmiViewTaskManager.Checked = true;
          this.mmiViewTaskManager.CheckState = System.Windows.Forms.CheckState.Checked;
          this.mmiViewTaskManager.Name = "mmiViewTaskManager";
          this.mmiViewTaskManager.Size = new System.Drawing.Size(156, 22);
          this.mmiViewTaskManager.Text = "Task Manager";
          this.mmiViewTaskManager.Click += new System.EventHandler(this.mmiViewTaskManager_Click);
          // 
          // mmsiSeparator6
          // 
          this.mmsiSeparator6.Name = "mmsiSeparator6";
          this.mmsiSeparator6.Size = new System.Drawing.Size(153, 6);
          // 
          // mmiViewDesignFloorPlan
          // 
          this.mmiViewDesignFloorPlan.Name = "mmiViewDesignFloorPlan";
          this.mmiViewDesignFloorPlan.Size = new System.Drawing.Size(156, 22);
          this.mmiViewDesignFloorPlan.Text = "Design Floor Plan";
          this.mmiViewDesignFloorPlan.Click += new System.EventHandler(this.mmiViewDesignFloorPlan_Click);
          // 
          // mmiViewEditGuests
          // 
          this.mmiViewEditGuests.Name = "mmiViewEditGuests";
          this.mmiViewEditGuests.Size = new System.Drawing.Size(156, 22);
          this.mmiViewEditGuests.Text = "Edit Guests";
          this.mmiViewEditGuests.Click += new System.EventHandler(this.mmiViewEditGuests_Click);
          // 
          // mmiViewAssignSeating
          // 
          this.mmiViewAssignSeating.Name = "mmiViewAssignSeating";
          this.mmiViewAssignSeating.Size = new System.Drawing.Size(156, 22);
          this.mmiViewAssignSeating.Text = "Assign Seating";
          this.mmiViewAssignSeating.Click += new System.EventHandler(this.mmiViewAssignSeating_Click);
          // 
          // mmiViewGuestList
          // 
          this.mmiViewGuestList.Name = "mmiViewGuestList";
          this.mmiViewGuestList.Size = new System.Drawing.Size(156, 22);
          this.mmiViewGuestList.Text = "Guest List";
          this.mmiViewGuestList.Click += new System.EventHandler(this.mmiViewGuestList_Click);
          // 
          // mmiViewWelcomeScreen
          // 
          this.mmiViewWelcomeScreen.Name = "mmiViewWelcomeScreen";
          this.mmiViewWelcomeScreen.Size = new System.Drawing.Size(156, 22);
          this.mmiViewWelcomeScreen.Text = "Welcome Screen";
          this.mmiViewWelcomeScreen.Click += new System.EventHandler(this.mmiViewWelcomeScreen_Click);
          // 
          // mmiViewSpecialOffers
          // 
          this.mmiViewSpecialOffers.Name = "mmiViewSpecialOffers";
          this.mmiViewSpecialOffers.Size = new System.Drawing.Size(156, 22);
          this.mmiViewSpecialOffers.Text = "Special Offers";
          this.mmiViewSpecialOffers.Click += new System.EventHandler(this.mmiViewSpecialOffers_Click);
          // 
          // mmsiSeperator12
          // 
          this.mmsiSeperator12.Name = "mmsiSeperator12";
          this.mmsiSeperator12.Size = new System.Drawing.Size(153, 6);
          // 
          // mmiViewFloorPlanRulers
          // 
          this.mmiViewFloorPlanRulers.Checked = true;
          this.mmiViewFloorPlanRulers.CheckState = System.Windows.Forms.CheckState.Checked;
          this.mmiViewFloorPlanRulers.Name = "mmiViewFloorPlanRulers";
          this.mmiViewFloorPlanRulers.Size = new System.Drawing.Size(156, 22);
          this.mmiViewFloorPlanRulers.Text = "Floor Plan Rulers";
          this.mmiViewFloorPlanRulers.Click += new System.EventHandler(this.mmiViewFloorPlanRulers_Click);
          // 
          // mmiTools
          // 
          this.mmiTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiToolsCustomize,
            this.mmiToolsOptions,
            this.mmiToolsAddNewGuests,
            this.mmsiSeparator9,
            this.mmiToolsRenumberTables,
            this.mmsiSeparator10,
            this.mmiToolsUnseatAllGuests,
            this.mmsiSeparator15,
            this.mmiToolsRemoveBackgroundImage});
          this.mmiTools.Name = "mmiTools";
          this.mmiTools.Size = new System.Drawing.Size(44, 20);
          this.mmiTools.Text = "&Tools";
          // 
          // mmiToolsCustomize
          // 
          this.mmiToolsCustomize.Name = "mmiToolsCustomize";
          this.mmiToolsCustomize.Size = new System.Drawing.Size(205, 22);
          this.mmiToolsCustomize.Text = "&Customize";
          this.mmiToolsCustomize.Visible = false;
          this.mmiToolsCustomize.Click += new System.EventHandler(this.mmiToolsCustomize_Click);
          // 
          // mmiToolsOptions
          // 
          this.mmiToolsOptions.Name = "mmiToolsOptions";
          this.mmiToolsOptions.Size = new System.Drawing.Size(205, 22);
          this.mmiToolsOptions.Text = "&Options";
          this.mmiToolsOptions.Visible = false;
          this.mmiToolsOptions.Click += new System.EventHandler(this.mmiToolsOptions_Click);
          // 
          // mmiToolsAddNewGuests
          // 
          this.mmiToolsAddNewGuests.Name = "mmiToolsAddNewGuests";
          this.mmiToolsAddNewGuests.Size = new System.Drawing.Size(205, 22);
          this.mmiToolsAddNewGuests.Text = "Add New Guests";
          this.mmiToolsAddNewGuests.Click += new System.EventHandler(this.mmiToolsAddNewGuests_Click);
          // 
          // mmsiSeparator9
          // 
          this.mmsiSeparator9.Name = "mmsiSeparator9";
          this.mmsiSeparator9.Size = new System.Drawing.Size(202, 6);
          // 
          // mmiToolsRenumberTables
          // 
          this.mmiToolsRenumberTables.Name = "mmiToolsRenumberTables";
          this.mmiToolsRenumberTables.Size = new System.Drawing.Size(205, 22);
          this.mmiToolsRenumberTables.Text = "Renumber Tables";
          this.mmiToolsRenumberTables.Click += new System.EventHandler(this.mmiToolsRenumberTables_Click);
          // 
          // mmsiSeparator10
          // 
          this.mmsiSeparator10.Name = "mmsiSeparator10";
          this.mmsiSeparator10.Size = new System.Drawing.Size(202, 6);
          // 
          // mmiToolsUnseatAllGuests
          // 
          this.mmiToolsUnseatAllGuests.Name = "mmiToolsUnseatAllGuests";
          this.mmiToolsUnseatAllGuests.Size = new System.Drawing.Size(205, 22);
          this.mmiToolsUnseatAllGuests.Text = "Unseat All Guests";
          this.mmiToolsUnseatAllGuests.Click += new System.EventHandler(this.mmiToolsUnseatAllGuests_Click);
          // 
          // mmsiSeparator15
          // 
          this.mmsiSeparator15.Name = "mmsiSeparator15";
          this.mmsiSeparator15.Size = new System.Drawing.Size(202, 6);
          // 
          // mmiToolsRemoveBackgroundImage
          // 
          this.mmiToolsRemoveBackgroundImage.Enabled = false;
          this.mmiToolsRemoveBackgroundImage.Name = "mmiToolsRemoveBackgroundImage";
          this.mmiToolsRemoveBackgroundImage.Size = new System.Drawing.Size(205, 22);
          this.mmiToolsRemoveBackgroundImage.Text = "Remove Background Image";
          this.mmiToolsRemoveBackgroundImage.Click += new System.EventHandler(this.mmiToolsRemoveBackgroundImage_Click);
          // 
          // mmiPrint
          // 
          this.mmiPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiPrintMailingLabels,
            this.mmiPrintRsvpCards,
            this.mmiPrintFloorPlan,
            this.mmiPrintGuestList,
            this.mmiPrintPlaceCards});
          this.mmiPrint.Name = "mmiPrint";
          this.mmiPrint.Size = new System.Drawing.Size(41, 20);
          this.mmiPrint.Text = "Print";
          // 
          // mmiPrintMailingLabels
          // 
          this.mmiPrintMailingLabels.Name = "mmiPrintMailingLabels";
          this.mmiPrintMailingLabels.Size = new System.Drawing.Size(164, 22);
          this.mmiPrintMailingLabels.Text = "Print Mailing Labels";
          this.mmiPrintMailingLabels.Click += new System.EventHandler(this.mmiPrintMailingLabels_Click);
          // 
          // mmiPrintRsvpCards
          // 
          this.mmiPrintRsvpCards.Name = "mmiPrintRsvpCards";
          this.mmiPrintRsvpCards.Size = new System.Drawing.Size(164, 22);
          this.mmiPrintRsvpCards.Text = "Print RSVP Cards";
          this.mmiPrintRsvpCards.Click += new System.EventHandler(this.mmiPrintRsvpCards_Click);
          // 
          // mmiPrintFloorPlan
          // 
          this.mmiPrintFloorPlan.Name = "mmiPrintFloorPlan";
          this.mmiPrintFloorPlan.Size = new System.Drawing.Size(164, 22);
          this.mmiPrintFloorPlan.Text = "Print Floor Plan";
          this.mmiPrintFloorPlan.Click += new System.EventHandler(this.mmiPrintFloorPlan_Click);
          // 
          // mmiPrintGuestList
          // 
          this.mmiPrintGuestList.Name = "mmiPrintGuestList";
          this.mmiPrintGuestList.Size = new System.Drawing.Size(164, 22);
          this.mmiPrintGuestList.Text = "Print Guest List";
          this.mmiPrintGuestList.Click += new System.EventHandler(this.mmiPrintGuestList_Click);
          // 
          // mmiPrintPlaceCards
          // 
          this.mmiPrintPlaceCards.Name = "mmiPrintPlaceCards";
          this.mmiPrintPlaceCards.Size = new System.Drawing.Size(164, 22);
          this.mmiPrintPlaceCards.Text = "Print Place Cards";
          this.mmiPrintPlaceCards.Click += new System.EventHandler(this.mmiPrintPlaceCards_Click);
          // 
          // mmiHelp
          // 
          this.mmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiHelpContents,
            this.mmiHelpIndex,
            this.mmiHelpSearch,
            this.mmsiSeparator5,
            this.mmiHelpTechSupport,
            this.mmiHelpShowTipOfTheDay,
            this.mmiHelpFindVendors,
            this.mmiHelpOnlineBridalShows,
            this.mmsiSeparator11,
            this.mmiHelpRegisterSoftware,
            this.mmiHelpCheckForUpdates,
            this.mmsiSeparator13,
            this.mmiHelpAbout});
          this.mmiHelp.Name = "mmiHelp";
          this.mmiHelp.Size = new System.Drawing.Size(40, 20);
          this.mmiHelp.Text = "&Help";
          // 
          // mmiHelpContents
          // 
          this.mmiHelpContents.Name = "mmiHelpContents";
          this.mmiHelpContents.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpContents.Text = "&Contents";
          this.mmiHelpContents.Click += new System.EventHandler(this.mmiHelpContents_Click);
          // 
          // mmiHelpIndex
          // 
          this.mmiHelpIndex.Name = "mmiHelpIndex";
          this.mmiHelpIndex.ShowShortcutKeys = false;
          this.mmiHelpIndex.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpIndex.Text = "&Index";
          this.mmiHelpIndex.Click += new System.EventHandler(this.mmiHelpIndex_Click);
          // 
          // mmiHelpSearch
          // 
          this.mmiHelpSearch.Name = "mmiHelpSearch";
          this.mmiHelpSearch.ShowShortcutKeys = false;
          this.mmiHelpSearch.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpSearch.Text = "&Search";
          this.mmiHelpSearch.Visible = false;
          this.mmiHelpSearch.Click += new System.EventHandler(this.mmiHelpSearch_Click);
          // 
          // mmsiSeparator5
          // 
          this.mmsiSeparator5.Name = "mmsiSeparator5";
          this.mmsiSeparator5.Size = new System.Drawing.Size(207, 6);
          // 
          // mmiHelpTechSupport
          // 
          this.mmiHelpTechSupport.Name = "mmiHelpTechSupport";
          this.mmiHelpTechSupport.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpTechSupport.Text = "Tutorials and Tech Support";
          this.mmiHelpTechSupport.Click += new System.EventHandler(this.mmiHelpTechSupport_Click);
          // 
          // mmiHelpShowTipOfTheDay
          // 
          this.mmiHelpShowTipOfTheDay.Name = "mmiHelpShowTipOfTheDay";
          this.mmiHelpShowTipOfTheDay.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpShowTipOfTheDay.Text = "Show Tip of The Day";
          this.mmiHelpShowTipOfTheDay.Click += new System.EventHandler(this.mmiHelpShowTipOfTheDay_Click);
          // 
          // mmiHelpFindVendors
          // 
          this.mmiHelpFindVendors.Name = "mmiHelpFindVendors";
          this.mmiHelpFindVendors.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpFindVendors.Text = "Find Vendors";
          this.mmiHelpFindVendors.Click += new System.EventHandler(this.mmiHelpFindVendors_Click);
          // 
          // mmiHelpOnlineBridalShows
          // 
          this.mmiHelpOnlineBridalShows.Name = "mmiHelpOnlineBridalShows";
          this.mmiHelpOnlineBridalShows.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpOnlineBridalShows.Text = "Online Bridal Shows";
          this.mmiHelpOnlineBridalShows.Click += new System.EventHandler(this.mmiHelpOnlineBridalShows_Click);
          // 
          // mmsiSeparator11
          // 
          this.mmsiSeparator11.Name = "mmsiSeparator11";
          this.mmsiSeparator11.Size = new System.Drawing.Size(207, 6);
          // 
          // mmiHelpRegisterSoftware
          // 
          this.mmiHelpRegisterSoftware.Name = "mmiHelpRegisterSoftware";
          this.mmiHelpRegisterSoftware.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpRegisterSoftware.Text = "Register Software";
          this.mmiHelpRegisterSoftware.Visible = false;
          this.mmiHelpRegisterSoftware.Click += new System.EventHandler(this.mmiHelpRegisterSoftware_Click);
          // 
          // mmiHelpCheckForUpdates
          // 
          this.mmiHelpCheckForUpdates.Name = "mmiHelpCheckForUpdates";
          this.mmiHelpCheckForUpdates.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpCheckForUpdates.Text = "Check for Software Updates";
          this.mmiHelpCheckForUpdates.Click += new System.EventHandler(this.mmiHelpCheckForUpdates_Click);
          // 
          // mmsiSeparator13
          // 
          this.mmsiSeparator13.Name = "mmsiSeparator13";
          this.mmsiSeparator13.Size = new System.Drawing.Size(207, 6);
          // 
          // mmiHelpAbout
          // 
          this.mmiHelpAbout.Name = "mmiHelpAbout";
          this.mmiHelpAbout.Size = new System.Drawing.Size(210, 22);
          this.mmiHelpAbout.Text = "&About...";
          this.mmiHelpAbout.Click += new System.EventHandler(this.mmiHelpAbout_Click);
          // 
          // timer1
          // 
          this.timer1.Enabled = true;
          this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
          // 
          // toolBox
          // 
          this.toolBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
          this.toolBox.Location = new System.Drawing.Point(0, 26);
          this.toolBox.Margin = new System.Windows.Forms.Padding(0);
          this.toolBox.Name = "toolBox";
          this.toolBox.Size = new System.Drawing.Size(772, 64);
          this.toolBox.TabIndex = 3;
          // 
          // toolStripAd1
          // 
          this.toolStripAd1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
          this.toolStripAd1.Cursor = System.Windows.Forms.Cursors.Hand;
          this.toolStripAd1.Location = new System.Drawing.Point(0, 89);
          this.toolStripAd1.Margin = new System.Windows.Forms.Padding(2);
          this.toolStripAd1.Name = "toolStripAd1";
          this.toolStripAd1.Size = new System.Drawing.Size(772, 21);
          this.toolStripAd1.TabIndex = 0;
          // 
          // SeatArrMain
          // 
          this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
          this.ClientSize = new System.Drawing.Size(772, 586);
          this.Controls.Add(this.toolBox);
          this.Controls.Add(this.pnlMain);
          this.Controls.Add(this.sbStatus);
          this.Controls.Add(this.toolStripAd1);
          this.Controls.Add(this.menuStrip1);
          this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.MainMenuStrip = this.menuStrip1;
          this.MinimumSize = new System.Drawing.Size(600, 400);
          this.Name = "SeatArrMain";
          this.helpProvider1.SetShowHelp(this, true);
          ((System.ComponentModel.ISupportInitialize)(this.sbpMousePosition)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.sbpSelectedBounds)).EndInit();
          this.pnlMain.ResumeLayout(false);
          this.splitContainer1.Panel1.ResumeLayout(false);
          this.splitContainer1.ResumeLayout(false);
          this.menuStrip1.ResumeLayout(false);
          this.menuStrip1.PerformLayout();
          this.ResumeLayout(false);
          this.PerformLayout();

      }
      #endregion Windows Form Designer generated code
      #region Form1 Events
      /// <summary>
      /// Any change to the event can change its zip code or date, which decide whether registration
      /// may be offered, so the register UI is re-evaluated.
      /// </summary>
      private void eventInfo_Modified( object sender, EventArgs e ) {
         this.updateRegisterSoftwareUI();
      }
      #region import event handlers
      /// <summary>
      /// Hooked to the guest list import's PropertyParsing event; for any property other than
      /// IsRsvp it leaves the event args as they came.
      /// </summary>
      private void import_PropertyParsing( object sender, PropertyParsingEventArgs ea ) {
         if( ea.PropertyInfo.Name == "IsRsvp" ) {
            string value = ea.InputValue.ToUpper();
            // Input is upper-cased so yes, True and 1 match in any case. A value that is not part
            // of that list, an empty one included, parses as false.
            if( Array.IndexOf( new string[] { "YES", "TRUE", "1" }, value ) > -1 ) ea.ParsedValue = true; else ea.ParsedValue = false;
         }
      }
      #endregion import event handlers
      #region export event handlers
      /// <summary>
      /// Subscribed by the guest list export but changes nothing in the event args.
      /// </summary>
      private void export_PropertyFormatting( object sender, PropertyFormattingEventArgs ea ) {
      }
      #endregion export event handlers

      private void floorDesigner_CommandHistoryChanged( object o, CommandHistoryChangedEventArgs e ) {
      }

      /// <summary>
      /// Keeps the zoom buttons in step: 100% is checked only at a zoom of exactly 1.0, zoom in is
      /// enabled while the index is below the last entry of ZoomLevels, and zoom out while it is
      /// above 0. With five zoom levels, index 4 disables zoom in and index 0 disables zoom out.
      /// </summary>
      private void floorDesigner_ZoomLevelChanged( object o, ZoomLevelChangedEventArgs e ) {
         Console.WriteLine( "Zoom is now: {0} - index {1}", e.ZoomLevel, e.ZoomLevelIndex );
         this.toolBox.tbbZoom100.Checked  = e.ZoomLevel == 1.0f;
         this.toolBox.tbbZoomFit.Checked  = this.floorDesigner.IsZoomToFit;
         this.toolBox.tbbZoomIn.Enabled   = (e.ZoomLevelIndex < this.floorDesigner.floorPlan.ZoomLevels.Length-1);
         this.toolBox.tbbZoomOut.Enabled  = (e.ZoomLevelIndex > 0);
      }

      /// <summary>
      /// Senders other than a FloorObjectCollection are ignored; otherwise the task bar refreshes
      /// from the changed collection.
      /// </summary>
      private void FloorObjects_CollectionModified( object sender, EventArgs e ) {
         FloorObjectCollection floorObjects = sender as FloorObjectCollection;
         if( floorObjects != null ) this.taskBar.FloorObjectCollectionModified( floorObjects );
      }

      /// <summary>
      /// Acts only when the plan has at least one stage: it measures from the click to the first
      /// stage's bounds and the angle from the top centre of the floor plan to the click, and only
      /// writes both to the console.
      /// </summary>
      private void floorPlan_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e ) {
         //Test FloorPlan.CalcDistance and FloorPlan.CalcAngle when mouse is clicked.
         FloorObjectCollection floorObjects = this.floorDesigner.floorPlan.GetFloorObjects(FloorObjectType.Stage);
         if( floorObjects.Count > 0 ) {
            Rectangle stageBounds = floorObjects[0].Bounds;
            double d = FloorPlan.CalcDistance( e.Location, stageBounds );
            double a = FloorPlan.CalcAngle( new Point( this.floorDesigner.floorPlan.Width/2, 0), e.Location );
            Console.WriteLine( "FloorPlan.MouseDown @ {0}. Distance: {1}. Angle: {2}", e.Location, d, a );
         }
      }

      /// <summary>
      /// Shows the floor position as "x, y", for example "120, 45".
      /// </summary>
      private void floorPlan_MouseMoved( object sender, FloorMouseMovedEventArgs e ) {
         this.sbpMousePosition.Text = e.Position.X + ", " + e.Position.Y;
      }

      /// <summary>
      /// Shows the selection's bounding rectangle in Rectangle.ToString form.
      /// </summary>
      private void floorPlan_SelectionChanged( object o, SelectedFloorObjectsEventArgs e ) {
         this.sbpSelectedBounds.Text = e.BoundingRectangle.ToString();
      }

      private void guestPartiesGridView_AddGuestsClicked( object sender, EventArgs e ) {
         this.showGuestPartyDialogBox();
      }

      private void guestPartiesGridView_DeleteGuestsClicked( object sender, EventArgs e ) {
         this.showDeleteGuestPartiesDialogBox();
      }

      /// <summary>
      /// The delete button is enabled only while at least one guest party is selected.
      /// </summary>
      private void guestPartiesGridView_SelectedRowChanged( object sender, EventArgs e ) {
         toolBox.ToolBoxButtonDeleteGuestParty.Enabled = this.guestPartiesGridView.SelectedGuestParties.Count > 0;
      }

      /// <summary>
      /// On Yes the event is replaced by the template and the file name reset to the default one,
      /// so the next save writes to mywedding.xml, not to the file loaded before.
      /// </summary>
      private void mmiFileNew_Click( object sender, System.EventArgs e ) {
         DialogResult ans = MessageBox.Show( "Are you sure that you want to create a new file?" 
            + "\r\n\r\nThis edition only allows for one event at a time."
            + "\r\n\r\nCreating a new file will cause any information that you entered so far to be lost.", 
            "Create New File?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
         if( ans == DialogResult.Yes ) {
            this.createNewEventFile();
         }
      }

      private void mmiFileOpen_Click( object sender, System.EventArgs e ) {
       
      }

      /// <summary>
      /// Saves under the current file name and confirms with a message box.
      /// </summary>
      private void mmiFileSave_Click( object sender, System.EventArgs e ) {
         this.saveToFile( true );
      }

      private void mmiFileSaveAs_Click( object sender, System.EventArgs e ) {
      }

      /// <summary>
      /// Toggles between the sample and the user's file. When the sample is loaded it goes back to
      /// the file name stored in settings; otherwise it asks about unsaved work first.
      /// </summary>
      private void mmiFileLoadSampleFile_Click( object sender, System.EventArgs e ) {
         if( this.isSampleFile ) {
            this.filename = this.Settings.FileName;
            // loadFromFile has already reported any error it shows; the sample event is still the
            // one loaded, so its name is kept.
            if( !this.loadFromFile() ) this.filename = "sample.xml";
         } else {
            if( this.IsModified ) {
               DialogResult ans = MessageBox.Show( "Would you like to save your work before switching to the Sample File?"
                  + "\r\n\r\nIf you choose No, any changes that you made since you last saved the file will be lost.",
                  "Save Changes?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
               if( ans == DialogResult.Yes ) {
                  // A failed save aborts the switch, so unsaved work stays loaded.
                  if( !this.saveToFile(false) ) return;
               }
               else if( ans == DialogResult.Cancel ) return;
            }

            // A failed load keeps the current event, so it keeps its file name too.
            string currFilename = this.filename;
            this.filename = "sample.xml";
            if( !this.loadFromFile() ) this.filename = currFilename;
         }
      }

      /// <summary>
      /// Reloads the current file name from disk after a confirmation, replacing everything in
      /// memory.
      /// </summary>
      private void mmiFileRevert_Click( object sender, System.EventArgs e ) {
         string msg = "Are you sure that you want to revert to the saved file?"
            + "\r\n\r\n" + "Any changes that you've made since the file was last saved will be lost.";
         DialogResult ans = MessageBox.Show( msg, "Revert To Saved State?",
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
         if( ans == DialogResult.Yes ) {
            this.loadFromFile();
            // Setting the field directly makes the Mode setter see a change even when the guest
            // list was already shown, so the views and the report are rebuilt for the reloaded
            // event. Because the field is set to AssignSeating and not EditGuests, the setter does
            // not copy the grid's old edits into the freshly loaded event.
            this.mode = SeatingArrangementMode.AssignSeating;
            this.Mode = SeatingArrangementMode.ReportGuestList;
         }
      }

      private void mmiFilePrint_Click( object sender, System.EventArgs e ) {
      }

      private void mmiFilePrintPreview_Click( object sender, System.EventArgs e ) {
      }

      private void mmiFileExportFloorPlan_Click( object sender, EventArgs E) {
      }

      /// <summary>
      /// Writes only the event's floor plan, not the guests. The suggested name replaces ".xml" in
      /// the current file name, for example mywedding.xml becomes mywedding_floorplan.xml. Any
      /// exception is shown in full in a message box.
      /// </summary>
      private void mmiFileExportFloorPlanToData_Click( object sender, System.EventArgs e ) {
         bool doShowConfirmation = true;
         try {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "FloorPlan XML File|*.xml";
            sfd.FileName = this.filename.Replace( ".xml", "_floorplan.xml" );
            if( sfd.ShowDialog() == DialogResult.OK ) {
               string fname = sfd.FileName;
               DataStore.Save( fname, this.eventInfo.FloorPlanInfo );
               if( doShowConfirmation ) MessageBox.Show( "Exported Data To File", "Saved File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
         } catch( Exception ex ) {
            MessageBox.Show( ex.ToString(),  "Error While Saving Information", MessageBoxButtons.OK );
         }
      }

      /// <summary>
      /// Renders the whole floor plan into a bitmap at zoom 1.0 on a white background and then puts
      /// the user's zoom back. The current selection is cleared first, so it is gone after the
      /// export.
      /// </summary>
      private void mmiFileExportFloorPlanToImage_Click( object sender, EventArgs e ) {
         bool doShowConfirmation = true;
         try {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "PNG or JPEG Image File (*.png; *.jpg)|*.png;*.jpg";
            sfd.FileName = this.filename.Replace( ".xml", "_floorplan.png" );
            if( sfd.ShowDialog() == DialogResult.OK ) {
               string fname = sfd.FileName;

               float currZoomLevel = this.floorDesigner.floorPlan.ZoomLevel;
               Size floorSize = this.floorDesigner.floorPlan.WorldSize;
               this.floorDesigner.floorPlan.DeselectAll();
               this.floorDesigner.floorPlan.SetZoomLevel( 1.0f );
               Bitmap bm = new Bitmap( floorSize.Width, floorSize.Height );
               Graphics g = Graphics.FromImage( bm );
               g.FillRectangle( Brushes.White, 0, 0, bm.Width, bm.Height );
               this.floorDesigner.floorPlan.DrawAll( g );
               g.Dispose();
               this.floorDesigner.floorPlan.SetZoomLevel( currZoomLevel );

               // The format follows the chosen extension: a name ending in ".jpg" in any case,
               // such as "plan.JPG", is written as JPEG; every other name, ".jpeg" included, gets
               // PNG data.
               ImageFormat format = ImageFormat.Png;
               if( fname.EndsWith(".jpg",System.StringComparison.OrdinalIgnoreCase )) format = ImageFormat.Jpeg;
               bm.Save( fname, format );
               bm.Dispose();

               if( doShowConfirmation ) MessageBox.Show( "Exported Data To File", "Saved File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
         } catch( Exception ex ) {
            MessageBox.Show( ex.ToString(),  "Error While Saving Information", MessageBoxButtons.OK );
         }
      }


      /// <summary>
      /// Writes every guest party as tab-separated text with CRLF line ends; the suggested name
      /// turns mywedding.xml into mywedding_guestlist.txt. File.WriteAllText replaces an existing
      /// file of that name.
      /// </summary>
      private void mmiFileExportGuestList_Click( object sender, EventArgs e ) {
         char separator = '\t';
         string newLine = "\r\n";
         try {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Text File (Tab Seperated *.TXT)|*.txt";
            sfd.FileName = this.filename.Replace( ".xml", "_guestlist.txt" );
            if( sfd.ShowDialog() == DialogResult.OK ) {
               string fname = sfd.FileName;

               ExportUtility<GuestParty> export = new ExportUtility<GuestParty>();
               export.ExportableData = this.eventInfo.Guests.GuestParties;
               export.PropertyFormatting += new PropertyFormattingEventHandler( export_PropertyFormatting );
               string results = export.Export( separator, newLine, true );

               File.WriteAllText( fname, results );
            }
         } catch( Exception ex ) {
            MessageBox.Show( ex.ToString(),  "Error While Saving Information", MessageBoxButtons.OK );
         }
      }

      /// <summary>
      /// Shows the import wizard modally and merges its result into the guest list. A null
      /// ImportedData means nothing is imported. Duplicates are found by name only:
      /// CreateDuplicates adds the row anyway, IgnoreDuplicates skips it, and OverwriteData removes
      /// the existing party before adding the imported one. Importing "Smith" when a "Smith"
      /// exists, with OverwriteData, leaves one "Smith" holding the imported values.
      /// </summary>
      private void mmiFileImportGuestList_Click( object sender, EventArgs e ) {
         ImportUtility<GuestParty> import = new ImportUtility<GuestParty>();
         import.PropertyParsing += new PropertyParsingEventHandler( import_PropertyParsing );
         import.StartPosition = FormStartPosition.CenterParent;
         import.ShowDialog();
         if( import.ImportedData != null ) {
            // The additions are bracketed by BeginUpdate and EndUpdate so the guest collection
            // handles them as one batch.
            this.eventInfo.Guests.BeginUpdate();
            GuestParty gp;
            foreach( GuestParty G in import.ImportedData ) {
               gp = this.eventInfo.Guests.Find( G.Name );
               if( gp != null ) {
                  switch( import.DuplicateHandling ) {
                     case ImportDuplicateHandling.CreateDuplicates: break;
                     case ImportDuplicateHandling.IgnoreDuplicates: continue;
                     case ImportDuplicateHandling.OverwriteData:
                        this.eventInfo.Guests.RemoveGuestParty( gp );
                        break;
                  }
               }
               this.eventInfo.Guests.AddGuestParty( G );
            }
            this.eventInfo.Guests.EndUpdate();
            // The guest list report is shown after an import so the user sees the merged result.
            this.Mode = SeatingArrangementMode.ReportGuestList;
            // The report may already be showing, and setting its mode again does not redraw it.
            this.htmlReports.SetHtmlCode( this.generateGuestListReportHtml() );
         }
      }

      private void mmiFileImportFloorPlan_Click( object sender, System.EventArgs e ) {
      }

      /// <summary>
      /// Loading a floor plan goes through the FloorPlanInfo setter, which rebuilds the floor
      /// designer. All guests are then unseated, since the tables they were assigned to belong to
      /// the replaced plan.
      /// </summary>
      private void mmiFileImportFloorPlanData_Click( object sender, System.EventArgs e ) {
         bool doShowConfirmation = true;
         try {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "FloorPlan XML File|*.xml";
            if( ofd.ShowDialog() == DialogResult.OK ) {
               string fname = ofd.FileName;
               this.FloorPlanInfo = DataStore.LoadFloorPlanInfo( fname, false );
               this.eventInfo.Guests.UnseatAllGuests();
               if( doShowConfirmation ) MessageBox.Show( "Imported Data From File", "Loaded File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
         } catch( Exception ex ) {
            MessageBox.Show( ex.ToString(),  "Error While Loading Information", MessageBoxButtons.OK );
         }
      }
      /// <summary>
      /// Asks the user for an image matching the floor size, showing that size in pixels, and
      /// assigns the chosen file as the floor plan's background. The size is only stated in the
      /// prompt; the image is assigned as loaded.
      /// </summary>
      private void mmiFileImportFloorPlanBackgroundImage_Click( object sender, EventArgs e ) {
         bool doShowConfirmation = true;
         try {
            if( MessageBox.Show( "In order to import a background image for the Floor Plan, the imported image has to be of the same Width and Height of the Floor Plan.\r\n\r\n" 
                  + String.Format( "Therefore, the imported image's pixel size should be {0} (width) x {1} (height).\r\n\r\n", this.FloorPlanInfo.FloorSize.Width, this.FloorPlanInfo.FloorSize.Height )
                  + "Would you like to import an image now?  Click Yes to import an image, or No to cancel.",
                  "Import Floor Plan Background Image", MessageBoxButtons.YesNo ) == DialogResult.Yes ) {
               OpenFileDialog ofd = new OpenFileDialog();
               ofd.Filter = "PNG or JPEG Image File (*.png; *.jpg)|*.png;*.jpg";
               if( ofd.ShowDialog() == DialogResult.OK ) {
                  string fname = ofd.FileName;
                  this.FloorPlanInfo.BackgroundImage = Image.FromFile( fname );
                  if( doShowConfirmation ) MessageBox.Show( "Imported Background Image From File", "Loaded File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
               }
            }
         } catch( Exception ex ) {
            MessageBox.Show( ex.ToString(),  "Error While Loading Information", MessageBoxButtons.OK );
         }
      }
      /// <summary>
      /// Close goes through this_Closing, so unsaved work is offered for saving here as well.
      /// </summary>
      private void mmiFileExit_Click( object sender, System.EventArgs e ) {
         this.Close();
      }
      
      private void mmiEditEventInfo_Click( object sender, System.EventArgs e ) {
         this.showEventPropertiesDialogBox(EventPropertiesTabs.Event);
      }

      private void mmiEditHostRsvpInfo_Click( object sender, System.EventArgs e ) {
         this.showEventPropertiesDialogBox(EventPropertiesTabs.Host);
      }

      private void mmiEditMealOptions_Click( object sender, System.EventArgs e ) {
         this.showEventPropertiesDialogBox(EventPropertiesTabs.Meals);
      }

      private void mmiEditFloorPlan_Click( object sender, System.EventArgs e ) {
         this.showEventPropertiesDialogBox(EventPropertiesTabs.FloorPlan);
      }

      private void mmiEditUndo_Click( object sender, System.EventArgs e ) {
      }

      private void mmiEditRedo_Click( object sender, System.EventArgs e ) {
      }
     
      private void mmiEditCut_Click( object sender, System.EventArgs e ) {
      }

      private void mmiEditCopy_Click( object sender, System.EventArgs e ) {
      }

      private void mmiEditPaste_Click( object sender, System.EventArgs e ) {
      }

      private void mmiEditSelectAll_Click( object sender, System.EventArgs e ) {
      }

      private void mmiViewSpecialOffers_Click( object sender, System.EventArgs e ) {
         this.showSponsorPanel();
      }

      /// <summary>
      /// The item's Checked state still shows the current visibility when the click arrives, so the
      /// new visibility is its inverse; the IsTaskBarVisible setter then updates the check mark.
      /// </summary>
      private void mmiViewTaskManager_Click( object sender, System.EventArgs e ) {
         ToolStripMenuItem toggle = sender as ToolStripMenuItem;
         if( toggle != null ) {
            this.IsTaskBarVisible = !toggle.Checked;
         }
      }

      private void mmiViewDesignFloorPlan_Click( object sender, System.EventArgs e ) {
         this.Mode = SeatingArrangementMode.DesignFloorPlan;
      }

      private void mmiViewEditGuests_Click( object sender, System.EventArgs e ) {
         this.Mode = SeatingArrangementMode.EditGuests;
      }

      private void mmiViewAssignSeating_Click( object sender, System.EventArgs e ) {
         this.Mode = SeatingArrangementMode.AssignSeating;
      }

      private void mmiViewGuestList_Click( object sender, System.EventArgs e ) {
         this.Mode = SeatingArrangementMode.ReportGuestList;
      }

      /// <summary>
      /// Flips the check mark and passes the new state to the floor designer's rulers.
      /// </summary>
      private void mmiViewFloorPlanRulers_Click( object sender, EventArgs e ) {
         this.mmiViewFloorPlanRulers.Checked = !this.mmiViewFloorPlanRulers.Checked;
         this.floorDesigner.IsShowRulers = this.mmiViewFloorPlanRulers.Checked;
      }

      private void mmiViewWelcomeScreen_Click( object sender, System.EventArgs e ) {
         this.Mode = SeatingArrangementMode.Welcome;
      }

      private void mmiToolsAddNewGuests_Click( object sender, System.EventArgs e ) {
         this.showGuestPartyDialogBox();
      }

      /// <summary>
      /// Clears every seat assignment after a confirmation; guests stay in the list.
      /// </summary>
      private void mmiToolsUnseatAllGuests_Click( object sender, System.EventArgs e ) {
         if( MessageBox.Show( "Are you sure that you want to unseat all the guests?", "Unseat All Guests?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.Yes ) {
            this.eventInfo.Guests.UnseatAllGuests();
         }
      }
      private void mmiToolsRemoveBackgroundImage_Click( object sender, EventArgs e ) {
         this.FloorPlanInfo.BackgroundImage = null;
      }
      private void mmiToolsRenumberTables_Click( object sender, System.EventArgs e ) {
         this.doRenumberTables();
      }

      private void mmiToolsCustomize_Click( object sender, System.EventArgs e ) {
      }

      private void mmiToolsOptions_Click( object sender, System.EventArgs e ) {
      }

      private void mmiPrintFloorPlan_Click( object sender, System.EventArgs e ) {
         this.showPrintPreviewFloorPlan();
      }

      private void mmiPrintGuestList_Click( object sender, System.EventArgs e ) {
         this.showPrintPreviewGuestList();
      }

      private void mmiPrintRsvpCards_Click( object sender, System.EventArgs e ) {
         this.showPrintPreviewRsvpCards();
      }

      private void mmiPrintPlaceCards_Click( object sender, System.EventArgs e ) {
         this.showPrintPreviewPlaceCards();
      }

      private void mmiPrintMailingLabels_Click( object sender, System.EventArgs e ) {
         this.showPrintPreviewMailingLabels();
      }

      private void mmiHelpContents_Click( object sender, System.EventArgs e ) {
         // Mono's ShowHelp overloads that take a HelpNavigator do nothing; the plain one opens the file.
         Help.ShowHelp( this, this.helpChmFile );
      }

      /// <summary>
      /// Uses the same plain overload as Contents, so Index opens the help file at its default
      /// page.
      /// </summary>
      private void mmiHelpIndex_Click( object sender, System.EventArgs e ) {
         Help.ShowHelp( this, this.helpChmFile );
      }

      private void mmiHelpRegisterSoftware_Click( object sender, System.EventArgs e ) {
         this.showRegisterSoftwareDialogBox();
      }

      /// <summary>
      /// Opens the help file's search view; the menu item for it is hidden by the designer code.
      /// </summary>
      private void mmiHelpSearch_Click( object sender, System.EventArgs e ) {
         Help.ShowHelp( this, this.helpChmFile, HelpNavigator.Find );
      }
      
      private void mmiHelpTechSupport_Click( object sender, System.EventArgs e ) {
         this.openWebBrowser( this.onlineHelpUrl );
      }

      private void mmiHelpFindVendors_Click( object sender, System.EventArgs e ) {
         this.openWebBrowser( this.onlineFindVendorsUrl );
      }

      private void mmiHelpShowTipOfTheDay_Click(object sender, EventArgs e) {
         this.showTipOfTheDay();
      }

      private void mmiHelpOnlineBridalShows_Click( object sender, System.EventArgs e ) {
         this.openWebBrowser( this.onlineBridalShowsUrl );
      }

      private void mmiHelpCheckForUpdates_Click( object sender, System.EventArgs e ) {
         this.showCheckForSoftwareUpdateDialog();
      }

      private void mmiHelpAbout_Click( object sender, System.EventArgs e ) {
         this.showAboutSeatingArrangementDialog();
      }

      /// <summary>
      /// Unsubscribes first so the download dialog is offered only once per check. The event may
      /// arrive from the background check's thread, so the dialog is created on the UI thread
      /// through Invoke.
      /// </summary>
      private void softwareUpdateChecker_NewVersionDetected( object sender, EventArgs e ) {
         SoftwareUpdateChecker.NewVersionDetected -= new EventHandler( softwareUpdateChecker_NewVersionDetected );
         Console.WriteLine("SeatArrMain.softwareUpdateChecker_NewVersionDetected");
         this.isUpdateAvailable = SoftwareUpdateChecker.IsNewVersionAvailable;
         if( this.InvokeRequired ) {
            this.Invoke( new MethodInvoker( this.showDownloadSoftwareUpdateDialog ) );
         } else {
            this.showDownloadSoftwareUpdateDialog();
         }
      }

      /// <summary>
      /// Dispatches by the TaskBarCommands value in the clicked control's Tag. Controls without a
      /// Tag, or a source that is not a Control, are ignored; commands not listed here do nothing.
      /// </summary>
      private void taskBar_EmbededControlClicked( object source, EventArgs e ) {
         Console.WriteLine( "TaskBar EmbededControlClicked: {0}", source );
         Control ctrl = source as Control;
         if( ctrl == null || ctrl.Tag == null ) return;

         switch( (TaskBarCommands)ctrl.Tag ) {
            case TaskBarCommands.EditEventInfo:
               this.showEventPropertiesDialogBox(EventPropertiesTabs.Event);
               break;
            case TaskBarCommands.EditHostInfo:
               this.showEventPropertiesDialogBox(EventPropertiesTabs.Host);
               break;
            case TaskBarCommands.EditMealMenu:
               this.showEventPropertiesDialogBox(EventPropertiesTabs.Meals);
               break;
            case TaskBarCommands.EditFloorPlanInfo:
               this.showEventPropertiesDialogBox(EventPropertiesTabs.FloorPlan);
               break;
            case TaskBarCommands.RegisterSoftware:
               this.showRegisterSoftwareDialogBox();
               break;
            case TaskBarCommands.DesignFloorPlan:
               this.Mode = SeatingArrangementMode.DesignFloorPlan;
               break;
            case TaskBarCommands.AddDanceFloor:
               this.doAddDanceFloor();
               break;
            case TaskBarCommands.AddStage:
               this.doAddStage();
               break;
            case TaskBarCommands.AddTables:
               this.doAddTables();
               break;
            case TaskBarCommands.RenumberTables:
               this.doRenumberTables();
               break;
            case TaskBarCommands.AddNewGuests:
               this.showGuestPartyDialogBox();
               break;
            case TaskBarCommands.EditGuests:
               this.Mode = SeatingArrangementMode.EditGuests;
               break;
            case TaskBarCommands.AssignSeating:
               this.Mode = SeatingArrangementMode.AssignSeating;
               break;
            case TaskBarCommands.ShowGuestList:
               this.Mode = SeatingArrangementMode.ReportGuestList;
               break;
            case TaskBarCommands.PrintFloorPlan:
               this.showPrintPreviewFloorPlan();
               break;
            case TaskBarCommands.PrintGuestList:
               this.showPrintPreviewGuestList();
               break;
            case TaskBarCommands.PrintMailingLabels:
               this.showPrintPreviewMailingLabels();
               break;
            case TaskBarCommands.PrintPlaceCards:
               this.showPrintPreviewPlaceCards();
               break;
            case TaskBarCommands.PrintRsvpCards:
               this.showPrintPreviewRsvpCards();
               break;
            case TaskBarCommands.OnlineBridalShows:
               this.openWebBrowser( this.onlineBridalShowsUrl );
               break;
            case TaskBarCommands.OnlineFindVendors:
               this.openWebBrowser( this.onlineFindVendorsUrl );
               break;
            case TaskBarCommands.OnlineHelp:
               this.openWebBrowser( this.onlineHelpUrl );
               break;
            case TaskBarCommands.OnlineCheckForUpdates:
               this.showCheckForSoftwareUpdateDialog();
               break;
         }
      }

      /// <summary>
      /// While the software is unregistered and the activation dialog is closed, it reopens the
      /// dialog every 12 minutes, or every 5 minutes once the program has been started more than
      /// five times. With TimesRan = 6 the test is ticks % 3000 == 0, which at 100 ms ticks is
      /// every five minutes.
      /// </summary>
      private void timer1_Tick( object sender, EventArgs e ) {
         this.timerTicks++;
         if( this.activator != null && !this.activator.IsSoftwareRegistered && !this.activator.Visible ) {
            int activationReminderWaitTime = 12;
            if( this.Settings.TimesRan > 5 ) activationReminderWaitTime = 5;

            if( this.timerTicks % (activationReminderWaitTime * this.numTicksOneMinute) == 0 ) {
               this.doSoftwareActivation();
            }
         }
      }
      

      /// <summary>
      /// Asks to save only when something is modified. Cancel, or a failed save after Yes, keeps
      /// the window open; No closes without saving. Mode, task bar visibility and window placement
      /// are stored in every case that closes.
      /// </summary>
      private void this_Closing( object sender, System.ComponentModel.CancelEventArgs e ) {
         if( this.IsModified ) {
            DialogResult answer = MessageBox.Show( "Would you like to save your work?"
               + "\r\n\r\nIf you click No, any changes made since you last saved the file will be lost.",
               "Save Work?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning );
            switch( answer ) {
               case DialogResult.Cancel:
                  e.Cancel = true;
                  return;
               case DialogResult.Yes:
                  // A failed save keeps the form open, as Cancel does, so the work is not lost.
                  if( !saveToFile(false) ) {
                     e.Cancel = true;
                     return;
                  }
                  break;
               case DialogResult.No: break;
            }
         }

         this.Settings.LastMode = this.Mode.ToString();
         this.Settings.IsTaskBarVisible = this.IsTaskBarVisible;

         this.Settings.WindowState = this.WindowState;
         // A maximized or minimized window stores its RestoreBounds, so the next start opens at
         // the normal size and position rather than the maximized one.
         if( this.WindowState == FormWindowState.Normal ) {
            this.Settings.WindowLocation = this.Location;
            this.Settings.WindowSize = this.Size;
         } else {
            this.Settings.WindowLocation = this.RestoreBounds.Location;
            this.Settings.WindowSize = this.RestoreBounds.Size;
         }

         this.Settings.Save();
      }

      /// <summary>
      /// Counts the run, then restores task bar visibility, the last mode and the window placement.
      /// The stored mode is parsed by name; AssignSeating falls back to DesignFloorPlan without a
      /// message when the event has no guests or no tables. Invalid stored bounds are ignored by
      /// the empty catch, and a stored Minimized state is not restored, so the program never starts
      /// minimized.
      /// </summary>
      private void this_Load( object sender, System.EventArgs e ) {
         this.Settings.TimesRan++;
         this.IsTaskBarVisible = this.Settings.IsTaskBarVisible;
         if( this.Settings.LastMode != "" ) {
            SeatingArrangementMode m = (SeatingArrangementMode)Enum.Parse( typeof(SeatingArrangementMode), this.Settings.LastMode );
            if( m == SeatingArrangementMode.AssignSeating ) {
               if( !this.checkIfAssignSeatingPreReqsAreMet(false) ) m = SeatingArrangementMode.DesignFloorPlan;
            }
            this.Mode = m;
         }
         try { 
            this.Location = this.Settings.WindowLocation; 
            this.Size     = this.Settings.WindowSize; 
         } catch {}
         if( this.Settings.WindowState != FormWindowState.Minimized ) 
            this.WindowState = this.Settings.WindowState;
      }

      /// <summary>
      /// Does nothing when the software is registered or the dialog is already open; otherwise the
      /// dialog is shown modally, centred on this form.
      /// </summary>
      private void doSoftwareActivation() {
         if( this.activator.IsSoftwareRegistered || this.activator.Visible ) return;
         this.activator.StartPosition = FormStartPosition.CenterParent;
         this.activator.ShowDialog();
      }

      /// <summary>
      /// Runs once the window first appears. The activation dialog is modal, so the update check
      /// and the tip of the day wait until it is closed.
      /// </summary>
      private void this_Shown( object sender, System.EventArgs e ) {
         this.doSoftwareActivation();

         if( this.Settings.CheckForUpdatesOnStartup ) {
            // The handler is attached before the background check starts so a quick result is not
            // missed.
            SoftwareUpdateChecker.NewVersionDetected += new EventHandler( softwareUpdateChecker_NewVersionDetected );
            SoftwareUpdateChecker.CheckInBackgroundThread();
            Console.WriteLine("Checking for updates in background thread");
         }           

         if( this.Settings.ShowTipOfTheDayOnStartup ) {
            this.showTipOfTheDay();
         }
      }
      /// <summary>
      /// Dispatches toolbox clicks. TaskManager works like the menu item: the button's Checked
      /// state still shows the current visibility, so the new visibility is its inverse. Zoom
      /// buttons act on the current floor designer's plan, and unlisted tools do nothing.
      /// </summary>
      private void toolBox_ToolBoxClicked( object source, ToolBoxToolClickedEventArgs e ) {
         switch( e.Tool ) {
            case ToolBoxTools.TaskManager:
               this.IsTaskBarVisible = !((ToolStripButton)e.ToolStripItem).Checked;
               break;
            case ToolBoxTools.PropertiesEvent:
               this.showEventPropertiesDialogBox(EventPropertiesTabs.Event);
               break;
            case ToolBoxTools.PropertiesHost:
               this.showEventPropertiesDialogBox(EventPropertiesTabs.Host);
               break;
            case ToolBoxTools.PropertiesMeals:
               this.showEventPropertiesDialogBox(EventPropertiesTabs.Meals);
               break;
            case ToolBoxTools.PropertiesFloor:
               this.showEventPropertiesDialogBox(EventPropertiesTabs.FloorPlan);
               break;
            case ToolBoxTools.AssignSeating:
               this.Mode = SeatingArrangementMode.AssignSeating;
               break;
            case ToolBoxTools.DesignFloorPlan:
               this.Mode = SeatingArrangementMode.DesignFloorPlan;
               break;
            case ToolBoxTools.EditGuests:
               this.Mode = SeatingArrangementMode.EditGuests;
               break;
            case ToolBoxTools.PrintPreview:
               this.showPrintPreviewFloorPlan();
               break;
            case ToolBoxTools.SaveToFile:
               this.saveToFile( true );
               break;
            case ToolBoxTools.ZoomIn:
               this.floorDesigner.floorPlan.ZoomNext();
               break;
            case ToolBoxTools.ZoomOut:
               this.floorDesigner.floorPlan.ZoomPrev();
               break;
            case ToolBoxTools.OnlineBridalShows:
               this.openWebBrowser( this.onlineBridalShowsUrl );
               break;
            case ToolBoxTools.OnlineFindVendors:
               this.openWebBrowser( this.onlineFindVendorsUrl );
               break;
            case ToolBoxTools.ShowSpecialOffers:
               this.showSponsorPanel();
               break;
            case ToolBoxTools.AddGuestParty:
               this.showGuestPartyDialogBox();
               break;
            case ToolBoxTools.DeleteGuestParty:
               this.showDeleteGuestPartiesDialogBox();
               break;
            case ToolBoxTools.Reports:
               this.Mode = SeatingArrangementMode.ReportGuestList;
               break;
            case ToolBoxTools.Zoom100:
               this.floorDesigner.floorPlan.SetZoomLevel( 1.0f );
               break;
            case ToolBoxTools.ZoomFit:
               this.floorDesigner.floorPlan.SetZoomLevelToFit();
               break;
         }
      }

      /// <summary>
      /// The single entry point for a new event. It detaches the Modified handler from the old
      /// event, assigns the new one, rebuilds the floor plan and designer through FloorPlanInfo,
      /// refreshes the grid, the report HTML and the task bar, attaches the handler to the new
      /// event and clears every modified flag. Clearing the flags last means the event starts
      /// unmodified whatever the refresh steps touched.
      /// </summary>
      public EventInfo EventInfo {
         get { return this.eventInfo; }
         set {
            if( this.eventInfo!=null) this.eventInfo.Modified -=new EventHandler( eventInfo_Modified );
            this.eventInfo = value;
            this.FloorPlanInfo = this.eventInfo.FloorPlanInfo;
            this.guestPartiesGridView.UpdateUserInterface( this.eventInfo, false );
            this.htmlReports.SetHtmlCode( this.generateGuestListReportHtml() );
            this.taskBar.FloorObjectCollectionModified( this.eventInfo.FloorPlanInfo.FloorObjects );
            this.eventInfo.Modified += new EventHandler( eventInfo_Modified );
            this.IsModified = false;
         }
      }

      /// <summary>
      /// The value is stored on the current event, so eventInfo must already be set. Removing the
      /// CollectionModified handler before adding it keeps a single subscription when the same
      /// collection is assigned again. Every assignment recreates the floor designer.
      /// </summary>
      public FloorPlanInfo FloorPlanInfo {
         get { return this.eventInfo.FloorPlanInfo; }
         set { 
            this.eventInfo.FloorPlanInfo = value;
            this.eventInfo.FloorPlanInfo.FloorObjects.CollectionModified -= new EventHandler( FloorObjects_CollectionModified );
            this.eventInfo.FloorPlanInfo.FloorObjects.CollectionModified += new EventHandler( FloorObjects_CollectionModified );
            this.eventInfo.FloorPlanInfo.BackgroundImageChanged +=new EventHandler(FloorPlanInfo_BackgroundImageChanged);
            this.mmiToolsRemoveBackgroundImage.Enabled = this.eventInfo.FloorPlanInfo.BackgroundImage != null;
            this.createFloorDesigner();
         }
      }
      /// <summary>
      /// Keeps Remove Background Image enabled only while the floor plan has an image.
      /// </summary>
      private void FloorPlanInfo_BackgroundImageChanged( object sender, EventArgs e ) {
          this.mmiToolsRemoveBackgroundImage.Enabled = this.eventInfo.FloorPlanInfo.BackgroundImage != null;
      }

      /// <summary>
      /// Reading ORs four flags with the non-short-circuit operator, so a change in the grid alone
      /// makes the document modified. Setting true marks only the form's own flag; setting false
      /// clears all four, which is what a successful save or a fresh load needs.
      /// </summary>
      public bool IsModified {
         get { return this.isModified | this.guestPartiesGridView.IsModified | this.eventInfo.IsModified | this.eventInfo.FloorPlanInfo.IsModified; }
         set { 
            if( value ) {
               this.isModified = true;
            }else {
               this.isModified = false;
               this.guestPartiesGridView.IsModified = false;
               this.eventInfo.IsModified = false;
               this.eventInfo.FloorPlanInfo.IsModified = false;
            }
         }
      }

      /// <summary>
      /// Acts only when the requested state differs from the current one: Panel1Collapsed equal to
      /// value means, for example, collapsed while visible is requested. It then toggles the panel,
      /// syncs the toolbox button and menu check, and repaints the main area.
      /// </summary>
      public bool IsTaskBarVisible {
         get { return !this.splitContainer1.Panel1Collapsed; }
         set {
            if( this.splitContainer1.Panel1Collapsed == value ) {
               this.splitContainer1.Panel1Collapsed = !value;
               this.toolBox.TaskManager.Checked = value;
               this.mmiViewTaskManager.Checked = value;
               this.primaryGuiPanel.Invalidate(true);
            }
         }
      }

      /// <summary>
      /// Does nothing when the mode is unchanged. Leaving EditGuests first copies the grid's edits
      /// into the event, since the grid keeps them until then. Each mode shows one view and hides
      /// the others; AssignSeating still switches when guests or tables are missing, only showing
      /// what is needed, and ReportGuestList rebuilds the report HTML each time.
      /// </summary>
      public SeatingArrangementMode Mode {
         get { return this.mode; }
         set {
            if( this.mode != value ) {
               if( this.mode == SeatingArrangementMode.EditGuests ) {
                  this.guestPartiesGridView.UpdateDataSource( this.eventInfo );
               }
            
               this.mode = value;
               this.primaryGuiPanel.SuspendLayout();
               switch( mode ) {
                  case SeatingArrangementMode.EditGuests:
                     this.guestPartiesGridView.Visible = true;
                     this.guestPartiesGridView.UpdateUserInterface( this.eventInfo, false );
                     this.floorDesigner.Visible = false;
                     this.htmlReports.Visible = false;
                     break;
                  case SeatingArrangementMode.AssignSeating:
                     this.floorDesigner.Visible = true;
                     this.guestPartiesGridView.Visible = false;
                     this.htmlReports.Visible = false;
                     this.floorDesigner.Mode = FloorDesignerMode.AssignSeating;
                     this.checkIfAssignSeatingPreReqsAreMet(true);
                     break;
                  case SeatingArrangementMode.DesignFloorPlan:
                     this.floorDesigner.Visible = true;
                     this.guestPartiesGridView.Visible = false;
                     this.htmlReports.Visible = false;
                     this.floorDesigner.Mode = FloorDesignerMode.DesignFloorPlan;
                     break;
                  case SeatingArrangementMode.ReportGuestList:
                     this.guestPartiesGridView.Visible = false;
                     this.floorDesigner.Visible = false;
                     this.htmlReports.Visible = true;
                     this.htmlReports.SetHtmlCode( this.generateGuestListReportHtml() );
                     break;
                  case SeatingArrangementMode.Welcome:
                     this.guestPartiesGridView.Visible = false;
                     this.floorDesigner.Visible = false;
                     this.htmlReports.Visible = true;
                     // The welcome page is a local HTML file in the Help folder under the
                     // program's folder.
                     this.htmlReports.SetUrl( this.gettingStartedFilePath );
                     break;
               }
               this.primaryGuiPanel.ResumeLayout();
               // Listeners are told after layout resumes, then the task bar and toolbox update
               // their state for the new mode.
               if( this.ModeChanged != null) this.ModeChanged( this, EventArgs.Empty );
               this.taskBar.UpdateUI( this.mode );
               this.toolBox.UpdateUI( this.mode );
            }
         }
      }

      internal SeatingArrangement.Properties.Settings Settings {
         get { return this.settings; }
      }
      #endregion Form1 Properties
      /// <summary>
      /// Shared per-machine folder under CommonApplicationData named after the product; the Bin,
      /// Updates and registration paths below all build on it, for example
      /// &lt;CommonApplicationData&gt;\&lt;ProductName&gt;\Bin\Updates\SeatArrLib.dll.
      /// </summary>
      public static string CommonApplicationPath {
         get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + Application.ProductName; }
      }
      public static string DllFileName {
          get { return "SeatArrLib.dll"; }
      }
      public static string ExecutableDllFolder {
         get { return CommonApplicationPath + Path.DirectorySeparatorChar + "Bin"; }
      }
      public static string DownloadedUpdatesFolder {
         get { return ExecutableDllFolder + Path.DirectorySeparatorChar + "Updates"; }
      }
      public static string DownloadedUpdatesFilePath {
         get { return DownloadedUpdatesFolder + Path.DirectorySeparatorChar + DllFileName; }
      }
      public static string ExecutableDllFilePath {
          get { return ExecutableDllFolder + Path.DirectorySeparatorChar + DllFileName; }
      }
      public static string RegistrationFilePath {
         get { return Path.Combine( ExecutableDllFolder, "SeatArrReg.dll" ); }
      }
      /// <summary>
      /// Events folder under the user's documents, named after the product. Each read checks it;
      /// the call that first creates the folder also copies sample.xml from the program folder into
      /// it and sets the copy's attributes to Normal so it can be written. If the folder already
      /// exists, nothing is copied.
      /// </summary>
      public string SavedEventsFolderPath {
         get {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
               + Path.DirectorySeparatorChar + Application.ProductName
               + Path.DirectorySeparatorChar + "Events";

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);

                string fname = path + Path.DirectorySeparatorChar + "sample.xml";
                File.Copy(Application.StartupPath + Path.DirectorySeparatorChar + "sample.xml",
                          fname);
                File.SetAttributes(fname, FileAttributes.Normal);
            }
            return path;
         }
      }
      public string DefaultEventFileName {
         get { return "mywedding.xml"; }
      }
      public string DefaultEventFilePath {
         get {  return this.SavedEventsFolderPath + Path.DirectorySeparatorChar + this.DefaultEventFileName;  }
      }
      #region SeatArrMain Functions
      /// <summary>
      /// Writes to the first status panel, which floor plan mouse moves also write to.
      /// </summary>
      public void SetStatusBarMessage( string message ) {
         this.sbStatus.Panels[0].Text = message;
      }
      #endregion SeatArrMain Functions
      #region Private Functions
      /// <summary>
      /// Moves mywedding.xml from the Events folder under the program's folder to the default path
      /// in the user's Events folder. An existing file at the target is renamed to .bak first,
      /// replacing any older .bak. Once moved, later starts find no old file and do nothing.
      /// Reading DefaultEventFilePath also creates the user's Events folder if needed.
      /// </summary>
      private void addressBackwardCompatibilityIssues() {
         string oldFilesFolder = Application.StartupPath + Path.DirectorySeparatorChar + "Events";
         if( Directory.Exists( oldFilesFolder ) ) {
            string oldFilePath = oldFilesFolder + Path.DirectorySeparatorChar + this.DefaultEventFileName;
            if( File.Exists( oldFilePath ) ) {
               if( File.Exists( this.DefaultEventFilePath ) ){
                  if( File.Exists( this.DefaultEventFilePath + ".bak" ) ) File.Delete( this.DefaultEventFilePath + ".bak" );
                  File.Move( this.DefaultEventFilePath, this.DefaultEventFilePath + ".bak" );
               }
               File.Move( oldFilePath, this.DefaultEventFilePath );
            }
         }
      }
      /// <summary>
      /// The registered name is shown only when the activator reports a registered copy.
      /// </summary>
      private void showAboutSeatingArrangementDialog() {
         AboutSeatingArrangement aboutSa = new AboutSeatingArrangement();
         if (this.activator.IsSoftwareRegistered)
            aboutSa.RegisteredTo = this.activator.SoftwareRegisteredToName;
         aboutSa.ShowDialog();
      }
      private void showCheckForSoftwareUpdateDialog() {
         // This dialog offers what its check finds, so the start-up check's handler must not too.
         SoftwareUpdateChecker.NewVersionDetected -= new EventHandler( softwareUpdateChecker_NewVersionDetected );
         // Show is modeless, so the window appears before CheckForUpdates starts checking.
         SoftwareUpdateDownloader updateDownloader = new SoftwareUpdateDownloader( this );
         updateDownloader.StartPosition = FormStartPosition.CenterParent;
         updateDownloader.Show();
         updateDownloader.CheckForUpdates();
      }

      /// <summary>
      /// Opens the download window for the version the background check found, passed as its string
      /// form.
      /// </summary>
      private void showDownloadSoftwareUpdateDialog() {
         SoftwareUpdateDownloader updateDownloader = new SoftwareUpdateDownloader( this );
         updateDownloader.StartPosition = FormStartPosition.CenterParent;
         updateDownloader.Show();
         updateDownloader.FileVersionToDownload = SoftwareUpdateChecker.NewVersion.ToString();
      }

      /// <summary>
      /// Assigning seats needs at least one guest and at least one table. When either is missing it
      /// returns false, and with doShowMessageBox true it lists each missing item in one message.
      /// </summary>
      private bool checkIfAssignSeatingPreReqsAreMet( bool doShowMessageBox ) {
         List<SeaterFloorObject> seaterFloorObjects = this.eventInfo.FloorPlanInfo.GetTables();
         if( !this.eventInfo.HasGuests || seaterFloorObjects.Count == 0 ){
            if( doShowMessageBox ) {
               string prompt = "In order to assign seating, you must first:\r\n\r\n";
               if( !this.eventInfo.HasGuests ) prompt += "- Add Guests to the Guest List\r\n\r\n";
               if( seaterFloorObjects.Count == 0 ) prompt += "- Add Tables to the Floor Plan";
               MessageBox.Show( prompt, "Information Required", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1 );
            }
            return false;
         }else return true;
      }
      /// <summary>
      /// Detaches every handler from the old designer and disposes it before building a new one for
      /// the current event, so only one designer sends events to this form. The new designer takes
      /// the assign-seating mode over when that mode is current.
      /// </summary>
      private void createFloorDesigner() {
         if( this.floorDesigner != null ) {
            this.primaryGuiPanel.Controls.Remove( this.floorDesigner );
            floorDesigner.MouseMoved -= new FloorMouseMovedHandler( floorPlan_MouseMoved );
            floorDesigner.SelectionChanged -= new SelectionChangedEventHandler( floorPlan_SelectionChanged );
            floorDesigner.CommandHistoryChanged -= new CommandHistoryChangedHandler( this.floorDesigner_CommandHistoryChanged );
            floorDesigner.ZoomLevelChanged -= new ZoomLevelChangedHandler( floorDesigner_ZoomLevelChanged );
            floorDesigner.floorPlan.MouseDown -= new MouseEventHandler( floorPlan_MouseDown );
            floorDesigner.Dispose();
            this.floorDesigner = null;
         }
         
         this.floorDesigner = new FloorDesigner( this.eventInfo );
         floorDesigner.MouseMoved += new FloorMouseMovedHandler( floorPlan_MouseMoved );
         floorDesigner.SelectionChanged += new SelectionChangedEventHandler( floorPlan_SelectionChanged );
         floorDesigner.CommandHistoryChanged += new CommandHistoryChangedHandler( this.floorDesigner_CommandHistoryChanged );
         floorDesigner.ZoomLevelChanged += new ZoomLevelChangedHandler( floorDesigner_ZoomLevelChanged );
         floorDesigner.floorPlan.MouseDown += new MouseEventHandler( floorPlan_MouseDown );
         primaryGuiPanel.Controls.Add( floorDesigner );
         if( this.mode == SeatingArrangementMode.AssignSeating ) floorDesigner.Mode = FloorDesignerMode.AssignSeating;
      }
      /// <summary>
      /// Loads the template newevent.xml from the program folder and names the event with the
      /// default file name, so nothing is written until it is saved. The static
      /// FloorObject.NumberOfControls is reset to 0 and the sample menu text is refreshed for the
      /// new name.
      /// </summary>
      private void createNewEventFile() {
          this.EventInfo = DataStore.LoadEvent(Application.StartupPath + Path.DirectorySeparatorChar + "newevent.xml");
         this.filename = this.DefaultEventFileName;
         FloorObject.NumberOfControls = 0;
         this.updateMenuItemTextLoadSampleFile();
      }
      /// <summary>
      /// Adds a dance floor at a fixed point, (240, 240).
      /// </summary>
      private void doAddDanceFloor() {
         if( this.floorDesigner.floorPlan != null ) {
            floorDesigner.floorPlan.AddNewFloorObject( ToolBoxTools.AddDanceFloor, new Point(240,240) );
         }
      }

      /// <summary>
      /// Adds a stage at a fixed point, (150, 150).
      /// </summary>
      private void doAddStage() {
         if( this.floorDesigner.floorPlan != null ) {
            floorDesigner.floorPlan.AddNewFloorObject( ToolBoxTools.AddStage, new Point(150,150) );
         }
      }

      /// <summary>
      /// Lays the requested tables out in a near-square grid inside the floor minus a sixth of its
      /// width and height on each side. For 10 tables: per row = ceil(sqrt 10) = 4, per column = 10
      /// / 4 = 2, raised to 3 because 8 &lt; 10.
      /// </summary>
      private void doAddTables() {
         if( this.floorDesigner.floorPlan != null ) {
            AddTablesDialog dlg = new AddTablesDialog();
            dlg.UpdateUserInterface( this.EventInfo, false );
            if( dlg.ShowDialog() == DialogResult.OK ) {
               int totalTables = dlg.NumberOfTables;
               FloorObjectShape tableType = dlg.TableType;

               int tablesPerRow = (int)Math.Ceiling( Math.Sqrt( totalTables) );
               int tablesPerCol = totalTables / tablesPerRow;

               if( tablesPerRow * tablesPerCol < totalTables ) tablesPerCol++;

               Rectangle bounds = new Rectangle( Point.Empty, this.eventInfo.FloorPlanInfo.FloorSize );

               FloorObjectStyle style;
               if( tableType == FloorObjectShape.Rectangle )
                  style = this.eventInfo.GetDefaultFloorObjectStyle( ToolBoxTools.AddTableRect );
               else
                  style = this.eventInfo.GetDefaultFloorObjectStyle( ToolBoxTools.AddTableOval );

               // On a 1200 x 900 floor this trims 200 and 150 from each side, leaving a rectangle
               // at (200, 150) sized 800 x 600.
               bounds.Inflate( -eventInfo.FloorPlanInfo.FloorSize.Width/6, -eventInfo.FloorPlanInfo.FloorSize.Height/6);
               Point pt = bounds.Location;

               int gridWidth = tablesPerRow * style.FloorSize.Width;
               int gridHeight = tablesPerCol * style.FloorSize.Height;

               int dx = 0;
               int dy = 0;

               // The gap spreads the grid across the trimmed area: with 100 x 100 tables and 4 per
               // row, dx = (800 - 400) / 3 = 133; with 3 rows, dy = (600 - 300) / 2 = 150. When
               // the grid is larger than the area the gap goes negative and tables overlap.
               if( tablesPerRow > 1 ) dx = (bounds.Width - gridWidth )/(tablesPerRow-1);
               if( tablesPerCol > 1 ) dy = (bounds.Height - gridHeight )/(tablesPerCol-1);

               int row = 1;
               int col = 1;
               FloorObject fo;
               for( int i=0; i<totalTables; i++ ) {
                  fo = this.floorDesigner.FloorObjectFactory.Create( style.FloorObjectType );
                  // Each table gets its own clone of the default style, so later style edits on
                  // one table do not reach the others.
                  fo.Style = (FloorObjectStyle)style.Clone();
                  fo.Size = style.FloorSize;
                  fo.Location = pt;
                  this.floorDesigner.floorPlan.DoAdd( fo );
                  
                  Console.WriteLine( "Table Added @ {0}", fo.Location );
                  pt.Offset( fo.Size.Width + dx, 0 );
                  // The post-increment compares before counting up, so after the fourth table of a
                  // four-table row x goes back to the left edge and y moves down by one table
                  // height plus dy.
                  if( row++ == tablesPerRow ) {
                     pt.X = bounds.X;
                     pt.Offset( 0, fo.Size.Height + dy );
                     col++;
                     row = 1;
                  }
               }
            }
         }
      }
      /// <summary>
      /// Renumbers every table after a confirmation that warns printed material may then be out of
      /// date.
      /// </summary>
      private void doRenumberTables() {
         if( MessageBox.Show( "Are you sure that you want to renumber all the tables?" 
            + "\r\n\r\nIf you have already printed the Floor Plan, the Guest List, or the Place Cards, you might need to print them again.", 
            "Renumber Tables?", MessageBoxButtons.YesNo ) == DialogResult.Yes ) {
            this.floorDesigner.floorPlan.RenumberTables();
         }
      }
      /// <summary>
      /// Builds the guest list report: a summary table of adults and children, counted once for all
      /// parties and once for RSVP'd parties only, then one row per party. Calling SortByGroups
      /// reorders the event's guest collection itself, not a copy.
      /// </summary>
      private string generateGuestListReportHtml() {
         StringBuilder sb = new StringBuilder();
         eventInfo.Guests.SortByGroups();
         sb.Append( "<html><head><style>body, td { font:normal 10pt Tahoma, Arial; } td.grid { padding: 3px 5px 3px 5px; border-bottom: solid 1px Gray; } th { font:bold 10pt Tahoma, Arial; } .r0 { background-color:#f8f8f8; }  .r1 { background-color:#f0f0f0; } </style></head><body>" );

         sb.Append("<table style=\"border:solid 1px black;\" cellspacing=2 cellpadding=4><tr><th width=120 style=\"border-bottom:solid 1px black; border-right:solid 1px black;\">Guests</th><th width=120 style=\"border-bottom:solid 1px black; border-right:solid 1px black;\">Adults</th><th width=120 style=\"border-bottom:solid 1px black;\">Children</th></tr>" );
         sb.AppendFormat( "<tr><th style=\"border-bottom:solid 1px gray; border-right:solid 1px gray\">All</th><th style=\"border-bottom:solid 1px gray; border-right:solid 1px gray;\">{0}</th><th style=\"border-bottom:solid 1px gray;\">{1}</th></tr>", eventInfo.Guests.CountAdults(false), eventInfo.Guests.CountChildren(false) );
         sb.AppendFormat( "<tr><th style=\"border-right:solid 1px gray;\">RSVP'd</th><th style=\"border-right:solid 1px gray;\">{0}</th><th>{1}</th></tr>", eventInfo.Guests.CountAdults(true), eventInfo.Guests.CountChildren(true) );
         sb.Append("</table>");

         sb.Append( "<p><table style=\"border:solid 1px black;\" cellspacing=0><tr><th>Group Name</th><th>Adults</th><th>Children</th><th>Primary</th><th>Social</th><th>RSVP'd</th><th>Table</th></tr>" );

         int i = 0;
         string tableName;
         foreach( GuestParty gp in eventInfo.Guests ) {
            tableName = gp.GetTableName();
            if( tableName == "" ) tableName = NBSP;
            // Rows alternate between the r0 and r1 classes through i++ % 2; zero counts print as
            // "-", and empty groups, a missing RSVP and an unseated table print as a non-breaking
            // space.
            sb.AppendFormat( "<tr class='r{0}'>\r\n                        <td width=160 nowrap class='grid'>{1}</td>\r\n                        <td align=center width=60 class='grid'>{2}</td>\r\n                        <td align=center width=60 class='grid'>{3}</td>\r\n                        <td width=100 class='grid'>{4}</td>\r\n                        <td width=140 class='grid'>{5}</td>\r\n                        <td class='grid' align='center'>{6}</td>\r\n                        <td nowrap class='grid'>{7}</td>\r\n                    </tr>",
               i++ % 2,
               gp.Name,
               gp.NumAdults > 0 ? gp.NumAdults.ToString() : "-",
               gp.NumChildren > 0 ? gp.NumChildren.ToString() : "-",
               gp.PrimaryGroup == "" ? NBSP : gp.PrimaryGroup,
               gp.SocialGroup == "" ? NBSP : gp.SocialGroup,
               gp.IsRsvp ? "Yes" : NBSP,
               tableName );
         }

         sb.Append( "</table>" );
         sb.Append( "</body></html>" );
         return sb.ToString();
      }
      /// <summary>
      /// Loads the event named by filename from the saved events folder through the EventInfo
      /// setter. A missing default file is not an error: a new event is created and saved under
      /// that name, and true is returned. Any other missing file returns false without a message;
      /// other errors are shown in a message box and return false.
      /// </summary>
      private bool loadFromFile() {
         string fname = Path.Combine(this.SavedEventsFolderPath, this.filename);
         try {
            this.EventInfo = DataStore.LoadEvent(fname);
            this.updateMenuItemTextLoadSampleFile();
            return true;
         } catch( FileNotFoundException ) {
             if (this.filename == this.DefaultEventFileName)
             {
                 this.createNewEventFile();
                 this.saveToFile(false);
                 return true;
             }
         } catch( Exception ex ) {
            MessageBox.Show( string.Format("There was an error loading the event file from:\r\n\r\n\t{0}\r\n\r\n{1}", fname, ex.ToString()),  "Error While Loading Information", MessageBoxButtons.OK );
         }
         return false;
      }
      internal void openWebBrowser( string url ) {
         // Failures to start the browser are shown in a message box instead of propagating.
         try {
            // Mono's Process.Start(url) finds xdg-open but never runs it, so there the URL goes
            // to xdg-open itself.
            if( Type.GetType( "Mono.Runtime" ) != null ) Process.Start( new ProcessStartInfo( "xdg-open", "\"" + url + "\"" ) { UseShellExecute = false } );
            else Process.Start( url );
         } catch( Exception ex ) {
            MessageBox.Show( ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
         }
      }
      private bool saveToFile( bool doShowConfirmation ) {
         try {
            // The modified flags are cleared only after a successful save. On failure the error is
            // shown, the document stays modified and false is returned. Edits in the Edit Guests
            // grid reach the event only when that view is left, so they are copied in first.
            if( this.mode == SeatingArrangementMode.EditGuests ) this.guestPartiesGridView.UpdateDataSource( this.eventInfo );
            // floorDesigner.EventInfo is the event the designer was built with, and
            // createFloorDesigner always builds it from the current eventInfo.
            DataStore.Save( this.SavedEventsFolderPath + Path.DirectorySeparatorChar + this.filename, this.floorDesigner.EventInfo) ;
            this.IsModified = false;
            if( doShowConfirmation ) MessageBox.Show( "Saved Data To File", "Saved File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            return true;
         } catch( Exception ex ) {
            MessageBox.Show( ex.ToString(),  "Error While Saving Information", MessageBoxButtons.OK );
            return false;
         }
      }
      /// <summary>
      /// Deletes the parties selected in the grid after a confirmation; with nothing selected it
      /// asks nothing.
      /// </summary>
      private void showDeleteGuestPartiesDialogBox() {
         List<GuestParty> guestParties = this.guestPartiesGridView.SelectedGuestParties;
         if( guestParties.Count > 0 ) {
            if( MessageBox.Show( "Are you sure that you want to delete the selected guests?", "Delete Guests?", MessageBoxButtons.YesNo ) == DialogResult.Yes ) {
               foreach( GuestParty gp in guestParties ) {
                  this.eventInfo.Guests.RemoveGuestParty( gp );
               }
            }
         }
      }
      /// <summary>
      /// Opens the dialog for the requested tab, filled from the event; its values are copied back
      /// into the event only on OK. A tab not listed here opens nothing.
      /// </summary>
      private void showEventPropertiesDialogBox( EventPropertiesTabs tab ) {
         PropertiesDialog eventPropDialog = null;
         switch( tab ) {
            case EventPropertiesTabs.Event : eventPropDialog = new EventInfoDialog(); break;
            case EventPropertiesTabs.FloorPlan : eventPropDialog = new FloorPlanInfoDialog(); break;
            case EventPropertiesTabs.Host : eventPropDialog = new HostInfoDialog(); break;
            case EventPropertiesTabs.Meals : eventPropDialog = new MealsInfoDialog(); break;
         }
         if( eventPropDialog != null ) {
            eventPropDialog.UpdateUserInterface( this.EventInfo, false );
            if( eventPropDialog.ShowDialog() == DialogResult.OK ) {
               eventPropDialog.UpdateDataSource( this.eventInfo );
            }
         }
      }
      /// <summary>
      /// Repeats the add dialog while the user asks to add another. A new party starts with an
      /// empty name, the event's default number of adults and no children; on OK it is filled from
      /// the dialog and added to the guest list. Cancel ends the loop without adding.
      /// </summary>
      private void showGuestPartyDialogBox( GuestParty gp ) {
         GuestPartyDialog dlg;
         bool showDialog = true;
         while( showDialog ){
            bool isNewGroup = false;

            dlg = new GuestPartyDialog( );

            if( gp == null ) {
               int defNumAdults = this.EventInfo.GetDefaultInt( EventInfo.DEFAULT_GROUP_NUMBER_ADULTS );
               gp = new GuestParty( "", defNumAdults, 0 ); 
               gp.EventInfo = this.EventInfo;
               isNewGroup = true;
            }

            dlg.UpdateUserInterface( gp, isNewGroup );
            showDialog = false;
            if( dlg.ShowDialog() == DialogResult.OK ) {
               dlg.UpdateDataSource( gp );

               eventInfo.Guests.AddGuestParty( gp );
               if( MessageBox.Show( String.Format("Guest Group {0} Added.  Would you like to add another group at this time?", gp.Name), 
                     "Add Another?", MessageBoxButtons.YesNo ) == DialogResult.Yes ) {
                  showDialog = true;
                  gp = null;
               }
            }
         }
      }

      private void showGuestPartyDialogBox() {
         this.showGuestPartyDialogBox( null );
      }

      /// <summary>
      /// On OK, posts product, event, host and machine details to the registration address and
      /// dumps them to the console. Success means no exception came back; the IsRegistered setting
      /// is then saved, which through Settings_PropertyChanged disables the register menu item and
      /// task bar entry.
      /// </summary>
      private void showRegisterSoftwareDialogBox() {
         RegisterSoftwareDialog regSoftware = new RegisterSoftwareDialog();
         if( regSoftware.ShowDialog() == DialogResult.OK ) {
            NameValueCollection data = new NameValueCollection();
            data["Software"] = this.ProductName;
            data["SoftwareVersion"] = DataStore.VersionFull;
            data["EventID"] = this.EventInfo.EventId.ToString();
            data["EventName"] = this.EventInfo.Name;
            data["EventLocation"] = this.EventInfo.Location.ToString();
            data["EventCountry"] = this.EventInfo.Location.Country;
            data["EventZipCode"] = this.EventInfo.Location.Zip;
            data["EventDate"] = this.EventInfo.DateTime.ToShortDateString();
            data["HostName"] = this.EventInfo.HostName;
            data["HostEmail"] = this.EventInfo.HostEmail;
            data["MachineID"] = DataStore.MachineID;

            for( int i=0; i<data.Count; i++ ) {
               Console.WriteLine( "{0}\t{1}", data.Keys[i], data[i] );
            }

            Exception ex;
            string response = DataExchange.UploadValues( this.registerEventUrl, data, out ex );

            if( ex == null ) {
               this.Settings.IsRegistered = true;
               this.Settings.Save();
               MessageBox.Show( "Thank you for registering your copy of Seating Arrangement for Weddings", "Thank You" );
            } else {
               MessageBox.Show( "An error occured while attempting to register the software.\r\n\r\nPlease make sure that you are connected to the Internet and try again\r\n\r\n"+ex, "Error Registering Software" );
            }
         }
      }
      /// <summary>
      /// Opens the floor plan print dialog and, on OK, previews the plan spread over the chosen
      /// pages. The printable area is the paper size minus margins, swapped to landscape when the
      /// plan is at least as wide as it is tall; a square plan therefore prints landscape.
      /// </summary>
      private void showPrintPreviewFloorPlan() {
         float currZoomLevel = this.floorDesigner.floorPlan.ZoomLevel;
         Size currWorldSize = this.floorDesigner.floorPlan.WorldSize;

         PageSettings pageSettings = new PageSettings();
         Size printablePageSize =  new Size( 
            pageSettings.PaperSize.Width - pageSettings.Margins.Left - pageSettings.Margins.Right,
            pageSettings.PaperSize.Height - pageSettings.Margins.Top - pageSettings.Margins.Bottom );
         if( currWorldSize.Width >= currWorldSize.Height ) {
            pageSettings.Landscape = true;
            printablePageSize = new Size( printablePageSize.Height, printablePageSize.Width );
         }
         // Width over height of the floor plan as currently sized, for example 1200 / 900 = 1.33.
         double aspectRatio = (double)currWorldSize.Width / currWorldSize.Height;

         PrintFloorPlanDialog printDlg = new PrintFloorPlanDialog();
         printDlg.FloorPlanWorldSize = this.floorDesigner.floorPlan.WorldSize;
         printDlg.PrintablePageSize = printablePageSize;

         if( printDlg.ShowDialog() == DialogResult.OK ) {
            this.floorDesigner.floorPlan.DeselectAll();
            Size pagesLayout = printDlg.PagesLayout;
            FloorPlanPrinter printer = new FloorPlanPrinter();
            printer.PageSettings = pageSettings;
            
            //Calculate Zoom Amount
            int pageWidth = pageSettings.PaperSize.Width - pageSettings.Margins.Left - pageSettings.Margins.Right;
            int pageHeight = pageSettings.PaperSize.Height - pageSettings.Margins.Top - pageSettings.Margins.Bottom;
            if( currWorldSize.Width >= currWorldSize.Height ) {
               int tempWidth = pageHeight;
               pageHeight = pageWidth;
               pageWidth = tempWidth;
            }

            // A wider-than-tall plan is zoomed to fit the total width of all pages across; any
            // other plan is zoomed to fit the total height of all pages down. With a 900-wide
            // landscape area and 2 pages across, the plan is fitted to 1800 units of width.
            float zoomLevel = 1.0f;
            int zoomingWidth = pagesLayout.Width * pageWidth;
            int zoomingHeight = pagesLayout.Height * pageHeight;
            if( currWorldSize.Width > currWorldSize.Height ) {
               zoomingHeight = (int)(zoomingWidth / aspectRatio);
               zoomLevel = this.floorDesigner.floorPlan.CalcZoomLevelToFitWidth( zoomingWidth );
            }else {
               zoomingWidth = (int)( zoomingWidth * aspectRatio );
               zoomLevel = this.floorDesigner.floorPlan.CalcZoomLevelToFitHeight( zoomingHeight );
            }
            this.floorDesigner.floorPlan.SetZoomLevel( zoomLevel );
            printer.TotalSize = new Size( this.floorDesigner.floorPlan.Size.Width, this.floorDesigner.floorPlan.Size.Height );
            printer.PaintMethod = new PaintMethod( this.floorDesigner.floorPlan.DrawAll );
            printer.PrintPreview();
            // The user's zoom is restored after the preview window closes.
            this.floorDesigner.floorPlan.SetZoomLevel( currZoomLevel );
         }
      }
      /// <summary>
      /// The preview is built from freshly generated HTML, so it reflects the current guests
      /// whatever the report view last showed.
      /// </summary>
      private void showPrintPreviewGuestList() {
         this.htmlReports.Visible = true;
         this.htmlReports.ShowPrintPreviewDialog( this.generateGuestListReportHtml() );
      }
      private void showPrintPreviewPlaceCards() {
         PlaceCardsPrinter cardsPrinter = new PlaceCardsPrinter( this.eventInfo );
         cardsPrinter.PrintPreview();
      }
      /// <summary>
      /// Prints labels only when the options dialog is confirmed, using the label option chosen
      /// there.
      /// </summary>
      private void showPrintPreviewMailingLabels() {
         PrintMailingLabelsDialog dlg = new PrintMailingLabelsDialog();
         if( dlg.ShowDialog() == DialogResult.OK ) {
            MailingLabelsPrinter printer = new MailingLabelsPrinter(this.eventInfo);
            printer.Options = dlg.SelectedOption;
            printer.PrintPreview();
         }
      }
      private void showPrintPreviewRsvpCards() {
         CardsPrinterBase cardsPrinter = new RsvpCardsPrinter( this.eventInfo );
         cardsPrinter.PrintPreview();
      }
      private void showTipOfTheDay(){
         TipOfTheDay dlg = new TipOfTheDay(this);
         dlg.StartPosition = FormStartPosition.CenterParent;
         dlg.ShowDialog();
      }
      /// <summary>
      /// Only the file name decides, so any file called sample.xml counts as the sample; the menu
      /// item then reads Unload Sample File.
      /// </summary>
      private void updateMenuItemTextLoadSampleFile() {
         this.isSampleFile = (this.filename == "sample.xml");
         if( isSampleFile ) {
            this.mmiFileLoadSampleFile.Text = "Unload Sample File";
         } else {
            this.mmiFileLoadSampleFile.Text = "Load Sample File";
         }
      }
      private void updateRegisterSoftwareUI() {
         // Enable the Software Registration Wizard unless 
         // registration has been completed with a valid event
         bool isRegistered = settings.IsRegistered;
         // Registration is offered only while not yet registered, with a zip code entered and an
         // event date still ahead. For example an unregistered event dated next year with zip
         // 12345 enables it, and the same event dated yesterday disables it.
         bool isValidEvent = !isRegistered;
         if( String.IsNullOrEmpty( this.eventInfo.Location.Zip ) ) isValidEvent = false;
         if( this.eventInfo.DateTime < DateTime.Now ) isValidEvent = false;
         this.mmiHelpRegisterSoftware.Enabled = isValidEvent;
         if( this.taskBar != null ) {
            this.taskBar.EnableSoftwareRegister( isValidEvent );
         } 
      }
      #endregion Private Functions
   }
}
