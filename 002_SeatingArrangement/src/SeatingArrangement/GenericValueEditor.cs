using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SeatingArrangement
{
    /// <summary>
    /// Shows one value of a given type as its painted preview and its text, like a row of the
    /// property grid. A click edits it with the type's UITypeEditor (a drop-down such as the
    /// colour picker, or a dialog such as the font dialog); a type whose editor has no edit style
    /// gets a drop-down StandardValuesListBox of its standard values instead.
    /// </summary>
    public class GenericValueEditor : Control, ITypeDescriptorContext, IWindowsFormsEditorService
    {
        private TypeConverter converter;
        private UITypeEditor editor;
        private object value;
        private bool showPreviewOnly = false;
        private Form dropDownForm;

        /// <summary>
        /// Whether the Editor paints a preview of a value; read by StandardValuesListBox.
        /// </summary>
        internal bool paintValueSupported;

        public event EventHandler ValueChanged;

        public GenericValueEditor(Type valueType)
        {
            converter = TypeDescriptor.GetConverter(valueType);
            Editor = (UITypeEditor)TypeDescriptor.GetEditor(valueType, typeof(UITypeEditor));

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The type's own editor by default; a caller may set another, e.g. for an enum.
        /// </summary>
        public UITypeEditor Editor
        {
            get { return editor; }
            set
            {
                editor = value;
                paintValueSupported = (editor != null) && editor.GetPaintValueSupported(this);
                Invalidate();
            }
        }

        /// <summary>
        /// Setting a different value, in code or by the user, raises ValueChanged.
        /// </summary>
        public object Value
        {
            get { return value; }
            set
            {
                if (!Object.Equals(this.value, value))
                {
                    this.value = value;
                    Invalidate();
                    if (ValueChanged != null)
                        ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Shows only the painted preview, without the text, where the editor can paint one.
        /// </summary>
        public bool ShowPreviewOnly
        {
            get { return showPreviewOnly; }
            set
            {
                showPreviewOnly = value;
                Invalidate();
            }
        }

        public string GetValueAsText(object value)
        {
            if (value == null)
                return "";
            return converter.ConvertToString(value);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The arrow button takes a square on the right; the value uses the rest.
            int buttonWidth = Height;
            Rectangle valueBounds = new Rectangle(0, 0, Width - buttonWidth, Height);
            Rectangle textBounds = valueBounds;

            if (paintValueSupported && value != null)
            {
                // The same layout as a StandardValuesListBox row: a 20 pixel swatch with the text
                // after it, or the preview across the whole width.
                Rectangle previewBounds = valueBounds;
                previewBounds.Height -= 1;
                if (showPreviewOnly)
                {
                    previewBounds.X += 2; previewBounds.Width -= (2 + 3);
                }
                else
                {
                    previewBounds.X += 2; previewBounds.Width = 20;
                    textBounds.X += 22; textBounds.Width -= 22;
                }

                editor.PaintValue(value, g, previewBounds);
                using (Pen pen = new Pen(ForeColor))
                    g.DrawRectangle(pen, previewBounds);
            }

            if (!showPreviewOnly || !paintValueSupported)
            {
                TextRenderer.DrawText(g, GetValueAsText(value), Font, textBounds,
                    Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }

            ControlPaint.DrawComboButton(g, Width - buttonWidth, 0, buttonWidth, Height,
                Enabled ? ButtonState.Normal : ButtonState.Inactive);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button == MouseButtons.Left)
                editValue();
        }

        private void editValue()
        {
            if (editor != null && editor.GetEditStyle(this) != UITypeEditorEditStyle.None)
            {
                object newValue = editor.EditValue(this, this, value);
                // Mono's ColorEditor returns null when its drop-down closes without a choice.
                if (newValue != null)
                    Value = newValue;
            }
            else if (converter.GetStandardValuesSupported(this))
            {
                showStandardValues();
            }
        }

        private void showStandardValues()
        {
            StandardValuesListBox listBox = new StandardValuesListBox(this);
            listBox.Font = Font;
            foreach (object standardValue in converter.GetStandardValues(this))
                listBox.Items.Add(standardValue);
            listBox.SelectedItem = value;

            // Up to 12 rows show at once; a longer list scrolls. Each row is one pixel taller
            // than ItemHeight, see StandardValuesListBox.OnMeasureItem.
            listBox.Size = new Size(Width, Math.Min(listBox.Items.Count, 12) * (listBox.ItemHeight + 1) + 2);
            listBox.MouseUp += new MouseEventHandler(listBox_MouseUp);
            listBox.KeyDown += new KeyEventHandler(listBox_KeyDown);

            ((IWindowsFormsEditorService)this).DropDownControl(listBox);
            listBox.Dispose();
        }

        private void listBox_MouseUp(object sender, MouseEventArgs e)
        {
            StandardValuesListBox listBox = (StandardValuesListBox)sender;
            if (listBox.SelectedItem != null)
                Value = listBox.SelectedItem;
            ((IWindowsFormsEditorService)this).CloseDropDown();
        }

        private void listBox_KeyDown(object sender, KeyEventArgs e)
        {
            StandardValuesListBox listBox = (StandardValuesListBox)sender;
            if (e.KeyCode == Keys.Enter && listBox.SelectedItem != null)
                Value = listBox.SelectedItem;

            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                ((IWindowsFormsEditorService)this).CloseDropDown();
        }

        private void dropDownForm_Deactivate(object sender, EventArgs e)
        {
            // A click anywhere else closes the drop-down without a choice.
            ((IWindowsFormsEditorService)this).CloseDropDown();
        }

        #region IWindowsFormsEditorService Members

        /// <summary>
        /// Shows the control in a borderless window under this editor and returns only once the
        /// drop-down is closed, as the UITypeEditors expect. The control is not disposed, so an
        /// editor can show it again.
        /// </summary>
        void IWindowsFormsEditorService.DropDownControl(Control control)
        {
            dropDownForm = new Form();
            dropDownForm.FormBorderStyle = FormBorderStyle.None;
            dropDownForm.ShowInTaskbar = false;
            dropDownForm.StartPosition = FormStartPosition.Manual;
            dropDownForm.ClientSize = control.Size;
            dropDownForm.Location = PointToScreen(new Point(0, Height));
            control.Dock = DockStyle.Fill;
            dropDownForm.Controls.Add(control);
            dropDownForm.Deactivate += new EventHandler(dropDownForm_Deactivate);

            dropDownForm.Show(FindForm());
            control.Focus();

            while (dropDownForm.Visible)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            dropDownForm.Controls.Remove(control);
            dropDownForm.Dispose();
            dropDownForm = null;
            Invalidate();
        }

        void IWindowsFormsEditorService.CloseDropDown()
        {
            if (dropDownForm != null)
                dropDownForm.Hide();
        }

        DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
        {
            return dialog.ShowDialog(FindForm());
        }

        #endregion

        #region ITypeDescriptorContext Members

        IContainer ITypeDescriptorContext.Container
        {
            get { return Container; }
        }

        object ITypeDescriptorContext.Instance
        {
            get { return this; }
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return null; }
        }

        bool ITypeDescriptorContext.OnComponentChanging()
        {
            return true;
        }

        void ITypeDescriptorContext.OnComponentChanged()
        {
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            if (serviceType == typeof(IWindowsFormsEditorService))
                return this;
            return GetService(serviceType);
        }

        #endregion
    }
}
