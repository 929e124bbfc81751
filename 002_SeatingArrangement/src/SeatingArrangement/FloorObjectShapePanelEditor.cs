using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Picks the shape of a floor object, Rectangle or Round, and raises ShapeChanged on a change.
    /// </summary>
    public class FloorObjectShapePanelEditor : Panel
    {
        private RadioButton rbRectangle;
        private RadioButton rbRound;
        private FloorObjectShape shape;

        public event EventHandler ShapeChanged;

        public FloorObjectShapePanelEditor(FloorObjectShape shape)
        {
            this.shape = shape;

            GroupBox gbxShape = new GroupBox();
            gbxShape.Text = "Shape";
            gbxShape.Dock = DockStyle.Fill;

            rbRectangle = new RadioButton();
            rbRectangle.Text = "Rectangle";
            rbRectangle.SetBounds(54, 14, 90, 20);
            rbRectangle.Checked = shape == FloorObjectShape.Rectangle;

            rbRound = new RadioButton();
            rbRound.Text = "Round";
            rbRound.SetBounds(204, 14, 90, 20);
            rbRound.Checked = shape == FloorObjectShape.Round;

            // Both buttons are wired after their initial state is set, so construction raises no
            // ShapeChanged.
            rbRectangle.CheckedChanged += new EventHandler(rb_CheckedChanged);
            rbRound.CheckedChanged += new EventHandler(rb_CheckedChanged);

            gbxShape.Controls.AddRange(new Control[] { rbRectangle, rbRound });
            this.Controls.Add(gbxShape);
            this.Size = new Size(380, 40);
        }

        public FloorObjectShape Shape
        {
            get { return shape; }
            set
            {
                // Checking the other button raises ShapeChanged; the current one raises nothing.
                rbRectangle.Checked = value == FloorObjectShape.Rectangle;
                rbRound.Checked = value == FloorObjectShape.Round;
                shape = value;
            }
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the old button also raises CheckedChanged; only the newly checked one
            // counts.
            RadioButton rb = sender as RadioButton;
            if (!rb.Checked)
                return;
            shape = rb == rbRound ? FloorObjectShape.Round : FloorObjectShape.Rectangle;
            if (ShapeChanged != null)
                ShapeChanged(this, EventArgs.Empty);
        }
    }
}
