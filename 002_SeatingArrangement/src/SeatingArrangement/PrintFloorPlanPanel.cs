/*
 * Lets the user choose how many printed pages the floor plan spans along one side, and works out
 * how many pages the other side then needs. The count for that side comes from the aspect ratios
 * of the floor plan and of the printable page. Setting FloorPlanWorldSize or PrintablePageSize, or
 * changing the spinner, recalculates that count, relabels the two page-count labels and repaints a
 * scaled preview with page grid lines. FloorPlanWorldSize also resizes the preview and decides
 * which side the spinner controls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeatingArrangement {
    public class PrintFloorPlanPanel : UserControl, IEventPropertiesPanel {

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null)     
                this.components.Dispose();
            
            base.Dispose(disposing);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbPagesAuto;
        private System.Windows.Forms.Label lbPagesUser;
        private System.Windows.Forms.NumericUpDown nudPagesUser;

        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbPagesAuto = new System.Windows.Forms.Label();
            this.lbPagesUser = new System.Windows.Forms.Label();
            this.nudPagesUser = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPagesUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbPagesAuto);
            this.groupBox1.Controls.Add(this.lbPagesUser);
            this.groupBox1.Controls.Add(this.nudPagesUser);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pbPreview);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(354, 334);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Print Floor Plan Options";
            // 
            // lbPagesAuto
            // 
            this.lbPagesAuto.AutoSize = true;
            this.lbPagesAuto.Location = new System.Drawing.Point(257, 31);
            this.lbPagesAuto.Name = "lbPagesAuto";
            this.lbPagesAuto.Size = new System.Drawing.Size(79, 13);
            this.lbPagesAuto.TabIndex = 5;
            this.lbPagesAuto.Text = "00 Pages Long";
            // 
            // lbPagesUser
            // 
            this.lbPagesUser.AutoSize = true;
            this.lbPagesUser.Location = new System.Drawing.Point(169, 31);
            this.lbPagesUser.Name = "lbPagesUser";
            this.lbPagesUser.Size = new System.Drawing.Size(65, 13);
            this.lbPagesUser.TabIndex = 3;
            this.lbPagesUser.Text = "Pages Wide";
            // 
            // nudPagesUser
            // 
            this.nudPagesUser.Location = new System.Drawing.Point(127, 29);
            this.nudPagesUser.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudPagesUser.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPagesUser.Name = "nudPagesUser";
            this.nudPagesUser.Size = new System.Drawing.Size(36, 20);
            this.nudPagesUser.TabIndex = 2;
            this.nudPagesUser.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPagesUser.ValueChanged += new System.EventHandler(this.nudPagesUser_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Span Print on Pages:";
            // 
            // pbPreview
            // 
            this.pbPreview.Location = new System.Drawing.Point(57, 76);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(240, 240);
            this.pbPreview.TabIndex = 0;
            this.pbPreview.TabStop = false;
            this.pbPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPreview_Paint);
            // 
            // PrintFloorPlanPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PrintFloorPlanPanel";
            this.Size = new System.Drawing.Size(360, 340);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPagesUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Length in pixels of the preview's longer side, and the side of the square area it is
        /// centred in.
        /// </summary>
        int maxPictureBoxLineLength = 240;
        /// <summary>
        /// Page count for the side the user does not choose, kept in step by calcNumPagesAuto.
        /// </summary>
        int numPagesAuto;
        string textLabelAuto = "Long";
        string textLabelUser = "Wide";

        Size floorPlanSize;
        Size printablePageSize;

        public PrintFloorPlanPanel() {
            InitializeComponent();

            pbPreview.BackColor = Color.Yellow;
            // Starts at one page so the count has a value before any size has been set.
            numPagesAuto = 1;
        }

        #region IEventPropertiesPanel Interface

        /// <summary>
        /// Only a Size state is used, as the floor plan's world size, and the setter redraws
        /// everything. Any other state is ignored.
        /// </summary>
        public void UpdateUserInterface(object state, bool isDefault) {
            if (state is Size ) {
                FloorPlanWorldSize = (Size)state;
            }
        }


        public void UpdateDataSource(object state) {
        }

        public void Validate(System.Object sender, SeatingArrangement.ValidationEventArgs vea) {
        }

        public string HelpMessage {
            get { return "Choose Options when printing Floor Plan"; }
        }

        #endregion

        // User functions

        private void updateDisplay() {
            pbPreview.Invalidate();
            updateLabels();
        }

        private void updateLabels() {
            lbPagesAuto.Text = string.Format("{0} Pages {1}", numPagesAuto, textLabelAuto);
            lbPagesUser.Text = string.Format("Pages {0}", textLabelUser);
        }

        // calculate the value of the numPagesAuto field by using the ratio of Aspect Ratios 
        private void calcNumPagesAuto() {
            int userPages = (int)nudPagesUser.Value;
            double newWidthHeight;

            double autoPages = 1;

            if (IsLandscape) {
                newWidthHeight = ((double)printablePageSize.Width * userPages) / floorPlanSize.Width;
                autoPages = floorPlanSize.Height * newWidthHeight / printablePageSize.Height;
            }
            else {
                newWidthHeight = ((double)printablePageSize.Height * userPages) / floorPlanSize.Height;
                autoPages = floorPlanSize.Width * newWidthHeight / printablePageSize.Width;
            }


            // Rounded up, so a partial page still counts as a whole printed page.
            numPagesAuto = (int)Math.Ceiling(autoPages);
            updateLabels();
        }


#region PictureBox Events

        private void pbPreview_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Draws a 2-pixel border inset by one pixel so the full stroke stays inside the
            // control.
            Pen thickBlackPen = new Pen(Color.Black, 2);

            g.DrawRectangle(thickBlackPen, 1, 1, pbPreview.Width - 2, pbPreview.Height - 2);
            thickBlackPen.Dispose();

            // Add Printed Pages Unit Lines
            Size printPagesLayout = PagesLayout;

            // set pixels per printed page
            int widthPerPage = pbPreview.ClientSize.Width / printPagesLayout.Width;
            // Integer division, so the grid cells may not quite reach the far edge.
            int heightPerPage = pbPreview.ClientSize.Height / printPagesLayout.Height;

            // If Landscape - force a maximum line length of maxPictureBoxLineLength
            if(IsLandscape)
                heightPerPage = (int)(maxPictureBoxLineLength / (double)nudPagesUser.Value / getWidthHeightRatio(printablePageSize));

            // Draw columns
            for (int i = 1; i < printPagesLayout.Width; i++) {
                // Only inner dividers are drawn: a layout Width of 3 gives lines at 1 and 2 page
                // widths.
                g.DrawLine(Pens.DarkGray,
                    i * widthPerPage, 0,
                    i * widthPerPage, pbPreview.Height - 1);
            }
            // Draw rows
            for (int j = heightPerPage; j < pbPreview.Height; j += heightPerPage) {
                // Rows repeat every heightPerPage until the box height, so their count follows the
                // box height rather than PagesLayout.Height.
                g.DrawLine(Pens.DarkGray,
                    0, j,
                    pbPreview.Width - 1, j);
            }
        }

        private void nudPagesUser_ValueChanged(object sender, EventArgs e) {
            // Recalculates the page count before updateDisplay so the repaint and labels use the
            // new layout.
            calcNumPagesAuto();
            double widthOverHeight;
            if (IsLandscape) {
                widthOverHeight = getWidthHeightRatio(FloorPlanWorldSize) * getWidthHeightRatio(printablePageSize);
            }
            else {
                widthOverHeight = getWidthHeightRatio(FloorPlanWorldSize) * getWidthHeightRatio(printablePageSize);
            }

            updateDisplay();
        }

#endregion


#region Panel Properties

        public Size FloorPlanWorldSize {
            get { return floorPlanSize; }
            // The longer side of the floor plan gets the spinner. A landscape plan is counted in
            // pages wide, a portrait one in pages long.
            set {
                floorPlanSize = value;
                // update local grid values
                if (IsLandscape) {
                    textLabelAuto = "Long";
                    textLabelUser = "Wide";

                    pbPreview.Width = maxPictureBoxLineLength;
                    // The height keeps the floor plan's aspect ratio. For example, 2000x1000 gives
                    // 240/2 = 120 pixels, and the top becomes 86 + (240-120)/2 = 146 to centre it
                    // vertically.
                    pbPreview.Height = (int)(maxPictureBoxLineLength / getWidthHeightRatio(FloorPlanWorldSize));

                    pbPreview.Top = 86 + (maxPictureBoxLineLength - pbPreview.Height) / 2;
                    pbPreview.Left = 67;
                }
                else {
                    textLabelAuto = "Wide";
                    textLabelUser = "Long";

                    pbPreview.Width = (int)(maxPictureBoxLineLength * getWidthHeightRatio(FloorPlanWorldSize));
                    pbPreview.Height = maxPictureBoxLineLength;

                    pbPreview.Top = 86; // start at the top
                    // In portrait, the preview is centred horizontally instead, within the same
                    // 240-pixel area starting at left 67.
                    pbPreview.Left = 67 + (maxPictureBoxLineLength - pbPreview.Width) / 2;
                }

                calcNumPagesAuto();
                updateDisplay();
            }
        }

        private double getWidthHeightRatio(Size size) {
            return (double)(size.Width) / (double)(size.Height);
        }

        public bool IsLandscape {
            // A square plan counts as portrait.
            get { return floorPlanSize.Width > floorPlanSize.Height; }
        }

        public bool IsPortrait {
            get { return !IsLandscape; }
        }

        public int NumPagesAuto {
            get {
                return numPagesAuto;
            }
        }

        /// <summary>
        /// Width is pages across and Height is pages down. The spinner gives columns in landscape
        /// and rows in portrait.
        /// </summary>
        public Size PagesLayout {
            get {
                if (IsLandscape)
                    return new Size((int)nudPagesUser.Value, numPagesAuto);
                else
                    return new Size(numPagesAuto, (int)nudPagesUser.Value);
            }
        }


        public Size PrintablePageSize {
            get { return printablePageSize; }
            set {
                printablePageSize = value;
                // Changing the page shape changes the automatic count even when the floor plan
                // size stays the same.
                calcNumPagesAuto();
                updateDisplay();
            }
        }
    }


#endregion


#region Additional Classes

    /// <summary>
    /// Event data that carries the CollapsiblePanel passed to its constructor.
    /// </summary>
    public class SelectedPanelChangedEventArgs : System.EventArgs {
        CollapsiblePanel selectedPanel;

        public SelectedPanelChangedEventArgs(CollapsiblePanel selectedPanel) {
            this.selectedPanel = selectedPanel;
        }

        public CollapsiblePanel SelectedPanel {
            get { return selectedPanel; }
        }
    }

    #endregion
}
