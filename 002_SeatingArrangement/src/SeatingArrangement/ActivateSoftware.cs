/*
 * Runs the software's activation dialog and tracks whether this machine is registered. The
 * constructor reads the registration XML file and counts the software as registered only when the
 * file's Authentikey matches the MD5 hash of the machine ID; only then does it load the name, GUID
 * and email from the file. While the software is not registered, Activate Now checks the typed
 * email, disables both buttons and posts product, version, machine ID, local time and email to the
 * activation server. A reply that reports a found, verified record is merged into the uploaded
 * values, stamped with the Authentikey and saved to the file. The OK button then becomes Close,
 * and callers read the result through the read-only properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Media;
using System.Collections.Specialized;
using System.Xml;

namespace SeatingArrangement
{
    public class ActivateSoftware : Form
    {
        #region Fields

        /// <summary>
        /// Marks the OK button as a close button; btOk_Click compares the start of the button text
        /// to this, ignoring case, to choose between closing the form and activating.
        /// </summary>
        private const string BUTTON_TEXT_CLOSE = "Close";

        /// <summary>
        /// Only checkIfSoftwareIsRegistered and a successful activateSoftware set this to true; a
        /// missing file, a parse error or a key mismatch leaves it false.
        /// </summary>
        private bool isSoftwareRegistered;
        private string registrationFilePath;
        private string softwareRegisteredToName;
        private string softwareRegisteredToEmail;
        /// <summary>
        /// Stays Guid.Empty until a matching file or a successful server reply supplies a GUID.
        /// </summary>
        private Guid softwareRegisteredToGuid;

        #endregion

        #region Constructor

        /// <summary>
        /// The same path is read at construction and overwritten after a successful activation.
        /// </summary>
        public ActivateSoftware(string registrationFilePath)
        {
            this.InitializeComponent();

            this.registrationFilePath = registrationFilePath;
            // Runs before the form is shown, so IsSoftwareRegistered is already valid right after
            // construction.
            this.checkIfSoftwareIsRegistered();


            this.VisibleChanged += new EventHandler(this_VisibleChanged);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Focusing btOk first and then tbEmail leaves the caret in the email box on every
        /// visibility change, including hiding.
        /// </summary>
        void this_VisibleChanged(object sender, EventArgs e)
        {
            this.btOk.Focus();
            this.tbEmail.Focus();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The key is the MD5 hash of DataStore.MachineID, so a registration file copied to a
        /// machine with a different ID fails the match.
        /// </summary>
        private string calcAuthentikey()
        {
            return DataStore.CalculateMd5Hash(DataStore.MachineID);
        }

        /// <summary>
        /// Any exception while reading the file or parsing a GUID jumps to the catch, which clears
        /// the flag; a name already read before the exception keeps its value.
        /// </summary>
        private void checkIfSoftwareIsRegistered()
        {
            this.isSoftwareRegistered = false;
            if (File.Exists(this.registrationFilePath))
            {
                try
                {
                    XmlDocument xmlDoc = DataStore.GetXmlDocument(this.registrationFilePath);
                    XmlNode xmlNode = xmlDoc.SelectSingleNode("GalteTor/Registration");
                    NameValueCollection nvc = DataStore.GetNameValueCollection(xmlNode);
                    // A file with no Authentikey entry counts as unregistered.
                    string temp = nvc["Authentikey"];
                    if (temp != null)
                    {
                        string value = this.calcAuthentikey();
                        // The comparison ignores case, so the stored hash may be in upper- or
                        // lower-case hex.
                        if (String.Equals(value, temp, StringComparison.OrdinalIgnoreCase))
                        {

                            temp = nvc["Name"];
                            if (temp != null) this.softwareRegisteredToName = temp;

                            temp = nvc["GUID"];
                            if (temp != null) this.softwareRegisteredToGuid = new Guid(temp);

                            temp = nvc["Email"];
                            if (temp != null) this.softwareRegisteredToEmail = temp;

                            this.isSoftwareRegistered = true;
                        }
                    }
                }
                catch
                {
                    this.isSoftwareRegistered = false;
                }
            }
        }

        /// <summary>
        /// Does nothing once the software is registered. All outcomes are reported through
        /// lbOutput, and every failure branch re-enables both buttons so the user can retry or
        /// cancel.
        /// </summary>
        private void activateSoftware(string emailAddress)
        {
            if (!this.isSoftwareRegistered)
            {
                NameValueCollection nvcUpload = new NameValueCollection();
                NameValueCollection nvcDownloaded = null;

                nvcUpload["Software"] = DataStore.ProductName;
                nvcUpload["Version"] = DataStore.VersionFull;
                nvcUpload["MachineID"] = DataStore.MachineID;
                // Month/day/year with a 24-hour clock, so a quarter past three in the afternoon is
                // sent as 15:15:00.
                nvcUpload["LocalDateTime"] = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
                nvcUpload["Email"] = emailAddress;

                string url = "http://data.floorplans.example/activate/";
                Exception ex;
                string dataStr = DataExchange.UploadValues(url, nvcUpload, out ex);
                // A transport exception or an empty reply body goes to the connection-error
                // branch.
                if (ex == null && !String.IsNullOrEmpty(dataStr))
                {
                    dataStr = dataStr.Trim();
                    XmlDocument xmlDoc = new XmlDocument();
                    // A null resolver stops LoadXml from fetching any external DTD or entity named
                    // in the reply.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(dataStr);
                    XmlNode xmlNode = xmlDoc.SelectSingleNode("GalteTor/Registration");
                    nvcDownloaded = DataStore.GetNameValueCollection(xmlNode);
                    if (nvcDownloaded != null)
                    {
                        // Convert.ToInt32 returns 0 for a missing (null) value, so a reply without
                        // RecordsFound reads as no record and one without EmailVerified reads as
                        // false; EmailVerified is expected as 0 or 1.
                        int recordsFound = Convert.ToInt32(nvcDownloaded["RecordsFound"]);
                        bool emailVerified = Convert.ToBoolean(Convert.ToInt32(nvcDownloaded["EmailVerified"]));
                        if (recordsFound > 0 && emailVerified)
                        {
                            //save current registration details
                            nvcDownloaded.Remove("RecordsFound");
                            // Server values overwrite uploaded ones with the same key, such as
                            // Email, so the saved file holds the server's fields plus Software,
                            // Version, MachineID and LocalDateTime; RecordsFound was removed first
                            // so it is not saved.
                            foreach (string key in nvcDownloaded.Keys)
                            {
                                nvcUpload[key] = nvcDownloaded[key];
                            }
                            // This key is what checkIfSoftwareIsRegistered later compares, so it
                            // must be stored with the file for the next start to count as
                            // registered.
                            nvcUpload["Authentikey"] = this.calcAuthentikey();
                            DataStore.Save(this.registrationFilePath, "Registration", nvcUpload);
                            this.isSoftwareRegistered = true;
                            this.softwareRegisteredToName = nvcUpload["Name"];
                            this.softwareRegisteredToGuid = new Guid(nvcUpload["GUID"]);
                            this.softwareRegisteredToEmail = nvcUpload["Email"];

                            this.lbOutput.ForeColor = Color.Green;
                            this.lbOutput.Text = "Thank you for activating the software.  We hope that you will enjoy it and tell other people that might find it useful about it.";
                            // With this text, the next click closes the form; btCancel stays
                            // disabled, so Close is the only button left.
                            this.btOk.Text = BUTTON_TEXT_CLOSE;
                            this.btOk.Enabled = true;
                        }
                        else if (recordsFound > 0)
                        {
                            this.lbOutput.ForeColor = Color.Red;
                            this.lbOutput.Text = "The Email Address that you entered was never verified.\r\n\r\nIf you need us to resend you an email verification link, please visit our website.";
                            SystemSounds.Hand.Play();
                            this.btCancel.Enabled = true;
                            this.btOk.Enabled = true;
                        }
                        else
                        {
                            this.lbOutput.ForeColor = Color.Red;
                            this.lbOutput.Text = "The Email Address that you entered was not found in our records.\r\n\r\nPlease enter the Email Address that you used when registering on our website and click the Activate Now button again.";
                            SystemSounds.Hand.Play();
                            this.btCancel.Enabled = true;
                            this.btOk.Enabled = true;
                        }
                    }
                }
                else
                {
                    this.lbOutput.ForeColor = Color.Red;
                    this.lbOutput.Text = "An error occured while trying to connect to our server.\r\n\r\nPlease try again at a later time.";
                    SystemSounds.Hand.Play();
                    this.btCancel.Enabled = true;
                    this.btOk.Enabled = true;
                }
            }
        }

        #endregion

        #region Properties

        public bool IsSoftwareRegistered
        {
            get { return this.isSoftwareRegistered; }
        }

        public string SoftwareRegisteredToName
        {
            get { return this.softwareRegisteredToName; }
        }

        public string SoftwareRegisteredToEmail
        {
            get { return this.softwareRegisteredToEmail; }
        }

        public Guid SoftwareRegisteredToGuid
        {
            get { return this.softwareRegisteredToGuid; }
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

        private Panel panel1;
        private Label label1;
        private Label lbDesc;
        private TextBox tbEmail;
        private Button btOk;
        private Button btCancel;
        private Label lbOutput;

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.lbOutput = new Label();
            this.lbDesc = new Label();
            this.tbEmail = new TextBox();
            this.label1 = new Label();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbOutput);
            this.panel1.Controls.Add(this.lbDesc);
            this.panel1.Controls.Add(this.tbEmail);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(328, 176);
            this.panel1.TabIndex = 0;
            // 
            // lbOutput
            // 
            this.lbOutput.Location = new Point(3, 108);
            this.lbOutput.Name = "lbOutput";
            this.lbOutput.Size = new Size(322, 67);
            this.lbOutput.TabIndex = 3;
            // 
            // lbDesc
            // 
            this.lbDesc.Location = new Point(3, 1);
            this.lbDesc.Name = "lbDesc";
            this.lbDesc.Size = new Size(322, 71);
            this.lbDesc.TabIndex = 2;
            this.lbDesc.Text = "Please activate the software.  This is a one time process and will only take a few seconds.\r\n\r\nPlease enter the Email Address that you used when registering to download the software.";
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new Point(132, 78);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new Size(147, 20);
            this.tbEmail.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(50, 81);
            this.label1.Name = "label1";
            this.label1.Size = new Size(76, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Email Address:";
            // 
            // btOk
            // 
            this.btOk.Location = new Point(35, 201);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(120, 23);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Activate Now";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(198, 201);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(120, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Activate Later";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // ActivateSoftware
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(352, 236);
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ActivateSoftware";
            this.Text = "Activate Software";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// A single button both starts activation and closes the form once activation succeeds.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            if (this.btOk.Text.StartsWith(BUTTON_TEXT_CLOSE, StringComparison.OrdinalIgnoreCase))
            {
                this.Close();
                return;
            }

            string emailAddress = this.tbEmail.Text;
            // An invalid email leaves both buttons enabled and selects the text so the user can
            // retype it at once.
            if (!DataStore.IsValidEmailAddress(emailAddress))
            {
                this.lbOutput.ForeColor = Color.Red;
                this.lbOutput.Text = "Please enter the Email Address that you used when registering on our site and then click the Activate Now button";
                SystemSounds.Hand.Play();
                this.tbEmail.SelectAll();
                this.tbEmail.Focus();
            }
            else
            {
                this.lbOutput.ForeColor = Color.Black;
                this.lbOutput.Text = "Activating Software.  Please Wait...";
                this.btCancel.Enabled = false;
                this.btOk.Enabled = false;
                // Processes pending messages so the wait text and disabled buttons repaint before
                // the blocking upload runs on the UI thread.
                Application.DoEvents();
                activateSoftware(emailAddress);
            }
        }
    }
}
