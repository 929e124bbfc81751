using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace SeatingArrangement
{
    /// <summary>
    /// One line under the main tool box showing the sponsors' text ads in turn. The ads come from
    /// the ad server as a small XML list:
    /// &lt;Ads&gt;&lt;Ad Title=".." Text=".." Url=".." StartTime="2026-01-01T00:00:00" EndTime="2027-12-31T00:00:00"/&gt;...&lt;/Ads&gt;
    /// Only ads whose display period holds the current time are shown; clicking the ad opens its
    /// Url in the browser. When the download fails the strip shows nothing.
    /// </summary>
    public class AdRotatorStrip : ToolStrip
    {
        public const string BASE_URL_ADS = "http://data.sponsor-host.example/Ads/";

        /// <summary>
        /// Each ad is shown for 15 seconds.
        /// </summary>
        private const int ROTATE_INTERVAL = 15000;

        private System.ComponentModel.IContainer components = null;
        private ToolStripLabel lblAd;
        private System.Windows.Forms.Timer timer1;

        private List<AdInfo> ads = new List<AdInfo>();
        /// <summary>
        /// Index in ads of the ad shown; -1 while none is.
        /// </summary>
        private int currentAdIndex = -1;
        private bool isDownloadStarted = false;

        public AdRotatorStrip()
        {
            InitializeComponent();
        }

        #region Public Properties and Methods
        /// <summary>
        /// The ad shown, or null.
        /// </summary>
        public AdInfo CurrentAd
        {
            get { return this.currentAdIndex < 0 ? null : this.ads[this.currentAdIndex]; }
        }

        /// <summary>
        /// Replaces the ads with those of the given list and shows the first one inside its
        /// display period.
        /// </summary>
        public void SetAds(string adsXml)
        {
            this.ads = ParseAds(adsXml);
            this.currentAdIndex = -1;
            this.ShowNextAd();
            this.timer1.Enabled = this.ads.Count > 0;
        }

        /// <summary>
        /// Turns to the next ad inside its display period, after the current one and wrapping
        /// around; the strip is empty when no ad is inside its period now.
        /// </summary>
        public void ShowNextAd()
        {
            DateTime now = DateTime.Now;
            int next = -1;
            for (int i = 1; i <= this.ads.Count; i++)
            {
                int index = (this.currentAdIndex + i) % this.ads.Count;
                AdInfo ad = this.ads[index];
                if (ad.StartTime <= now && now <= ad.EndTime)
                {
                    next = index;
                    break;
                }
            }

            this.currentAdIndex = next;
            AdInfo current = this.CurrentAd;
            if (current == null)
            {
                this.lblAd.Text = String.Empty;
                this.lblAd.ToolTipText = String.Empty;
            }
            else
            {
                this.lblAd.Text = String.IsNullOrEmpty(current.Title) ? current.Text : current.Title + " - " + current.Text;
                this.lblAd.ToolTipText = current.Url;
            }
        }

        /// <summary>
        /// Reads the ads of an &lt;Ads&gt; list. An ad without StartTime or EndTime has no bound on
        /// that side.
        /// </summary>
        private static List<AdInfo> ParseAds(string adsXml)
        {
            List<AdInfo> list = new List<AdInfo>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(adsXml);
            foreach (XmlElement element in doc.SelectNodes("/Ads/Ad"))
            {
                AdInfo ad = new AdInfo(element.GetAttribute("Title"), element.GetAttribute("Text"), element.GetAttribute("Url"));
                if (element.HasAttribute("StartTime"))
                    ad.StartTime = XmlConvert.ToDateTime(element.GetAttribute("StartTime"), XmlDateTimeSerializationMode.Local);
                if (element.HasAttribute("EndTime"))
                    ad.EndTime = XmlConvert.ToDateTime(element.GetAttribute("EndTime"), XmlDateTimeSerializationMode.Local);
                list.Add(ad);
            }
            return list;
        }
        #endregion

        #region Overrides and Event Handlers
        /// <summary>
        /// The ads are fetched once, when the strip is first shown.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!this.isDownloadStarted && !this.DesignMode)
            {
                this.isDownloadStarted = true;
                DataExchange.DownloadTextAsync(BASE_URL_ADS, null, new DownloadStringCompletedEventHandler(adsDownloadCompleted));
            }
        }

        private void adsDownloadCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DownloadStringCompletedEventHandler(adsDownloadCompleted), sender, e);
                return;
            }
            if (e.Error != null)
            {
                Console.WriteLine("AdRotatorStrip: ads download failed: {0}", e.Error.Message);
                return;
            }
            try
            {
                this.SetAds(e.Result);
            }
            catch (XmlException ex)
            {
                Console.WriteLine("AdRotatorStrip: ads list unreadable: {0}", ex.Message);
            }
            catch (FormatException ex)
            {
                Console.WriteLine("AdRotatorStrip: ads list unreadable: {0}", ex.Message);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.ShowNextAd();
        }

        /// <summary>
        /// Opens the ad's Url in the browser through SeatArrMain.openWebBrowser.
        /// </summary>
        private void lblAd_Click(object sender, EventArgs e)
        {
            AdInfo ad = this.CurrentAd;
            if (ad == null || String.IsNullOrEmpty(ad.Url)) return;
            ((SeatArrMain)this.FindForm()).openWebBrowser(ad.Url);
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
            this.components = new System.ComponentModel.Container();
            this.lblAd = new System.Windows.Forms.ToolStripLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // lblAd
            this.lblAd.ForeColor = System.Drawing.Color.FromArgb(33, 93, 198);
            this.lblAd.Name = "lblAd";
            this.lblAd.Click += new System.EventHandler(this.lblAd_Click);
            // timer1
            this.timer1.Interval = ROTATE_INTERVAL;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // AdRotatorStrip
            this.AutoSize = false;
            this.Dock = System.Windows.Forms.DockStyle.None;
            this.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblAd});
            this.Name = "AdRotatorStrip";
            this.Size = new System.Drawing.Size(772, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
