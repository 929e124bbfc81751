/*
 * Contracts for running a command selected by CommandType, exposing contact details, and panels
 * that load from and save to a state object.
 */
using System.Windows.Forms;

namespace SeatingArrangement
{
    public interface ICommand
    {
        void Execute(CommandType commandType, object state);
    }

    public interface IContactable
    {
        ContactInfo ContactInfo { get; }
    }

	public interface IEventPropertiesPanel
	{
		void UpdateUserInterface(object state, bool isDefault);
		void UpdateDataSource(object state);
		void Validate(object sender, ValidationEventArgs vea);
		string HelpMessage { get; }
	}
}
