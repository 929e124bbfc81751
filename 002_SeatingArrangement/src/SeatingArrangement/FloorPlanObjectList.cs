using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Lists the floor objects of the plan by name, for the (hidden) property tabs.
    /// </summary>
    public class FloorPlanObjectList : ListBox
    {
        private FloorDesigner floorDesigner;

        public FloorPlanObjectList(FloorDesigner floorDesigner)
        {
            this.floorDesigner = floorDesigner;
            this.Dock = DockStyle.Fill;
            this.IntegralHeight = false;
        }

        /// <summary>
        /// Rebuilds the list from the collection, which also shows renamed objects by their new
        /// names.
        /// </summary>
        public void SyncListWithObjects(FloorObjectCollection floorObjects)
        {
            this.BeginUpdate();
            this.Items.Clear();
            foreach (FloorObject fo in floorObjects)
                this.Items.Add(fo);
            this.EndUpdate();
        }
    }
}
