/*
 * Prints RSVP reply cards, one per guest party, eight to a page in two columns and four rows. The
 * constructor builds one text template from the event's reply date, host details and meal list,
 * leaving {0} for the party's seat count. DrawCard fills that count in under the party name and
 * frames the card.
 */
namespace SeatingArrangement
{
    using System;
    using System.Drawing;
    using System.Text;

    public class RsvpCardsPrinter : CardsPrinterBase
    {
        private string textTemplate;
		private StringFormat sfTopCenter;
        private StringFormat sfBottomCenter;

        public RsvpCardsPrinter( EventInfo eventInfo )
            : base( eventInfo, 2, 4 )
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat( "The favor of a reply is requested by {0}.  You can also call {1} at {2}\r\n\r\n", 
                eventInfo.DateRsvpBy.ToShortDateString(), eventInfo.HostName, eventInfo.HostPhone );
            // The template is formatted again for each card, so braces in the entered text are doubled.
            sb.Replace( "{", "{{" ).Replace( "}", "}}" );
            // This is appended after the doubling, so {0} stays the template's only placeholder,
            // and DrawCard fills it with NumGuests.
            sb.Append( "We have reserved {0} seats for you.  " );

            // With meals, one blank line is printed per meal; otherwise there is one blank line
            // for the head count.
            if ( eventInfo.Meals.Count > 0 )
            {
                sb.Append( "Please indicate number of each preferred main course: \r\n\r\n " );
                foreach ( MealInfo meal in eventInfo.Meals )
                {
                    sb.AppendFormat( "\t_____\t{0}\r\n", meal.Name.Replace( "{", "{{" ).Replace( "}", "}}" ) );
                }
                sb.Append( "\r\n" );
            }
            else
            {
                sb.Append( "Please indicate how many people will attend: \r\n\r\n " );
                sb.Append( "\t_____ people will attend\r\n\r\n" );
            }

            sb.Append( "Special Instructions: _________________________\r\n\r\n" );

            this.textTemplate = sb.ToString();
            
            // The base class's 10-point font is disposed and replaced by a smaller one.
            if( font != null ) font.Dispose();
            this.font = new Font( "Tahoma", 8.25F, FontStyle.Regular );

            this.sfTopCenter = new StringFormat();
            this.sfTopCenter.Alignment = StringAlignment.Center;
            this.sfTopCenter.LineAlignment = StringAlignment.Near;

            this.sfBottomCenter = new StringFormat();
            this.sfBottomCenter.Alignment = StringAlignment.Center;
            this.sfBottomCenter.LineAlignment = StringAlignment.Far;
        }

		protected override void DrawCard( Graphics g, GuestParty gp, Rectangle cardBounds )
		{
			Rectangle rect = cardBounds;
			// For a 321x221 card at (x, y), the name area starts 5 below the top, and the body
			// text area then lies at (x+10, y+35) and measures 301x191.
			rect.Inflate( 0, -5 );
            g.DrawString( gp.Name, this.font, Brushes.Black, rect, this.sfTopCenter );
            rect.Offset( 0, 20 );
            rect.Inflate( -10, -10 );
            string toPrint = String.Format( this.textTemplate, gp.NumGuests );
            g.DrawString( toPrint, this.font, Brushes.Black, rect );
            g.DrawRectangle( Pens.Gray, cardBounds );
        }

    }
}
