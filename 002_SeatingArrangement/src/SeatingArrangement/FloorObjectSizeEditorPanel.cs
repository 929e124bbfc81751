/*
 * Lets the user enter a floor object's width and length as two MeasureInputBox values in the given
 * FloorUnitType. The row is laid out on the panel or inside a filling group box. A change in
 * either box is forwarded as a single ValueChanged event on the panel. Value combines the two
 * boxes into a Size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class FloorObjectSizeEditorPanel : System.Windows.Forms.Panel
	{
		private MeasureInputBox miWidth;
		private MeasureInputBox miHeight;
        private FloorUnitType floorUnitType;

		public FloorObjectSizeEditorPanel(FloorUnitType floorUnitType, bool bGroupBox)
		{
            this.floorUnitType = floorUnitType;

			GroupBox gbxDimensions = new GroupBox();
			gbxDimensions.Dock = DockStyle.Fill;
			Label lblWidth, lblLength;

			int top = 6;
			if(bGroupBox)
				top = 12;

			this.Size = new Size(380, 26 + top);

			lblWidth = new Label();
			lblWidth.SetBounds(10, top, 40, 20);
			lblWidth.Text = "Width:";
			lblWidth.TextAlign = ContentAlignment.MiddleRight;

			lblLength = new Label();
			// The Length label is 50 wide from x=150, so its box also starts at x=204, matching
			// the Top box in the position panel.
			lblLength.SetBounds(150, top, 50, 20);
			lblLength.Text = "Length:";
			lblLength.TextAlign = ContentAlignment.MiddleRight;

            this.miWidth = new MeasureInputBox(floorUnitType);
			this.miWidth.Location = new Point(lblWidth.Left + lblWidth.Width + 4, top);

            this.miHeight = new MeasureInputBox(floorUnitType);
			this.miHeight.Location = new Point(lblLength.Left + lblLength.Width + 4, top);

			// Both handlers only call OnValueChanged, so subscribers cannot tell which dimension
			// changed and must read Value or the properties.
			this.miWidth.ValueChanged += new EventHandler(miWidth_ValueChanged);
			this.miHeight.ValueChanged += new EventHandler(miHeight_ValueChanged);

			Control pnlAdd = this;
			if(bGroupBox)
			{
				pnlAdd = gbxDimensions;
				this.Controls.Add(gbxDimensions);
			}

			pnlAdd.Controls.AddRange(new Control[] {lblWidth, 
											lblLength,
											miWidth,
											miHeight});
		}

		public FloorObjectSizeEditorPanel(FloorUnitType floorUnitType):this(floorUnitType, false)
		{}

		public FloorObjectSizeEditorPanel():this(FloorUnitType.American)
		{}
		
		/// <summary>
		/// The "Length" box backs this Height property.
		/// </summary>
		public int FloorObjectHeight
		{
			get { return this.miHeight.Value; }
			set { this.miHeight.Value = value; }
		}

		public int FloorObjectWidth
		{
			get { return this.miWidth.Value; }
			set { this.miWidth.Value = value; }
		}

		public Size Value
		{
			// Builds a new Size from the current box values on each read, as (width, length).
			get {return new Size(this.miWidth.Value, this.miHeight.Value);}
		}

		public event EventHandler ValueChanged;

		/// <summary>
		/// Raises ValueChanged with the panel as sender; nothing happens when there are no
		/// subscribers.
		/// </summary>
		public void OnValueChanged()
		{
			if(this.ValueChanged!=null)
				this.ValueChanged(this, EventArgs.Empty);
		}

		private void miWidth_ValueChanged(object sender, EventArgs e)
		{
			this.OnValueChanged();
		}

		private void miHeight_ValueChanged(object sender, EventArgs e)
		{
			this.OnValueChanged();
		}

	}
}
