/*
 * Base for a selection shape dragged across a FloorPlan. The constructor captures the mouse and
 * clips the cursor, subclasses resize, draw and report bounds and selected objects, and End
 * releases both.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement {
	public abstract class RubberBand 
	{
		#region Protected Properties
		protected FloorPlan floorPlan;
		protected RubberBandType type;
		#endregion

		public RubberBand(FloorPlan floorPlan, Point startingPoint) 
		{
			this.floorPlan = floorPlan;
			rect = new Rectangle(startingPoint.X, startingPoint.Y, 0, 0);
			floorPlan.Capture = true;
			floorPlan.SetCursorClip();
		}

		public abstract void ResizeTo(Point point);

		public abstract void Draw();

		public void End() 
		{
			floorPlan.Capture = false;
			Cursor.Clip = Rectangle.Empty;
			Draw();
			rect = Bounds();
			// The repaint area grows by 2 pixels on each side so the band's outline is included.
			// Bounds of 10,10,50x30 repaint 8,8,54x34.
			rect.Inflate(2,2);
			floorPlan.Invalidate(rect);
			rect = Rectangle.Empty;
		}

		public abstract Rectangle Bounds();
		public abstract SelectedFloorObjects GetSelectedObjects();
		protected Rectangle rect = Rectangle.Empty;

		public RubberBandType RubberBandType { get { return type; } }
	}
}
