namespace SeatingArrangement
{
    partial class PrintMailingLablesPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbPrintBoth = new System.Windows.Forms.RadioButton();
            this.rbPrintReturnAddress = new System.Windows.Forms.RadioButton();
            this.rbPrintMailingLabels = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbPrintBoth);
            this.groupBox1.Controls.Add(this.rbPrintReturnAddress);
            this.groupBox1.Controls.Add(this.rbPrintMailingLabels);
            this.groupBox1.Location = new System.Drawing.Point(3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(354, 153);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mailing Labels Options";
            // 
            // rbPrintBoth
            // 
            this.rbPrintBoth.AutoSize = true;
            this.rbPrintBoth.Location = new System.Drawing.Point(31, 105);
            this.rbPrintBoth.Name = "rbPrintBoth";
            this.rbPrintBoth.Size = new System.Drawing.Size(271, 17);
            this.rbPrintBoth.TabIndex = 2;
            this.rbPrintBoth.Text = "Print both Mailing Labels and Return Address Labels";
            this.rbPrintBoth.UseVisualStyleBackColor = true;
            // 
            // rbPrintReturnAddress
            // 
            this.rbPrintReturnAddress.AutoSize = true;
            this.rbPrintReturnAddress.Location = new System.Drawing.Point(31, 71);
            this.rbPrintReturnAddress.Name = "rbPrintReturnAddress";
            this.rbPrintReturnAddress.Size = new System.Drawing.Size(180, 17);
            this.rbPrintReturnAddress.TabIndex = 1;
            this.rbPrintReturnAddress.Text = "Print Return Address Labels Only";
            this.rbPrintReturnAddress.UseVisualStyleBackColor = true;
            // 
            // rbPrintMailingLabels
            // 
            this.rbPrintMailingLabels.AutoSize = true;
            this.rbPrintMailingLabels.Checked = true;
            this.rbPrintMailingLabels.Location = new System.Drawing.Point(31, 39);
            this.rbPrintMailingLabels.Name = "rbPrintMailingLabels";
            this.rbPrintMailingLabels.Size = new System.Drawing.Size(140, 17);
            this.rbPrintMailingLabels.TabIndex = 0;
            this.rbPrintMailingLabels.TabStop = true;
            this.rbPrintMailingLabels.Text = "Print Mailing Labels Only";
            this.rbPrintMailingLabels.UseVisualStyleBackColor = true;
            // 
            // PrintMailingLablesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PrintMailingLablesPanel";
            this.Size = new System.Drawing.Size(360, 160);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbPrintBoth;
        private System.Windows.Forms.RadioButton rbPrintReturnAddress;
        private System.Windows.Forms.RadioButton rbPrintMailingLabels;
    }
}
