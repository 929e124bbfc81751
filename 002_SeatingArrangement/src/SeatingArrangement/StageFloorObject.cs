/*
 * A stage floor object drawn in yellow with a diagonal-cross pattern, sized 24 by 16 world units.
 * It is named from a counter shared by all stages.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;


namespace SeatingArrangement
{
    public class StageFloorObject : StaticFloorObject
    {
        public StageFloorObject(int ID)
            : base(ID)
        {
            Type = FloorObjectType.Stage;
            BackColor = Color.Yellow;
            BrushPattern = FloorObjectPattern.DiagonalCross;
            // The counter is static and never reset here, so successive stages are named "Stage
            // 1", "Stage 2" and so on.
            specificObjectNumber++;
            Name = "Stage " + specificObjectNumber;
            SetWorldSize(24, 16);
        }
        private static int specificObjectNumber = 0;
    }
}
