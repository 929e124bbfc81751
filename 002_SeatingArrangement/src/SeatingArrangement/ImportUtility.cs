using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SeatingArrangement
{
    /// <summary>
    /// Import data from a .txt or .csv file.
    /// </summary>
    public class ImportUtility<T> : Form
	{
	    private Panel panel1;
		// This is the duplicate handling enum (Skip vs Overwrite)
		private ImportDuplicateHandling duplicateHandling = ImportDuplicateHandling.OverwriteData;
		#region Vars
		private Label label2;
		private Button btBrowse;
		private ComboBox cmbDelimiter;
		private Panel panel2;
		private DataGridView dataGridView1;
		private Panel panel3;
		private Label label3;
		private ComboBox cmbDuplicates;
		private Button btStart;
		private Button btCancel;
		private CheckBox cbFirstRowContainsFieldNames;
		// Friendly names for the import table columns
		private List<FriendlyNamedProperty> portableProperties;
		private List<T> importedData;
		// Brushed and formats for row header numbering
		private SolidBrush brushRowHeaderText;
		private StringFormat stringFormatRowHeaderText;
		private IContainer components = null;
		#endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing && (brushRowHeaderText != null)) {
                brushRowHeaderText.Dispose();
            }
            if (disposing && (stringFormatRowHeaderText != null)) {
                stringFormatRowHeaderText.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support. 
        /// Do not edit manually.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new Panel();
            this.cbFirstRowContainsFieldNames = new CheckBox();
            this.cmbDelimiter = new ComboBox();
            this.label2 = new Label();
            this.btBrowse = new Button();
            this.panel2 = new Panel();
            this.dataGridView1 = new DataGridView();
            this.panel3 = new Panel();
            this.btCancel = new Button();
            this.label3 = new Label();
            this.cmbDuplicates = new ComboBox();
            this.btStart = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panel1.Controls.Add(this.cbFirstRowContainsFieldNames);
            this.panel1.Controls.Add(this.cmbDelimiter);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btBrowse);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(608, 29);
            this.panel1.TabIndex = 0;
            // 
            // cbFirstRowContainsFieldNames
            // 
            this.cbFirstRowContainsFieldNames.AutoSize = true;
            this.cbFirstRowContainsFieldNames.Enabled = false;
            this.cbFirstRowContainsFieldNames.Location = new System.Drawing.Point(382, 6);
            this.cbFirstRowContainsFieldNames.Name = "cbFirstRowContainsFieldNames";
            this.cbFirstRowContainsFieldNames.Size = new System.Drawing.Size(175, 17);
            this.cbFirstRowContainsFieldNames.TabIndex = 5;
            this.cbFirstRowContainsFieldNames.Text = "First Row Contains Field Names";
            this.cbFirstRowContainsFieldNames.UseVisualStyleBackColor = true;
            this.cbFirstRowContainsFieldNames.CheckedChanged += new System.EventHandler(this.cbFirstRowContainsFieldNames_CheckedChanged);
            // 
            // cmbDelimiter
            // 
            this.cmbDelimiter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDelimiter.FormattingEnabled = true;
            this.cmbDelimiter.Items.AddRange(new object[] {
            "Tab"});
            this.cmbDelimiter.Location = new System.Drawing.Point(182, 4);
            this.cmbDelimiter.Name = "cmbDelimiter";
            this.cmbDelimiter.Size = new System.Drawing.Size(98, 21);
            this.cmbDelimiter.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(126, 7);
            this.label2.Margin = new Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Delimiter:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btBrowse
            // 
            this.btBrowse.Location = new System.Drawing.Point(15, 2);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(105, 23);
            this.btBrowse.TabIndex = 2;
            this.btBrowse.Text = "Select File";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panel2.Controls.Add(this.dataGridView1);
            this.panel2.Location = new System.Drawing.Point(12, 47);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(608, 350);
            this.panel2.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(608, 350);
            this.dataGridView1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panel3.Controls.Add(this.btCancel);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.cmbDuplicates);
            this.panel3.Controls.Add(this.btStart);
            this.panel3.Location = new System.Drawing.Point(12, 403);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(608, 31);
            this.panel3.TabIndex = 3;
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(382, 4);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 23);
            this.btCancel.TabIndex = 7;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Margin = new Padding(3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "In Case of Duplicates:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbDuplicates
            // 
            this.cmbDuplicates.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDuplicates.FormattingEnabled = true;
            this.cmbDuplicates.Location = new System.Drawing.Point(129, 6);
            this.cmbDuplicates.Name = "cmbDuplicates";
            this.cmbDuplicates.Size = new System.Drawing.Size(120, 21);
            this.cmbDuplicates.TabIndex = 5;
            // 
            // btStart
            // 
            this.btStart.Enabled = false;
            this.btStart.Location = new System.Drawing.Point(468, 4);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(121, 23);
            this.btStart.TabIndex = 3;
            this.btStart.Text = "Start Import";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // ImportUtility
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "ImportUtility";
            this.Text = "Import Guests";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        public event PropertyParsingEventHandler PropertyParsing;
        #endregion

		/// <summary>
		/// Creates the import form for the type T
		/// </summary>
        public ImportUtility() {
            InitializeComponent();
			// Load the duplicate handeling dropdown from the the enum
            this.cmbDelimiter.SelectedIndex=0;
            this.cmbDuplicates.DataSource = EnumList<ImportDuplicateHandling>.List;
            this.cmbDuplicates.DisplayMember = EnumList<ImportDuplicateHandling>.DisplayMember;
            this.cmbDuplicates.ValueMember = EnumList<ImportDuplicateHandling>.ValueMember;
            this.cmbDuplicates.SelectedValue = duplicateHandling;
			this.cmbDuplicates.SelectedValueChanged +=new EventHandler(cmbDuplicates_SelectedValueChanged);

			// Get all of the importable properties
		    this.portableProperties = ImportExportPropertyMethods.GetImportableProperties(typeof(T));
            // Allow user to not import a column
			this.portableProperties.Insert(0,FriendlyNamedProperty.DoNotImport);
			
			// Using events for combo boxes in dataGridview to make selection seemless
			this.dataGridView1.EditingControlShowing +=new DataGridViewEditingControlShowingEventHandler(dataGridView1_EditingControlShowing);
			this.dataGridView1.CellParsing +=new DataGridViewCellParsingEventHandler(dataGridView1_CellParsing);
			this.dataGridView1.CellValueChanged +=new DataGridViewCellEventHandler(dataGridView1_CellValueChanged);
			this.dataGridView1.RowPostPaint +=new DataGridViewRowPostPaintEventHandler(dataGridView1_RowPostPaint);
            this.stringFormatRowHeaderText = new StringFormat();
            this.stringFormatRowHeaderText.LineAlignment = StringAlignment.Center;
			this.stringFormatRowHeaderText.Alignment = StringAlignment.Far;
            this.stringFormatRowHeaderText.FormatFlags = StringFormatFlags.NoWrap;
            this.stringFormatRowHeaderText.Trimming = StringTrimming.EllipsisWord;
        }

        #region Host Properties
		// Determins how to handle non-unique keys (skip record or overwrite record)
		public ImportDuplicateHandling DuplicateHandling { get { return this.duplicateHandling; } set { this.duplicateHandling = value; } }
		// User's Imported Objects
    	public List<T> ImportedData { get { return this.importedData; } set { this.importedData = value;; } }

		// List of user-visible properties that we allow importing
		public List<FriendlyNamedProperty> PortableProperties { get { return this.portableProperties; } set { this.portableProperties = value;; } }
		#endregion

		/// <summary>
		/// Button to Open File
		/// </summary>
		private void btBrowse_Click(object sender, EventArgs e) {
			loadFileIntoGrid();
		}

        /// <summary>
		/// Cancel Form
		/// </summary>
        private void btCancel_Click(object sender, EventArgs e) {
			Close();
        }

    	/// <summary>
		/// Button to start import
		/// </summary>
        private void btStart_Click(object sender, EventArgs e) {
            doImport();
        }

		/// <summary>
		/// Duplicate handling changed from drop down
		/// </summary>
        private void cmbDuplicates_SelectedValueChanged(object sender, EventArgs e) {
			duplicateHandling = (ImportDuplicateHandling)this.cmbDuplicates.SelectedValue;
        }

    	/// <summary>
		/// When a user selects a value from the header combobox, don't allow it to be selected anywhere
		/// else. Useful to make sure each property is mapped to only one column.
		/// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex == 0 && e.ColumnIndex > 0) {
				FriendlyNamedProperty b = dataGridView1.Rows[0].Cells[e.ColumnIndex].Value as FriendlyNamedProperty;
				if(b != null) {
					if (b == FriendlyNamedProperty.DoNotImport) return; // Okay to have multiple Do Not Import
					// Going through all columns but current
					for (int i = 1; i < dataGridView1.ColumnCount; i++) {
						if (i == e.ColumnIndex) continue;
						// Check for the same value and (most likely) overwrite
						if(dataGridView1.Rows[0].Cells[i].Value == b) dataGridView1.Rows[0].Cells[i].Value = FriendlyNamedProperty.DoNotImport;
					}
				}
            }
        }

    	/// <summary>
		/// Attempting to init import-property type
		/// </summary>
        private void dataGridView1_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
            if (e.RowIndex == 0 && e.ColumnIndex > 0) {
                DataGridViewComboBoxCell c = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell;
                if (c != null) {
                    FriendlyNamedProperty p = FriendlyNamedProperty.DoNotImport;
                    foreach (FriendlyNamedProperty pi in portableProperties) {
                        if (pi.FriendlyName == e.Value.ToString()) p = pi;
                    }
                    e.Value = p;
                    e.ParsingApplied = true;
                }
            }
        }

    	/// <summary>
		/// Setting up combo box in headers
		/// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {}
		
        /// <summary>
		/// Numerically index each row (right aligned)
		/// </summary>
        private void dataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e) {
            if (e.RowIndex == 0) return;
            DataGridViewCellStyle rowStyle = dataGridView1.RowHeadersDefaultCellStyle;
            Rectangle bounds = new Rectangle(e.RowBounds.X, e.RowBounds.Y, dataGridView1.RowHeadersWidth, e.RowBounds.Height);
            // Tweak the text position a little to the left
            bounds.Inflate(-5, 0);
            if (brushRowHeaderText == null) this.brushRowHeaderText = new SolidBrush(rowStyle.ForeColor);
            // Paint the row number on the "empty cell" (table header) of the each row
            e.Graphics.DrawString(e.RowIndex.ToString(), rowStyle.Font, brushRowHeaderText, bounds,this.stringFormatRowHeaderText);
        }
		/// <summary>
		/// First validate the columns
		/// </summary>
       private void doImport() {
			this.importedData = new List<T>();
            // Make sure at least one column selected
		    List<int> importableColumns = new List<int>();
            for (int columnIndex = 1; columnIndex < dataGridView1.ColumnCount; columnIndex++) {
                if (((FriendlyNamedProperty)dataGridView1.Rows[0].Cells[columnIndex].Value) == FriendlyNamedProperty.DoNotImport) continue;
                importableColumns.Add(columnIndex);                
            }
            if (importableColumns.Count==0) {
                MessageBox.Show("You must map at least one column for import", "Please Map Columns", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Make sure all "required" fields are selected
		    foreach(FriendlyNamedProperty requiredProperty in portableProperties)
		        if(requiredProperty.IsRequired) {
                    bool isMapped = false;
                    foreach (int columnIndex in importableColumns) {
                        if (dataGridView1.Rows[0].Cells[columnIndex].Value.ToString() == requiredProperty.FriendlyName)
                        {
                            isMapped = true;
                            break;
                        }
                    }
                    if (!isMapped)
                    {
                        MessageBox.Show(string.Format("You must map a column for Property: [{0}]", requiredProperty.FriendlyName),
                                        "Please Map Column", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
		    // Tracking Canceled
			bool cancelImport = false;
        	// Start from 1 to skip the header row
            for (int rowIndex = 1; rowIndex < dataGridView1.Rows.Count & !cancelImport; rowIndex++)
				try {
                    DataGridViewRow dr = dataGridView1.Rows[rowIndex];
                    if ((bool)dr.Cells[0].Value) {
                        T importedRecord = (T)(Activator.CreateInstance(typeof(T)));
                        foreach (int columnIndex in importableColumns) {
                            FriendlyNamedProperty property = dataGridView1.Rows[0].Cells[columnIndex].Value as FriendlyNamedProperty;
                            PropertyParsingEventArgs ea = new PropertyParsingEventArgs(property.PropertyInfo, Convert.ToString(dr.Cells[columnIndex].Value));
                            if (property.IsRequired && (ea.InputValue.Trim() == "")) throw new ApplicationException(string.Format("Required field has no value: [{0}]", property.FriendlyName));
							// Let the host do application specific parsing of the raw string
                            if (PropertyParsing != null) PropertyParsing(this, ea);
							// If the host didn't parse, see if we know about the object-type
							if(! ea.IsParsed) {
                                // Attempt tp parse known types if not parsed by host
								parseKnownTypes(ea);
							}
							// Assuming we now have a converted object from the input string
							property.PropertyInfo.SetValue(importedRecord, ea.ParsedValue, null);
                        }
                        this.importedData.Add(importedRecord);
                    }
				} catch (Exception ex) {
					string msg = string.Format("Error trying to import Row {0}", rowIndex);
					if(ex is ApplicationException) msg += string.Format("\r\n\r\n{0}", ex.Message);
					msg += "\r\n\r\nClick OK to Continue or Cancel to Abort";
					DialogResult result = MessageBox.Show(msg, "Error Importing Row", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
					if(result == DialogResult.Cancel) {
						cancelImport = true;
						// Clear non-comitted imported data from the user's list
						this.importedData.Clear();
					}
				}
			// Show appropos message after import is complete
			if(cancelImport)
			MessageBox.Show("Import Cancelled by User", "Import Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			else MessageBox.Show(string.Format("Imported {0} Items", importedData.Count), "Import Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
			Close();
        }

        /// <summary>
        /// Get a FriendlyNamedProperty object based on it's displayable name.
        /// </summary>
        /// <param name="friendlyName"></param>
        /// <returns></returns>
        private FriendlyNamedProperty getPropertyByFriendlyName(string friendlyName)
        {
            foreach (FriendlyNamedProperty o in this.portableProperties)
                if (o.FriendlyName == friendlyName) return o;
            return null; // Not recognized
        }

        /// <summary>
        /// Open file with a file dialog and load it into the grid.
        /// </summary>
        private void loadFileIntoGrid() {
            const char FILE_DELIMITER = '\t';
			// Show a popup dialog to select the appropos file to import
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Text File (Tab Seperated *.TXT;*.CSV)|*.txt;*.csv";
            if (dlg.ShowDialog() == DialogResult.OK) {
                string fileName = dlg.FileName;
                string[] lines = File.ReadAllLines(fileName);
                int cols = 0;     // Unknown number of Columns from delmited file
                foreach (string line in lines) {
                    int c = line.Split(FILE_DELIMITER).Length;
                    if (c > cols)
					// We want to know the widest column possible
                        cols = c;
                }
                if (cols>0) {
					// First add all the columns with labels
                    dataGridView1.Columns.Clear();
					// Add a "import row" checkbox to the first column
					DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();
					col.Name = "doImport";
					col.HeaderText = "Import";
					col.Width = 60;
					col.Frozen = true;
                    dataGridView1.Columns.Add(col);
                    // Add the rest of the columns
                    for (int i = 1; i <= cols; i++) dataGridView1.Columns.Add("Col" + i, string.Format("Column {0:00}", i));
                    // No column sorting for this tool
					foreach (DataGridViewColumn c in dataGridView1.Columns) c.SortMode = DataGridViewColumnSortMode.NotSortable;
                    // Add the DataGridView HEader properies
                    dataGridView1.Rows.Clear();
                    DataGridViewRow row1 = new DataGridViewRow(); // Does not have cell objects in it yet
					dataGridView1.Rows.Add(row1);
					dataGridView1.Rows[0].Cells[0].ReadOnly = true; // Don't do any import on this cell
					// Set a combo box onto the each cell in HEader
                    for (int i = 1; i <= cols; i++) {
                        DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
						cell.DataSource = portableProperties;
						cell.ValueType = typeof(FriendlyNamedProperty);
						cell.Value = FriendlyNamedProperty.DoNotImport;
						cell.Style.BackColor = Color.Yellow;
						dataGridView1.Rows[0].Cells[i] = cell;
                    }
					// Freeze the header so it always remains visible when scrolling
					dataGridView1.Rows[0].Frozen=true;
                }
				// Add each non-empty line as a row, split on the delimiter
                foreach (string line in lines) {
                    if (line.Trim() == "") continue;
                    string[] parts = line.Split(FILE_DELIMITER);
                    object[] objectParts = new object[parts.Length + 1];
                    objectParts[0] = true;
                    Array.Copy(parts, 0, objectParts, 1, parts.Length);
                    this.dataGridView1.Rows.Add(objectParts);
                }
                if (lines.Length > 1) {
			        // See if file has field names
			        // Get a list of required properties from the type being imported into
			        ExportUtility<T> exportUtil = new ExportUtility<T>();
			        List<FriendlyNamedProperty> requredProperties = exportUtil.GetRequiredProperties();
			        // Test to see if the file has all the required fields in it as a column
			        string headerLine = lines[0];
			        string[] headerLineParts = headerLine.Split(FILE_DELIMITER);
			        // Assume every required property is matched by a column name
					bool firstRowAreFieldNames = true;
			        foreach (FriendlyNamedProperty requredProperty in requredProperties) {
			            bool colMatched = false;
			            foreach (string headerName in headerLineParts) {
			                // Compare these to friendly names
			                if (headerName.Equals(requredProperty.FriendlyName,StringComparison.OrdinalIgnoreCase)) {
			                    colMatched = true;
			                    break;
			                }
			            }
			            if (!colMatched) {
					        firstRowAreFieldNames = false;
					        break;
			            }
			        }
					// First Row is field names checkbox
			        this.cbFirstRowContainsFieldNames.Enabled = true;
					// Cleared first, so a box still checked from an earlier file applies to this one
					this.cbFirstRowContainsFieldNames.Checked = false;
					if(firstRowAreFieldNames) this.cbFirstRowContainsFieldNames.Checked = true;
        			this.btStart.Enabled = true;
                }
            }
            dlg.Dispose();
        }
        /// <summary>
        /// Convert string to some well known type.
        /// </summary>
        /// <param name="ea">Contains the input string and returns the created object.</param>
		private void parseKnownTypes(PropertyParsingEventArgs ea)
		{
            Type t = ea.DesiredType;
			// We know the string type
            if (t.Name == "String") {
                ea.ParsedValue = ea.InputValue;
            }
			if (t.IsPrimitive) {
				switch(t.Name) {
					case "Boolean": ea.ParsedValue = Convert.ToBoolean(ea.InputValue); break;
					case "Byte": ea.ParsedValue = Convert.ToByte(ea.InputValue); break;
					case "SByte": ea.ParsedValue = Convert.ToSByte(ea.InputValue); break;
					case "Int16": ea.ParsedValue = Convert.ToInt16(ea.InputValue); break;
					case "UInt16": ea.ParsedValue = Convert.ToUInt16(ea.InputValue); break;
					case "Int32": ea.ParsedValue = Convert.ToInt32(ea.InputValue); break;
					case "UInt32": ea.ParsedValue = Convert.ToUInt32(ea.InputValue); break;
					case "Int64": ea.ParsedValue = Convert.ToInt64(ea.InputValue); break;
					case "UInt64": ea.ParsedValue = Convert.ToUInt64(ea.InputValue); break;
					case "Char": ea.ParsedValue = Convert.ToChar(ea.InputValue); break;
					case "Double": ea.ParsedValue = Convert.ToDouble(ea.InputValue); break;
					case "Single": ea.ParsedValue = Convert.ToSingle(ea.InputValue); break;
				}
			}
			// We know DateTime
			if (t.Name == "DateTime") {
				ea.ParsedValue = DateTime.Parse(ea.InputValue);
			}
			// Enum property types
			if (t.IsEnum) {
				try {
					ea.ParsedValue = Enum.Parse(t, ea.InputValue);
				} catch { // Values that are not valid enum names fail the row; a blank one is left unparsed
					if (ea.InputValue.Trim() != "") throw new ApplicationException(string.Format("Not a valid value for [{0}]: [{1}]", ea.PropertyInfo.Name, ea.InputValue));
				}
			}
		}

		private void cbFirstRowContainsFieldNames_CheckedChanged(object sender, EventArgs e) {
			DataGridViewCheckBoxCell cb = dataGridView1.Rows[1].Cells[0] as DataGridViewCheckBoxCell;
			if (!this.cbFirstRowContainsFieldNames.Checked) {
				cb.Value = true;
				return;//-When Unchecking, don't have to do anything else
			}
			cb.Value = false;//-Deselecting, need to check the header columns
			if (this.dataGridView1.Rows.Count > 1 && this.dataGridView1.ColumnCount > 1) {
				for (int i = 1; i < this.dataGridView1.ColumnCount; i++) {
					DataGridViewComboBoxCell cbcHeaderRow = dataGridView1.Rows[0].Cells[i] as DataGridViewComboBoxCell;
					DataGridViewTextBoxCell tbHeaderRow = dataGridView1.Rows[1].Cells[i] as DataGridViewTextBoxCell;
					if (tbHeaderRow == null || tbHeaderRow.Value == null) continue;
					string headerValue = tbHeaderRow.Value.ToString();
					FriendlyNamedProperty header = null;
					if (cbcHeaderRow != null && tbHeaderRow != null) {
						// The cell's DataSource, not its Items: Mono fills Items from a DataSource only when ValueMember is set.
						for(int j=0; j<portableProperties.Count; j++)
						{
							FriendlyNamedProperty item = portableProperties[j];
							if (item != null)
							{
								if (item.FriendlyName == headerValue || item.PropertyInfo.Name == headerValue)
								{
									header = item;
									break;
								}
							}
						}
						if (header != null) cbcHeaderRow.Value = header;
					}
				}
			}
		}
    }
}
