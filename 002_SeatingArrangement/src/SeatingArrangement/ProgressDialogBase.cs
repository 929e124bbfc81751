/*
 * A fixed-size dialog with no title-bar close, minimize or maximize buttons, so the derived
 * class's handlers close it. The derived class writes into lblOutput and moves progressBar1.
 * timer1 is created stopped and with no Tick handler, so a derived class must attach one and start
 * it itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Base of the progress dialogs (UpdateDownloader): a message, a progress bar, OK and Cancel,
    /// and a 400 ms timer for moving the bar while waiting. OK starts disabled; the derived class
    /// overrides the button handlers and decides what they do.
    /// </summary>
    public class ProgressDialogBase : Form
    {
        private System.ComponentModel.IContainer components = null;
        protected Label lblOutput;
        protected ProgressBar progressBar1;
        protected Button btOk;
        protected Button btCancel;
        protected System.Windows.Forms.Timer timer1;

        public ProgressDialogBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both handlers are wired in InitializeComponent and only close the form. Because they are
        /// virtual, an override skips the close unless it calls the base method.
        /// </summary>
        protected virtual void btOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected virtual void btCancel_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.components = new System.ComponentModel.Container();
            this.lblOutput = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // lblOutput
            this.lblOutput.Location = new System.Drawing.Point(12, 9);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(305, 90);
            this.lblOutput.TabIndex = 1;
            // progressBar1
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(15, 125);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(300, 12);
            this.progressBar1.TabIndex = 0;
            // btOk
            this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btOk.Enabled = false;
            this.btOk.Location = new System.Drawing.Point(77, 147);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 4;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // btCancel
            this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btCancel.Location = new System.Drawing.Point(193, 147);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // timer1
            this.timer1.Interval = 400;
            // ProgressDialogBase
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 182);
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialogBase";
            this.Text = "Progress";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
