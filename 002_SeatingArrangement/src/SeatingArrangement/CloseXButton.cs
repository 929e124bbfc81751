/*
 * Draws a small square close button: a control that fills itself with its back colour and then
 * draws a one-pixel black outline and two corner-to-corner diagonals that form an X. The
 * components container is created in the constructor and released in Dispose.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SeatingArrangement
{
    public class CloseXButton : Control
    {
        private IContainer components = null;

        public CloseXButton()
            : base()
        {
            this.InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            // The far edge is Width - 1 and Height - 1 because the last visible pixel of a
            // 20-pixel-wide control is column 19, so the outline and both diagonals end on the
            // border.
            Graphics g = pe.Graphics;
            Brush b = new SolidBrush(this.BackColor);
            g.FillRectangle(b, this.ClientRectangle);
            g.DrawRectangle(Pens.Black, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            g.DrawLine(Pens.Black, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            g.DrawLine(Pens.Black, this.ClientSize.Width - 1, 0, 0, this.ClientSize.Height - 1);

            // The brush is created on each paint, so it is disposed here once drawing is done.
            b.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
