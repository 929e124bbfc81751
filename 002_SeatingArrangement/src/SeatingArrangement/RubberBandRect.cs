using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
	/// <summary>
	/// Dashed rectangle drawn by the user to select floor plan items. rect is stored in unzoomed
	/// floor coordinates.
	/// </summary>
	public class RubberBandRect : RubberBand
	{
		public RubberBandRect(FloorPlan floorPlan, Point startingPoint) : base(floorPlan, startingPoint)
		{
			type = RubberBandType.Rect;
		}

		/// <summary>
		/// DrawReversibleFrame inverts pixels, so drawing the old frame a second time erases it
		/// before the new one is drawn. Skipping the first Draw would leave trails.
		/// </summary>
		public override void ResizeTo(Point point)
		{
			Draw();
			// Width and height may go negative when dragging up or left of the start point. Bounds
			// normalizes them.
			rect.Width = point.X - rect.Left;
			rect.Height = point.Y - rect.Top;
			Draw();
		}	

		public override void Draw()
		{
			// Zoom maps the floor rectangle to control coordinates. The frame is drawn in screen
			// coordinates, so both conversions are needed.
			Rectangle r = floorPlan.RectangleToScreen(floorPlan.Zoom(rect));
			ControlPaint.DrawReversibleFrame(r, floorPlan.BackColor, FrameStyle.Dashed);
		}
		
		/// <summary>
		/// With start (50,50) dragged to (20,30), rect is X=50 Y=50 W=-30 H=-20, and this returns
		/// LTRB (20,30,50,50).
		/// </summary>
		public override Rectangle Bounds()
		{
			// Rubberband may be sized from any direction: n, ne, e, se, s, sw, w or nw
			// normalize if Right is less than Left or if Bottom is less than Top.
			if(rect.Left > rect.Right || rect.Top > rect.Bottom)  // Normalize.
			{
				int left = Math.Min(rect.Left, rect.Right);
				int right = Math.Max(rect.Left, rect.Right);
				int top = Math.Min(rect.Top, rect.Bottom);
				int bottom = Math.Max(rect.Top, rect.Bottom);
				return Rectangle.FromLTRB(left, top, right, bottom);
			}
			else
				return rect;  // Normalized already.
		}

		/// <summary>
		/// Updating stays true while the loop adds objects and is cleared once at the end. Objects
		/// that cannot be rubber-band selected are always deselected, even outside the rectangle.
		/// </summary>
		public override SelectedFloorObjects GetSelectedObjects()
		{
			Rectangle r = Bounds();
			FloorObjectCollection floorObjects = floorPlan.floorObjects;
			SelectedFloorObjects selectedFloorObjects = new SelectedFloorObjects(floorPlan);
			selectedFloorObjects.Updating = true;
			for(int i = 0; i < floorObjects.Count; i++)
			{
				if(floorObjects[i].IsRubberbandSelectable)
				{
					if(floorObjects[i].HitTest(r))
						selectedFloorObjects.Add(floorObjects[i]);
				}
				else
				{
					floorObjects[i].IsSelected = false;
				}
			}
			selectedFloorObjects.Updating = false;
			return selectedFloorObjects;
		}
	}
}
