using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace SeatingArrangement
{
    /// <summary>
    /// Paints a sample of a FloorObjectPattern: the hatch of the same number, black on white; None
    /// paints plain white.
    /// </summary>
    public class FloorObjectPatternEditor : UITypeEditor
    {
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value is FloorObjectPattern && (FloorObjectPattern)e.Value != FloorObjectPattern.None)
            {
                using (HatchBrush brush = new HatchBrush((HatchStyle)(FloorObjectPattern)e.Value, Color.Black, Color.White))
                    e.Graphics.FillRectangle(brush, e.Bounds);
            }
            else
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
        }
    }
}
