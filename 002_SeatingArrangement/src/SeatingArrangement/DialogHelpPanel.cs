using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// The context help pane on the right of every PropertiesDialog. ShowError replaces the help
    /// with a validation error; the next HelpMessage set brings the help back.
    /// </summary>
    public class DialogHelpPanel : UserControl
    {
        private Label lbTitle;
        private Label lbMessage;
        private string helpMessage = "";

        private System.ComponentModel.IContainer components = null;

        public DialogHelpPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the help text. The value may be null, e.g. a resource string that is not
        /// there, and then shows as an empty pane.
        /// </summary>
        [DefaultValue("")]
        public string HelpMessage
        {
            get { return helpMessage; }
            set
            {
                helpMessage = value;

                lbTitle.Text = "Help";
                lbTitle.ForeColor = Color.DarkSlateBlue;
                lbMessage.ForeColor = SystemColors.ControlText;
                lbMessage.Text = value;
            }
        }

        /// <summary>
        /// Shows why the input was refused, in red, in place of the help text.
        /// </summary>
        public void ShowError(string errorMessage)
        {
            lbTitle.Text = "Please Check Your Input";
            lbTitle.ForeColor = Color.Red;
            lbMessage.ForeColor = Color.DarkRed;
            lbMessage.Text = errorMessage;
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
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lbTitle.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.lbTitle.Location = new System.Drawing.Point(4, 4);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(177, 22);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "Help";
            // 
            // lbMessage
            // 
            this.lbMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMessage.Location = new System.Drawing.Point(4, 26);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(177, 150);
            this.lbMessage.TabIndex = 1;
            // 
            // DialogHelpPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.lbTitle);
            this.Name = "DialogHelpPanel";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(185, 180);
            this.ResumeLayout(false);
        }
    }
}
