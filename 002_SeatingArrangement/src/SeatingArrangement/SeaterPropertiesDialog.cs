namespace SeatingArrangement
{
    /// <summary>
    /// The roster of a table: the parties seated there, any of which can be unseated.
    /// </summary>
    public class SeaterPropertiesDialog : PropertiesDialog
    {
        private SeaterPropertiesPanel seaterPropertiesPanel;

        public SeaterPropertiesDialog()
        {
            this.Text = "Table Roster";
            seaterPropertiesPanel = new SeaterPropertiesPanel();
            this.SetContentPanel(seaterPropertiesPanel);
        }

        public override void UpdateUserInterface(object state, bool isDefault)
        {
            base.UpdateUserInterface(state, isDefault);
            SeaterFloorObject table = state as SeaterFloorObject;
            if (table != null)
                this.Text = "Table Roster: " + table.Name;
        }
    }
}
