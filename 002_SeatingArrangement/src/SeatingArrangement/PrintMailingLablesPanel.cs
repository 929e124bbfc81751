/*
 * A panel of three radio buttons that choose which labels to print. Each button's Tag holds its
 * matching PrintMailingLabelsOptions value. SelectedOption reads the Checked states directly and
 * returns Both when neither of the first two buttons is checked.
 */
using System.Windows.Forms;

namespace SeatingArrangement
{
    public partial class PrintMailingLablesPanel : UserControl
    {
        public PrintMailingLablesPanel() {
            InitializeComponent();
            rbPrintMailingLabels.Tag = PrintMailingLabelsOptions.MailingLabels;
            rbPrintReturnAddress.Tag = PrintMailingLabelsOptions.ReturnAddressLabels;
            rbPrintBoth.Tag = PrintMailingLabelsOptions.Both;
        }

        public PrintMailingLabelsOptions SelectedOption {
            get {
                if ( rbPrintMailingLabels.Checked )
                    return PrintMailingLabelsOptions.MailingLabels;
                else if ( rbPrintReturnAddress.Checked )
                    return PrintMailingLabelsOptions.ReturnAddressLabels;
                else
                    return PrintMailingLabelsOptions.Both;
            }
        }
    }
}
