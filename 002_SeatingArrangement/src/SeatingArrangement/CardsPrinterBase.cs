/*
 * Lays out guest-party cards in a grid of ColsPerPage by RowsPerPage cells and prints them through
 * a PrintDocument shown in a preview dialog, with subclasses supplying DrawCard for each card's
 * content. On the first page, the margin rectangle and card size are taken from the printer's
 * margin bounds if they are unset. The cell offsets and card bounds are then built lazily from the
 * card size and rebuilt after CardSize is set again. BeginPrint resets the card and page counters,
 * and each PrintPage call fills one page from the running card counter, asking for another page
 * while guests remain.
 */
namespace SeatingArrangement
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public abstract class CardsPrinterBase
    {
        // cardNumber is the zero-based number specifying which card (i.e. Guest) to print.
        protected int cardNumber;

        // pageNumber is the zero-based number specifying which page to print.
        protected int pageNumber;

        /// <summary>
        /// numCards is counted once, when GuestList is assigned; parties added to the list
        /// afterwards are not printed.
        /// </summary>
        protected int numCards;
        protected int numPages;

        private Rectangle pageMargins;
        private PageSettings pageSettings;
        private Size cardSize;
        protected Size cardMargins;
        private Point cardSizeHalf;
        private int colsPerPage;
        private int rowsPerPage;
        private Point[] offsets;
        private Rectangle[] cardsBounds;

        protected Font font;
        protected StringFormat stringFormatCenter;

        private List<GuestParty> guestList;
        private EventInfo eventInfo;

        /// <summary>
        /// Assigning through the properties sets numCards from the guest list and empties the card
        /// size, so the layout is computed on the first printed page.
        /// </summary>
        public CardsPrinterBase( EventInfo eventInfo, int colsPerPage, int rowsPerPage )
        {
            EventInfo = eventInfo;
            GuestList = eventInfo.Guests.GuestParties;
            ColsPerPage = colsPerPage;
            RowsPerPage = rowsPerPage;
            this.font = new Font( "Tahoma", 10, FontStyle.Regular );
			this.stringFormatCenter = new StringFormat();
			this.stringFormatCenter.Alignment = StringAlignment.Center;
			this.stringFormatCenter.LineAlignment = StringAlignment.Center;
			
            // Each card is shrunk by this amount on every side before drawing, so a 325-wide cell
            // gives a 321-wide card.
            this.cardMargins = new Size( 2, 2 );
		}

        protected abstract void DrawCard( Graphics g, GuestParty gp, Rectangle cardBounds );

        public void PrintPreview()
        {
            try
            {
                PrintDocument pd = new PrintDocument();
                pd.BeginPrint += new PrintEventHandler( this.PrintDocument_BeginPrint );
                pd.PrintPage  += new PrintPageEventHandler( this.PrintDocument_PrintPage );

                if( this.pageSettings != null ) pd.DefaultPageSettings = pageSettings;

                PrintPreviewDialog ppd = new PrintPreviewDialog();
                ppd.Document = pd;
                ppd.ClientSize = new Size( 620, 480 );
                ControlPrinter.ShowPrintPreviewDialog( ppd );
                ppd.Dispose();
                pd.Dispose();
            }
            catch( Exception exc )
            {
                MessageBox.Show( exc.ToString(), "Error While Trying To Print", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        #region Properties
        public Point CardSizeHalf
        {
            get { return cardSizeHalf; }
        }

        public Size CardSize
        {
            get { return cardSize; }
            set
            {
                cardSize = value;
                this.cardSizeHalf = new Point( this.cardSize.Width / 2, this.cardSize.Height / 2 );
                // Clearing both caches forces the offsets and bounds to be rebuilt from the new
                // size on their next access.
                this.offsets = null;
                this.cardsBounds = null;
            }
        }

        public int ColsPerPage
        {
            get { return colsPerPage; }
            set
            {
                // Only the field is emptied, not the CardSize property, as in RowsPerPage and
                // PageMargins; the next PrintPage sees Size.Empty and sets a recomputed size
                // through the property, whose setter clears the cached offsets and bounds.
                colsPerPage = value;
                // invalidate card size
                this.cardSize = Size.Empty;
            }
        }

        public EventInfo EventInfo
        {
            get { return eventInfo; }
            set { eventInfo = value; }
        }

        public List<GuestParty> GuestList
        {
            get { return guestList; }
            set
            {
                guestList = value;
                numCards = guestList.Count;
            }
        }

        public Size MarginSize
        {
            get { return this.pageMargins.Size; }
        }

        public Point[] Offsets
        {
            get
            {
                if ( offsets == null )
                    offsets = this.generatePrintingOffsets();
                return this.offsets;
            }
            set { this.offsets = value; }
        }

        public Rectangle[] CardsBounds
        {
            get
            {
                if ( cardsBounds == null )
                    cardsBounds = this.generateCardsBounds();
                return cardsBounds;
            }
            set { cardsBounds = value; }
        }

        public Rectangle PageMargins
        {
            get { return pageMargins; }
            set
            {
                pageMargins = value;
                // invalidate card size
                this.cardSize = Size.Empty;
            }
        }

        public PageSettings PageSettings
        {
            get { return pageSettings; }
            set { this.pageSettings = value; }
        }

        public int RowsPerPage
        {
            get { return rowsPerPage; }
            set
            {
                rowsPerPage = value;
                // invalidate cardSize
                this.cardSize = Size.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Slots are numbered row by row: with 2 columns and a 325x225 card, slot 3 is row 1,
        /// column 1, at (325, 225).
        /// </summary>
        private Point[] generatePrintingOffsets()
		{
            // Generate offets to draw each card
			Point[] offsetArray = new Point[colsPerPage * rowsPerPage];
			
			for( int row=0; row < rowsPerPage; row++ ) // row
			{
				for( int col=0; col < colsPerPage; col++ ) // col
				{
					offsetArray[ ( row * colsPerPage ) + col ] = new Point( col * cardSize.Width, row * cardSize.Height );
				}
			}
			return offsetArray;
		}	

		/// <summary>
		/// Builds one rectangle per offset, each the full card size; margins and card insets are
		/// applied later, in PrintDocument_PrintPage.
		/// </summary>
		protected Rectangle[] generateCardsBounds()
		{
			Rectangle[] cardsBoundsArray = new Rectangle[ Offsets.Length ];

			for( int i=0; i < cardsBoundsArray.Length; i++ )
			{
				cardsBoundsArray[ i ] = new Rectangle( Offsets[ i ], cardSize );
			}
			return cardsBoundsArray;
		}

		protected Rectangle getCardBounds( int cardNumberThisPage )
		{
			Point ptOffset = this.getOffsetPoint( cardNumberThisPage );
			return new Rectangle( ptOffset.X, ptOffset.Y, cardSize.Width, cardSize.Height );
		}

		protected Point getOffsetPoint( int cardNumberThisPage )
		{
			Point ptOffset = new Point( this.Offsets[ cardNumberThisPage ].X, this.Offsets[ cardNumberThisPage ].Y );
			ptOffset.Offset( PageMargins.X, PageMargins.Y );
			return ptOffset;
		}
		
		/// <summary>
		/// Restarting both counters makes each print pass over the document start again at the
		/// first guest.
		/// </summary>
		protected void PrintDocument_BeginPrint( object sender, PrintEventArgs e )
		{
			this.cardNumber = 0;
			this.pageNumber = 0;
		}

		protected void PrintDocument_PrintPage( object sender, PrintPageEventArgs e )
		{
			Graphics g = e.Graphics; // printer graphics

			if( this.PageMargins == Rectangle.Empty ) PageMargins = new Rectangle( e.MarginBounds.Location, e.MarginBounds.Size );
            // For example, 650x900 margin bounds with 2 columns and 4 rows give a 325x225 card;
            // integer division drops any remainder.
            if ( this.CardSize == Size.Empty ) this.CardSize = new Size( this.pageMargins.Width / this.colsPerPage, this.pageMargins.Height / this.rowsPerPage );

			// With no guests the page stays blank, pageNumber is not advanced and HasMorePages
			// stays false.
			if( numCards > 0 )
			{
				for( int i=0; i < Offsets.Length; i++ )
				{
					// Each full page consumes exactly Offsets.Length cards, so this restarts at
					// slot 0 on every page: with 8 slots and 11 guests, page 1 draws cards 0 to 7
					// and page 2 draws cards 8 to 10 in slots 0 to 2.
					int cardIndex = cardNumber % Offsets.Length;
					Rectangle cardBounds = CardsBounds[ cardIndex ];
					// Cached bounds are relative to the margin origin, so the margin offset is
					// added to this copy, and the card inset is then removed from each side.
					cardBounds.Offset( PageMargins.X, PageMargins.Y );
					cardBounds.Inflate( -cardMargins.Width, -cardMargins.Height );
					this.DrawCard( g, guestList[ cardNumber++ ], cardBounds );

					if( cardNumber >= numCards ) break; // break out of the card printing loop
				}
				pageNumber++;
				if( cardNumber < numCards ) e.HasMorePages = true;
			}
		}
    }
}
