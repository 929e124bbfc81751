/*
 * Builds bar floor objects: dark orange, unpatterned static items named "Bar n", where n counts
 * every bar constructed so far in the process.
 */
namespace SeatingArrangement
{
    using System.Drawing;

	public class BarFloorObject : StaticFloorObject
	{
        private static int specificObjectNumber = 0;

        public BarFloorObject( int ID )
            : base( ID )
		{
            this.Type = FloorObjectType.Bar;
            this.BackColor = Color.DarkOrange;
			this.BrushPattern = FloorObjectPattern.None;
            specificObjectNumber++;
            this.Name = "Bar " + specificObjectNumber;
		}
	}
}
