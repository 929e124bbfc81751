using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Carries the selection and its bounding rectangle, in floor units.
    /// </summary>
    public class SelectedFloorObjectsEventArgs : EventArgs
    {
        private SelectedFloorObjects selectedFloorObjects;
        private Rectangle boundingRectangle;

        public SelectedFloorObjectsEventArgs(SelectedFloorObjects selectedFloorObjects, Rectangle boundingRectangle)
        {
            this.selectedFloorObjects = selectedFloorObjects;
            this.boundingRectangle = boundingRectangle;
        }

        public SelectedFloorObjects SelectedFloorObjects
        {
            get { return selectedFloorObjects; }
        }

        public Rectangle BoundingRectangle
        {
            get { return boundingRectangle; }
        }
    }

    /// <summary>
    /// Position of the mouse on the floor, in floor units (inches or centimeters).
    /// </summary>
    public class FloorMouseMovedEventArgs : EventArgs
    {
        private Point position;

        public FloorMouseMovedEventArgs(Point position)
        {
            this.position = position;
        }

        public Point Position
        {
            get { return position; }
        }
    }

    /// <summary>
    /// ZoomLevelIndex is the entry of ZoomLevels nearest to ZoomLevel, which need not be one of
    /// the levels (zoom to fit, printing).
    /// </summary>
    public class ZoomLevelChangedEventArgs : EventArgs
    {
        private float zoomLevel;
        private int zoomLevelIndex;
        private float[] zoomLevels;

        public ZoomLevelChangedEventArgs(float zoomLevel, int zoomLevelIndex, float[] zoomLevels)
        {
            this.zoomLevel = zoomLevel;
            this.zoomLevelIndex = zoomLevelIndex;
            this.zoomLevels = zoomLevels;
        }

        public float ZoomLevel
        {
            get { return zoomLevel; }
        }

        public int ZoomLevelIndex
        {
            get { return zoomLevelIndex; }
        }

        public float[] ZoomLevels
        {
            get { return zoomLevels; }
        }
    }

    public class CommandHistoryChangedEventArgs : EventArgs
    {
        private bool undoEmpty;
        private bool redoEmpty;

        public CommandHistoryChangedEventArgs(bool undoEmpty, bool redoEmpty)
        {
            this.undoEmpty = undoEmpty;
            this.redoEmpty = redoEmpty;
        }

        public bool UndoEmpty
        {
            get { return undoEmpty; }
        }

        public bool RedoEmpty
        {
            get { return redoEmpty; }
        }
    }

    /// <summary>
    /// The tool is read from the button's Tag, which must hold a ToolBoxTools value.
    /// </summary>
    public class ToolBoxToolClickedEventArgs : EventArgs
    {
        private ToolStripButton toolStripButton;

        public ToolBoxToolClickedEventArgs(ToolStripButton toolStripButton)
        {
            this.toolStripButton = toolStripButton;
        }

        public ToolBoxTools Tool
        {
            get { return (ToolBoxTools)toolStripButton.Tag; }
        }

        public ToolStripItem ToolStripItem
        {
            get { return toolStripButton; }
        }
    }
}
