/*
 * A properties dialog that shows a FloorPlanInfoPanel as its content. InitializeComponent loads
 * the help text from resources and sets the dialog's sizes.
 */
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class FloorPlanInfoDialog : PropertiesDialog
    {
        public FloorPlanInfoDialog()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so it replaces the designer's "Floor Plan Info"
            // title.
            this.Text = "Floor Plan Settings";

            floorPlanInfoPanel1 = new FloorPlanInfoPanel();
            this.SetContentPanel(floorPlanInfoPanel1);

            
        }

        private FloorPlanInfoPanel floorPlanInfoPanel1;

        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloorPlanInfoDialog));
            this.SuspendLayout();
            // 
            // helpPanel
            // 
            this.helpPanel.HelpMessage = resources.GetString("helpPanel.HelpMessage");
            this.helpPanel.Size = new System.Drawing.Size(225, 285);
            // 
            // FloorPlanInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(632, 295);
            this.HelpText = resources.GetString("$this.HelpText");
            this.MinimumSize = new System.Drawing.Size(628, 326);
            this.Name = "FloorPlanInfoDialog";
            this.Text = "Floor Plan Info";
            this.ResumeLayout(false);

        }
    }
}
