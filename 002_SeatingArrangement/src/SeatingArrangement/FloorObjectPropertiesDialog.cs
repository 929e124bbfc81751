using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Properties of one floor object: name, position and anchoring, size and style.
    /// </summary>
    public class FloorObjectPropertiesDialog : PropertiesDialog
    {
        private FloorObjectPropertiesPanel floorObjectPropertiesPanel;

        public FloorObjectPropertiesDialog(FloorUnitType floorUnitType)
        {
            this.Text = "Floor Object Properties";
            floorObjectPropertiesPanel = new FloorObjectPropertiesPanel(floorUnitType);
            this.SetContentPanel(floorObjectPropertiesPanel);
        }

        /// <summary>
        /// The parameterless form uses American floor units.
        /// </summary>
        public FloorObjectPropertiesDialog() : this(FloorUnitType.American)
        {
        }

        public override void UpdateUserInterface(object state, bool isDefault)
        {
            // The base fills the content panel first, then the title becomes the object's name
            // followed by " Properties".
            base.UpdateUserInterface(state, isDefault);
            FloorObject fo = state as FloorObject;
            if (fo != null)
                this.Text = fo.Name + " Properties";
        }
    }

    /// <summary>
    /// Content of the FloorObjectPropertiesDialog, made of the position, size and style editor
    /// panels. UpdateDataSource applies the changes as one undoable step in the plan's command
    /// history. Position and size are in floor units; the size of an object that may not be
    /// resized (a table) cannot be edited.
    /// </summary>
    public class FloorObjectPropertiesPanel : UserControl, IEventPropertiesPanel
    {
        private TextBox tbName;
        private FloorObjectPositionEditorPanel pnlPosition;
        private FloorObjectSizeEditorPanel pnlSize;
        private FloorObjectStyleEditorPanel pnlStyle;

        public FloorObjectPropertiesPanel(FloorUnitType floorUnitType)
        {
            Label lblName = new Label();
            lblName.SetBounds(10, 8, 40, 20);
            lblName.Text = "Name:";
            lblName.TextAlign = ContentAlignment.MiddleRight;

            tbName = new TextBox();
            tbName.SetBounds(54, 8, 200, 20);

            pnlPosition = new FloorObjectPositionEditorPanel(floorUnitType, true);
            // Each panel sits below the one before it: position 6 pixels under the name box (28 +
            // 6 = 34), size and style 2 pixels under theirs.
            pnlPosition.Location = new Point(0, tbName.Bottom + 6);

            pnlSize = new FloorObjectSizeEditorPanel(floorUnitType, true);
            pnlSize.Location = new Point(0, pnlPosition.Bottom + 2);

            pnlStyle = new FloorObjectStyleEditorPanel(new FloorObjectStyle());
            pnlStyle.Location = new Point(0, pnlSize.Bottom + 2);

            this.Controls.AddRange(new Control[] { lblName, tbName, pnlPosition, pnlSize, pnlStyle });
            // The panel height follows the style panel's bottom plus a 4-pixel margin.
            this.Size = new Size(380, pnlStyle.Bottom + 4);
        }

        public TextBox NameEditor
        {
            get { return tbName; }
        }

        public FloorObjectPositionEditorPanel PositionEditor
        {
            get { return pnlPosition; }
        }

        public FloorObjectSizeEditorPanel SizeEditor
        {
            get { return pnlSize; }
        }

        public FloorObjectStyleEditorPanel StyleEditor
        {
            get { return pnlStyle; }
        }

        public void UpdateUserInterface(object state, bool isDefault)
        {
            FloorObject fo = state as FloorObject;
            if (fo == null)
                return;
            tbName.Text = fo.Name;
            pnlPosition.FloorObjectLeft = fo.UnscaledBounds.Left;
            pnlPosition.FloorObjectTop = fo.UnscaledBounds.Top;
            pnlPosition.FloorObjectLocked = fo.IsAnchored ? CheckState.Checked : CheckState.Unchecked;
            pnlSize.FloorObjectWidth = fo.UnscaledBounds.Width;
            pnlSize.FloorObjectHeight = fo.UnscaledBounds.Height;
            // Its values are still read in UpdateDataSource. They were just set from the object,
            // so a disabled size panel alone adds no bounds command.
            pnlSize.Enabled = fo.IsResizable;
            pnlStyle.Style = fo.Style;
        }

        /// <summary>
        /// Each changed property becomes a command; together they are applied and recorded as one
        /// step, so a single Undo reverts the dialog.
        /// </summary>
        public void UpdateDataSource(object state)
        {
            FloorObject fo = state as FloorObject;
            if (fo == null)
                return;

            CommandList commands = new CommandList();
            // ConcreteCommand takes the new value first, then the old one that Undo restores.
            if (tbName.Text != fo.Name)
                commands.Add(new ConcreteCommand(fo, CommandType.FloorObjectName, tbName.Text, fo.Name));

            // Position and size are compared as one rectangle, so a move plus a resize gives a
            // single FloorObjectBounds command.
            Rectangle bounds = new Rectangle(pnlPosition.FloorObjectLeft, pnlPosition.FloorObjectTop,
                pnlSize.FloorObjectWidth, pnlSize.FloorObjectHeight);
            if (bounds != fo.UnscaledBounds)
                commands.Add(new ConcreteCommand(fo, CommandType.FloorObjectBounds, bounds, fo.UnscaledBounds));

            bool isAnchored = pnlPosition.FloorObjectLocked == CheckState.Checked;
            if (isAnchored != fo.IsAnchored)
                commands.Add(new ConcreteCommand(fo, CommandType.FloorObjectAnchored, isAnchored, fo.IsAnchored));

            if (pnlStyle.Style != fo.Style)
                commands.Add(new ConcreteCommand(fo, CommandType.FloorObjectStyle, pnlStyle.Style, fo.Style));

            // When nothing changed, nothing is applied and no empty step enters the history.
            if (commands.Count == 0)
                return;
            // CommandHistory.Add only records, so the list is applied here first.
            commands.Do();
            // An object not on a plan is still changed, but the change cannot be undone.
            if (fo.FloorPlan != null)
                fo.FloorPlan.CommandHistory.Add(commands);
        }

        /// <summary>
        /// No checks are made, so every input is accepted.
        /// </summary>
        public void Validate(object sender, ValidationEventArgs vea)
        {
        }

        public string HelpMessage
        {
            get
            {
                return "Change the name, position, size or colours of the floor object.\r\n\r\n"
                    + "Position and size are measured from the top left corner of the floor. "
                    + "A locked object cannot be moved with the mouse.";
            }
        }
    }
}
