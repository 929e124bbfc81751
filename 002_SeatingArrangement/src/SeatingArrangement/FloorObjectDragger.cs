/*
 * FloorObjectDragger moves the current selection across a floor plan during one mouse drag. The
 * constructor captures the mouse and clips the cursor. DragTo is then called repeatedly and shifts
 * every unanchored selected object, keeping the selection's bounds inside the plan and repainting
 * the old and new areas. End records the net move as one undoable command, then releases the clip
 * and capture. Calls must come in the order constructor, DragTo, End.
 */
using System.Drawing;

namespace SeatingArrangement
{
	public class FloorObjectDragger
	{
		private FloorPlan floorPlan;
		private SelectedFloorObjects selectedFloorObjects;
		/// <summary>
		/// Last pointer position that produced movement; each DragTo measures its offset from here.
		/// </summary>
		private Point location;
		private Point startingPoint;
		private FloorObject trackedObject;

		public FloorObjectDragger (FloorPlan floorPlan, SelectedFloorObjects selectedFloorObjects, Point location)
		{
			this.floorPlan = floorPlan;
			this.selectedFloorObjects = selectedFloorObjects;
			this.location = location;
			// Only the first unanchored selected object's start is stored, since anchored ones do
			// not move; End compares against it to get the whole drag offset.
			this.trackedObject = selectedFloorObjects[0];
			// If every selected object is anchored, item 0 stays tracked; it never moves, so End
			// records no command.
			for(int i=0; i<selectedFloorObjects.Count;++i)
				if(!selectedFloorObjects[i].IsAnchored)
				{
					this.trackedObject = selectedFloorObjects[i];
					break;
				}
			this.startingPoint = trackedObject.Location;

			floorPlan.Capture = true;
			floorPlan.SetCursorClip();
		}

		public void DragTo(Size size)
		{
			// The size is taken as an offset from the last recorded pointer position, not from the
			// drag start.
			this.DragTo(new Point(size.Width+this.location.X, size.Height+this.location.Y));
		}

		public void DragTo(Point point)
		{
			int offX = point.X - location.X;
			int offY = point.Y - location.Y;

			// Each axis is clamped so the selection stays on the plan: with BoundsLeft 10, an
			// offset of -20 becomes -10.
			if(selectedFloorObjects.BoundsLeft+offX<0)
				offX = -selectedFloorObjects.BoundsLeft;

			if(selectedFloorObjects.BoundsRight+offX>floorPlan.Width)
				offX = floorPlan.Width-selectedFloorObjects.BoundsRight;

			if(selectedFloorObjects.BoundsTop+offY<0)
				offY = -selectedFloorObjects.BoundsTop;

			if(selectedFloorObjects.BoundsBottom+offY>floorPlan.Height)
				offY = floorPlan.Height-selectedFloorObjects.BoundsBottom;

			Size size = new Size(offX, offY);			
			// Returning here leaves location unchanged, so a blocked move is measured again from
			// the same point next time.
			if(size.IsEmpty)
				return;

			for(int i=0; i<selectedFloorObjects.Count;++i)
				if(!selectedFloorObjects[i].IsAnchored)
					selectedFloorObjects[i].Location += size;

			// The old rectangle is read before CalcBounds so the union covers both old and new
			// positions.
			Rectangle rect = selectedFloorObjects.InvalidRectangle;
			selectedFloorObjects.CalcBounds();
			rect = Rectangle.Union(rect, selectedFloorObjects.InvalidRectangle);

			location = point;

			// The margin covers object borders and frame borders, scaled when zoomed in so thick
			// borders are repainted too.
			Size s = FloorObject.BorderSize+System.Windows.Forms.SystemInformation.FrameBorderSize;
			if(floorPlan.ZoomLevel>1.0f)
				s = floorPlan.Zoom(s);

			rect.Inflate(s);
			floorPlan.Invalidate(rect);
		}

		public void End()
		{
			Point endingPoint = trackedObject.Location;
			if(endingPoint != startingPoint)
			{
				Size size = new Size(endingPoint.X-startingPoint.X, endingPoint.Y-startingPoint.Y);

				SelectedFloorObjects sfos = (SelectedFloorObjects)selectedFloorObjects.Clone();

				for(int i=0; i<sfos.Count; ++i)
					if(sfos[i].IsAnchored)
						sfos.RemoveAt(i--);

				ConcreteCommand command = new ConcreteCommand(sfos, CommandType.FloorObjectLocation, size);
				floorPlan.CommandHistory.Add(command);
			}

			System.Windows.Forms.Cursor.Clip = Rectangle.Empty;
			floorPlan.Capture = false;
		}
	}
}
