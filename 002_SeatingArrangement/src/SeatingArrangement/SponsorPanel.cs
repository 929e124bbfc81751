/*
 * A black-bordered user control that shows sponsor offers in an embedded browser. Each time the
 * control becomes visible, it advances requestNumber and loads a page. The page URL is built from
 * the base address, that number and DataStore.MachineID. The Previous and Next buttons move the
 * number down or up and reload. The close buttons only hide the control, so showing it again loads
 * the next request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace SeatingArrangement
{
    public class SponsorPanel : UserControl
    {
        /// <summary>
        /// The first show makes this 1, and each show or Next adds one. Previous subtracts one with
        /// no lower bound, so values such as 0 or -1 can reach the REQ parameter.
        /// </summary>
        private int requestNumber;  // starts out at 0 and increments
        public const string BASE_URL_SPEC_OFFERS = "http://data.sponsor-host.example/SpecialOffers/";

        private WebBrowser webBrowser1;
        private Button btPrevOffer;
        private Button btClose;
        private Button btNextOffer;
        private Label label1;
        private CloseXButton closeXButton1;
        private System.ComponentModel.IContainer components = null;

        public SponsorPanel()
        {
            InitializeComponent();
            this.VisibleChanged += new EventHandler(this_VisibleChanged);
        }

        /// <summary>
        /// VisibleChanged also fires on hide, so only the becoming-visible case advances the
        /// counter and navigates.
        /// </summary>
        private void this_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                requestNumber++;
                navigateToSpecialOffer();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // Width and height minus one keep the right and bottom edges of the border inside the
            // client area.
            e.Graphics.DrawRectangle(Pens.Black, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        private void navigateToSpecialOffer()
        {
            // With requestNumber 3 the query is "?REQ=3&MID=" followed by the machine ID, appended
            // to the base address.
            string url = string.Format("{0}?REQ={1}&MID={2}", BASE_URL_SPEC_OFFERS, requestNumber, DataStore.MachineID);

            try
            {
                webBrowser1.Url = new Uri(url);
            }
            catch (Exception ex)
            {
                // A bad URI is reported in a message box instead of being thrown to the caller.
                MessageBox.Show(ex.ToString(), "Error navigating to special offer");
            }
        
        }

        /// <summary>
        /// Hiding is the whole close; the control stays alive for the next show.
        /// </summary>
        public void Close()
        {
            Visible = false;
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }



        private void btClose2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btPrevOffer_Click(object sender, EventArgs e)
        {
            this.requestNumber--;
            navigateToSpecialOffer();
        }

        private void btNextOffer_Click(object sender, EventArgs e)
        {
            this.requestNumber++;
            navigateToSpecialOffer();
        }

        private void closeXButton1_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.webBrowser1 = new WebBrowser();
            this.btPrevOffer = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.btNextOffer = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.closeXButton1 = new CloseXButton();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(10, 70);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(10);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(500, 300);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // btPrevOffer
            // 
            this.btPrevOffer.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.btPrevOffer.Location = new System.Drawing.Point(41, 34);
            this.btPrevOffer.Name = "btPrevOffer";
            this.btPrevOffer.Size = new System.Drawing.Size(117, 23);
            this.btPrevOffer.TabIndex = 1;
            this.btPrevOffer.Text = "<< Previous Offer";
            this.btPrevOffer.UseVisualStyleBackColor = true;
            this.btPrevOffer.Click += new System.EventHandler(this.btPrevOffer_Click);
            // 
            // btClose
            // 
            this.btClose.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.btClose.Location = new System.Drawing.Point(177, 34);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(167, 23);
            this.btClose.TabIndex = 2;
            this.btClose.Text = "Back To Planning My Event";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btNextOffer
            // 
            this.btNextOffer.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.btNextOffer.Location = new System.Drawing.Point(363, 34);
            this.btNextOffer.Name = "btNextOffer";
            this.btNextOffer.Size = new System.Drawing.Size(117, 23);
            this.btNextOffer.TabIndex = 3;
            this.btNextOffer.Text = "Next Offer >>";
            this.btNextOffer.UseVisualStyleBackColor = true;
            this.btNextOffer.Click += new System.EventHandler(this.btNextOffer_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(17, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(466, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Please Review This Special Offer From Our Sponsors - It Helps Keep Seating Arrangement Free!";
            // 
            // closeXButton1
            // 
            this.closeXButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeXButton1.Location = new System.Drawing.Point(501, 5);
            this.closeXButton1.Name = "closeXButton1";
            this.closeXButton1.Size = new System.Drawing.Size(14, 14);
            this.closeXButton1.TabIndex = 6;
            this.closeXButton1.Text = "closeXButton1";
            this.closeXButton1.Click += new System.EventHandler(this.closeXButton1_Click);
            // 
            // SponsorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DeepPink;
            this.Controls.Add(this.closeXButton1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btNextOffer);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btPrevOffer);
            this.Controls.Add(this.webBrowser1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.Name = "SponsorPanel";
            this.Size = new System.Drawing.Size(520, 380);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }


}
