/*
 * Draws a ruler docked along the top or left edge of a FloorDesigner, with ticks and numeric
 * labels across the floor's extent. Once the control is parented to a FloorDesigner, it subscribes
 * to that designer's zoom, scroll-panel and floor-size events. Those events update zoomLevel,
 * scrollPosition and length, and every repaint lays out its marks from these three values. Setting
 * RulerType picks the dock edge and re-applies Thickness, so the height or width follows the
 * orientation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    public class FloorPlanRuler: UserControl
    {
        public enum FloorPlanRulerType
        {
            Horizontal, Vertical
        }

        /// <summary>
        /// Pixel offset where counting starts; label values are measured from this point. Changing
        /// it does not trigger a repaint.
        /// </summary>
        private int basePoint = 0;
        /// <summary>
        /// Last scroll value on this ruler's own axis, used to shift the drawing so it lines up
        /// with the scrolled floor.
        /// </summary>
        private int scrollPosition;
        private int margin = 4;
        private int thickness = 16;
        /// <summary>
        /// Floor size along this ruler's axis, in unzoomed units.
        /// </summary>
        private int length;
        private float zoomLevel = 1f;
        private System.ComponentModel.IContainer components = null;

        private StringFormat sfCenter;
        private FloorPlanRulerType rulerType;
        private FloorDesigner floorDesigner;


        #region Constructor

        public FloorPlanRuler( FloorPlanRulerType rulerType ) {
            InitializeComponent();

            this.BackColor = Color.LightYellow;

            // Setting RulerType here docks the control and applies the thickness, overriding the
            // size set in InitializeComponent.
            RulerType = rulerType;
            // Makes the control repaint whenever it is resized.
            this.ResizeRedraw = true;

            ParentChanged += new EventHandler( this_ParentChanged );
            sfCenter = new StringFormat();
            sfCenter.Alignment = StringAlignment.Center;
            sfCenter.LineAlignment = StringAlignment.Center;
            Font = new Font( "Tahoma", 7.0F );
        }

        void this_ParentChanged( object sender, EventArgs e ) {
            // The as cast gives null when the new parent is not a FloorDesigner, and the setter
            // then subscribes to nothing.
            FloorDesigner = Parent as FloorDesigner;
        }

        void floorDesigner_ZoomLevelChanged( object o, ZoomLevelChangedEventArgs e ) {
            zoomLevel = e.ZoomLevel;
            Invalidate();
        }

        #endregion Constructor

        #region Properties
        public FloorDesigner FloorDesigner {
            get { return floorDesigner; }
            set {
                // Handlers are attached only when the value changes to a non-null designer.
                if ( floorDesigner != value ) {
                    floorDesigner = value;
                    if ( floorDesigner != null ) {
                        floorDesigner.ZoomLevelChanged += new ZoomLevelChangedHandler( floorDesigner_ZoomLevelChanged );
                        floorDesigner.scrollablePanel.Scroll += new ScrollEventHandler( scrollablePanel_Scroll );
                        floorDesigner.FloorPlanInfo.FloorSizeChanged += new EventHandler( FloorPlanInfo_FloorSizeChanged );
                        // Reads the floor size right away, so length is correct before any
                        // FloorSizeChanged event fires.
                        resizeRuler();
                    }
                }
            }
        }

        void FloorPlanInfo_FloorSizeChanged( object sender, EventArgs e ) {
            resizeRuler();
        }

        private void scrollablePanel_Scroll( object sender, ScrollEventArgs e ) {
            // The panel raises Scroll for both axes; only the axis matching this ruler updates its
            // offset.
            if ( ( rulerType == FloorPlanRulerType.Horizontal && e.ScrollOrientation == ScrollOrientation.HorizontalScroll )
                || ( rulerType == FloorPlanRulerType.Vertical && e.ScrollOrientation == ScrollOrientation.VerticalScroll ) ) {
                scrollPosition = e.NewValue;
                Invalidate();
            }
        }

        #endregion Properties


        protected override void OnPaint( PaintEventArgs e ) {
            Graphics g = e.Graphics;

            if ( rulerType == FloorPlanRulerType.Horizontal ) {
                // Shifts the drawing left by the scroll offset so the marks move with the content.
                g.TranslateTransform( -scrollPosition, 0 );
                // Marks fall every 60 pixels scaled by zoom, up to the zoomed floor length: at
                // zoom 1 they sit at 0, 60, 120 and so on, and at zoom 0.5 every 30 pixels.
                for ( int hPos = basePoint; hPos <= length * zoomLevel; hPos += ( int ) ( 60f * zoomLevel ) ) {

                    // A mark whose raw pixel offset is a multiple of 120 gets a number instead of
                    // a tick, except the one at basePoint. At zoom 1 that is every second mark; at
                    // zoom 0.5 (30-pixel steps) it is every fourth.
                    if ( ( hPos - basePoint ) % 120 == 0 && hPos > basePoint ) {
                        // Converts the pixel offset back to unzoomed units and divides by
                        // FloorUnitConverter.AmericanDiv. The "#.##" format prints at most two
                        // decimals.
                        string drawString = ( ( hPos - basePoint ) / zoomLevel / FloorUnitConverter.AmericanDiv ).ToString( "#.##" );
                        // Labels are centred 3 pixels left of the mark, the same offset the ticks
                        // use.
                        PointF pf = new PointF( hPos - 3, thickness / 2 );
                        g.DrawString( drawString, Font, Brushes.Black, pf, sfCenter );
                    } else {
                        g.DrawLine( Pens.Black, hPos - 3, margin, hPos - 3, thickness - margin - 2 );
                    }
                }
                // Red edge line along the bottom of the horizontal ruler.
                g.DrawLine( Pens.Red, basePoint, Height - 1, Width - 1, Height - 1 );

            } else {
                // Rotating by -90 makes the text run along the ruler. In the rotated space, a
                // screen y of vPos corresponds to x = -vPos, which is why marks are drawn at
                // -vPos.
                g.RotateTransform( -90 );
                // In the rotated space, a positive x translation moves the marks up on screen by
                // the scroll offset.
                g.TranslateTransform( scrollPosition, 0 );
                for ( int vPos = basePoint; vPos <= length * zoomLevel; vPos += ( int ) ( 60f * zoomLevel ) ) {
                    if ( ( vPos - basePoint ) % 120 == 0 && vPos > basePoint ) {
                        string drawString = ( ( vPos - basePoint ) / zoomLevel / FloorUnitConverter.AmericanDiv ).ToString( "#.##" );
                        PointF pf = new PointF( -vPos, thickness / 2 - 2 );
                        g.DrawString( drawString, Font, Brushes.Black, pf, sfCenter );
                    } else {
                        g.DrawLine( Pens.Black, -vPos, margin, -vPos, thickness - margin - 3 );
                    }
                }
                // Red edge line for the vertical ruler, drawn 12 pixels in, using the rotated and
                // scrolled coordinates.
                g.DrawLine( Pens.Red, basePoint, 12, -Height - 1, 12 );
            }
        }

        /// <summary>
        /// Updates only length from the floor's width or height; it does not request a repaint.
        /// </summary>
        private void resizeRuler() {
            if ( floorDesigner == null ) return;
            if ( rulerType == FloorPlanRulerType.Horizontal )
                length = floorDesigner.FloorPlanInfo.FloorSize.Width;
            else
                length = floorDesigner.FloorPlanInfo.FloorSize.Height;
        }

        public FloorPlanRulerType RulerType {
            get { return rulerType; }
            set {
                rulerType = value;
                if ( rulerType == FloorPlanRulerType.Horizontal ) {
                    Dock = DockStyle.Top;
                } else {
                    Dock = DockStyle.Left;
                }

                // Re-applies the thickness to the dimension that matches the new orientation.
                Thickness = thickness;
            }
        }

        public int Thickness {
            get { return thickness; }
            set {
                thickness = value;
                if ( rulerType == FloorPlanRulerType.Horizontal )
                    Height = thickness;
                else
                    Width = thickness;
            }
        }

        public int BasePoint {
            get { return basePoint; }
            set { basePoint = value; }
        }

        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region UserControl ComponentDesigner Code

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // RulerV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RulerV";
            this.Size = new System.Drawing.Size( 16, 349 );
            this.ResumeLayout( false );

        }

        #endregion

    }
}
