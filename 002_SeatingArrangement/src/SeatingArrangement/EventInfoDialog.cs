/*
 * Sets up a properties dialog that shows an EventInfoPanel as its content, widens the window and
 * routes the dialog's validation to that panel's Validate method.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class EventInfoDialog : PropertiesDialog
	{
		private System.ComponentModel.IContainer components;

		private EventInfoPanel eventInfoPanel1;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// helpPanel
			// 
			this.helpPanel.Size = new System.Drawing.Size(225, 334);
			// 
			// EventInfoDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.ClientSize = new System.Drawing.Size(632, 344);
			this.MinimumSize = new System.Drawing.Size(599, 376);
			this.Name = "EventInfoDialog";
			this.ResumeLayout(false);
		}

		public EventInfoDialog()
		{
			components = null;
			
			InitializeComponent();

			this.Text = "Event Info";

			eventInfoPanel1 = new EventInfoPanel();
			this.SetContentPanel( eventInfoPanel1 );
			// This runs after InitializeComponent, so the ClientSize set there cannot overwrite
			// these extra 40 pixels.
			this.Width += 40;
			
			this.ValidationMethod = new ValidationDelegate( eventInfoPanel1.Validate );
		}
	}
}
