/*
 * A resizable window that shows a given string in a multiline text box filling its whole client
 * area; OutputText reads or replaces that text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SeatingArrangement
{
	public class DebugOutput : Form
	{
		#region Constructors

		public DebugOutput(string output)
			: base()
		{
			InitializeComponent();
			// Assigned after InitializeComponent because textBox1 does not exist until that call
			// creates it.
			OutputText = output;
		}
		#endregion

		#region Properties

		public string OutputText
		{
			get { return textBox1.Text; }
			set { textBox1.Text = value; }
		}

		#endregion

		#region IDisposable Interface
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Generated Code

		private System.Windows.Forms.TextBox textBox1;
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(632, 446);
			this.textBox1.TabIndex = 0;
			// 
			// DebugOutput
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(632, 446);
			this.Controls.Add(this.textBox1);
			this.Name = "DebugOutput";
			this.Text = "Debug Output";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
