using System;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// A text box that takes only digits, up to maxLength of them. Every key is reported through
    /// KeyPressed first, so the owner can act on keys the box itself refuses.
    /// </summary>
    public class TextBoxInteger : TextBox
    {
        public event KeyPressedEventHandler KeyPressed;

        public TextBoxInteger(int maxLength)
        {
            this.MaxLength = maxLength;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // MeasureInputBox moves on to its next field on an apostrophe or a decimal point, so
            // the key is passed on before it is refused below.
            if (KeyPressed != null)
                KeyPressed(this, e);

            // Control keys such as Backspace still edit the text.
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                e.Handled = true;

            base.OnKeyPress(e);
        }
    }
}
