// Stand-in for System.Windows.Forms.WebBrowser, whose HTML engine does not exist under Mono here
// (Document stays null, DocumentText is ignored, ShowPrintPreviewDialog throws
// NotImplementedException). This plain control shows the text of the document it is given
// (DocumentText, Document.Write) or sent to (Navigate / Url: a local file read from disk, an http
// URL downloaded with System.Net.WebClient, which honours the http_proxy environment variable under
// Mono), with the HTML tags stripped and the entities decoded, in a read-only text box.
// ShowPrintPreviewDialog prints that text in a PrintPreviewDialog. Only the members TipOfTheDay,
// SponsorPanel and HtmlViewer use are here. It is in namespace SeatingArrangement, so the bare
// name WebBrowser in those files resolves to it instead of the framework's class.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class WebBrowser : Control
    {
        private TextBox textBox;
        private string documentText = String.Empty;
        private Uri url;
        private WebClient client;
        private BrowserDocument document;

        // printing state: the text still to be laid out on the following pages
        private string textToPrint;

        public WebBrowser()
        {
            this.document = new BrowserDocument(this);

            this.textBox = new TextBox();
            this.textBox.Multiline = true;
            this.textBox.ReadOnly = true;
            this.textBox.BackColor = SystemColors.Window;
            this.textBox.ScrollBars = ScrollBars.Vertical;
            this.textBox.WordWrap = true;
            this.textBox.Dock = DockStyle.Fill;
            this.Controls.Add(this.textBox);
        }

        /// <summary>
        /// The document of the page shown; Write appends to its text.
        /// </summary>
        public BrowserDocument Document
        {
            get { return this.document; }
        }

        public string DocumentText
        {
            get { return this.documentText; }
            set
            {
                this.cancelDownload();
                this.showDocument(value);
            }
        }

        public bool ScrollBarsEnabled
        {
            get { return this.textBox.ScrollBars != ScrollBars.None; }
            set { this.textBox.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; }
        }

        /// <summary>
        /// Setting it navigates; an empty (relative) address shows a blank page.
        /// </summary>
        public Uri Url
        {
            get { return this.url; }
            set
            {
                if (value == null || value.OriginalString.Length == 0)
                    this.Navigate("about:blank");
                else
                    this.Navigate(value.OriginalString);
            }
        }

        public void Navigate(string urlString)
        {
            this.cancelDownload();
            this.url = new Uri(urlString, UriKind.RelativeOrAbsolute);

            if (urlString == "about:blank")
            {
                this.showDocument(String.Empty);
            }
            else if (urlString.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || urlString.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                // Downloaded in the background, as a browser would, so the window stays responsive.
                this.showDocument(String.Empty);
                this.client = new WebClient();
                this.client.Encoding = Encoding.UTF8;
                this.client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
                this.client.DownloadStringAsync(this.url);
            }
            else
            {
                string path = this.url.IsAbsoluteUri && this.url.IsFile ? this.url.LocalPath : urlString;
                try
                {
                    this.showDocument(File.ReadAllText(path));
                }
                catch (Exception ex)
                {
                    this.showError(urlString, ex);
                }
            }
        }

        /// <summary>
        /// Prints the text shown, laid out over as many pages as it needs.
        /// </summary>
        public void ShowPrintPreviewDialog()
        {
            PrintDocument printDocument = new PrintDocument();
            printDocument.BeginPrint += new PrintEventHandler(printDocument_BeginPrint);
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);

            PrintPreviewDialog dlg = new PrintPreviewDialog();
            dlg.Document = printDocument;
            ControlPrinter.ShowPrintPreviewDialog(dlg);
        }

        #region Private Methods
        private void cancelDownload()
        {
            if (this.client != null)
            {
                this.client.DownloadStringCompleted -= new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
                this.client.CancelAsync();
                this.client = null;
            }
        }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DownloadStringCompletedEventHandler(client_DownloadStringCompleted), sender, e);
                return;
            }
            if (sender != this.client) return;

            this.client = null;
            if (e.Error == null)
                this.showDocument(e.Result);
            else
                this.showError(this.url.ToString(), e.Error);
        }

        private void showDocument(string html)
        {
            this.documentText = html ?? String.Empty;
            this.textBox.Text = HtmlToText(this.documentText);
        }

        private void showError(string address, Exception ex)
        {
            this.documentText = String.Empty;
            this.textBox.Text = "The page cannot be displayed.\r\n\r\n" + address + "\r\n\r\n" + ex.Message;
        }

        /// <summary>
        /// Plain text of an HTML document: script, style and comments dropped, white space
        /// collapsed as a browser does, block elements on lines of their own, table cells separated
        /// by tabs, the remaining tags stripped and the entities decoded.
        /// </summary>
        internal static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, @"<!--.*?-->", "", RegexOptions.Singleline);
            text = Regex.Replace(text, @"<(script|style|head)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<br\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</?(p|div|table|h[1-6]|ul|ol|title|body)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<(tr|li)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<t[dh]\b[^>]*>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            text = WebUtility.HtmlDecode(text).Replace('\u00A0', ' ');

            // trim each line (the tabs between cells stay), then drop runs of blank lines
            text = Regex.Replace(text, @"^[ \t]+|[ \t]+$", "", RegexOptions.Multiline);
            text = Regex.Replace(text, @"\n{3,}", "\n\n").Trim('\n', ' ');
            return text.Replace("\n", "\r\n");
        }

        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            this.textToPrint = this.textBox.Text;
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            StringFormat format = new StringFormat();
            format.Trimming = StringTrimming.Word;
            format.SetTabStops(0f, this.measureTabStops(e.Graphics));

            int charsFitted;
            int linesFilled;
            RectangleF area = e.MarginBounds;
            e.Graphics.MeasureString(this.textToPrint, this.Font, area.Size, format, out charsFitted, out linesFilled);
            e.Graphics.DrawString(this.textToPrint.Substring(0, charsFitted), this.Font, Brushes.Black, area, format);

            this.textToPrint = this.textToPrint.Substring(charsFitted);
            e.HasMorePages = charsFitted > 0 && this.textToPrint.Length > 0;
            format.Dispose();
        }

        /// <summary>
        /// One tab stop a table column, just past the widest cell of that column in the text
        /// printed, so every cell stays under its heading.
        /// </summary>
        private float[] measureTabStops(Graphics g)
        {
            List<float> widths = new List<float>();
            foreach (string line in this.textBox.Text.Split('\n'))
            {
                string[] cells = line.TrimEnd('\r').Split('\t');
                for (int i = 0; i < cells.Length - 1; i++)
                {
                    float width = g.MeasureString(cells[i], this.Font).Width + 10f;
                    if (i == widths.Count) widths.Add(width);
                    else widths[i] = Math.Max(widths[i], width);
                }
            }
            if (widths.Count == 0) widths.Add(100f);
            return widths.ToArray();
        }
        #endregion

        /// <summary>
        /// The document of the stand-in browser: Write appends HTML to the page shown.
        /// </summary>
        public class BrowserDocument
        {
            private WebBrowser browser;

            internal BrowserDocument(WebBrowser browser)
            {
                this.browser = browser;
            }

            public void Write(string text)
            {
                this.browser.showDocument(this.browser.documentText + text);
            }
        }
    }
}
