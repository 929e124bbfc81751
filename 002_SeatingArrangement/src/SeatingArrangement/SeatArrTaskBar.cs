/*
 * Builds the task links in code after the designer creates the five collapsible sections, and
 * keeps them in a dictionary keyed by command so that later calls can bold, enable or disable one
 * link. The main window calls UpdateUI when the mode changes; it bolds at most one link and
 * selects at most one section. SelectedPanelChanged is raised only when that section actually
 * changes. EnableSoftwareRegister and FloorObjectCollectionModified look their links up by
 * command, so they rely on the constructor having added those commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// The Task Manager pane on the left of the main window: the common tasks of planning an
    /// event, in sections ordered chronologically from top to bottom. Each task is a link whose Tag
    /// holds its TaskBarCommands value; clicking it raises EmbededControlClicked with the link as
    /// the source.
    /// </summary>
    public class SeatArrTaskBar : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private CollapsiblePanel cpEvent;
        private CollapsiblePanel cpFloorPlan;
        private CollapsiblePanel cpGuests;
        private CollapsiblePanel cpPrint;
        private CollapsiblePanel cpOnline;

        /// <summary>
        /// One link per command. addCommand assigns through the indexer, so adding a command twice
        /// replaces its entry, and the earlier link stays in its section but is no longer reached
        /// by UpdateUI or the enable methods.
        /// </summary>
        private Dictionary<TaskBarCommands, LinkLabel> commandLinks = new Dictionary<TaskBarCommands, LinkLabel>();
        /// <summary>
        /// Null while no section is selected; setSelectedPanel compares against it to skip repeated
        /// selections.
        /// </summary>
        private CollapsiblePanel selectedPanel = null;
        /// <summary>
        /// Both fonts belong to this control and are disposed in Dispose; every link is given one
        /// of these two instances rather than a font of its own.
        /// </summary>
        private Font regularFont = new Font("Tahoma", 8.25F, FontStyle.Regular);
        private Font boldFont = new Font("Tahoma", 8.25F, FontStyle.Bold);

        public event ControlClickDelegate EmbededControlClicked;
        /// <summary>
        /// The sender is the task bar; the arguments carry the new section, which is null when the
        /// mode has no section.
        /// </summary>
        public event SelectedPanelChangedDelegate SelectedPanelChanged;

        public SeatArrTaskBar()
        {
            // Must run before addCommand, which puts links into the sections that
            // InitializeComponent creates.
            InitializeComponent();

            // The public methods index commandLinks directly, so any command they use must be
            // added here or they throw KeyNotFoundException.
            this.addCommand(cpEvent, TaskBarCommands.EditEventInfo, "Edit Event Info");
            this.addCommand(cpEvent, TaskBarCommands.EditHostInfo, "Edit Host and RSVP Info");
            this.addCommand(cpEvent, TaskBarCommands.EditMealMenu, "Edit Meal Options");
            this.addCommand(cpEvent, TaskBarCommands.RegisterSoftware, "Register Software");

            this.addCommand(cpFloorPlan, TaskBarCommands.EditFloorPlanInfo, "Edit Floor Plan Settings");
            this.addCommand(cpFloorPlan, TaskBarCommands.DesignFloorPlan, "Design Floor Plan");
            this.addCommand(cpFloorPlan, TaskBarCommands.AddTables, "Add Tables");
            this.addCommand(cpFloorPlan, TaskBarCommands.AddStage, "Add Stage");
            this.addCommand(cpFloorPlan, TaskBarCommands.AddDanceFloor, "Add Dance Floor");
            this.addCommand(cpFloorPlan, TaskBarCommands.RenumberTables, "Renumber Tables");

            this.addCommand(cpGuests, TaskBarCommands.AddNewGuests, "Add New Guests");
            this.addCommand(cpGuests, TaskBarCommands.EditGuests, "Edit Guests");
            this.addCommand(cpGuests, TaskBarCommands.AssignSeating, "Assign Seating");
            this.addCommand(cpGuests, TaskBarCommands.ShowGuestList, "Guest List");

            this.addCommand(cpPrint, TaskBarCommands.PrintMailingLabels, "Print Mailing Labels");
            this.addCommand(cpPrint, TaskBarCommands.PrintRsvpCards, "Print RSVP Cards");
            this.addCommand(cpPrint, TaskBarCommands.PrintFloorPlan, "Print Floor Plan");
            this.addCommand(cpPrint, TaskBarCommands.PrintGuestList, "Print Guest List");
            this.addCommand(cpPrint, TaskBarCommands.PrintPlaceCards, "Print Place Cards");

            this.addCommand(cpOnline, TaskBarCommands.OnlineBridalShows, "Online Bridal Shows");
            this.addCommand(cpOnline, TaskBarCommands.OnlineFindVendors, "Find Vendors");
            this.addCommand(cpOnline, TaskBarCommands.OnlineHelp, "Tutorials and Tech Support");
            this.addCommand(cpOnline, TaskBarCommands.OnlineCheckForUpdates, "Check for Software Updates");
        }

        #region Public Methods
        /// <summary>
        /// Shows the current mode: its task in bold, its section selected and expanded. Modes
        /// without a task (Welcome) select no section.
        /// </summary>
        public void UpdateUI(SeatingArrangementMode mode)
        {
            // Nullable so that a mode with no task matches no key in the loop below: comparing any
            // key with null is false, so every link stays regular.
            TaskBarCommands? modeCommand = null;
            CollapsiblePanel modePanel = null;
            // Modes not listed fall through with both values null. Example: AssignSeating bolds
            // only Assign Seating and selects Guests; switching then to EditGuests keeps Guests
            // selected, so no SelectedPanelChanged is raised.
            switch (mode)
            {
                case SeatingArrangementMode.DesignFloorPlan:
                    modeCommand = TaskBarCommands.DesignFloorPlan;
                    modePanel = this.cpFloorPlan;
                    break;
                case SeatingArrangementMode.EditGuests:
                    modeCommand = TaskBarCommands.EditGuests;
                    modePanel = this.cpGuests;
                    break;
                case SeatingArrangementMode.AssignSeating:
                    modeCommand = TaskBarCommands.AssignSeating;
                    modePanel = this.cpGuests;
                    break;
                case SeatingArrangementMode.ReportGuestList:
                    modeCommand = TaskBarCommands.ShowGuestList;
                    modePanel = this.cpGuests;
                    break;
            }

            // Every link is reset, not just the one bolded before, so no earlier bold state can
            // survive.
            foreach (KeyValuePair<TaskBarCommands, LinkLabel> pair in this.commandLinks)
            {
                pair.Value.Font = (pair.Key == modeCommand) ? this.boldFont : this.regularFont;
            }
            this.setSelectedPanel(modePanel);
        }

        /// <summary>
        /// Registration is offered only for an unregistered copy with a valid event.
        /// </summary>
        public void EnableSoftwareRegister(bool enable)
        {
            this.commandLinks[TaskBarCommands.RegisterSoftware].Enabled = enable;
        }

        /// <summary>
        /// Called when floor objects are added or removed: Renumber Tables is offered only while the
        /// plan holds tables.
        /// </summary>
        public void FloorObjectCollectionModified(FloorObjectCollection floorObjects)
        {
            // Recounted on every change: the link is enabled while at least one Table object
            // exists, so deleting the last table disables it.
            this.commandLinks[TaskBarCommands.RenumberTables].Enabled = floorObjects.GetFloorObjects(FloorObjectType.Table).Length > 0;
        }
        #endregion

        #region Private Methods
        private void addCommand(CollapsiblePanel section, TaskBarCommands command, string text)
        {
            LinkLabel link = new LinkLabel();
            link.AutoSize = false;
            link.Font = this.regularFont;
            link.LinkBehavior = LinkBehavior.HoverUnderline;
            link.LinkColor = Color.FromArgb(33, 93, 198);
            link.ActiveLinkColor = Color.FromArgb(33, 93, 198);
            link.DisabledLinkColor = Color.Gray;
            // The name is "ll" plus the enum member's name, for example llAddTables.
            link.Name = "ll" + command;
            link.Text = text;
            link.Tag = command;
            link.LinkClicked += new LinkLabelLinkClickedEventHandler(commandLink_LinkClicked);
            section.AddItem(link);
            this.commandLinks[command] = link;
        }

        private void commandLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link event arguments are dropped and the listener gets EventArgs.Empty; with no
            // subscriber, a click does nothing.
            if (this.EmbededControlClicked != null) this.EmbededControlClicked(sender, EventArgs.Empty);
        }

        private void setSelectedPanel(CollapsiblePanel panel)
        {
            // Returning early keeps the event from firing again, and keeps a section the user has
            // collapsed from reopening when the mode changes within the same section.
            if (panel == this.selectedPanel) return;

            // The old section is cleared before the field changes, so at most one section is shown
            // as selected.
            if (this.selectedPanel != null) this.selectedPanel.IsSelected = false;
            this.selectedPanel = panel;
            if (panel != null)
            {
                panel.IsSelected = true;
                // Selecting a section also expands it and scrolls the pane, which has AutoScroll
                // on, until the section is in view.
                panel.IsCollapsed = false;
                this.ScrollControlIntoView(panel);
            }
            // Also fires when the new section is null, for example when going from AssignSeating
            // to Welcome.
            if (this.SelectedPanelChanged != null) this.SelectedPanelChanged(this, new SelectedPanelChangedEventArgs(panel));
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The fonts are created by this class rather than by the designer, so they are disposed
        /// here explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null) this.components.Dispose();
                this.regularFont.Dispose();
                this.boldFont.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Only each section's Dock, Title and TabIndex are set here; the constructor adds their
        /// links after this returns.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.cpEvent = new SeatingArrangement.CollapsiblePanel();
            this.cpFloorPlan = new SeatingArrangement.CollapsiblePanel();
            this.cpGuests = new SeatingArrangement.CollapsiblePanel();
            this.cpPrint = new SeatingArrangement.CollapsiblePanel();
            this.cpOnline = new SeatingArrangement.CollapsiblePanel();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(182, 28);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Task Manager";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cpEvent
            this.cpEvent.Dock = System.Windows.Forms.DockStyle.Top;
            this.cpEvent.Name = "cpEvent";
            this.cpEvent.TabIndex = 1;
            this.cpEvent.Title = "Event";
            // cpFloorPlan
            this.cpFloorPlan.Dock = System.Windows.Forms.DockStyle.Top;
            this.cpFloorPlan.Name = "cpFloorPlan";
            this.cpFloorPlan.TabIndex = 2;
            this.cpFloorPlan.Title = "Floor Plan";
            // cpGuests
            this.cpGuests.Dock = System.Windows.Forms.DockStyle.Top;
            this.cpGuests.Name = "cpGuests";
            this.cpGuests.TabIndex = 3;
            this.cpGuests.Title = "Guests";
            // cpPrint
            this.cpPrint.Dock = System.Windows.Forms.DockStyle.Top;
            this.cpPrint.Name = "cpPrint";
            this.cpPrint.TabIndex = 4;
            this.cpPrint.Title = "Print";
            // cpOnline
            this.cpOnline.Dock = System.Windows.Forms.DockStyle.Top;
            this.cpOnline.Name = "cpOnline";
            this.cpOnline.TabIndex = 5;
            this.cpOnline.Title = "Online";
            // SeatArrTaskBar
            // Sections docked at the top stack in reverse order of adding: the last added is the
            // top one.
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(122, 150, 223);
            this.Controls.Add(this.cpOnline);
            this.Controls.Add(this.cpPrint);
            this.Controls.Add(this.cpGuests);
            this.Controls.Add(this.cpFloorPlan);
            this.Controls.Add(this.cpEvent);
            this.Controls.Add(this.lblTitle);
            this.Name = "SeatArrTaskBar";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Size = new System.Drawing.Size(182, 455);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
