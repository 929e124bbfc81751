using System.Windows.Forms;
using System.Drawing.Printing;

namespace GalteTor
{
	public class FloorPlanPrinter : ControlPrinter
	{
		public FloorPlanPrinter()
		{
		}
	}
}
