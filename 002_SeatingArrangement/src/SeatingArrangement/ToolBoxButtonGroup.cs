namespace SeatingArrangement
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A place holder object used only for determining spacing and limiting number
    /// of tools per row.
    /// </summary>
    internal class ToolBoxItemPlaceHolder : ToolStripItem
    {
        public ToolBoxItemPlaceHolder()
        {
            AutoSize = false;
            Size = new Size(32, 32);
            DisplayStyle = ToolStripItemDisplayStyle.None;
            Enabled = false;
            Tag = ToolBoxTools.None;
        }
    }

    /// <summary>
    /// A useful grouping of ToolBoxButton objects that is built from a ToolBoxBase and a mask
    /// of the tools to include.  This standard collection then has helper methods and constructs
    /// defined to act on all members collectively.
    /// </summary>
    public class ToolBoxButtonGroup : List<ToolBoxButton>
    {
        public ToolBoxButtonGroup(ToolBoxBase toolBox, ToolBoxTools toolsMask)
        {
            foreach (ToolStripItem tsi in toolBox.Items)
            {
                ToolBoxButton tbb = tsi as ToolBoxButton;
                if (tbb != null)
                {
                    if ((tbb.ToolBoxTool & toolsMask) == tbb.ToolBoxTool)
                        Add(tbb);
                }
            }
        }

        /// <summary>
        /// This method is helpful for correctly behaving ToggleButtons.  This method
        /// takes the affected button as a parameter and iterates through all buttons
        /// in the group, forcing all Checked members to be false besides the one passed.
        /// </summary>
        /// <param name="tbb"></param>
        public void UncheckAllOtherButtons(ToolBoxButton tbb)
        {
            foreach (ToolBoxButton anyTBB in this)
            {
                if (anyTBB != tbb)
                {
                    if (anyTBB.Checked)
                    {
                        anyTBB.Checked = false;
                        anyTBB.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables mouse functionality for all Buttons in the
        /// group.
        /// </summary>
        /// <param name="value">True for enablement, false to disable.</param>
        public void SetEnabled(bool value)
        {
            foreach (ToolBoxButton tbb in this) tbb.Enabled = value;
        }

        /// <summary>
        /// Sets all buttons in the group to displayed or not displayed
        /// </summary>
        /// <param name="value">True to make visible, False to hide.</param>
        public void SetVisible(bool value)
        {
            foreach (ToolBoxButton tbb in this) tbb.Visible = value;
        }
    }
}
