using System;
using System.ComponentModel;

namespace SeatingArrangement {
	/// <summary>
	/// Summary description for PrintMailingLabelsDialog.
	/// </summary>
	public class PrintMailingLabelsDialog : SeatingArrangement.PropertiesDialog {
        PrintMailingLablesPanel panel;
        
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PrintMailingLabelsDialog() {
			InitializeComponent();
			// SelectedOption forwards to this panel, so the dialog's answer is whatever the panel
			// currently holds.
			panel = new PrintMailingLablesPanel();
			this.SetContentPanel(panel);
			// Provide Help
			this.HelpText = "Please specify whether you would like to print the Mailing Labels only, the Return Address Labels, or both.\r\n\r\nThe labels printout is optimized for 3 x 10 labels on a 8.5 by 11 inch page.  We recommend using Avery Labels style 5160, 5260, 8160 or 8260.";
			this.Text = "Print Mailing Labels";
		}

        public PrintMailingLabelsOptions SelectedOption {
            get {
                return panel.SelectedOption;
            }
        }
	} // end class PrintMailingLabelsDialog

	/// <summary>
	/// Carries a collapse state fixed at construction; IsExpanded is always its negation, so
	/// handlers may test either one.
	/// </summary>
	public class CollapseChangeEventArgs : EventArgs {

        #region constructors
        public CollapseChangeEventArgs(bool isCollapsed)
            : base()
        {
            this.isCollapsed = isCollapsed;
        }
        #endregion

		/// <summary>
		/// Set only by the constructor, so this false initializer is always overwritten.
		/// </summary>
		private Boolean isCollapsed = false;

        public Boolean IsCollapsed {
            get {
                return this.isCollapsed;
            }
        }

        public Boolean IsExpanded {
            get {
                return (!this.isCollapsed);
            }
        }

    } // end class CollapseChangeEventArgs
} // end namespace SeatingArrangement
