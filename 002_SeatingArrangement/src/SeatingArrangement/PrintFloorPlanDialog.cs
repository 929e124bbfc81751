using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Asks over how many pages the floor plan is printed. The caller sets the plan's world size,
    /// then the printable page size, and reads PagesLayout after OK.
    /// </summary>
    public class PrintFloorPlanDialog : PropertiesDialog
    {
        private PrintFloorPlanPanel printFloorPlanPanel1;

        private System.ComponentModel.IContainer components = null;

        public PrintFloorPlanDialog()
        {
            InitializeComponent();
            this.Text = "Print Floor Plan";

            printFloorPlanPanel1 = new PrintFloorPlanPanel();
            this.SetContentPanel(printFloorPlanPanel1);

            this.ValidationMethod = new ValidationDelegate(printFloorPlanPanel1.Validate);
        }

        public Size FloorPlanWorldSize
        {
            get { return printFloorPlanPanel1.FloorPlanWorldSize; }
            set { printFloorPlanPanel1.FloorPlanWorldSize = value; }
        }

        public Size PrintablePageSize
        {
            get { return printFloorPlanPanel1.PrintablePageSize; }
            set { printFloorPlanPanel1.PrintablePageSize = value; }
        }

        /// <summary>
        /// Pages across and pages down.
        /// </summary>
        public Size PagesLayout
        {
            get { return printFloorPlanPanel1.PagesLayout; }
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
            this.components = new System.ComponentModel.Container();
        }
    }
}
