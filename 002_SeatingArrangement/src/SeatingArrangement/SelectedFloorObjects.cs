using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace SeatingArrangement
{
    /// <summary>
    /// The selected floor objects with their cached bounds, in zoomed (control) coordinates. While
    /// Updating is true, Add only collects; setting it back to false recalculates the bounds.
    /// Removing an item does not deselect the object.
    /// </summary>
    public class SelectedFloorObjects : IEnumerable<FloorObject>, ICommand, ICloneable
    {
        private FloorPlan floorPlan;
        private List<FloorObject> list = new List<FloorObject>();
        private bool updating = false;
        private Rectangle boundingRectangle = Rectangle.Empty;
        private Rectangle invalidRectangle = Rectangle.Empty;
        /// <summary>
        /// Zoom level at the time of Clone, so a recorded move is undone by the same floor
        /// distance after the zoom has changed.
        /// </summary>
        private float zoomLevel = 1f;

        public SelectedFloorObjects()
        {
        }

        public SelectedFloorObjects(FloorPlan floorPlan)
        {
            this.floorPlan = floorPlan;
            if (floorPlan != null)
                zoomLevel = floorPlan.ZoomLevel;
        }

        public bool Updating
        {
            get { return updating; }
            set
            {
                updating = value;
                if (!updating)
                    update();
            }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public FloorObject this[int index]
        {
            get { return list[index]; }
        }

        public void Add(FloorObject fo)
        {
            list.Add(fo);
            fo.IsSelected = true;
            if (!updating)
                update();
        }

        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
            if (!updating)
                update();
        }

        public void Remove(FloorObject fo)
        {
            list.Remove(fo);
            if (!updating)
                update();
        }

        public bool Contains(FloorObject fo)
        {
            return list.Contains(fo);
        }

        public void Clear()
        {
            list.Clear();
            if (!updating)
                update();
        }

        public int BoundsLeft
        {
            get { return boundingRectangle.Left; }
        }

        public int BoundsRight
        {
            get { return boundingRectangle.Right; }
        }

        public int BoundsTop
        {
            get { return boundingRectangle.Top; }
        }

        public int BoundsBottom
        {
            get { return boundingRectangle.Bottom; }
        }

        public Rectangle BoundingRectangle
        {
            get { return boundingRectangle; }
        }

        /// <summary>
        /// The cached bounds grown by what the objects draw outside them (handles, labels), as of
        /// the last CalcBounds.
        /// </summary>
        public Rectangle InvalidRectangle
        {
            get { return invalidRectangle; }
        }

        public Rectangle CalcBounds()
        {
            boundingRectangle = Rectangle.Empty;
            invalidRectangle = Rectangle.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    boundingRectangle = list[i].Bounds;
                    invalidRectangle = list[i].InvalidRectangle;
                }
                else
                {
                    boundingRectangle = Rectangle.Union(boundingRectangle, list[i].Bounds);
                    invalidRectangle = Rectangle.Union(invalidRectangle, list[i].InvalidRectangle);
                }
            }
            return boundingRectangle;
        }

        private void update()
        {
            CalcBounds();
        }

        public object Clone()
        {
            SelectedFloorObjects sfos = new SelectedFloorObjects(floorPlan);
            sfos.list.AddRange(list);
            sfos.CalcBounds();
            return sfos;
        }

        /// <summary>
        /// FloorObjectLocation moves every member by the Size offset, given in control pixels at
        /// the zoom level the selection was cloned at.
        /// </summary>
        public void Execute(CommandType commandType, object state)
        {
            switch (commandType)
            {
                case CommandType.FloorObjectLocation:
                    Size offset = (Size)state;
                    Size unscaledOffset = new Size((int)Math.Round(offset.Width / zoomLevel), (int)Math.Round(offset.Height / zoomLevel));
                    foreach (FloorObject fo in list)
                    {
                        Rectangle r = fo.UnscaledBounds;
                        r.Offset(unscaledOffset.Width, unscaledOffset.Height);
                        fo.UnscaledBounds = r;
                    }
                    CalcBounds();
                    break;
            }
        }

        public IEnumerator<FloorObject> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
