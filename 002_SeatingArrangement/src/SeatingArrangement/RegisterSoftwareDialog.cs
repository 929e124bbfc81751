using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SeatingArrangement
{
	public class RegisterSoftwareDialog : PropertiesDialog {

		// gui
		RegisterSoftwarePanel	contentPanel;

		private System.ComponentModel.IContainer components = null;

		///<summary>
		/// Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public
		RegisterSoftwareDialog() {
			InitializeComponent();
			this.Text = "Register Software";
			contentPanel = new RegisterSoftwarePanel();
			// The registration fields come from RegisterSoftwarePanel; this dialog only sets the
			// title and hosts that panel.
			SetContentPanel(contentPanel);
		}
	} // RegisterSoftwareDialog
}
