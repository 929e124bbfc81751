using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace SeatingArrangement
{
    /// <summary>
    /// Prints folded place cards. The constructor's base arguments are 2 and 5.
    /// </summary>
    public class PlaceCardsPrinter: CardsPrinterBase
    {
        private Pen penFoldline;

        public PlaceCardsPrinter( EventInfo eventInfo )
            : base( eventInfo, 2, 5 ) {
            // Only parties that are already seated get a place card, because each card shows a
            // table name.
            List<GuestParty> seatedGuests = new List<GuestParty>();
            foreach ( GuestParty gp in GuestList ) {
                if ( gp.IsSeated )
                    seatedGuests.Add( gp );
            }
            GuestList = seatedGuests;

            penFoldline = new Pen( Color.Gray, 1 );
            penFoldline.DashStyle = DashStyle.Dash;

            if ( font != null )
                font.Dispose();

            font = new Font( "Tahoma", 13, FontStyle.Bold );
        }

        protected override void DrawCard( Graphics g, GuestParty gp, Rectangle cardBounds ) {
            // The guest's name is drawn rotated 180 degrees about the card's center, so it reads
            // upright from the other side once the card is folded. The page's own transform is
            // put back after each (under Mono a printer page's is not the identity).
            Matrix pageTransform = g.Transform;
            g.TranslateTransform( cardBounds.X + CardSizeHalf.X, cardBounds.Y + CardSizeHalf.Y);
            g.RotateTransform( 180 );
            g.DrawString( gp.Name, font, Brushes.Black, 0, 36F, stringFormatCenter );
            g.Transform = pageTransform;

            g.TranslateTransform( cardBounds.X + CardSizeHalf.X, cardBounds.Y + CardSizeHalf.Y );
            g.DrawString( gp.GetTableName(), font, Brushes.Black, 0, 36F, stringFormatCenter );
            g.Transform = pageTransform;

            g.DrawRectangle( Pens.Gray, cardBounds );
            // The dashed fold line runs across the card's middle.
            g.DrawLine( penFoldline, cardBounds.X, cardBounds.Y + CardSizeHalf.Y, cardBounds.Right, cardBounds.Y + CardSizeHalf.Y );
        }
    }
}
