/*
 * Defines floor objects that sit on the background layer and draw no text label, plus a wall that
 * is one thick diagonal line across its bounding box. The wall's Direction picks which diagonal is
 * drawn, and dragging the bounds inside out on a single axis flips it. Painting strokes the line
 * with a pen scaled by Zoom. A widened copy of the same line is the path used for the highlight
 * and the focus outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class BackgroundFloorObject : FloorObject {
		public
		BackgroundFloorObject(int ID)
			: base(ID)
		{
			this.FloorPlan = floorPlan;
			IsRubberbandSelectable = false;
			Layer = FloorPlanLayer.Background;
		}

		protected override void
		OnDrawTextLabel(Graphics g) {}
	}

	public class WallFloorObject : BackgroundFloorObject {

		public
		WallFloorObject(int ID)
			: base(ID)
		{
			Type = FloorObjectType.Wall;

			Name = "Wall " + this.ID;
			isFlipable = true;
			Direction = Direction2D.DownRight;
		}

		private Point[]
		getLinePoints() {
			// Any direction other than the two handled leaves both points at (0,0), giving a
			// zero-length line.
			Point[] p = new Point[2];
			switch (Direction) {
				case Direction2D.DownRight:
					p[0] = Bounds.Location;
					p[1] = new Point(Bounds.Right, Bounds.Bottom);
					break;
				case Direction2D.UpRight:
					p[0] = new Point(Bounds.Left, Bounds.Bottom);
					p[1] = new Point(Bounds.Right, Bounds.Top);
					break;
			}
			return p;
		}

		public override void
		OnSizeChanged() {
			Console.WriteLine(
				"Wall Angle: {0}",
				FloorPlan.CalcAngle(
					new Point(Left, Top),
					new Point(Right, Bottom)
				)
			);
			base.OnSizeChanged();
		}

		protected override void
		OnUnscaledBoundsSet() {
			// A negative width or height means the drag crossed over the anchor, so the diagonal
			// switches to the other direction; crossing on both axes keeps the same diagonal.
			if ( Direction == Direction2D.DownRight ) {
				if ( (UnscaledBounds.Height < 0) != (UnscaledBounds.Width < 0) ) {
					Direction = Direction2D.UpRight;
					Console.WriteLine(
						"switched direction to {0}",
						Direction
						);
				}
			}
			else if ( Direction == Direction2D.UpRight ) {
				if ( (UnscaledBounds.Height < 0) != (UnscaledBounds.Width < 0) ) {
					Direction = Direction2D.DownRight;
					Console.WriteLine(
						"switched direction to {0}",
						Direction
						);
				}
			}
			base.OnUnscaledBoundsSet();
		}

		protected override GraphicsPath
		CreateGraphicsPath() {
			DestroyCachedPath();
			GraphicsPath path = new GraphicsPath();

			// The stroke is 6 units scaled by zoom but never narrower than 2. Widen turns the
			// centre line into the outline of that stroke and is skipped when both endpoints
			// coincide.
			float lineWidth = Zoom(6f);
			if ( lineWidth < 2 )
				lineWidth = 2;

			float offset = lineWidth/2;
			if ( offset < 1 )
				offset = 1;

			Pen pen = new Pen(Color.Black, lineWidth);
			Point[] p = getLinePoints();
			path.AddLine(p[0], p[1]);
			if ( p[0] != p[1] )
				path.Widen(pen);

			pen.Dispose();
			return path;
		}

		public override void
		OnPaint(Graphics g) {
			float lineWidth = Zoom(6f);
			// Painting allows a minimum width of 1 where the path allows 2, so at small zoom the
			// highlight outline can be wider than the drawn line.
			if ( lineWidth < 1 )
				lineWidth = 1;

			Pen pen = new Pen(ForeColor, lineWidth);
			Point[] p = getLinePoints();
			g.DrawLine(pen, p[0], p[1]);
			pen.Dispose();

			base.OnPaint(g);
		}

		protected override void
		OnDrawHilight(Graphics g) {
			g.DrawPath(Style.Hilighter, Path);
		}

		protected override void
		OnDrawFocusRectangle(Graphics g, Rectangle focusRect) {
			Pen pen = new Pen(Style.Hilighter.Color, 1f);
			g.DrawPath(pen, Path);
			pen.Dispose();
			base.OnDrawFocusRectangle(g, focusRect);
		}

		protected override void
		OnDrawSelectedHandles(Graphics g) {
			// Handles are painted only while this wall has focus and its handle set is marked
			// visible.
			if ( isFocused ) {
				if ( grabHandles != null && grabHandles.IsVisible )
					grabHandles.OnPaint(g);
			}
		}
	} // WallFloorObject
}
