using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// The HTML view of the primary panel: the welcome page (SetUrl) and the guest list report
    /// (SetHtmlCode), which it also prints (ShowPrintPreviewDialog).
    /// </summary>
    public class HtmlViewer : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private WebBrowser webBrowser1;

        public HtmlViewer()
        {
            InitializeComponent();
        }

        #region Public Methods
        /// <summary>
        /// Replaces the page shown with the given full HTML document.
        /// </summary>
        public void SetHtmlCode(string html)
        {
            // A new blank page first, so the text is written into a fresh document (as in
            // TipOfTheDay.SetHtmlCode).
            this.webBrowser1.Navigate("about:blank");
            this.webBrowser1.Document.Write(String.Empty);
            this.webBrowser1.DocumentText = html;
        }

        /// <summary>
        /// Shows the page at the given address or file path.
        /// </summary>
        public void SetUrl(string url)
        {
            this.webBrowser1.Navigate(url);
        }

        /// <summary>
        /// Shows the given HTML document, then opens the print preview of it.
        /// </summary>
        public void ShowPrintPreviewDialog(string html)
        {
            this.SetHtmlCode(html);
            this.webBrowser1.ShowPrintPreviewDialog();
        }
        #endregion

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
            this.webBrowser1 = new WebBrowser();
            this.SuspendLayout();
            // webBrowser1
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(400, 300);
            this.webBrowser1.TabIndex = 0;
            // HtmlViewer
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Name = "HtmlViewer";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
