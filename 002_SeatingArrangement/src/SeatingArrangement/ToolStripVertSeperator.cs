/*
 * A tool strip separator drawn as a black outlined rectangle whose height follows the strip it is
 * placed on.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class ToolStripVertSeperator : ToolStripSeparator
    {

        public ToolStripVertSeperator()
        {
            this.AutoSize = false;
            // AutoSize is off so this 2-pixel width holds; the 60 height is replaced once a parent
            // strip is set.
            this.Size = new Size(2, 60);
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.Padding = new Padding(2);
            this.Margin = new Padding(1, 1, 5, 2);
        }

        protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
        {
            base.OnParentChanged(oldParent, newParent);

            // Subtracting the vertical margin of 3 keeps it inside the strip; a 40-pixel strip
            // gives a height of 37.
            if (newParent != null) this.Height = newParent.Height - this.Margin.Vertical;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Black, this.ContentRectangle);
        }
    }
}
