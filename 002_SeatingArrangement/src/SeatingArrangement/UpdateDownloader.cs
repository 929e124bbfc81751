/*
 * Drives a step-by-step software update dialog whose state lives in step. CheckForUpdates starts
 * the background check and a timer that animates the progress bar. When SoftwareUpdateChecker
 * raises CheckCompleted, the result either offers a download (step DownloadUpdate), reports that
 * no update exists, or marks the check failed. OK in DownloadUpdate starts an asynchronous
 * download; its progress and completion handlers update the bar and write the file on success,
 * ending in DownloadSuccess or DownloadFailed. Handlers on the static checker events are added in
 * the constructor and removed in Dispose.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
namespace SeatingArrangement {
    public class UpdateDownloader : ProgressDialogBase {
        private const string BUTTON_TEXT_OK     = "OK";
        private const string BUTTON_TEXT_CANCEL = "Cancel";
        private string fileVersionToDownload;
        private SeatArrMain program;
        /// <summary>
        /// Starts at CheckForUpdate and changes only in the handlers below. OK and Cancel both
        /// switch on it.
        /// </summary>
        private DownloadSoftwareUpdateStep step = DownloadSoftwareUpdateStep.CheckForUpdate;
        private System.Windows.Forms.CheckBox cbCheckOnStartup;
        private System.ComponentModel.IContainer components     = null;
        public UpdateDownloader(SeatArrMain program) {
            InitializeComponent();
            if (program != null) {
                this.program = program;
                this.Icon = program.Icon;
                cbCheckOnStartup.Checked = program.Settings.CheckForUpdatesOnStartup;
            }
            this.Load += this_Load;
            this.ShowInTaskbar = true;
            this.TopMost = true;
            // These events are static, so they hold a reference to this form until Dispose removes
            // the handlers.
            SoftwareUpdateChecker.CheckCompleted += this.softwareUpdateChecker_CheckCompleted;
            SoftwareUpdateChecker.NewVersionDetected += this.softwareUpdateChecker_NewVersionDetected;
            timer1.Tick += this.timer1_Tick;
        }
        public void CheckForUpdates() {
            lblOutput.Text = "Connecting to server to check for software updates.  Please wait.";
            
            SoftwareUpdateChecker.CheckInBackgroundThread();
            // The timer only animates the bar. The actual result arrives through CheckCompleted.
            timer1.Enabled = true;
        }
        internal string FileVersionToDownload {
            get {
                return fileVersionToDownload;
            }
            set {
                fileVersionToDownload = value;
                // A null or empty version is stored but leaves step and the dialog text unchanged.
                if (!string.IsNullOrEmpty(fileVersionToDownload)) {
                    step = DownloadSoftwareUpdateStep.DownloadUpdate;
                    lblOutput.Text = "A software update is available.  " +
                        "Software updates usually include bug fixes and/or new features and are therefore strongly recommended." +
                        "\r\n\r\n" +
                        "Would you like to download the update now?";
                    progressBar1.Value = 0;
                    btOk.Enabled = true;
                    btCancel.Enabled = true;
                    btOk.Focus();
                }
            }
        }        
        /// <summary>
        /// Runs on the UI thread, reached through softwareUpdateChecker_CheckCompleted. When the
        /// check succeeds but finds nothing, step stays at CheckForUpdate, so OK then just closes
        /// the dialog.
        /// </summary>
        private void updateGuiPostCheckForUpdates() {
            timer1.Enabled = false;
            progressBar1.Value = 100;
            if (SoftwareUpdateChecker.Error == null) {
                if (SoftwareUpdateChecker.IsNewVersionAvailable) {
                    this.FileVersionToDownload = SoftwareUpdateChecker.NewVersion.ToString();
                } else {
                    lblOutput.Text = "No updates were found.  Your copy of GalteTor is up to date.";
                    btCancel.Enabled = false;
                    btOk.Enabled = true;
                }
            } else {
                lblOutput.Text = "Connection to update server failed.  Please try again at a later time.";
                step = DownloadSoftwareUpdateStep.DownloadFailed;
                btOk.Enabled = true;
                btCancel.Enabled = false;
            }
        }
        private void this_Load(object sender, EventArgs e) {
            if (program != null) { 
                // Centers the dialog on the main window. An 800-wide window at Left 100 with a
                // 370-wide dialog gives Left = 500 - 185 = 315.
                Point parentCenter = new Point(program.Left + program.Width/2, program.Top + program.Height/2);
                this.Top = parentCenter.Y - this.Height/2;
                this.Left = parentCenter.X - this.Width/2;
            }
        }
        private void timer1_Tick(object sender, EventArgs e) {
            // Advances the bar 3 points per tick while the check runs and wraps past 100 back to
            // 3. So 99 becomes 3, while 97 becomes 100.
            if (step == DownloadSoftwareUpdateStep.CheckForUpdate) {
                int val = progressBar1.Value;
                val += 3;
                if (val > 100) val = 3;
                progressBar1.Value = val;
            }
        }
        private void softwareUpdateChecker_CheckCompleted(object sender, EventArgs e) {
            // When the event arrives on a thread other than the form's, Invoke runs the update on
            // the UI thread. WinForms controls must be used from the thread that created them.
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(updateGuiPostCheckForUpdates));
            } else {
                updateGuiPostCheckForUpdates();
            }
        }
        private void softwareUpdateChecker_NewVersionDetected(object sender, EventArgs e) {
        }
        /// <summary>
        /// Handles a version file fetched as text. It trims and parses the text, and offers a
        /// download only when SoftwareUpdateChecker.IsVersionNewer reports the parsed version as
        /// newer.
        /// </summary>
        private void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e) {
            progressBar1.Value = 100;
            if (e.Error == null) {
                string versionInfo = e.Result;
                versionInfo = versionInfo.Trim();
                string version = SoftwareUpdateChecker.ParseXmlForVersionInfo(versionInfo);
                if (version == null) {
                    lblOutput.Text = "Error parsing version info file.  Please try again at a later time.";
                    step = DownloadSoftwareUpdateStep.DownloadFailed;
                    btOk.Enabled = true;
                    btCancel.Enabled = false;
                } else if (SoftwareUpdateChecker.IsVersionNewer(new System.Version(version))) {
                    FileVersionToDownload = version;
                } else {
                    lblOutput.Text = "No updates were found.  Your copy of GalteTor is up to date.";
                    btCancel.Enabled = false;
                    btOk.Enabled = true;
                }
            } else {
                lblOutput.Text = "Connection to update server failed.  Please try again at a later time.";
                step = DownloadSoftwareUpdateStep.DownloadFailed;
                btOk.Enabled = true;
                btCancel.Enabled = false;
            }
        }
        private void webClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e) {
            // Whatever the outcome, the download is over, so only OK stays usable, and it closes
            // the dialog.
            progressBar1.Value = 100;
            btOk.Enabled = true;
            btCancel.Enabled = false;
            if (e.Error == null) {
                // check that we got a valid file, signed with this library's key, before writing to disk
                try {
                    byte[] buf = e.Result;
                    // The bytes go to disk only after two checks: the signature test, then
                    // Assembly.Load, which throws BadImageFormatException when the bytes are not a
                    // loadable assembly.
                    if (!SoftwareUpdateChecker.IsSignedLikeThisLibrary(buf)) throw new System.BadImageFormatException();
                    System.Reflection.Assembly.Load(buf);
                    // WriteAllBytes overwrites any earlier downloaded update at this path.
                    System.IO.File.WriteAllBytes(SeatArrMain.DownloadedUpdatesFilePath, buf);
                    lblOutput.Text = "A software update was successfully downloaded.  GalteTor will be updated " +
                        "the next time that you run it." +
                        "\r\n\r\n" +
                        "Please Save your work, then Close GalteTor and Start it again.";
                    step = DownloadSoftwareUpdateStep.DownloadSuccess;
                } catch (System.BadImageFormatException) {
                    lblOutput.Text = "The downloaded file seem to be corrupted or invalid, and therefore will be discarded." + 
                        "\r\n\r\n" + "Please try to download an update again at a later time.";
                    try {
                        // Deleting here also removes any update file left at this path by an
                        // earlier download. A failed delete is ignored so the message still shows.
                        System.IO.File.Delete(SeatArrMain.DownloadedUpdatesFilePath);
                    } catch { }
                    step = DownloadSoftwareUpdateStep.DownloadFailed;
                } catch (Exception ex) {
                    lblOutput.Text = "An error occured while attempting to download a software update.  Please try to again at a later time." +
                        "\r\n\r\n" + ex.Message;
                    try {
                        System.IO.File.Delete(SeatArrMain.DownloadedUpdatesFilePath);
                    } catch { }
                    step = DownloadSoftwareUpdateStep.DownloadFailed;
                }
            } else {
                // Transfer errors land here and are shown both in a message box and in the label.
                Console.WriteLine(e.Error);
                MessageBox.Show(e.Error.ToString());
                lblOutput.Text = "An error occured while attempting to download a software update.  Please try to again at a later time.";
                step = DownloadSoftwareUpdateStep.DownloadFailed;
            }
        }
        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
            progressBar1.Value = e.ProgressPercentage;
        }
        protected override void btOk_Click(object sender, EventArgs e) {
            // Downloading has no case, so OK does nothing while the file is being fetched.
            switch (step) {
                case DownloadSoftwareUpdateStep.CheckForUpdate:
                    this.Close();
                    break;
                case DownloadSoftwareUpdateStep.DownloadUpdate:
                    step = DownloadSoftwareUpdateStep.Downloading;
                    // DataExchange.DownloadDataAsync receives the progress and completion
                    // callbacks and fetches the DLL for the offered version.
                    DataExchange.DownloadDataAsync("http://data.updates.example/Downloads/Updates/" + fileVersionToDownload + "/" + SeatArrMain.DllFileName, webClient_DownloadProgressChanged, webClient_DownloadDataCompleted);
                    break;
                case DownloadSoftwareUpdateStep.DownloadSuccess:
                    this.Close();
                    break;
                case DownloadSoftwareUpdateStep.DownloadFailed:
                    this.Close();
                    break;
            }
        }
        protected override void btCancel_Click(object sender, EventArgs e) {
            // Cancel closes only before a download starts. During Downloading, after
            // DownloadSuccess or in DownloadFailed it does nothing, and OK is the way out.
            switch (step) {
                case DownloadSoftwareUpdateStep.CheckForUpdate:
                    // Unhooked before closing so a check that finishes later does not update this
                    // dialog.
                    SoftwareUpdateChecker.CheckCompleted -= this.softwareUpdateChecker_CheckCompleted;
                    timer1.Enabled = false;
                    this.Close();
                    break;
                case DownloadSoftwareUpdateStep.DownloadUpdate:
                    this.Close();
                    break;
                case DownloadSoftwareUpdateStep.Downloading:
                    break;
                case DownloadSoftwareUpdateStep.DownloadSuccess:
                    break;
            }
        }
        private void cbCheckOnStartup_CheckedChanged(object sender, System.EventArgs e) {
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Unhooked whatever the value of disposing, since the static events would otherwise
            // keep referencing this form.
            SoftwareUpdateChecker.CheckCompleted -= this.softwareUpdateChecker_CheckCompleted;
            SoftwareUpdateChecker.NewVersionDetected -= this.softwareUpdateChecker_NewVersionDetected;
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.cbCheckOnStartup = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblOutput
            // 
            this.lblOutput.Size = new System.Drawing.Size(330, 113);
            this.lblOutput.Text = "lblOutput";
            // 
            // cbCheckOnStartup
            // 
            this.cbCheckOnStartup.AutoSize = true;
            this.cbCheckOnStartup.Location = new System.Drawing.Point(16, 125);
            this.cbCheckOnStartup.Name = "cbCheckOnStartup";
            this.cbCheckOnStartup.Size = new System.Drawing.Size(270, 17);
            this.cbCheckOnStartup.TabIndex = 6;
            this.cbCheckOnStartup.Text = "Automatically check for software updates on startup";
            this.cbCheckOnStartup.UseVisualStyleBackColor = true;
            // 
            // UpdateDownloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(354, 208);
            this.Controls.Add(this.cbCheckOnStartup);
            this.Name = "UpdateDownloader";
            this.Text = "Update Downloader";
            this.Controls.SetChildIndex(this.btOk, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.lblOutput, 0);
            this.Controls.SetChildIndex(this.btCancel, 0);
            this.Controls.SetChildIndex(this.cbCheckOnStartup, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
