/*
 * Inherits all paging and preview behaviour from ControlPrinter without changing it.
 */
using System.Windows.Forms;
using System.Drawing.Printing;

namespace SeatingArrangement
{
	public class FloorPlanPrinter : ControlPrinter
	{
		public FloorPlanPrinter()
		{
		}
	}
}
