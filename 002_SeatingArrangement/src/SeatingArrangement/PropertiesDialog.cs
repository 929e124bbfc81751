/*
 * Hosts one content panel beside a help panel and sizes the form around it. SetContentPanel
 * replaces the content and takes its help text, and adding the control fires
 * pnlContents_ControlAdded, which resizes the form through SetSize. UpdateUserInterface and
 * UpdateDataSource pass the data object on to the panel when it implements IEventPropertiesPanel.
 * OK runs ValidationMethod and closes with DialogResult.OK only when the result is valid. The
 * isValid flag lets OnClosing block a close that follows a failed validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace SeatingArrangement {
	public class PropertiesDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.SplitContainer splitContainer1;
		protected DialogHelpPanel helpPanel;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		protected System.Windows.Forms.Panel pnlContents;
		protected System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;

		private ValidationDelegate validationMethod;
		public PropertiesDialog()
		{
			InitializeComponent();
			StartPosition = FormStartPosition.CenterParent;

			btCancel.Click += new System.EventHandler(this.btCancel_Click);
			btOk.Click += new EventHandler(btOk_Click);
			// Mono closes a modal form as soon as a button sets its DialogResult, before the Click
			// handler validates, so OK sets the result itself once the input is valid.
			btOk.DialogResult = DialogResult.None;

			HelpText = "";
			helpPanel.Width = 240;
			pnlContents.ControlAdded += pnlContents_ControlAdded;

			SetSize();
			HelpPanel.Size = new Size(240, 400);
			this.Invalidate();
			// The default validator is OnValidateInput, which does nothing unless a subclass
			// overrides it or a caller assigns ValidationMethod.
			validationMethod = new ValidationDelegate(OnValidateInput);
		}

		private void PropertiesDialog_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			if (pnlContents.Controls.Count == 1)
			if (pnlContents.Controls[0].PreferredSize.Height > pnlContents.ClientSize.Height)
				SetSize();

		}

		public void SetContentPanel(Control cp)
		{
			pnlContents.Controls.Clear();
			pnlContents.Controls.Add(cp);
			// Docking is set after Add, so SetSize, run by the ControlAdded handler, reads the
			// panel's own designed size first. For HostInfoPanel that size is 400x317. Fill
			// docking then ties the panel to pnlContents.
			cp.Dock = DockStyle.Fill;
			IEventPropertiesPanel ipp = cp as IEventPropertiesPanel;
			if (ipp != null)
			{
				HelpText = ipp.HelpMessage;
			}
		}

		public Control GetContentPanel()
		{
			if (pnlContents.Controls.Count == 1) return pnlContents.Controls[0];
			else return null;
		}

		public void SetSize()
		{
			this.SuspendLayout();
			if (pnlContents.Controls.Count == 1)
			{
				pnlContents.ClientSize = pnlContents.Controls[0].Size;
				pnlButtons.Width = pnlContents.Width;
			}

			// Take HostInfoPanel (400x317), a help width of 240, an unpadded Panel1 and Panel2
			// padding of 3 left and 3 right. Then w = 400 + 240 + 0 + 6 = 646 and h = 317 + 42 + 0
			// = 359.
			int w = pnlContents.Width + helpPanel.Width +
				splitContainer1.Panel1.Padding.Horizontal + splitContainer1.Panel2.Padding.Horizontal;

			int h = pnlContents.Height + pnlButtons.Height +
				splitContainer1.Panel1.Padding.Vertical;

			this.ClientSize = new Size(w, h);
			splitContainer1.SplitterDistance = pnlContents.Right + splitContainer1.Panel1.Padding.Right;
			this.ResumeLayout();
			// This is set after layout resumes so the form cannot be shrunk below the size just
			// computed.
			this.MinimumSize = this.Size;
		}

		public virtual void UpdateDataSource(object state)
		{
			if (pnlContents.Controls.Count != 1) return;
			IEventPropertiesPanel ipp = pnlContents.Controls[0] as IEventPropertiesPanel;
			if (ipp != null)
			{
				ipp.UpdateDataSource(state);
			}
		}

		public virtual void UpdateUserInterface(object state, bool isDefault)
		{
			if (pnlContents.Controls.Count != 1) return;
			IEventPropertiesPanel ipp = pnlContents.Controls[0] as IEventPropertiesPanel;
			if (ipp != null)
			{
				ipp.UpdateUserInterface(state, isDefault);
			}
			SetSize();
		}

		private void pnlContents_ControlAdded(object sender, ControlEventArgs e)
		{
			SetSize();
		}

		[Browsable(false)]
		public string HelpText
		{
			get { return helpPanel.HelpMessage; }
			set { helpPanel.HelpMessage = value; }
		}

		public DialogHelpPanel HelpPanel { get { return helpPanel; } }

		public ValidationDelegate ValidationMethod
		{
			get { return this.validationMethod; }
			set { this.validationMethod = value; }
		}

		protected virtual void OnValidateInput(object sender, ValidationEventArgs e)
		{
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			ValidationEventArgs vea = new ValidationEventArgs();
			UserControl uc = GetContentPanel() as UserControl;
			if (uc != null) vea.UserInputControl = uc;

			validationMethod(this, vea);
			isValid = vea.IsValid;
			// Setting DialogResult closes the modal form. On failure the form stays open, the help
			// panel shows the error and focus moves to the control the validator named.
			if (isValid) DialogResult = DialogResult.OK;
			else
			{
				System.Media.SystemSounds.Hand.Play();
				helpPanel.ShowError(vea.ErrorMessage);
				if (vea.ControlToFocus != null)
					vea.ControlToFocus.Focus();
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// The close is cancelled when the last OK click failed validation. The flag is then
			// reset so a later close is not blocked.
			e.Cancel = !isValid;
			base.OnClosing (e);

			isValid = true;
		}

		private bool isValid = true;

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Any failed-validation state is cleared first so OnClosing does not cancel this
			// close.
			isValid = true;
			Close();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.pnlContents = new System.Windows.Forms.Panel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.helpPanel = new DialogHelpPanel();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.BackColor = System.Drawing.Color.LavenderBlush;
			this.splitContainer1.Panel1.Controls.Add(this.flowLayoutPanel1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.helpPanel);
			this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.splitContainer1.Size = new System.Drawing.Size(592, 190);
			this.splitContainer1.SplitterDistance = 400;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 6;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.Controls.Add(this.pnlContents);
			this.flowLayoutPanel1.Controls.Add(this.pnlButtons);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(400, 190);
			this.flowLayoutPanel1.TabIndex = 0;
			// 
			// pnlContents
			// 
			this.pnlContents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlContents.BackColor = System.Drawing.Color.Transparent;
			this.pnlContents.Location = new System.Drawing.Point(0, 0);
			this.pnlContents.Margin = new System.Windows.Forms.Padding(0);
			this.pnlContents.Name = "pnlContents";
			this.pnlContents.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.pnlContents.Size = new System.Drawing.Size(400, 147);
			this.pnlContents.TabIndex = 7;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
			this.pnlButtons.Controls.Add(this.btCancel);
			this.pnlButtons.Controls.Add(this.btOk);
			this.pnlButtons.Location = new System.Drawing.Point(0, 147);
			this.pnlButtons.Margin = new System.Windows.Forms.Padding(0);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(400, 42);
			this.pnlButtons.TabIndex = 8;
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(241, 10);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(80, 23);
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// btOk
			// 
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOk.Location = new System.Drawing.Point(80, 10);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(80, 23);
			this.btOk.TabIndex = 0;
			this.btOk.Text = "OK";
			this.btOk.UseVisualStyleBackColor = true;
			// 
			// helpPanel
			// 
			this.helpPanel.BackColor = System.Drawing.Color.Transparent;
			this.helpPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpPanel.HelpMessage = "This is where the context sensitive \r\nhelp text will appear";
			this.helpPanel.Location = new System.Drawing.Point(3, 5);
			this.helpPanel.Margin = new System.Windows.Forms.Padding(0);
			this.helpPanel.Name = "helpPanel";
			this.helpPanel.Size = new System.Drawing.Size(185, 180);
			this.helpPanel.TabIndex = 1;
			// 
			// PropertiesDialog
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LavenderBlush;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(592, 190);
			this.Controls.Add(this.splitContainer1);
			this.Name = "PropertiesDialog";
			this.Text = "PropertiesDialog";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private System.ComponentModel.IContainer components = null;
	}
}
