/*
 * Drives one mouse-drag resize of a floor object: the constructor records the object's starting
 * bounds and captures the mouse on its floor plan, ResizeTo is called for each new pointer
 * position, and End finishes the drag. Each ResizeTo applies the movement since the last accepted
 * point through the active grab handle, writes the result back as unscaled bounds and repaints the
 * affected area. When a drag pulls a side past the opposite one, the handle is swapped for its
 * mirror so the drag carries on from the other side. End makes the bounds positive again, records
 * old and new bounds as a command and releases the mouse.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SeatingArrangement
{
    public class FloorObjectResizer
    {
        private FloorPlan floorPlan;

        private FloorObject floorObject;
        private Point location;
        private Point startingPoint;
        /// <summary>
        /// Scaled rectangle that the grab handle resizes on each step; it can hold a negative width
        /// or height for an instant.
        /// </summary>
        private Rectangle currentRect;
        private Rectangle origBounds;
        private Rectangle origBoundsUnscaled;
        /// <summary>
        /// Running union of every rectangle drawn during the drag, used as the repaint area so
        /// earlier outlines are erased.
        /// </summary>
        private Rectangle maxSize;
        /// <summary>
        /// Active handle; it can be replaced by its mirror in handleFlip, and null makes ResizeTo
        /// and End do nothing.
        /// </summary>
        private GrabHandle grabHandle;

        public FloorObjectResizer(FloorObject floorObject, GrabHandle grabHandle, Point location)
        {
            this.floorPlan = floorObject.FloorPlan;
            this.floorObject = floorObject;
            this.location = location;
            this.startingPoint = location;
            this.currentRect = floorObject.Bounds;
            this.origBounds = floorObject.Bounds;
            this.origBoundsUnscaled = floorObject.UnscaledBounds;
            this.maxSize = origBounds;
            this.grabHandle = grabHandle;

            this.floorPlan.Capture = true;
            this.floorPlan.SetCursorClip();
        }

        #region Methods

        public void ResizeTo(Point p)
        {
            if (grabHandle == null) return;

            // The delta is measured from the last accepted point, not the drag start: from (10,10)
            // to (13,8) it is (3,-2).
            Size delta = new Size(p.X - location.X, p.Y - location.Y);
            Rectangle resizedRect = grabHandle.ResizeTo(currentRect, delta);

            // don't allow resizing to flat-lines
            if (!floorObject.IsFlipable && (resizedRect.Width <= 1 || resizedRect.Height <= 1)) return;

            currentRect = resizedRect;
            // The zoomed rectangle is converted back to unscaled coordinates before it is stored
            // on the object.
            Rectangle unscaledRect = floorObject.ZoomInvert(resizedRect);
            floorObject.UnscaledBounds = unscaledRect;

            maxSize = Rectangle.Union(maxSize, resizedRect);
            // The repaint area is widened by the object's border and the system frame border so
            // the edges are repainted as well.
            maxSize.Inflate(FloorObject.BorderSize + SystemInformation.FrameBorderSize);
            floorPlan.Invalidate(maxSize);
            location = p;
            // Checked after location is updated, so the next step starts from this point with the
            // swapped handle.
            if (currentRect.Width < 0 || currentRect.Height < 0)
                handleFlip();
        }

        private void handleFlip()
        {
            // A negative height swaps a handle for its north/south mirror (S and N, SE and NE, SW
            // and NW). If the width is also negative, the next block swaps again, so SE becomes NE
            // and then NW. Handles not listed here keep their value.
            if (currentRect.Height < 0)
            {
                currentRect = floorObject.Bounds;

                if (grabHandle is GrabHandle.GrabHandleS)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleN");
                else if (grabHandle is GrabHandle.GrabHandleN)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleS");
                else if (grabHandle is GrabHandle.GrabHandleSE)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleNE");
                else if (grabHandle is GrabHandle.GrabHandleNE)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleSE");
                else if (grabHandle is GrabHandle.GrabHandleSW)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleNW");
                else if (grabHandle is GrabHandle.GrabHandleNW)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleSW");
            }
            if (currentRect.Width < 0)
            {
                // A negative width swaps a handle for its east/west mirror (E and W, SE and SW, NE
                // and NW).
                currentRect = floorObject.Bounds;

                if (grabHandle is GrabHandle.GrabHandleE)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleW");
                else if (grabHandle is GrabHandle.GrabHandleW)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleE");
                else if (grabHandle is GrabHandle.GrabHandleSE)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleSW");
                else if (grabHandle is GrabHandle.GrabHandleNE)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleNW");
                else if (grabHandle is GrabHandle.GrabHandleSW)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleSE");
                else if (grabHandle is GrabHandle.GrabHandleNW)
                    grabHandle = floorObject.GrabHandles.GetGrabHandle("GrabHandleNE");
            }
        }

        public void End()
        {
            if (grabHandle == null) return;
            Rectangle unscaledRect = floorObject.UnscaledBounds;
            // Swaps reversed edges so the stored rectangle has positive size. For example, left 50
            // and right 30 (width -20) become left 30 and right 50, giving width 20.
            if (unscaledRect.Width < 0 || unscaledRect.Height < 0)
            {
                int top = unscaledRect.Top, bottom = unscaledRect.Bottom, left = unscaledRect.Left, right = unscaledRect.Right;
                if (top > bottom)
                {
                    top = bottom;
                    bottom = unscaledRect.Top;
                }

                if (left > right)
                {
                    left = right;
                    right = unscaledRect.Left;
                }
                unscaledRect = new Rectangle(left, top, right - left, bottom - top);
                floorObject.UnscaledBounds = unscaledRect;
            }

            // Records the final and original unscaled bounds as one bounds command in the floor
            // plan's history.
            ConcreteCommand cc = new ConcreteCommand(floorObject, CommandType.FloorObjectBounds, floorObject.UnscaledBounds, this.origBoundsUnscaled);
            floorPlan.CommandHistory.Add(cc);
            // Clearing the cursor clip and the capture undoes what the constructor set up, so End
            // must follow every drag.
            Cursor.Clip = Rectangle.Empty;
            floorPlan.Capture = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting this changes the object later calls act on, but the floor plan and the saved
        /// bounds stay those from the constructor.
        /// </summary>
        public FloorObject FloorObject
        {
            get { return floorObject; }
            set { floorObject = value; }
        }

        #endregion
    }
}
