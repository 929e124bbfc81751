using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Draws the tool strip without rounded edges and paints a checked button (the current mode
    /// or tool) with a filled, outlined background.
    /// </summary>
    public class ToolStripCustomRenderer : ToolStripProfessionalRenderer
    {
        public ToolStripCustomRenderer()
        {
            RoundedEdges = false;
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            if (button != null && button.Checked)
            {
                Rectangle r = new Rectangle(Point.Empty, e.Item.Size);
                e.Graphics.FillRectangle(SystemBrushes.GradientInactiveCaption, r);
                e.Graphics.DrawRectangle(SystemPens.Highlight, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
            else
                base.OnRenderButtonBackground(e);
        }
    }
}
