/*
 * A vertical tool strip of buttons, each tagged with a ToolBoxTools flag. The constructor stamps
 * the tags, splits the buttons into tool and zoom groups by mask, checks the default button and
 * adds separators. A click checks toggle buttons, unchecks the rest of their group and then raises
 * ToolBoxClicked. The selection is read back by OR-ing the tags of checked buttons and masking the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace SeatingArrangement
{
    /// <summary>
    /// With the error flag set to true, any reference to this class fails to compile.
    /// </summary>
    [Obsolete("extend ToolBoxBase instead of using this one, see example at FloorPlanToolBox", true)]
    public class ToolBox : UserControl
    {
        /// <summary>
        /// The constructor checks the button whose tag equals this value.
        /// </summary>
        public const ToolBoxTools DEFAULT_TOOL = ToolBoxTools.SelectionArrow;

        private ToolStripButton tsbDefaultButton;

        // for the event of one of the buttons being clicked
        private ToolBoxToolClickedDelegate bk;   // backing for event

        private ToolStrip toolStrip1;
        private ToolStripButton tsbSelectionPath;
        private ToolStripButton tsbSelectionRect;
        private ToolStripButton tsbZoomIn;
        private ToolStripButton tsbZoomOut;
        private ToolStripButton tsbZoom100;
        private ToolStripButton tsbZoomFit;
        private ToolStripButton tsbAddTableRect;
        private ToolStripButton tsbAddTableOval;
        private ToolStripButton tsbAddDanceFloor;
        private ToolStripButton tsbAddStage;
        private ToolStripButton tsbAddBuffetTable;
        private ToolStripButton tsbAddExit;
        private ToolStripButton tsbSelectionArrow;
        private ToolStripButton tsbAddText;

        /// <summary>
        /// Synchronized instance accessors lock on the instance while adding or removing handlers.
        /// </summary>
        public event ToolBoxToolClickedDelegate ToolBoxClicked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { bk += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { bk -= value; }
        }

        /// <summary>
        /// Radio-style groups filled once in the constructor; toolstripButtonClick uses them to
        /// uncheck siblings.
        /// </summary>
        private List<ToolStripButton> tsbGroupTool = new List<ToolStripButton>();
        private List<ToolStripButton> tsbGroupZoom = new List<ToolStripButton>();

        private System.ComponentModel.IContainer components = null;


        public ToolBox()
        {
            InitializeComponent();
            this.SuspendLayout();

            //stamp the types on the button tags for lookup by event handlers    
            tsbAddBuffetTable.Tag = ToolBoxTools.AddBuffetTable;
            tsbAddDanceFloor.Tag = ToolBoxTools.AddDanceFloor;
            tsbAddExit.Tag = ToolBoxTools.AddExit;
            tsbAddStage.Tag = ToolBoxTools.AddStage;
            tsbAddText.Tag = ToolBoxTools.AddTextLabel;
            tsbAddTableOval.Tag = ToolBoxTools.AddTableOval;
            tsbAddTableRect.Tag = ToolBoxTools.AddTableRect;
            tsbSelectionArrow.Tag = ToolBoxTools.SelectionArrow;
            tsbSelectionPath.Tag = ToolBoxTools.SelectionPath;
            tsbSelectionRect.Tag = ToolBoxTools.SelectionRect;
            tsbZoom100.Tag = ToolBoxTools.Zoom100;
            tsbZoomFit.Tag = ToolBoxTools.ZoomFit;
            tsbZoomIn.Tag = ToolBoxTools.ZoomIn;
            tsbZoomOut.Tag = ToolBoxTools.ZoomOut;

            // This must follow the tag stamping, because buildMutuallyExclusiveButtonGroup unboxes
            // each button's Tag and a null tag would throw.
            buildMutuallyExclusiveButtonGroup(tsbGroupTool,  ToolBoxTools.MaskTool);
            buildMutuallyExclusiveButtonGroup(tsbGroupZoom,  ToolBoxTools.MaskZoom);

            // The && short-circuits, so only buttons have their Tag cast. If several buttons
            // matched, the last one would win.
            foreach (ToolStripItem tsi in toolStrip1.Items)
            {
                ToolStripButton tsb = tsi as ToolStripButton;
                if (tsb != null && (ToolBoxTools)tsi.Tag == DEFAULT_TOOL)
                    tsbDefaultButton = tsb;
            }

            
            if (tsbDefaultButton != null)
               tsbDefaultButton.Checked = true;

            //use image buttons with their parameters from resources, (while leaving all other buttons to display their text)
            tsbSelectionArrow.Image = Resources.IconArrow32;
            tsbSelectionArrow.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbSelectionPath.Image = Resources.IconLasso32;
            tsbSelectionPath.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbSelectionRect.Image = Resources.IconMarquis32;
            tsbSelectionRect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbAddText.Image = Resources.IconText32;
            tsbAddText.DisplayStyle = ToolStripItemDisplayStyle.Image;


            // The designer order puts tsbZoomIn at index 10 of 14 items. The first insert
            // therefore lands before the zoom buttons and shifts them to 11–14. Index 15 then
            // appends after them. The inserts come after grouping, so the separators are never
            // examined there.
            toolStrip1.Items.Insert(10, new ToolStripHorzSeperator());
            toolStrip1.Items.Insert(15, new ToolStripHorzSeperator());
            this.ResumeLayout();
            this.PerformLayout();

        }

        /// <summary>
        /// Returns items whose tag shares at least one bit with typeMask; a mask of None yields an
        /// empty list. Items whose Tag is not a ToolBoxTools throw on the cast, and the empty catch
        /// skips them.
        /// </summary>
        public List<ToolStripItem> GetToolStripItems(ToolBoxTools typeMask)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            foreach (ToolStripItem tsi in toolStrip1.Items)
            {
                try
                {

                    ToolBoxTools tag = (ToolBoxTools)tsi.Tag;
                    if ((tag & typeMask) != 0)
                    {
                        items.Add(tsi);
                    }
                }
                catch { }
            }

            return items;
        }

        public ToolStripItemCollection Items
        {
            // The live collection is returned, so callers' changes alter the strip itself.
            get { return this.toolStrip1.Items; }
        }

        /// <summary>
        /// retrieves the current set of selected tools in this instance.
        /// NOTE: if needed can be improved by dividing the selected tools into several named groups
        ///       and returning a group based upon these named groups.
        /// </summary>
        public ToolBoxTools SelectedTools
        {
            // If one tool button and one zoom button are checked, the result carries both flags.
            // Items with non-enum tags are skipped by the is test.
            get
            {
                ToolBoxTools toolOptions = ToolBoxTools.None;
                foreach (ToolStripItem tsi in toolStrip1.Items)
                {
                    ToolStripButton tsb = tsi as ToolStripButton;
                    if (tsb != null)
                    {
                        if (tsb.Tag is ToolBoxTools && tsb.Checked)
                            toolOptions |= (ToolBoxTools)tsb.Tag;
                    }
                }

                return toolOptions;
            }
        }

        /// <summary>
        /// retrieves the current mouse-based input tool selected in this instance of the toolbox
        /// </summary>
        public ToolBoxTools SelectedToolboxTool
        {
            // Keeps only the bits inside MaskTool, so checked buttons outside that mask drop out.
            get { return (SelectedTools & ToolBoxTools.MaskTool); }
        }


        /// <summary>
        /// retrieves the current zoom setting in this instance of the toolbox
        /// </summary>
        public ToolBoxTools SelectedToolboxZoom
        {
            get { return (SelectedTools & ToolBoxTools.MaskZoom); }
        }

        /// <summary>
        /// builds a "Group" of mutually exclusive ToolStripItems which act like radio buttons in a group
        /// </summary>
        private void buildMutuallyExclusiveButtonGroup(List<ToolStripButton> group, ToolBoxTools groupMask)
        {
            // A button whose tag overlaps the mask joins the group. A tag overlapping both masks
            // would land in both lists, and toolstripButtonClick then prefers the tool group.
            foreach (ToolStripItem tsi in toolStrip1.Items)
            {
                ToolStripButton tsb = tsi as ToolStripButton;
                if (tsb != null)
                {
                    ToolBoxTools tag = (ToolBoxTools)tsi.Tag;
                    if ((tag & groupMask) != 0)
                    {
                        group.Add(tsb);
                    }
                }
            }
        }

        /// <summary>
        /// process the fact that this button was clicked, performing type-specific behavior along the way, e.g. dealing with toggles
        /// </summary>
        private void toolstripButtonClick(ToolStripButton tsb)
        {
            ToolBoxTools tag = (ToolBoxTools)tsb.Tag;


            List<ToolStripButton> groupOfRadioButtons = null;

            // The tool group is tested first, so it wins for a button in both groups.
            if (tsbGroupTool.Contains(tsb))
                groupOfRadioButtons = tsbGroupTool;
            else if (tsbGroupZoom.Contains(tsb))
                groupOfRadioButtons = tsbGroupZoom;

            //determine if we need to toggle the state of this button
            if ((tag & ToolBoxTools.MaskToggleButtons) != 0)
            {
                // Toggle buttons are set checked, not flipped, so clicking a checked one leaves it
                // checked. Buttons outside MaskToggleButtons keep their state here but still
                // uncheck the rest of their group below.
                tsb.Checked = true;
                tsb.Invalidate();
            }

            //toggle existing buttons in the mutually exclusive group  of this kind of button to their unclicked state
            if (groupOfRadioButtons != null)
            {
                // The clicked button is skipped, so after the loop it is the only checked member
                // of its group.
                foreach (ToolStripButton tsbInGroup in groupOfRadioButtons)
                {
                    if (tsbInGroup != tsb && tsbInGroup.Checked)
                    {
                        tsbInGroup.Checked = false;
                        tsbInGroup.Invalidate();
                    }
                }
            }


            // Raised after the check states change, so handlers reading SelectedTools see the new
            // selection.
            ToolBoxToolClickedEventArgs e = new ToolBoxToolClickedEventArgs(tsb);
            OnToolBoxClicked(e);
        }

        /// <summary>
        /// Clicks on items that are not buttons, such as the separators, are ignored.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripButton tsb = e.ClickedItem as ToolStripButton;
            if (tsb != null)
                toolstripButtonClick(tsb);

        }

        /// <summary>
        /// Raises the event only when at least one handler is subscribed; subclasses can override
        /// it to act around the raise.
        /// </summary>
        protected virtual void OnToolBoxClicked(ToolBoxToolClickedEventArgs ea)
        {
            if (bk != null)
                bk(this, ea);   
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The AddRange order below fixes the item indices that the constructor's separator inserts
        /// depend on. The constructor also switches four of these text buttons to image display.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbSelectionArrow = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectionPath = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectionRect = new System.Windows.Forms.ToolStripButton();
            this.tsbAddText = new System.Windows.Forms.ToolStripButton();
            this.tsbAddTableRect = new System.Windows.Forms.ToolStripButton();
            this.tsbAddTableOval = new System.Windows.Forms.ToolStripButton();
            this.tsbAddStage = new System.Windows.Forms.ToolStripButton();
            this.tsbAddDanceFloor = new System.Windows.Forms.ToolStripButton();
            this.tsbAddBuffetTable = new System.Windows.Forms.ToolStripButton();
            this.tsbAddExit = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsbZoom100 = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomFit = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSelectionArrow,
            this.tsbSelectionPath,
            this.tsbSelectionRect,
            this.tsbAddText,
            this.tsbAddTableRect,
            this.tsbAddTableOval,
            this.tsbAddStage,
            this.tsbAddDanceFloor,
            this.tsbAddBuffetTable,
            this.tsbAddExit,
            this.tsbZoomIn,
            this.tsbZoomOut,
            this.tsbZoom100,
            this.tsbZoomFit});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(2);
            this.toolStrip1.Size = new System.Drawing.Size(76, 400);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // tsbSelectionArrow
            // 
            this.tsbSelectionArrow.AutoSize = false;
            this.tsbSelectionArrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSelectionArrow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectionArrow.Name = "tsbSelectionArrow";
            this.tsbSelectionArrow.Size = new System.Drawing.Size(36, 36);
            this.tsbSelectionArrow.Text = "Arrow";
            this.tsbSelectionArrow.ToolTipText = "Object Selection Tool";
            // 
            // tsbSelectionPath
            // 
            this.tsbSelectionPath.AutoSize = false;
            this.tsbSelectionPath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSelectionPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectionPath.Name = "tsbSelectionPath";
            this.tsbSelectionPath.Size = new System.Drawing.Size(36, 36);
            this.tsbSelectionPath.Text = "PS";
            this.tsbSelectionPath.ToolTipText = "Path Selection Tool";
            // 
            // tsbSelectionRect
            // 
            this.tsbSelectionRect.AutoSize = false;
            this.tsbSelectionRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSelectionRect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectionRect.Name = "tsbSelectionRect";
            this.tsbSelectionRect.Size = new System.Drawing.Size(36, 36);
            this.tsbSelectionRect.Text = "RS";
            this.tsbSelectionRect.ToolTipText = "Rectangle Selection Tool";
            // 
            // tsbAddText
            // 
            this.tsbAddText.AutoSize = false;
            this.tsbAddText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddText.Name = "tsbAddText";
            this.tsbAddText.Size = new System.Drawing.Size(36, 36);
            this.tsbAddText.Text = "TXT";
            // 
            // tsbAddTableRect
            // 
            this.tsbAddTableRect.AutoSize = false;
            this.tsbAddTableRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddTableRect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddTableRect.Name = "tsbAddTableRect";
            this.tsbAddTableRect.Size = new System.Drawing.Size(36, 36);
            this.tsbAddTableRect.Text = "ATR";
            this.tsbAddTableRect.ToolTipText = "Add Table - Rectangle";
            // 
            // tsbAddTableOval
            // 
            this.tsbAddTableOval.AutoSize = false;
            this.tsbAddTableOval.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddTableOval.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddTableOval.Name = "tsbAddTableOval";
            this.tsbAddTableOval.Size = new System.Drawing.Size(36, 36);
            this.tsbAddTableOval.Text = "ATO";
            this.tsbAddTableOval.ToolTipText = "Add Table - Oval";
            // 
            // tsbAddStage
            // 
            this.tsbAddStage.AutoSize = false;
            this.tsbAddStage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddStage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddStage.Name = "tsbAddStage";
            this.tsbAddStage.Size = new System.Drawing.Size(36, 36);
            this.tsbAddStage.Text = "AST";
            this.tsbAddStage.ToolTipText = "Add Stage";
            // 
            // tsbAddDanceFloor
            // 
            this.tsbAddDanceFloor.AutoSize = false;
            this.tsbAddDanceFloor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddDanceFloor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddDanceFloor.Name = "tsbAddDanceFloor";
            this.tsbAddDanceFloor.Size = new System.Drawing.Size(36, 36);
            this.tsbAddDanceFloor.Text = "ADF";
            this.tsbAddDanceFloor.ToolTipText = "Add Dance Floor";
            // 
            // tsbAddBuffetTable
            // 
            this.tsbAddBuffetTable.AutoSize = false;
            this.tsbAddBuffetTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddBuffetTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddBuffetTable.Name = "tsbAddBuffetTable";
            this.tsbAddBuffetTable.Size = new System.Drawing.Size(36, 36);
            this.tsbAddBuffetTable.Text = "ABF";
            this.tsbAddBuffetTable.ToolTipText = "Add Buffet Table";
            // 
            // tsbAddExit
            // 
            this.tsbAddExit.AutoSize = false;
            this.tsbAddExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddExit.Name = "tsbAddExit";
            this.tsbAddExit.Size = new System.Drawing.Size(36, 36);
            this.tsbAddExit.Text = "AEX";
            this.tsbAddExit.ToolTipText = "Add Exit";
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.AutoSize = false;
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(36, 36);
            this.tsbZoomIn.Text = "ZI";
            this.tsbZoomIn.ToolTipText = "Zoom In";
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.AutoSize = false;
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(36, 36);
            this.tsbZoomOut.Text = "ZO";
            this.tsbZoomOut.ToolTipText = "Zoom Out";
            // 
            // tsbZoom100
            // 
            this.tsbZoom100.AutoSize = false;
            this.tsbZoom100.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoom100.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoom100.Name = "tsbZoom100";
            this.tsbZoom100.Size = new System.Drawing.Size(36, 36);
            this.tsbZoom100.Text = "Z1";
            this.tsbZoom100.ToolTipText = "Zoom 100%";
            // 
            // tsbZoomFit
            // 
            this.tsbZoomFit.AutoSize = false;
            this.tsbZoomFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomFit.Name = "tsbZoomFit";
            this.tsbZoomFit.Size = new System.Drawing.Size(36, 36);
            this.tsbZoomFit.Text = "ZF";
            this.tsbZoomFit.ToolTipText = "Zoom To Fit";
            // 
            // ToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Name = "ToolBox";
            this.Size = new System.Drawing.Size(76, 400);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
