/*
 * Shows a fixed-size About dialog. The constructor builds the controls, then fills in the logo,
 * icon, product name and version from shared resources and constants. The caller may set
 * RegisteredTo before showing it, and OK closes the dialog as both the accept and the cancel
 * button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// The About box: the logo, the product name and full version, and for a registered copy the
    /// name it is registered to.
    /// </summary>
    public class AboutSeatingArrangement : Form
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox pbLogo;
        private Label lblProduct;
        private Label lblVersion;
        private Label lblRegisteredTo;
        private Button btOk;

        public AboutSeatingArrangement()
        {
            // Must run first: the picture box and labels are created here, so the assignments
            // below would hit null fields otherwise.
            InitializeComponent();
            this.pbLogo.Image = Resources.AboutLogo;
            this.Icon = Resources.SeatArrIcon;
            this.lblProduct.Text = SeatArrMain.PRODUCT_NAME;
            this.lblVersion.Text = "Version " + DataStore.VersionFull;
        }

        /// <summary>
        /// Set only for a registered copy; the line stays empty otherwise.
        /// </summary>
        public string RegisteredTo
        {
            // Write-only; without this call the label keeps its empty text, so an unregistered
            // copy shows a blank line.
            set { this.lblRegisteredTo.Text = "Registered to: " + value; }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblRegisteredTo = new System.Windows.Forms.Label();
            this.btOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // pbLogo
            this.pbLogo.Location = new System.Drawing.Point(12, 12);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(336, 80);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // lblProduct
            this.lblProduct.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(12, 104);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(336, 20);
            this.lblProduct.TabIndex = 1;
            this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // lblVersion
            this.lblVersion.Location = new System.Drawing.Point(12, 128);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(336, 18);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // lblRegisteredTo
            this.lblRegisteredTo.Location = new System.Drawing.Point(12, 156);
            this.lblRegisteredTo.Name = "lblRegisteredTo";
            this.lblRegisteredTo.Size = new System.Drawing.Size(336, 18);
            this.lblRegisteredTo.TabIndex = 3;
            this.lblRegisteredTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // btOk
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(142, 188);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 4;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            // AboutSeatingArrangement
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LavenderBlush;
            this.CancelButton = this.btOk;
            this.ClientSize = new System.Drawing.Size(360, 223);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.lblRegisteredTo);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.pbLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutSeatingArrangement";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About " + SeatArrMain.PRODUCT_NAME;
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
