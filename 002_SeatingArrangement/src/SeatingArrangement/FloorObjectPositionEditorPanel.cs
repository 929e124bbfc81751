/*
 * Shows a one-row editor for a floor object's left and top positions, each typed into a
 * MeasureInputBox built for the given FloorUnitType, plus a "Locked" check box. The row sits
 * either directly on the panel or inside a group box that fills it. The properties read and write
 * the input boxes and check box directly. Unlike the size editor, it raises no change event of its
 * own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class FloorObjectPositionEditorPanel : System.Windows.Forms.Panel
	{
		private MeasureInputBox miLeft;
		private MeasureInputBox miTop;
        private FloorUnitType floorUnitType;
        private System.Windows.Forms.CheckBox ckLocked;

		public FloorObjectPositionEditorPanel(FloorUnitType floorUnitType, bool bGroupBox)
		{
            this.floorUnitType = floorUnitType;
			GroupBox gbxDimensions = new GroupBox();
			gbxDimensions.Dock = DockStyle.Fill;
			gbxDimensions.BackColor = Color.Blue;
			Label lblLeft, lblTop;

			// Rows start at y=6, or at y=12 inside the group box to leave room below its top edge;
			// the panel height then becomes 26+top, for example 38 with a group box.
			int top = 6;
			if(bGroupBox)
				top = 12;

			this.Size = new Size(380, 26 + top);

			lblLeft = new Label();
			lblLeft.SetBounds(10, top, 40, 20);
			lblLeft.Text = "Left:";
			lblLeft.TextAlign = ContentAlignment.MiddleRight;

			lblTop = new Label();
			lblTop.SetBounds(160, top, 40, 20);
			lblTop.Text = "Top:";
			lblTop.TextAlign = ContentAlignment.MiddleRight;

            this.miLeft = new MeasureInputBox(floorUnitType);
			// Each input box starts 4 pixels right of its label: 10+40+4 gives x=54 here, and
			// 160+40+4 gives x=204 for Top.
			this.miLeft.Location = new Point(lblLeft.Left + lblLeft.Width + 4, top);

            this.miTop = new MeasureInputBox(floorUnitType);
			this.miTop.Location = new Point(lblTop.Left + lblTop.Width + 4, top);

            this.ckLocked = new CheckBox();
            // The check box is placed 24 pixels past the Top box's right edge, so it moves if that
            // box's width changes.
            this.ckLocked.SetBounds(miTop.Right + 24, top, 60, 20);
            this.ckLocked.Text = "Locked";
			// The group box is always created but is only attached and used as the parent when
			// bGroupBox is true.
			Control pnlAdd = this;
			if(bGroupBox)
			{
				pnlAdd = gbxDimensions;
				this.Controls.Add(gbxDimensions);
			}

			pnlAdd.Controls.AddRange(new Control[] {lblLeft, 
											lblTop,
											miLeft,
											miTop,
                                            this.ckLocked
                                       });
		}

		public FloorObjectPositionEditorPanel(FloorUnitType floorUnitType):this(floorUnitType, false)
		{}

		public FloorObjectPositionEditorPanel():this(FloorUnitType.American)
		{}
		
		public int FloorObjectLeft
		{
			get {return this.miLeft.Value;}
			set {this.miLeft.Value = value;}
		}

		public int FloorObjectTop
		{
			get {return this.miTop.Value;}
			set {this.miTop.Value = value;}
		}

        /// <summary>
        /// Exposes a CheckState rather than a bool, so callers can also read or set the
        /// indeterminate state.
        /// </summary>
        public System.Windows.Forms.CheckState FloorObjectLocked
        {
            get { return this.ckLocked.CheckState; }
            set { this.ckLocked.CheckState = value; }
        }
	}
}
