/*
 * Floor objects that sit on the static layer, cannot be picked by rubber-band selection, and paint
 * a filled background unless transparent. The buffet subclass presets its type, colour, size and a
 * sequential name.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace SeatingArrangement
{
	public class StaticFloorObject : FloorObject
	{
		public StaticFloorObject(int ID) : base(ID)
		{
            IsRubberbandSelectable = false;
            Layer = FloorPlanLayer.Static;
		}
        public StaticFloorObject() : this(0) { }

        public override void OnPaint(Graphics g)
		{
			// The fill and optional outline are drawn before base.OnPaint, so whatever the base
			// paints lands on top of them.
			if (BackColor != Color.Transparent) g.FillRectangle(style.Brush, Bounds);
            if (isDrawBounds)
                g.DrawRectangle(Pens.Black, DrawableBounds);

			base.OnPaint (g);
		}
    }


    public class BuffetFloorObject : StaticFloorObject
    {
        /// <summary>
        /// One counter is shared by all buffet objects for the life of the process and goes up on
        /// every construction, so names run Buffet 1, Buffet 2, and so on.
        /// </summary>
        static int specificObjectNumber = 0;

        public BuffetFloorObject(int ID)
            : base(ID)
        {
            Type = FloorObjectType.BuffetTable;
            BackColor = Color.Purple;
            BrushPattern = FloorObjectPattern.None;

            specificObjectNumber++;
            Name = "Buffet " + specificObjectNumber;
            SetWorldSize(6, 2.5);
        }
    }
}
