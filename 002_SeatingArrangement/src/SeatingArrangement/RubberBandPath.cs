using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Lasso drawn by the user to select floor plan items. The points are stored in unzoomed floor
    /// coordinates; the closed polygon through them selects the objects it encloses.
    /// </summary>
    public class RubberBandPath : RubberBand
    {
        private List<Point> points = new List<Point>();

        public RubberBandPath(FloorPlan floorPlan, Point startingPoint) : base(floorPlan, startingPoint)
        {
            type = RubberBandType.Path;
            points.Add(startingPoint);
        }

        /// <summary>
        /// Reversible lines invert pixels, so drawing the old lasso again erases it before the
        /// longer one is drawn.
        /// </summary>
        public override void ResizeTo(Point point)
        {
            Draw();
            points.Add(point);
            Draw();
        }

        /// <summary>
        /// Draws every segment and the closing segment back to the start, in screen coordinates.
        /// </summary>
        public override void Draw()
        {
            if (points.Count < 2)
                return;
            for (int i = 0; i < points.Count; i++)
            {
                Point p1 = toScreen(points[i]);
                Point p2 = toScreen(points[(i + 1) % points.Count]);
                ControlPaint.DrawReversibleLine(p1, p2, floorPlan.BackColor);
            }
        }

        public override Rectangle Bounds()
        {
            int left = points[0].X, right = points[0].X, top = points[0].Y, bottom = points[0].Y;
            foreach (Point p in points)
            {
                if (p.X < left) left = p.X;
                if (p.X > right) right = p.X;
                if (p.Y < top) top = p.Y;
                if (p.Y > bottom) bottom = p.Y;
            }
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// An object is selected when all four corners of its floor bounds lie inside the lasso.
        /// Objects that cannot be rubber-band selected are deselected, as with the rectangle.
        /// </summary>
        public override SelectedFloorObjects GetSelectedObjects()
        {
            FloorObjectCollection floorObjects = floorPlan.floorObjects;
            SelectedFloorObjects selectedFloorObjects = new SelectedFloorObjects(floorPlan);
            selectedFloorObjects.Updating = true;
            if (points.Count > 2)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddPolygon(points.ToArray());
                    for (int i = 0; i < floorObjects.Count; i++)
                    {
                        if (floorObjects[i].IsRubberbandSelectable)
                        {
                            Rectangle r = floorObjects[i].UnscaledBounds;
                            if (floorObjects[i].IsVisible && path.IsVisible(r.Left, r.Top) && path.IsVisible(r.Right, r.Top)
                                && path.IsVisible(r.Left, r.Bottom) && path.IsVisible(r.Right, r.Bottom))
                                selectedFloorObjects.Add(floorObjects[i]);
                        }
                        else
                        {
                            floorObjects[i].IsSelected = false;
                        }
                    }
                }
            }
            selectedFloorObjects.Updating = false;
            return selectedFloorObjects;
        }

        private Point toScreen(Point p)
        {
            return floorPlan.PointToScreen(floorPlan.Zoom(new Rectangle(p, Size.Empty)).Location);
        }
    }
}
