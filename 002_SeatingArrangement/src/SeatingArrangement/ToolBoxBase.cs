/*
 * Hosts a single ToolStrip of tool buttons whose Tag holds ToolBoxTools flags. Clicks flow from
 * the strip's ItemClicked through OnToolBoxClicked, which checks toggle buttons, unchecks other
 * members of any mutually exclusive group containing the button, and raises ToolBoxClicked. The
 * selection is not stored separately: SelectedTools recomputes it from the buttons' Checked states
 * on each read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SeatingArrangement
{
    public class ToolBoxBase : UserControl
    {
        private IContainer components = null;
        public const ToolBoxTools DEFAULT_TOOL = ToolBoxTools.SelectionArrow;
        protected ToolStrip toolStrip1;
        /// <summary>
        /// A button may belong to several groups, and every group containing it is updated on a
        /// click.
        /// </summary>
        private List<ToolBoxButtonGroup> mutuallyExclusiveGroups = new List<ToolBoxButtonGroup>();

        public ToolBoxBase()
        {
            InitializeComponent();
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(2);
            this.toolStrip1.Size = new System.Drawing.Size(76, 400);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // ToolBoxBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Name = "ToolBoxBase";
            this.Size = new System.Drawing.Size(76, 400);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public void Add            (ToolStripItem toolStripItem)
        {
            toolStrip1.Items.Add(toolStripItem);
        }
        public void AddRange       (ToolStripItem[] toolStripItems)
        {
            toolStrip1.Items.AddRange(toolStripItems);
        }
        public void AddMutuallyExclusiveGroup (ToolBoxButtonGroup tbbGroup)    { mutuallyExclusiveGroups.Add(tbbGroup); }
        /// <summary>
        /// Returns the first match in strip order, or null when none matches.
        /// </summary>
        public ToolStripItem GetToolStripItem (ToolBoxTools typeMask)
        {
            List<ToolStripItem> tsis = GetToolStripItems(typeMask);
            if (tsis.Count > 0) return tsis[0];
            return null;
        }
        /// <summary>
        /// Collects every item whose Tag shares at least one bit with typeMask. An item whose Tag
        /// is not a ToolBoxTools value makes the cast throw and is skipped.
        /// </summary>
        public List<ToolStripItem>  GetToolStripItems (ToolBoxTools typeMask)
        {
            List<ToolStripItem> results = new List<ToolStripItem>();
            ToolBoxTools sT;
            foreach (ToolStripItem tsi in toolStrip1.Items)
            {
                try
                {
                    sT = (ToolBoxTools)tsi.Tag;
                    if ((sT & typeMask) != 0) results.Add(tsi);
                }
                catch
                {
                }
            }
            return results;
        }
        /// <summary>
        /// Looks up the SelectionArrow button once and caches it. Because the loop does not stop
        /// early, the last such button wins. The simulated click then unchecks group members and
        /// raises ToolBoxClicked just as a user click would. With no such button, nothing happens.
        /// </summary>
        public void SetDefaultTool ()
        {
            if (tbbDefaultButton == null)
            {
                ToolBoxButton tbb;
                foreach (ToolStripItem tsi in toolStrip1.Items)
                {
                    tbb = tsi as ToolBoxButton;
                    if (tbb != null)
                        if (tbb.ToolBoxTool == ToolBoxTools.SelectionArrow) tbbDefaultButton = tbb;
                }
            }
            if (tbbDefaultButton != null) OnToolBoxClicked(tbbDefaultButton);
        }
        public ToolStripItemCollection                          Items                   { get { return toolStrip1.Items; } }
        /// <summary>
        /// ORs together the tags of all checked buttons; SelectedToolboxTool and
        /// SelectedToolboxZoom split this into its tool and zoom parts.
        /// </summary>
        public ToolBoxTools                                     SelectedTools
        {
            get
            {
                ToolBoxTools result = ToolBoxTools.None;
                ToolStripButton tsb;

                foreach (ToolStripItem tsi in toolStrip1.Items)
                {
                    tsb = tsi as ToolStripButton;
                    if (tsb != null)
                    {
                        if (tsb.Tag is ToolBoxTools)
                        {
                            if (tsb.Checked)
                                result |= (ToolBoxTools)tsb.Tag;
                        }
                    }
                }

                return result;
            }
        }
        public ToolBoxTools                                     SelectedToolboxTool     { get { return SelectedTools & ToolBoxTools.MaskTool; } }
        public ToolBoxTools                                     SelectedToolboxZoom     { get { return SelectedTools & ToolBoxTools.MaskZoom; } }
        public ToolStrip                                        ToolStrip               { get { return toolStrip1; } }

        private ToolBoxButton                                   tbbDefaultButton;
        private void toolStrip1_ItemClicked                            (object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripButton tsb = e.ClickedItem as ToolStripButton;
            if (tsb != null) OnToolBoxClicked(tsb);
        }

        public event ToolBoxToolClickedDelegate                 ToolBoxClicked;
        protected virtual void OnToolBoxClicked                        (ToolStripButton tsb)
        {
            ToolBoxTools tbt = (ToolBoxTools)tsb.Tag;

            ToolBoxToolClickedEventArgs tbtce = new ToolBoxToolClickedEventArgs(tsb);

            ToolBoxButton tbb = tsb as ToolBoxButton;
            if (tbb != null)
            {
                // Checks the button only when all of its tool bits fall inside MaskToggleButtons;
                // other buttons act as one-shot commands and keep their state, though group
                // unchecking still runs for them.
                if ((tbb.ToolBoxTool & ToolBoxTools.MaskToggleButtons) == tbb.ToolBoxTool)
                {
                    tbb.Checked = true;
                    tbb.Invalidate();
                }
                foreach (ToolBoxButtonGroup tbbGroup in mutuallyExclusiveGroups)
                {
                    if (tbbGroup.Contains(tbb)) tbbGroup.UncheckAllOtherButtons(tbb);
                }
            }

            // Raised for every clicked button after the check states are updated, so handlers
            // reading SelectedTools see the new selection.
            if (ToolBoxClicked != null) ToolBoxClicked(this, tbtce);
        }
    }
}
