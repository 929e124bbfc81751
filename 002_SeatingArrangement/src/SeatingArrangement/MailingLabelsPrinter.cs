using System.Collections.Generic;
using System.Drawing;

namespace SeatingArrangement
{
    /// <summary>
    /// Prints address labels, 3 across and 10 down, for sheets such as Avery 5160: a mailing label
    /// for every guest party, a return-address label of the host for every party, or both, the
    /// mailing labels first.
    /// </summary>
    public class MailingLabelsPrinter : CardsPrinterBase
    {
        private PrintMailingLabelsOptions options = PrintMailingLabelsOptions.MailingLabels;
        private List<GuestParty> guestParties;
        private StringFormat sfLabel;

        public MailingLabelsPrinter(EventInfo eventInfo)
            : base(eventInfo, 3, 10)
        {
            guestParties = GuestList;

            // The sheet of a 5160: labels 2.625 by 1 inch with a 2.75 inch pitch, under a 0.5 inch
            // top margin and a 0.19 inch left margin, in hundredths of an inch. Each label is
            // 275 x 100 here; the base shrinks it by cardMargins on every side.
            PageMargins = new Rectangle(19, 50, 825, 1000);

            sfLabel = new StringFormat();
            sfLabel.Alignment = StringAlignment.Near;
            sfLabel.LineAlignment = StringAlignment.Center;
            sfLabel.Trimming = StringTrimming.EllipsisCharacter;
        }

        /// <summary>
        /// Which labels to print. Both prints every mailing label, then every return-address label.
        /// </summary>
        public PrintMailingLabelsOptions Options
        {
            get { return options; }
            set
            {
                options = value;

                // One entry per label; the base prints the list in order, 30 to a page.
                List<GuestParty> labels = new List<GuestParty>();
                if ((options & PrintMailingLabelsOptions.MailingLabels) != 0)
                    labels.AddRange(guestParties);
                if ((options & PrintMailingLabelsOptions.ReturnAddressLabels) != 0)
                    labels.AddRange(guestParties);
                GuestList = labels;
            }
        }

        protected override void DrawCard(Graphics g, GuestParty gp, Rectangle cardBounds)
        {
            // The base has already counted this label, so its own number is cardNumber - 1. The
            // mailing labels, if any, take the first guestParties.Count numbers.
            int numMailingLabels = ((options & PrintMailingLabelsOptions.MailingLabels) != 0) ? guestParties.Count : 0;
            bool isReturnAddress = (cardNumber - 1) >= numMailingLabels;

            string text;
            if (isReturnAddress)
                text = getLabelText(EventInfo.HostName, EventInfo.HostAddress);
            else
                text = getLabelText(gp.Name, gp.ContactInfo.Address);

            Rectangle rect = cardBounds;
            rect.Inflate(-10, -2);
            g.DrawString(text, font, Brushes.Black, rect, sfLabel);
        }

        /// <summary>
        /// The name, then the street, the city line and the country. The address's own Name is
        /// left out, as the label already starts with a name.
        /// </summary>
        private string getLabelText(string name, AddressInfo address)
        {
            string text = string.Format("{0}\r\n{1}\r\n{2}, {3} {4}\r\n{5}",
                name, address.Address, address.City, address.State, address.Zip, address.Country);
            return text.TrimEnd();
        }
    }
}
