/*
 * Edits an event's host contact details and RSVP deadline as a panel inside a properties dialog.
 * UpdateUserInterface copies an EventInfo into the text boxes, the address control and the date
 * picker, and it remembers the event date. UpdateDataSource copies the edited values back.
 * Validate uses the remembered event date to reject an RSVP date that falls after it. Both copy
 * methods ignore any state that is not an EventInfo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class HostInfoPanel : System.Windows.Forms.UserControl, IEventPropertiesPanel
	{
		#region Constructors
		public HostInfoPanel()
		{
			InitializeComponent();
		}
		#endregion
		
		#region Public Methods
		public void UpdateUserInterface(object state, bool isDefault)
		{
			EventInfo ei = state as EventInfo;
			if (ei != null)
			{
				tbHostName.Text		= ei.HostName;
				tbHostPhone.Text	= ei.HostPhone;
				tbHostFax.Text		= ei.HostFax;
				tbHostEmail.Text	= ei.HostEmail;
				adcHostAddress.SetAddress(ei.HostAddress);
				// A DateTimePicker throws when given a value outside its MinDate to MaxDate range.
				// The empty catch keeps the picker's current value in that case and lets the event
				// date still load.
				try
				{
					dtpRsvpByDate.Value = ei.DateRsvpBy;
				}
				catch {}
				// Validate reads this value. Until an EventInfo arrives it stays at
				// DateTime.MaxValue, so no RSVP date can be later than it.
				eventDate = ei.DateTime;
			}
		}

		public void UpdateDataSource(object state)
		{
			EventInfo ei = state as EventInfo;
			if (ei != null)
			{
				ei.HostName		= tbHostName.Text;
				ei.HostPhone	= tbHostPhone.Text;
				ei.HostFax		= tbHostFax.Text;
				ei.HostEmail	= tbHostEmail.Text;
				ei.HostAddress	= adcHostAddress.GetAddressInfo();
				ei.DateRsvpBy	= dtpRsvpByDate.Value;
			}
		}

		public string HelpMessage
		{
			get
			{
				return "Please enter the host's contact information.\r\n\r\n" +
					"Guests will be able to use this information later in order to send their RSVP back to the host.";
			}
		}

		public void Validate(object sender, ValidationEventArgs vea)
		{
			// This compares full date-time values, so an RSVP on the event day at a later time of
			// day also fails. When the RSVP date is not later, vea is left exactly as it came in.
			if (dtpRsvpByDate.Value > eventDate)
			{
				vea.ErrorMessage = "The RSVP Date can not be later than the Event Date.\r\n\r\n" +
					string.Format("You have specified an event date of {0}.  Please enter an earlier date than that for the RSVP By date.",
					eventDate.ToShortDateString());
				vea.IsValid = false;
				vea.ControlToFocus = dtpRsvpByDate;
			}
		}
		#endregion

		#region Protected and Private Methods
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
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbHostFax = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tbHostEmail = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbHostPhone = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbHostName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtpRsvpByDate = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.adcHostAddress = new AddressControl();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbHostFax);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.tbHostEmail);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.tbHostPhone);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.tbHostName);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(10, 4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(380, 132);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Host Information";
			// 
			// tbHostFax
			// 
			this.tbHostFax.Location = new System.Drawing.Point(70, 71);
			this.tbHostFax.Name = "tbHostFax";
			this.tbHostFax.Size = new System.Drawing.Size(120, 20);
			this.tbHostFax.TabIndex = 13;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(37, 74);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(27, 13);
			this.label1.TabIndex = 12;
			this.label1.Text = "Fax:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbHostEmail
			// 
			this.tbHostEmail.Location = new System.Drawing.Point(70, 97);
			this.tbHostEmail.Name = "tbHostEmail";
			this.tbHostEmail.Size = new System.Drawing.Size(239, 20);
			this.tbHostEmail.TabIndex = 11;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(29, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(35, 13);
			this.label5.TabIndex = 10;
			this.label5.Text = "Email:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbHostPhone
			// 
			this.tbHostPhone.Location = new System.Drawing.Point(70, 45);
			this.tbHostPhone.Name = "tbHostPhone";
			this.tbHostPhone.Size = new System.Drawing.Size(120, 20);
			this.tbHostPhone.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(61, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Telephone:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbHostName
			// 
			this.tbHostName.Location = new System.Drawing.Point(70, 19);
			this.tbHostName.Name = "tbHostName";
			this.tbHostName.Size = new System.Drawing.Size(120, 20);
			this.tbHostName.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(26, 22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(38, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Name:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dtpRsvpByDate);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(10, 142);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(380, 58);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "RSVP By Date";
			// 
			// dtpRsvpByDate
			// 
			this.dtpRsvpByDate.Location = new System.Drawing.Point(70, 24);
			this.dtpRsvpByDate.Name = "dtpRsvpByDate";
			this.dtpRsvpByDate.Size = new System.Drawing.Size(200, 20);
			this.dtpRsvpByDate.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(31, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 13);
			this.label2.TabIndex = 8;
			this.label2.Text = "Date:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// adcHostAddress
			// 
			this.adcHostAddress.Address = "";
			this.adcHostAddress.City = "";
			this.adcHostAddress.Country = "";
			this.adcHostAddress.Location = new System.Drawing.Point(10, 208);
			this.adcHostAddress.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
			this.adcHostAddress.Name = "adcHostAddress";
			this.adcHostAddress.Size = new System.Drawing.Size(380, 104);
			this.adcHostAddress.State = "";
			this.adcHostAddress.TabIndex = 3;
			this.adcHostAddress.Title = "Mailing Address";
			this.adcHostAddress.Zip = "";
			// 
			// HostInfoPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.adcHostAddress);
			this.Controls.Add(this.groupBox2);
			this.Name = "HostInfoPanel";
			this.Size = new System.Drawing.Size(400, 317);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Member Variables
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox tbHostEmail;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbHostPhone;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbHostName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbHostFax;
		private System.Windows.Forms.Label label1;
		private AddressControl adcHostAddress;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.DateTimePicker dtpRsvpByDate;
		private System.Windows.Forms.Label label2;
		private DateTime eventDate = DateTime.MaxValue;
		#endregion
	}
}
