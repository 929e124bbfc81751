/*
 * Shows a dialog that cycles through a fixed list of HTML tips, rendering each inside an embedded
 * browser and keeping its place in the owning program's settings. The constructor reads the
 * show-on-startup flag and the last shown index from those settings, loads the tips, then calls
 * showNextTip, so a reopened dialog starts at the tip after the one seen last. showNextTip
 * advances and wraps the index, fills the page template, hands the result to SetHtmlCode and saves
 * the new index; the check box saves its flag the same way. A null program skips every settings
 * read and write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class TipOfTheDay : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// May stay null; each use is guarded, and a null value turns off saving of both the index
        /// and the startup flag.
        /// </summary>
        private SeatArrMain program;
        private Panel panel1;
        private WebBrowser webBrowser1;
        private CheckBox cbShowOnStartup;
        private Button btClose;
        private Button btNextTip;
        
        /// <summary>
        /// Filled once in the constructor; the list order is the order in which tips cycle.
        /// </summary>
        private List<string> tips = new List<string>();
        /// <summary>
        /// Starts at -1 so the first increment in showNextTip lands on index 0 when no saved value
        /// replaces it.
        /// </summary>
        private int currentTipIndex = -1;

        /// <summary>
        /// Format slots: {0} takes the style sheet, {1} the image path and {2} the tip body.
        /// </summary>
        private string templateCode =
            "<html><head><style>{0}</style></head><body><table cellspacing=0 cellpadding=4>" +
            "<tr><td width=64 class=leftCol valign=top><img src=\"{1}\"></td>" +
            "<td valign=top><div class=title>Tip of The Day...</div>{2}</td></tr></table></body></html>";

        /// <summary>
        /// Goes into the template's style element; the leftCol class gives the image column its
        /// fixed width and divider line.
        /// </summary>
        private string styleCode =
            "body, div, p, td { font:normal 9pt verdana; } " +
            "body { margin:2px; padding:0px; } " +
            ".leftCol { border-right:1px solid #999999; width:64px; height:185px; padding-right:4px; } " +
            ".title { font:bold 110% verdana; padding-bottom:8px; }";

        #region Constructors
        public TipOfTheDay(SeatArrMain program)
        {
            InitializeComponent();

            if (program != null)
            {
                this.program = program;

                this.Icon = program.Icon;

                this.cbShowOnStartup.Checked = program.Settings.ShowTipOfTheDayOnStartup;
                // Holds the last tip shown, not the next one, because showNextTip increments it
                // before use.
                this.currentTipIndex = program.Settings.LastTipOfTheDayShown;
            }

            // Each tip is an HTML fragment placed into the template as-is, so its tags and
            // entities are interpreted by the browser.
            this.tips.AddRange(new string[] {
                "The Task Manager on the left contains the most common tasks when planning a wedding, ordered chronologically where possible." +
                "<p>It is recommended (though not necessarily required) to perform the tasks in order from top to bottom.",

                "We are adding new features to Seating Arrangement on a regular basis." +
                "<p>You can check for software updates by choosing <b>Help &gt; Check For Updates</b> from the main menu.",

                "A fast way to learn how to use Seating Arrangement is by loading the sample file and playing around with it." +
                "<p>To load the sample file, choose <b>File &gt; Load Sample File</b> from the main menu." +
                "<p>When done, select <b>File &gt; Unload Sample File</b> to plan your wedding.",

                "We have short video tutorials on our website that can dramatically shorten the software's learning curve." +
                "<p>You can find the videos by <a href=http://www.planner-software.example/tech_support.htm target=_blank>clicking here</a>.",

                "You can stop the <b>Tip of The Day</b> from showing up automatically when you start Seating Arrangement." +
                "<p>Simply uncheck the check-box at the bottom left corner of this window." +
                "<p>To view the <b>Tip of The Day</b> at any time, simply choose <b>Help &gt; Show Tip of The Day</b> from the main menu.",

                "If you need a larger workspace area, you can hide the Task Manager by clicking the Task Manager button on the Main Toolbar." +
                "<p>This is especially helpful when designing the Floor Plan or Assigning Seating.",

                "When entering guests, it is strongly recommended to specify the Primary and Social Groups of each Guest Party." +
                "<p>This will allow seating the guests quickly and efficiently when Assigning Seating.",

                "If you already have a guest list entered in another software, you can probably import it into Seating Arrangement." +
                "<p>The Import feature can be found under <b>File &gt; Import</b> on the main menu.",

                "Once you design the Floor Plan for your wedding, you can export it to an image file and share it with others." +
                "<p>The Export feature can be found under <b>File &gt; Export</b> on the main menu."
            });

            // Must run after the list is filled; with an empty list the index would wrap to 0 and
            // indexing would throw.
            this.showNextTip();
        }
        #endregion

        #region Private Methods
        private void showNextTip() 
        {
            this.currentTipIndex++;

            // With nine tips, a saved index of 8 steps to 9 and wraps to 0; a saved index past the
            // end also resets to 0.
            if (this.currentTipIndex >= this.tips.Count)
                this.currentTipIndex = 0;

            // The image path is built from the application's startup folder, so the picture is
            // expected in its Help subfolder.
            string html = String.Format(
                templateCode, 
                this.styleCode, 
                Application.StartupPath + @"\Help\light_bulb.gif", 
                this.tips[this.currentTipIndex]);

            this.SetHtmlCode(html);

            if (this.program != null)
            {
                // Saved on every step, so the next dialog resumes after this tip even if the user
                // closes this one at once.
                this.program.Settings.LastTipOfTheDayShown = this.currentTipIndex;
                this.program.Settings.Save();
            }
        }
        #endregion

        #region Public Methods
        public void SetHtmlCode(string html)
        {
            // need to make absolutely sure it is a new page...
            this.webBrowser1.Navigate("about:blank");
            
            // this is required in order to be able to call the document.Write method...
            this.webBrowser1.Document.Write(String.Empty);
            
            this.webBrowser1.DocumentText = html;
        }
        #endregion

        #region Events
        private void cbShowOnStartup_CheckedChanged(object sender, EventArgs e)
        {
            if (this.program != null)
            {
                // Saved on each toggle rather than when the dialog closes.
                this.program.Settings.ShowTipOfTheDayOnStartup = this.cbShowOnStartup.Checked;
                this.program.Settings.Save();
            }
        }

        private void btNextTip_Click(object sender, EventArgs e)
        {
            this.showNextTip();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            this.Close();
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
        /// <summary>
        /// The browser fills a panel anchored on all sides, so it grows with the form while the
        /// buttons and check box stay on the bottom edge. btClose is both AcceptButton and
        /// CancelButton, so Enter and Escape both close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.webBrowser1 = new WebBrowser();
            this.cbShowOnStartup = new System.Windows.Forms.CheckBox();
            this.btClose = new System.Windows.Forms.Button();
            this.btNextTip = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // panel1
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(348, 193);
            this.panel1.TabIndex = 0;
            // webBrowser1
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(348, 193);
            this.webBrowser1.TabIndex = 0;
            // cbShowOnStartup
            this.cbShowOnStartup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbShowOnStartup.AutoSize = true;
            this.cbShowOnStartup.Location = new System.Drawing.Point(12, 217);
            this.cbShowOnStartup.Name = "cbShowOnStartup";
            this.cbShowOnStartup.Size = new System.Drawing.Size(122, 17);
            this.cbShowOnStartup.TabIndex = 1;
            this.cbShowOnStartup.Text = "Show tips on startup";
            this.cbShowOnStartup.UseVisualStyleBackColor = true;
            this.cbShowOnStartup.CheckedChanged += new System.EventHandler(this.cbShowOnStartup_CheckedChanged);
            // btClose
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(285, 211);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(75, 23);
            this.btClose.TabIndex = 2;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // btNextTip
            this.btNextTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btNextTip.Location = new System.Drawing.Point(204, 211);
            this.btNextTip.Name = "btNextTip";
            this.btNextTip.Size = new System.Drawing.Size(75, 23);
            this.btNextTip.TabIndex = 3;
            this.btNextTip.Text = "Next Tip >>";
            this.btNextTip.UseVisualStyleBackColor = true;
            this.btNextTip.Click += new System.EventHandler(this.btNextTip_Click);
            // TipOfTheDay
            this.AcceptButton = this.btClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(372, 246);
            this.Controls.Add(this.btNextTip);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.cbShowOnStartup);
            this.Controls.Add(this.panel1);
            this.Name = "TipOfTheDay";
            this.Text = "Tip of The Day";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
