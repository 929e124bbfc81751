/*
 * A WinForms panel for editing a floor object style (shape, size, pattern, colors and font) with a
 * live preview. The constructor builds the child editors, wires their change events, then assigns
 * Style, which stores a clone of the given style and loads its values into the editors. Each
 * change handler writes one value back into that stored style, and the visual ones invalidate the
 * sample box so its Paint handler redraws from the style. Callers read Style to get the edited
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace SeatingArrangement
{
    public class FloorObjectStyleEditorPanel : Panel
    {
        /// <summary>
        /// The object all change handlers write to and pbSample_Paint reads from; it is set only
        /// through the Style setter.
        /// </summary>
        private FloorObjectStyle style;
        private GenericValueEditor veBackColor;
        private GenericValueEditor vePattColor;
        private GenericValueEditor veForeColor;
        private GenericValueEditor veLabelColor;
        private GenericValueEditor veFloorObjectPattern;
        private GenericValueEditor veFont;
        private PictureBox pbSample;

        private FloorObjectSizeEditorPanel pnlSize;
        private FloorObjectShapePanelEditor pnlShape;        
       
        public FloorObjectStyleEditorPanel(FloorObjectStyle style)
        {
            pnlShape = new FloorObjectShapePanelEditor(style.Shape);
            pnlShape.Location = new Point(0, 6);            
            pnlShape.ShapeChanged += new EventHandler(pnlShape_ShapeChanged);          

            // The size editor is filled here and again by the Style setter, so both paths leave it
            // showing the style's floor size.
            pnlSize = new FloorObjectSizeEditorPanel(style.FloorUnitType, true);
            pnlSize.FloorObjectHeight = style.FloorSize.Height;
            pnlSize.FloorObjectWidth = style.FloorSize.Width;
            // Child panels stack downward with a 2-pixel gap, each placed from the previous one's
            // Bottom.
            pnlSize.Location = new Point(0, pnlShape.Bottom + 2);
            pnlSize.ValueChanged += new EventHandler(pnlSize_ValueChanged);

            GroupBox gbPropertySettings = new GroupBox();
            gbPropertySettings.SetBounds(0, pnlSize.Bottom + 2, 380, 170);

            int rowHeight = 26;
            int col1Width = 72;
            // Worked layout: col2Left is 72 + 8 = 80 and sampleLeft is 80 + 2 + 144 + 20 = 246, so
            // the 120-wide sample box ends at 366, inside the 380-wide group box.
            int col2Left = col1Width + 8;
            int sampleLeft = col2Left + 2 + 144 + 20;

            int top = 11;
            Label[] labels = new Label[6];
            // Six right-aligned labels, one per editor row, at y = 11 + 26 * i, giving 11, 37, 63,
            // 89, 115 and 141.
            for (int i = 0; i < labels.Length; i++)
            {
                Label lbl = new Label();
                lbl.SetBounds(8, top + rowHeight * i, col1Width, 13);
                lbl.TextAlign = ContentAlignment.MiddleRight;
                labels[i] = lbl;
            }
            labels[0].Text = "Pattern:";

            this.veFloorObjectPattern = new GenericValueEditor(typeof(FloorObjectPattern));
            this.veFloorObjectPattern.Editor = new FloorObjectPatternEditor();
            // The pattern editor is wider (172) than the color and font editors (144).
            veFloorObjectPattern.SetBounds(col2Left, top, 172, 13);
            veFloorObjectPattern.ValueChanged += new EventHandler(veFloorObjectPattern_ValueChanged);

            top += rowHeight;
            labels[1].Text = "Background:";
            veBackColor = new GenericValueEditor(typeof(Color));
            veBackColor.SetBounds(col2Left, top, 144, 13);
            veBackColor.ValueChanged += new EventHandler(veBackColor_ValueChanged);


            top += rowHeight;
            labels[2].Text = "Pattern Color:";
            vePattColor = new GenericValueEditor(typeof(Color));
            vePattColor.SetBounds(col2Left, top, 144, 13);
            vePattColor.ValueChanged += new EventHandler(vePattColor_ValueChanged);

            top += rowHeight;
            labels[3].Text = "Text Color:";
            this.veForeColor = new GenericValueEditor(typeof(Color));
            veForeColor.SetBounds(col2Left, top, 144, 13);
            veForeColor.ValueChanged += new EventHandler(veForeColor_ValueChanged);


            top += rowHeight;
            labels[4].Text = "Label Color:";
            veLabelColor = new GenericValueEditor(typeof(Color));
            veLabelColor.SetBounds(col2Left, top, 144, 13);
            veLabelColor.ValueChanged += new EventHandler(veLabelColor_ValueChanged);

            top += rowHeight;
            labels[5].Text = "Font:";
            veFont = new GenericValueEditor(typeof(Font));
            veFont.SetBounds(col2Left, top, 144, 13);
            veFont.ValueChanged += new EventHandler(veFont_ValueChanged);

            top += rowHeight;

            Label lblSamle = new Label();
            lblSamle.TextAlign = ContentAlignment.BottomLeft;
            lblSamle.Text = "Sample:";
            // The sample label and picture box use fixed y positions rather than the running row
            // offset.
            lblSamle.SetBounds(sampleLeft, 40, 60, 13);

            this.pbSample = new PictureBox();
            pbSample.SetBounds(sampleLeft, 60, 120, 90);
            pbSample.BackColor = Color.WhiteSmoke;
            pbSample.Paint += new PaintEventHandler(pbSample_Paint);

            // Must run after every editor and sub-panel exists, because the setter writes values
            // into all of them.
            this.Style = style;

            gbPropertySettings.Controls.AddRange(labels);
            gbPropertySettings.Controls.AddRange(new Control[] {
                veBackColor, vePattColor, veForeColor, veLabelColor, veFloorObjectPattern, veFont, lblSamle, pbSample });        
            

            this.Controls.Add(pnlShape);
            this.Controls.Add(pnlSize);
            this.Controls.Add(gbPropertySettings);
            
            // The extra 12 pixels cover the 6-pixel top offset of pnlShape and the two 2-pixel
            // gaps, leaving 2 pixels to spare.
            this.SetBounds(0, 0, 380, pnlShape.Height + pnlSize.Height + gbPropertySettings.Height + 12);
        }

        public FloorObjectStyle Style
        {
            get { return style; }
            set
            {
                // Edits are made on the result of Clone, not on value itself; a null value, or a
                // Clone result that is not a FloorObjectStyle, makes the following lines throw.
                style = value.Clone() as FloorObjectStyle;
                veBackColor.Value = style.BackColor;
                vePattColor.Value = style.PattColor;
                veForeColor.Value = style.ForeColor;
                veLabelColor.Value = style.LabelColor;
                veFloorObjectPattern.Value = style.Pattern;
                veFont.Value = style.Font;
                pnlShape.Shape = style.Shape;
                
                pnlSize.FloorObjectWidth = style.FloorSize.Width;
                pnlSize.FloorObjectHeight = style.FloorSize.Height;
                
            }
        }

        /// <summary>
        /// Fills the whole box with the style's brush, then draws a label-background rectangle at
        /// (16, 16) sized to the measured text, then the text in ForeColor on top of it, and
        /// finally a ForeColor border.
        /// </summary>
        private void pbSample_Paint(object sender, PaintEventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            Graphics g = e.Graphics;
            g.FillRectangle(style.Brush, pb.ClientRectangle);

            SizeF strSize = g.MeasureString("Text Label", style.Font);
            g.FillRectangle(style.BrushLabelBackground, 16, 16, strSize.Width, strSize.Height);
            using (SolidBrush brush = new SolidBrush(style.ForeColor))
                g.DrawString("Text Label", style.Font, brush, 16, 16);

            using (Pen pen = new Pen(style.ForeColor))
                g.DrawRectangle(pen, 0, 0, pb.Width - 1, pb.Height - 1);            
        }

        
        private void veBackColor_ValueChanged(object sender, EventArgs e)
        {
            style.BackColor = (Color)veBackColor.Value;
            pbSample.Invalidate();
        }

        private void vePattColor_ValueChanged(object sender, EventArgs e)
        {
            style.PattColor = (Color)vePattColor.Value;
            pbSample.Invalidate();
        }

        private void veForeColor_ValueChanged(object sender, EventArgs e)
        {
            style.ForeColor = (Color)veForeColor.Value;
            pbSample.Invalidate();
        }

        private void veLabelColor_ValueChanged(object sender, EventArgs e)
        {
            style.LabelColor = (Color)veLabelColor.Value;
            pbSample.Invalidate();
        }

        private void veFloorObjectPattern_ValueChanged(object sender, EventArgs e)
        {
            style.Pattern = (FloorObjectPattern)veFloorObjectPattern.Value;
            // The pattern color editor is enabled only when a pattern other than None is selected.
            vePattColor.Enabled = style.Pattern != FloorObjectPattern.None;
            pbSample.Invalidate();
        }

        private void veFont_ValueChanged(object sender, EventArgs e)
        {
            style.Font =(Font) veFont.Value;
            pbSample.Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            
        }

        /// <summary>
        /// Shape and size changes only update the style and do not invalidate the sample, because
        /// the preview draws neither shape nor floor size.
        /// </summary>
        private void pnlShape_ShapeChanged(object sender, EventArgs e)
        {
            style.Shape = pnlShape.Shape;
        }

        private void pnlSize_ValueChanged(object sender, EventArgs e)
        {
           
            style.FloorSize = pnlSize.Value;
        }

        
    }
}
