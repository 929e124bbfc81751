/*
 * A properties dialog that shows a MealsInfoPanel as its content. Its help text comes from
 * resources, and its sizes come from InitializeComponent.
 */
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class MealsInfoDialog : PropertiesDialog
    {
        public MealsInfoDialog()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it replaces the designer title "Meals Info".
            this.Text = "Meal Options";

            mealsInfoPanel1 = new MealsInfoPanel();
            this.SetContentPanel(mealsInfoPanel1);
        }

        private MealsInfoPanel mealsInfoPanel1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MealsInfoDialog));
            this.SuspendLayout();
            // 
            // helpPanel
            // 
            this.helpPanel.HelpMessage = resources.GetString("helpPanel.HelpMessage");
            this.helpPanel.Size = new System.Drawing.Size(225, 327);
            // 
            // MealsInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(632, 337);
            this.HelpText = resources.GetString("$this.HelpText");
            this.MinimumSize = new System.Drawing.Size(628, 368);
            this.Name = "MealsInfoDialog";
            this.Text = "Meals Info";
            this.ResumeLayout(false);

        }
    }
}
