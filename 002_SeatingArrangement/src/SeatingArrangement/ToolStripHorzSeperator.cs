/*
 * Draws a thin horizontal separator line for a tool strip. It switches off auto-sizing, sizes
 * itself to the width of the strip it joins, and draws its content rectangle as a black outline.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SeatingArrangement
{
    public class ToolStripHorzSeperator : ToolStripSeparator
    {
        public ToolStripHorzSeperator()
            : base()
        {
            this.AutoSize = false;
            this.Size = new Size(72, 2);
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.Padding = new Padding(2);
            this.Margin = new Padding(1, 1, 5, 2);
            // The Size set above gives a starting width, and this then reduces the height to one
            // pixel.
            this.Height = 1;
        }

        protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
        {
            base.OnParentChanged(oldParent, newParent);
            // The width is the parent's width minus the left and right margins (1 + 5): a
            // 100-pixel strip gives 94.
            if (newParent != null)
                this.Width = newParent.Width - this.Margin.Horizontal;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Black, this.ContentRectangle);
        }
    }
}
