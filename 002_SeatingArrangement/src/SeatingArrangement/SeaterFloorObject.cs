/*
 * Models a table on the floor plan that has a seat count and a list of the guests seated at it.
 * Seating is two-way: SeatGuest writes the table's ID into the guest's SeatedAtTable and
 * subscribes to that guest's SeatedModified event. If the guest later reports a different table,
 * the handler drops the guest from this list. SeatGuests moves a whole party, taking each member
 * off any previous table first, and lowering NumSeats below the head count unseats everyone. In
 * AssignSeating mode, painting shows one pie slice per seated guest, clicks either seat the
 * selected party or open the roster, and the cursor shows whether the party fits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Windows.Forms;
using System.Media;

namespace SeatingArrangement
{
    public class SeaterFloorObject: FloorObject
    {
        int numSeats;
        List<GuestInfo> seatedGuests;

        public SeaterFloorObject( int ID ): base( ID ) {

            Type = FloorObjectType.Table;

            seatedGuests = new List<GuestInfo>();
            IsAnchored = false;
            IsRubberbandSelectable = true;
            Layer = FloorPlanLayer.Standard;
            IsResizable = false;
            // NumberOfControls is padded to two digits, so 7 gives "Table 07".
            Name = String.Format( "Table {0:00}", NumberOfControls );
            // numSeats starts at 0, so assigning 10 counts as a change and triggers a repaint.
            NumSeats = 10;

        }

        public override FloorPlan FloorPlan {
            get { return base.FloorPlan; }
            set {
                base.FloorPlan = value;
                // Once the table is placed on a plan that has event info, its seat count comes
                // from the event defaults for its shape. Any shape other than Rectangle or Round
                // gets 0 seats.
                if ( EventInfo != null ) {
                    int seats = 0;
                    if ( Shape == FloorObjectShape.Rectangle )
                        seats = EventInfo.GetDefaultInt( EventInfo.TABLE_RECT_SEATS );
                    else if ( Shape == FloorObjectShape.Round )
                        seats = EventInfo.GetDefaultInt( EventInfo.TABLE_OVAL_SEATS );
                    // Assigned through NumSeats, so a default smaller than the current head count
                    // unseats every guest.
                    NumSeats = seats;
                }
            }
        }

        public int NumSeated {
            get { return seatedGuests.Count; }
        } // NumSeated

        public int NumSeats {
            get { return numSeats; }
            set {
                if ( numSeats != value ) {
                    numSeats = value;
                    // Exceeding the new capacity unseats every guest, not just the extra ones:
                    // with 8 seated and seats lowered to 6, the table ends up empty.
                    if ( seatedGuests.Count > numSeats ) {
                        UnseatAllGuests();
                    }
                    Invalidate();
                }
            }
        } // NumSeats

        public int NumSeatsAvailable {
            get { return NumSeats - NumSeated; }
        } // NumSeatsAvailable

        public List<GuestInfo> SeatedGuests {
            get { return seatedGuests; }
        } // SeatedGuests



        public void SeatGuest( GuestInfo gi ) {
            // A guest already in the list is ignored silently; a new guest at a full table causes
            // an ApplicationException.
            if ( !seatedGuests.Contains( gi ) ) {
                if ( seatedGuests.Count >= NumSeats )
                    throw new ApplicationException( "Seating a guest exceeds number of seats" );
                seatedGuests.Add( gi );
                gi.SeatedAtTable = ID;
                gi.SeatedModified += new EventHandler( gi_SeatedModified );
            }
        }

        static Random rand = new Random();

        public bool SeatGuests( GuestParty gp ) {
            int num = gp.GetSeatableGuestCount();
            // A party is refused as a whole, with a warning sound, when it needs more seats than
            // are free. For example, a party of 4 at a table with 3 free seats is refused. A table
            // with no free seats refuses even a count of 0.
            if ( NumSeatsAvailable == 0 || NumSeatsAvailable < num ) {
                SystemSounds.Hand.Play();
                return false;
            }

            bool childrenSeperate = FloorDesigner.EventInfo.IsSeatChildrenSeperately;

            foreach ( GuestInfo gi in gp.GuestsInfo ) {
                // When the event seats children separately, child guests are left off this table.
                if ( gi.AgeGroup == AgeGroup.Children && childrenSeperate )
                    continue;

                if ( gi.SeatedAtTable > 0 ) {
                    // A guest already at this table is skipped.
                    if ( gi.SeatedAtTable == ID )
                        continue;
                    if ( floorPlan != null ) {
                        // A guest at another table is removed from that table's list directly and
                        // its handler is detached, so the old table does not react when SeatGuest
                        // changes SeatedAtTable. If the old table cannot be found, the guest is
                        // simply reassigned.
                        SeaterFloorObject prevTable = floorPlan.floorObjects.GetFloorObjectById( gi.SeatedAtTable ) as SeaterFloorObject;
                        if ( prevTable != null ) {
                            prevTable.SeatedGuests.Remove( gi );
                            // A new delegate detaches the old one because delegates compare equal
                            // by target and method.
                            gi.SeatedModified -= new EventHandler( prevTable.gi_SeatedModified );
                            prevTable.Invalidate();
                        }
                    }
                }
                SeatGuest( gi );
            }
            Invalidate();
            return true;
        }

        public void UnseatGuest( GuestInfo gi ) {
            if ( seatedGuests.Contains( gi ) ) {
                seatedGuests.Remove( gi );
                gi.SeatedModified -= new EventHandler( gi_SeatedModified );
                // 0 marks a guest as unseated; the code treats SeatedAtTable > 0 as seated.
                gi.SeatedAtTable = 0;
                Invalidate();
            }
        }

        public void UnseatAllGuests() {
            // Each call removes the last guest, so the loop shrinks the list until it is empty.
            while ( seatedGuests.Count > 0 )
                UnseatGuest( seatedGuests[seatedGuests.Count - 1] );
        }

        void gi_SeatedModified( object sender, EventArgs e ) {
            GuestInfo gi = sender as GuestInfo;
            // Fires for changes to this table's guests; the guest is dropped only when its
            // SeatedAtTable no longer matches this table's ID.
            if ( gi != null && gi.SeatedAtTable != ID )
                UnseatGuest( gi );
        }

        /// <summary>
        /// Shows the No cursor when the selected party will not fit and UpArrow when it will; the
        /// cursor is left alone when no party is selected.
        /// </summary>
        public void UpdateCursor() {
            GuestParty gp = FloorDesigner.GroupsTreeView.GetSelectedGuestParty();
            if ( gp != null ) {
                int num = gp.GetSeatableGuestCount();
                if ( NumSeatsAvailable == 0 || NumSeatsAvailable < num )
                    floorPlan.Cursor = Cursors.No;
                else
                    floorPlan.Cursor = Cursors.UpArrow;
            }
        }


        protected override GraphicsPath CreateGraphicsPath() {
            if ( Shape == FloorObjectShape.Round ) {
                // create an oval path for hit testing.
                GraphicsPath gp = new GraphicsPath();
                // Round tables hit-test against an ellipse inscribed in Bounds instead of the full
                // rectangle.
                gp.AddEllipse( Bounds );
                return gp;
            } else
                return base.CreateGraphicsPath();
        }




        public override void OnPaint( Graphics g ) {

            Rectangle rDrawable = DrawableBounds;

            if ( style.Shape == FloorObjectShape.Rectangle ) {
                g.FillRectangle( style.Brush, rDrawable );
                g.DrawRectangle( Pens.Black, rDrawable );

            } else if ( style.Shape == FloorObjectShape.Round ) {
                g.FillEllipse( style.Brush, rDrawable );
                g.DrawEllipse( Pens.Black, rDrawable );
            }

            float startAngle, sweepAngle;

            if ( Mode == FloorDesignerMode.AssignSeating ) {
                // Each seat gets an equal slice, starting at 270 degrees (the top) and running
                // clockwise. With 10 seats, each slice is 36 degrees, and only filled seats are
                // drawn, so 3 guests cover 270 to 378 degrees.
                sweepAngle = 360.0f / NumSeats;
                startAngle = 270.0f;
                foreach ( GuestInfo gi in seatedGuests ) {
                    g.FillPie( gi.GetPrimaryGroupSeatBrush(), DrawableBounds, startAngle, sweepAngle );
                    startAngle += sweepAngle;
                }
            }

            if ( ( HilightMode & FloorObjectHilightMode.HilightInternal ) != 0 ) {
                Rectangle r = DrawableBounds;
                // Shrinks each side by a quarter of the Bounds width and height, leaving a smaller
                // centred gold ellipse.
                r.Inflate( -( Bounds.Width / 4 ), -( Bounds.Height / 4 ) );
                g.FillEllipse( Brushes.Gold, r );
            }

            // The base painting runs last, so it draws over the table and seat slices.
            base.OnPaint( g );
        }

        protected override void OnDrawHilight( Graphics g ) {
            if ( style.Shape == FloorObjectShape.Rectangle ) {
                g.DrawRectangle( style.Hilighter, DrawableBounds );
            } else if ( style.Shape == FloorObjectShape.Round ) {
                g.DrawEllipse( style.Hilighter, DrawableBounds );
            }
        }

        #region Mouse Handlers
        public override void OnMouseDown( MouseEventArgs e ) {
            // In AssignSeating mode, a left click hands the selected party to
            // FloorDesigner.AssignSeating and a right click opens the roster; in other modes the
            // base handler runs.
            if ( Mode == FloorDesignerMode.AssignSeating ) {
                if ( e.Button == MouseButtons.Left ) {
                    GuestParty gp = FloorDesigner.GroupsTreeView.GetSelectedGuestParty();
                    if ( gp != null ) {
                        FloorDesigner.AssignSeating( this, gp );
                    }
                } else if ( e.Button == MouseButtons.Right ) {
                    showTableRoster();
                }
            } else
                base.OnMouseDown( e );
        }

        public override void OnMouseEnter() {
            base.OnMouseEnter();
            if ( Mode == FloorDesignerMode.AssignSeating ) {
                UpdateCursor();
            }
        }

        public override void OnMouseLeave() {
            base.OnMouseLeave();
            if ( Mode == FloorDesignerMode.AssignSeating ) {
                // Restores the cursor that UpdateCursor changed when the mouse entered.
                floorPlan.Cursor = Cursors.Default;
            }
        }

        #endregion Mouse Handlers

        public override void ShowPropertiesDialog() {
            // The properties dialog opens only in DesignFloorPlan mode; in AssignSeating mode
            // nothing happens.
            switch ( Mode ) {
                case FloorDesignerMode.AssignSeating:
                    break;
                case FloorDesignerMode.DesignFloorPlan:
                    base.ShowPropertiesDialog();
                    break;
            }
        } // ShowPropertiesDialog()

        private void showTableRoster() {
            using ( SeaterPropertiesDialog sd = new SeaterPropertiesDialog() ) {
                sd.UpdateUserInterface( this, false );
                DialogResult r = sd.ShowDialog();
                if ( r == DialogResult.OK ) {
                    // Changes from the roster dialog are written back only when it closes with OK.
                    sd.UpdateDataSource( this );
                }
            }
        } // showTableRoster()

        protected override void writeXmlMoreInfo( XmlWriter xw ) {
            base.writeXmlMoreInfo( xw );
            // The seat count is written after the base class's elements.
            DataStore.WriteXmlElement( xw, "NumberOfSeats", NumSeats );
        }

    }
}
