using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// A grid column of whole numbers edited with a spinner, 0 to 20 like the spinners of the
    /// guest group panel; the guest grid's Adults and Children columns.
    /// </summary>
    public class DataGridViewNumericUpDownColumn : DataGridViewColumn
    {
        public DataGridViewNumericUpDownColumn()
            : base(new DataGridViewNumericUpDownCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // The column only works with its own cells.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewNumericUpDownCell)))
                    throw new InvalidCastException("Must be a DataGridViewNumericUpDownCell");

                base.CellTemplate = value;
            }
        }
    }

    /// <summary>
    /// Shows its value as text and edits it with a DataGridViewNumericUpDownEditingControl. It
    /// derives from DataGridViewCell, not DataGridViewTextBoxCell: under Mono the text box cell's
    /// InitializeEditingControl puts its own text box in place of the spinner.
    /// </summary>
    public class DataGridViewNumericUpDownCell : DataGridViewCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            DataGridViewNumericUpDownEditingControl ctl = DataGridView.EditingControl as DataGridViewNumericUpDownEditingControl;
            object value = GetValue(rowIndex);
            if (value == null)
                ctl.Value = (int)DefaultNewRowValue;
            else
                ctl.Value = Convert.ToDecimal(value);
        }

        /// <summary>
        /// Under Mono only the grid's own cells take their editing control away when the edit
        /// ends, so the spinner is hidden here.
        /// </summary>
        public override void DetachEditingControl()
        {
            base.DetachEditingControl();
            if (Type.GetType("Mono.Runtime") != null && DataGridView != null && DataGridView.EditingControl != null)
                DataGridView.EditingControl.Visible = false;
        }

        /// <summary>
        /// Typing a digit on the cell starts the edit, as in a text cell.
        /// </summary>
        public override bool KeyEntersEditMode(KeyEventArgs e)
        {
            bool isDigit = (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
            return isDigit && !e.Alt && !e.Control;
        }

        public override Type EditType
        {
            get { return typeof(DataGridViewNumericUpDownEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(int); }
        }

        public override Type FormattedValueType
        {
            get { return typeof(string); }
        }

        public override object DefaultNewRowValue
        {
            get { return 0; }
        }

        /// <summary>
        /// Paints the background, the border and the number centred. The cell style's colours are
        /// used, so the grid's CellFormatting can shade the cell.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            bool isSelected = (cellState & DataGridViewElementStates.Selected) != 0;

            if ((paintParts & DataGridViewPaintParts.Background) != 0)
            {
                using (SolidBrush brush = new SolidBrush(isSelected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
                    graphics.FillRectangle(brush, cellBounds);
            }

            if ((paintParts & DataGridViewPaintParts.Border) != 0)
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            string text = formattedValue as string;
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0 && !String.IsNullOrEmpty(text))
            {
                TextRenderer.DrawText(graphics, text, cellStyle.Font, cellBounds,
                    isSelected ? cellStyle.SelectionForeColor : cellStyle.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }

    /// <summary>
    /// A NumericUpDown that takes the first number typed into it under Mono too. There a text set
    /// in code that leaves the text as it was keeps ChangingText set, so the next edit is not
    /// taken for the user's and Value stays; .NET clears ChangingText whenever Text is set.
    /// </summary>
    public class TypedNumericUpDown : NumericUpDown
    {
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                this.ChangingText = false;
            }
        }
    }

    /// <summary>
    /// The spinner the grid places over a DataGridViewNumericUpDownCell while it is edited.
    /// </summary>
    public class DataGridViewNumericUpDownEditingControl : TypedNumericUpDown, IDataGridViewEditingControl
    {
        private DataGridView dataGridView;
        private bool valueChanged = false;
        private int rowIndex;

        public DataGridViewNumericUpDownEditingControl()
        {
            this.Minimum = 0;
            this.Maximum = 20;
            this.DecimalPlaces = 0;
        }

        #region IDataGridViewEditingControl Members

        public object EditingControlFormattedValue
        {
            get { return this.Value.ToString(); }
            set { this.Value = Decimal.Parse((string)value); }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        /// <summary>
        /// The spinner keeps the keys that move within it or change its value; every other key
        /// goes to the grid as the grid asks.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                this.Select(0, this.Text.Length);
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        #endregion

        /// <summary>
        /// Tells the grid the cell is dirty, so the new number is committed when the edit ends.
        /// </summary>
        protected override void OnValueChanged(EventArgs e)
        {
            valueChanged = true;
            if (dataGridView != null)
                dataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // A typed digit changes Value only when the text is validated, so the cell is marked
            // dirty as soon as the text changes.
            base.OnKeyPress(e);
            if (!e.Handled)
            {
                valueChanged = true;
                if (dataGridView != null)
                    dataGridView.NotifyCurrentCellDirty(true);
            }
        }
    }
}
