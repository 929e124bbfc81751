/*
 * Wraps an AddTablesPanel in the PropertiesDialog frame with a title and help text. Callers show
 * the dialog, then read the chosen table count and table shape through pass-through properties
 * that query the panel directly.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class AddTablesDialog : PropertiesDialog
	{
        AddTablesPanel panel;
		private System.ComponentModel.IContainer components = null;

		public AddTablesDialog(): base()
		{
			InitializeComponent();

            // The panel has to exist before SetContentPanel is called, because that call hands it
            // to the base dialog for display.
            panel = new AddTablesPanel();

            SetContentPanel(panel);

			this.Text = "Add Tables";

			HelpText = 
@"Select the type of table that you want to add, and how many of them you require.

Based on the number of guests your tables will seat, the program will calculate how many seats you will be adding.

The number of RSVP'd guests and the number of seats currently on the floor plan are also shown to help you decide how many tables you need to add.";
		}

        /// <summary>
        /// This reads the panel's current state on each access rather than a value saved when the
        /// dialog closed.
        /// </summary>
        public int NumberOfTables { get { return panel.NumberOfTables; } }

        public FloorObjectShape TableType { get { return panel.TableShape; } }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
        #endregion
    }
}
