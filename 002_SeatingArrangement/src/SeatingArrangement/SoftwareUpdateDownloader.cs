/*
 * A dialog that checks for a newer program version and, on request, downloads it. CheckForUpdates
 * calls SoftwareUpdateChecker and animates the progress bar with a timer, and the checker's static
 * CheckCompleted event brings back the result, which may arrive off the UI thread. The step field
 * drives the dialog: OK and Cancel act by step, moving from checking to offering the update, then
 * downloading, then success or failure. A downloaded file is written to
 * SeatArrMain.DownloadedUpdatesFilePath only when its signature check and assembly load succeed.
 * The subscriptions to the checker's static events are removed when the form is disposed.
 */
namespace SeatingArrangement
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Net;

    public class SoftwareUpdateDownloader : Form
    {
        // Constants
        private const string BUTTON_TEXT_OK = "OK";
        private const string BUTTON_TEXT_CANCEL = "Cancel";
        
        // GUI controls
        private ProgressBar progressBar1;
        private Label label1;
        private Button btCancel;
        private Button btOk;
        private CheckBox cbCheckOnStartup;
        /// <summary>
        /// Ticks every 400 ms while enabled, only to animate the progress bar during a check.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        // State
        private string fileVersionToDownload;
        private SeatArrMain program;
        private IContainer components = null;
        /// <summary>
        /// Current stage of the dialog; OK and Cancel switch on it, and the timer animates the bar
        /// only while it is CheckForUpdate.
        /// </summary>
        private DownloadSoftwareUpdateStep step = DownloadSoftwareUpdateStep.CheckForUpdate;

        /// <summary>
        /// The checker's events are static, so without these removals the disposed form would stay
        /// referenced and keep receiving results; removing a new delegate works because delegates
        /// compare equal by target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            SoftwareUpdateChecker.CheckCompleted -= new EventHandler( this.softwareUpdateChecker_CheckCompleted );
            SoftwareUpdateChecker.NewVersionDetected -= new EventHandler( this.softwareUpdateChecker_NewVersionDetected );
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Lays out the dialog with OK disabled until a check ends; the timer is created here but
        /// started by CheckForUpdates.
        /// </summary>
        private void InitializeComponent() 
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.cbCheckOnStartup = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer( this.components );
            this.SuspendLayout();

            // ProgressBar
            this.progressBar1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.progressBar1.Location = new System.Drawing.Point( 15, 125 );
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size( 300, 12 );
            this.progressBar1.TabIndex = 0;

            // Label
            this.label1.Location = new System.Drawing.Point( 12, 9 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 305, 90 );
            this.label1.TabIndex = 1;
            this.label1.Text = "Connecting to server to check for software updates";

            // Cancel Button
            this.btCancel.Location = new System.Drawing.Point( 193, 147 );
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size( 75, 23 );
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = BUTTON_TEXT_CANCEL;
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler( this.btCancel_Click );

            // OK Button
            this.btOk.Enabled = false;
            this.btOk.Location = new System.Drawing.Point( 77, 147 );
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size( 75, 23 );
            this.btOk.TabIndex = 4;
            this.btOk.Text = BUTTON_TEXT_OK;
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler( this.btOk_Click );

            // CheckOnStartup
            this.cbCheckOnStartup.AutoSize = true;
            this.cbCheckOnStartup.Location = new System.Drawing.Point( 15, 102 );
            this.cbCheckOnStartup.Name = "cbCheckOnStartup";
            this.cbCheckOnStartup.Size = new System.Drawing.Size( 270, 17 );
            this.cbCheckOnStartup.TabIndex = 5;
            this.cbCheckOnStartup.Text = "Automatically check for software updates on startup";
            this.cbCheckOnStartup.UseVisualStyleBackColor = true;
            this.cbCheckOnStartup.CheckedChanged += new System.EventHandler( this.cbCheckOnStartup_CheckedChanged );

            // Timer
            this.timer1.Interval = 400;

            // This
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 334, 182 );
            this.ControlBox = false;
            this.Controls.Add( this.cbCheckOnStartup );
            this.Controls.Add( this.btCancel );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.progressBar1 );
            this.Controls.Add( this.btOk );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SoftwareUpdateDownloader";
            this.Text = "Seating Arrangement Software Update";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// With a null program the dialog has no icon, leaves the checkbox unchecked and is not
        /// centered. This constructor does not start a check; CheckForUpdates does.
        /// </summary>
        public SoftwareUpdateDownloader( SeatArrMain program )
        {
            this.InitializeComponent();
            if ( program != null )
            {
                this.program = program;
                this.Icon = program.Icon;
                // Program is assigned first, so setting the box to true raises CheckedChanged,
                // which saves the same value back to the settings.
                this.cbCheckOnStartup.Checked = program.Settings.CheckForUpdatesOnStartup;
            }

            this.Load += new EventHandler( this.this_Load );

            ShowInTaskbar = true;
            TopMost = true;
            
            SoftwareUpdateChecker.CheckCompleted += new EventHandler( this.softwareUpdateChecker_CheckCompleted );
            SoftwareUpdateChecker.NewVersionDetected += new EventHandler( this.softwareUpdateChecker_NewVersionDetected );

            this.timer1.Tick += new EventHandler( this.timer1_Tick );
        }

        public void CheckForUpdates()
        {
            this.label1.Text = "Connecting to server to check for software updates.  Please wait.";
            SoftwareUpdateChecker.CheckInBackgroundThread();
            this.timer1.Enabled = true;
        }

        internal string FileVersionToDownload
        {
            get { return this.fileVersionToDownload; }
            set
            {
                // A null or empty version is stored without changing the dialog; any other value
                // moves the dialog to the DownloadUpdate step and offers the download with both
                // buttons enabled.
                this.fileVersionToDownload = value;
                if ( !String.IsNullOrEmpty( this.fileVersionToDownload ) )
                {
                    this.step = DownloadSoftwareUpdateStep.DownloadUpdate;
                    this.label1.Text = "A software update is available.  Software updates usually include bug fixes and/or new features and are therefore strongly recommended.\r\n\r\nWould you like to download the update now?";
                    this.progressBar1.Value = 0;
                    this.btOk.Enabled = true;
                    this.btCancel.Enabled = true;

                    this.btOk.Focus();
                }
            }
        }

        /// <summary>
        /// When no update is found, step stays CheckForUpdate, so OK just closes the dialog; on an
        /// error, step becomes DownloadFailed, where OK also closes it.
        /// </summary>
        private void updateGuiPostCheckForUpdates()
        {
            this.timer1.Enabled = false;
            this.progressBar1.Value = 100;
            
            if ( SoftwareUpdateChecker.Error == null )
            {
                if ( SoftwareUpdateChecker.IsNewVersionAvailable )
                {
                    this.FileVersionToDownload = SoftwareUpdateChecker.NewVersion.ToString();
                }
                else
                {
                    this.label1.Text = "No updates were found.  Your copy of Seating Arrangement is up to date.";
                    this.btCancel.Enabled = false;
                    this.btOk.Enabled = true;
                }
            }
            else
            {
                this.label1.Text = "Connection to update server failed.  Please try again at a later time.";
                this.step = DownloadSoftwareUpdateStep.DownloadFailed;
                this.btOk.Enabled = true;
                this.btCancel.Enabled = false;
            }
        }
        
        private void this_Load( object sender, EventArgs e )
        {
            // Position this dialog in center of the parent form
            if ( this.program != null )
            {
                // For example, a parent at Left 100 with Width 800 has its center at X 500, so a
                // 350-wide dialog gets Left 325.
                Point parentCenter = new Point( this.program.Left + ( this.program.Width / 2 ), this.program.Top + ( this.program.Height / 2 ) );
                this.Top = parentCenter.Y - ( this.Height / 2 );
                this.Left = parentCenter.X - ( this.Width / 2 );
            }
        }

        private void timer1_Tick( object sender, EventArgs e )
        {
            if ( this.step == DownloadSoftwareUpdateStep.CheckForUpdate )
            {
                int newProgress = this.progressBar1.Value;
                // Advances 3 per tick and wraps past 100 back to 3, so 99 becomes 102 and then 3,
                // and the bar keeps cycling until the check ends.
                newProgress += 3;
                if ( newProgress > 100 ) newProgress = 3;
                progressBar1.Value = newProgress;
            }
        }

        /// <summary>
        /// Invoke needs a created window handle, so the GUI update is marshalled only when the
        /// handle exists and the call comes from another thread; otherwise it runs directly.
        /// </summary>
        private void softwareUpdateChecker_CheckCompleted( object sender, EventArgs e )
        {
            // A check that completes while the dialog closes may still call it; under Mono InvokeRequired is still true for it.
            if ( this.InvokeRequired && this.IsHandleCreated ) this.Invoke( new MethodInvoker( this.updateGuiPostCheckForUpdates ) );
            else this.updateGuiPostCheckForUpdates();
        }

        private void softwareUpdateChecker_NewVersionDetected( object sender, EventArgs e )
        {
            // Do nothing, scotty
        }

        /// <summary>
        /// Handles version text fetched as a string: the text is trimmed, parsed by the checker and
        /// tested with IsVersionNewer; a version string that the Version constructor rejects raises
        /// its exception here.
        /// </summary>
        private void webClient_DownloadStringCompleted( object sender, DownloadStringCompletedEventArgs e )
        {
            this.progressBar1.Value = 100;
            if ( e.Error == null )
            {
                // Clean up any whitespace before and after version info
                string versionInfoFileContents = e.Result;
                versionInfoFileContents = versionInfoFileContents.Trim();

                // Parse the version information from the contents of the XML
                string newVersionFromServer = SoftwareUpdateChecker.ParseXmlForVersionInfo( versionInfoFileContents );
                // A null parse result is treated like a connection failure: the step becomes
                // DownloadFailed and OK closes the dialog.
                if ( newVersionFromServer == null )
                {
                    this.label1.Text = "Error parsing version info file.  Please try again at a later time.";
                    this.step = DownloadSoftwareUpdateStep.DownloadFailed;
                    this.btOk.Enabled = true;
                    this.btCancel.Enabled = false;
                }
                else
                {
                    if ( SoftwareUpdateChecker.IsVersionNewer( new Version( newVersionFromServer ) ) )
                    {
                        this.FileVersionToDownload = newVersionFromServer;
                    }
                    else
                    {
                        this.label1.Text = "No updates were found.  Your copy of Seating Arrangement is up to date.";
                        this.btCancel.Enabled = false;
                        this.btOk.Enabled = true;
                    }
                }
            }
            else
            {
                this.label1.Text = "Connection to update server failed.  Please try again at a later time.";
                this.step = DownloadSoftwareUpdateStep.DownloadFailed;
                this.btOk.Enabled = true;
                this.btCancel.Enabled = false;
            }
        }

        private void webClient_DownloadDataCompleted( object sender, DownloadDataCompletedEventArgs e )
        {
            // Whatever the outcome, OK becomes the only enabled button, and each outcome below
            // sets a step in which OK closes the dialog.
            this.progressBar1.Value = 100;
            this.btOk.Enabled = true;
            this.btCancel.Enabled = false;

            if ( e.Error == null )
            {
                try
                {
                    // Load DLL, when it is signed with this library's key
                    byte[] dataRead = e.Result;
                    // Rejected signatures throw BadImageFormatException, so they share the handler
                    // that catches that exception from Assembly.Load when the bytes are not a
                    // valid assembly.
                    if ( !SoftwareUpdateChecker.IsSignedLikeThisLibrary( dataRead ) ) throw new BadImageFormatException();
                    Assembly.Load( dataRead );

                    // If Loaded then save out data
                    System.IO.File.WriteAllBytes( SeatArrMain.DownloadedUpdatesFilePath, dataRead );
                    this.label1.Text = "A software update was successfully downloaded.  Seating Arrangement will be updated the next time that you run it.\r\n\r\nPlease Save your work, then Close Seating Arrangement and Start it again.";
                    this.step = DownloadSoftwareUpdateStep.DownloadSuccess;
                }
                catch ( System.BadImageFormatException )
                {
                    this.label1.Text = "The downloaded file seem to be corrupted or invalid, and therefore will be discarded.\r\n\r\nPlease try to download an update again at a later time.";
                    // The update file is deleted if present, and errors from the delete are
                    // ignored so that the failure message still shows.
                    try { File.Delete( SeatArrMain.DownloadedUpdatesFilePath ); } catch { }
                    this.step = DownloadSoftwareUpdateStep.DownloadFailed;
                }
                catch ( Exception ex )
                {
                    this.label1.Text = "An error occured while attempting to download a software update.  Please try to again at a later time.\r\n\r\n" + ex.Message;
                    try { File.Delete( SeatArrMain.DownloadedUpdatesFilePath ); } catch { }
                    this.step = DownloadSoftwareUpdateStep.DownloadFailed;
                }
            }
            else
            {
                // A transfer error is written to the console and shown in full in a message box
                // before the label is updated.
                Console.WriteLine( e.Error );
                MessageBox.Show( e.Error.ToString() );

                this.label1.Text = "An error occured while attempting to download a software update.  Please try to again at a later time.";
                this.step = DownloadSoftwareUpdateStep.DownloadFailed;
            }
        }

        private void webClient_DownloadProgressChanged( object sender, DownloadProgressChangedEventArgs e )
        {
            this.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// There is no case for Downloading, so OK does nothing while a download runs even though
        /// it is still enabled.
        /// </summary>
        private void btOk_Click( object sender, EventArgs e )
        {
            switch ( this.step )
            {
            case DownloadSoftwareUpdateStep.CheckForUpdate:
                this.Close();
                break;

            case DownloadSoftwareUpdateStep.DownloadUpdate:
                this.step = DownloadSoftwareUpdateStep.Downloading;
                // The request path combines the offered version string with
                // SeatArrMain.DllFileName; progress and completion come back through
                // webClient_DownloadProgressChanged and webClient_DownloadDataCompleted.
                DataExchange.DownloadDataAsync(
                    "http://data.updates.example/Downloads/Updates/" + this.fileVersionToDownload + "/" + SeatArrMain.DllFileName,
                    new DownloadProgressChangedEventHandler( this.webClient_DownloadProgressChanged ),
                    new DownloadDataCompletedEventHandler( this.webClient_DownloadDataCompleted ) );
                break;

            case DownloadSoftwareUpdateStep.DownloadSuccess:
                this.Close();
                break;

            case DownloadSoftwareUpdateStep.DownloadFailed:
                this.Close();
                break;
            }
        }

        /// <summary>
        /// Cancel has no case for DownloadFailed, and it is disabled in that step.
        /// </summary>
        private void btCancel_Click( object sender, EventArgs e )
        {
            switch ( this.step )
            {
            case DownloadSoftwareUpdateStep.CheckForUpdate:
                // Unsubscribing first keeps a check that finishes later from updating the closing
                // dialog.
                SoftwareUpdateChecker.CheckCompleted -= new EventHandler( this.softwareUpdateChecker_CheckCompleted );
                this.timer1.Enabled = false;
                this.Close();
                break;

            case DownloadSoftwareUpdateStep.DownloadUpdate:
                this.Close();
                break;

            case DownloadSoftwareUpdateStep.Downloading:
                break; // Not Implemented

            case DownloadSoftwareUpdateStep.DownloadSuccess:
                break; // Do Nothing
            }
        }

        private void cbCheckOnStartup_CheckedChanged( object sender, EventArgs e )
        {
            if ( this.program != null )
            {
                // The setting is saved at once on every change, not when the dialog closes.
                this.program.Settings.CheckForUpdatesOnStartup = this.cbCheckOnStartup.Checked;
                this.program.Settings.Save();
            }
        }
    }
}
