/*
 * Lets the user edit an event's floor plan units and floor size, shown in feet or meters while the
 * plan stores inches or centimeters. UpdateUserInterface copies the EventInfo's values into the
 * radio buttons and spinners, converting through FloorUnitConverter. UpdateDataSource writes them
 * back, converting the other way. Changing the radio buttons only relabels the spinners and leaves
 * their numbers as they are.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// Edits the units and the floor size of an event's FloorPlanInfo. The size is shown and
    /// entered in feet or meters; the floor plan keeps it in inches or centimeters.
    /// </summary>
    public class FloorPlanInfoPanel : UserControl, IEventPropertiesPanel
    {
        private GroupBox groupBox1;
        private RadioButton rbAmerican;
        private RadioButton rbMetric;
        private GroupBox groupBox2;
        private Label label1;
        private NumericUpDown nudWidth;
        private Label lbWidthUnit;
        private Label label2;
        private NumericUpDown nudLength;
        private Label lbLengthUnit;

        private System.ComponentModel.IContainer components = null;

        public FloorPlanInfoPanel()
        {
            InitializeComponent();
        }

        #region IEventPropertiesPanel Members

        /// <summary>
        /// Non-EventInfo state is ignored. isDefault is not used.
        /// </summary>
        public void UpdateUserInterface(object state, bool isDefault)
        {
            EventInfo ei = state as EventInfo;
            if (ei != null)
            {
                FloorUnitType type = ei.FloorPlanInfo.FloorUnitType;
                Size floorSize = ei.FloorPlanInfo.FloorSize;

                // Setting Checked raises rbUnits_CheckedChanged, so the unit labels follow the
                // loaded unit; the other button in the group box clears itself.
                rbAmerican.Checked = (type == FloorUnitType.American);
                rbMetric.Checked = (type == FloorUnitType.Metric);

                // Two decimals keep every whole inch or centimeter: 1015 inches shows as 84.58
                // feet and goes back as 1015.
                nudWidth.Value = (decimal)Math.Round(FloorUnitConverter.ToLargeUnit(type, floorSize.Width), 2);
                // The converted size must lie within the spinners' range of 1 to 1000, or the
                // NumericUpDown Value setter throws.
                nudLength.Value = (decimal)Math.Round(FloorUnitConverter.ToLargeUnit(type, floorSize.Height), 2);
            }
        }

        /// <summary>
        /// The numbers are taken in the units chosen now, so 84 feet switched to Metric becomes 84
        /// meters. The size goes through FloorSize, so FloorSizeChanged resizes the floor plan.
        /// </summary>
        public void UpdateDataSource(object state)
        {
            EventInfo ei = state as EventInfo;
            if (ei != null)
            {
                // The unit is stored before the size, and the size is converted with that same
                // unit.
                FloorUnitType type = SelectedFloorUnitType;

                ei.FloorPlanInfo.FloorUnitType = type;
                // The result is rounded, not truncated: 84.58 feet is 1014.96 inches, which a
                // plain cast would cut to 1014.
                ei.FloorPlanInfo.FloorSize = new Size(
                    (int)Math.Round(FloorUnitConverter.ToSmallUnit(type, (double)nudWidth.Value)),
                    (int)Math.Round(FloorUnitConverter.ToSmallUnit(type, (double)nudLength.Value)));
            }
        }

        public string HelpMessage
        {
            get
            {
                return "Choose whether your floor plan is measured in feet and inches (American) or in meters and centimeters (Metric).\r\n\r\n" +
                    "Then enter the width and the length of the room, in feet or in meters.";
            }
        }

        public void Validate(object sender, ValidationEventArgs vea)
        {
            // no op; the spinners only accept sizes from 1 to 1000
        }

        #endregion

        private FloorUnitType SelectedFloorUnitType
        {
            // If neither button is checked, this falls back to American.
            get { return rbMetric.Checked ? FloorUnitType.Metric : FloorUnitType.American; }
        }

        /// <summary>
        /// Both radio buttons share this handler, and it runs on checking and unchecking alike.
        /// Each call reads the current selection, so the order of the two calls does not matter.
        /// </summary>
        private void rbUnits_CheckedChanged(object sender, EventArgs e)
        {
            string unit = (SelectedFloorUnitType == FloorUnitType.Metric) ? "meters" : "feet";
            lbWidthUnit.Text = unit;
            lbLengthUnit.Text = unit;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The defaults are American units and an 84 by 56 foot floor, with two decimal places in
        /// the spinners.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbAmerican = new System.Windows.Forms.RadioButton();
            this.rbMetric = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nudWidth = new System.Windows.Forms.NumericUpDown();
            this.lbWidthUnit = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nudLength = new System.Windows.Forms.NumericUpDown();
            this.lbLengthUnit = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbAmerican);
            this.groupBox1.Controls.Add(this.rbMetric);
            this.groupBox1.Location = new System.Drawing.Point(10, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(380, 72);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Units of Measure";
            // 
            // rbAmerican
            // 
            this.rbAmerican.AutoSize = true;
            this.rbAmerican.Checked = true;
            this.rbAmerican.Location = new System.Drawing.Point(20, 20);
            this.rbAmerican.Name = "rbAmerican";
            this.rbAmerican.Size = new System.Drawing.Size(170, 17);
            this.rbAmerican.TabIndex = 0;
            this.rbAmerican.TabStop = true;
            this.rbAmerican.Text = "American (feet and inches)";
            this.rbAmerican.UseVisualStyleBackColor = true;
            this.rbAmerican.CheckedChanged += new System.EventHandler(this.rbUnits_CheckedChanged);
            // 
            // rbMetric
            // 
            this.rbMetric.AutoSize = true;
            this.rbMetric.Location = new System.Drawing.Point(20, 43);
            this.rbMetric.Name = "rbMetric";
            this.rbMetric.Size = new System.Drawing.Size(190, 17);
            this.rbMetric.TabIndex = 1;
            this.rbMetric.Text = "Metric (meters and centimeters)";
            this.rbMetric.UseVisualStyleBackColor = true;
            this.rbMetric.CheckedChanged += new System.EventHandler(this.rbUnits_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.nudWidth);
            this.groupBox2.Controls.Add(this.lbWidthUnit);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.nudLength);
            this.groupBox2.Controls.Add(this.lbLengthUnit);
            this.groupBox2.Location = new System.Drawing.Point(10, 82);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(380, 78);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Floor Size";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Width:";
            // 
            // nudWidth
            // 
            this.nudWidth.DecimalPlaces = 2;
            this.nudWidth.Location = new System.Drawing.Point(70, 21);
            this.nudWidth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudWidth.Name = "nudWidth";
            this.nudWidth.Size = new System.Drawing.Size(70, 20);
            this.nudWidth.TabIndex = 1;
            this.nudWidth.Value = new decimal(new int[] {
            84,
            0,
            0,
            0});
            // 
            // lbWidthUnit
            // 
            this.lbWidthUnit.AutoSize = true;
            this.lbWidthUnit.Location = new System.Drawing.Point(146, 24);
            this.lbWidthUnit.Name = "lbWidthUnit";
            this.lbWidthUnit.Size = new System.Drawing.Size(24, 13);
            this.lbWidthUnit.TabIndex = 2;
            this.lbWidthUnit.Text = "feet";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Length:";
            // 
            // nudLength
            // 
            this.nudLength.DecimalPlaces = 2;
            this.nudLength.Location = new System.Drawing.Point(70, 47);
            this.nudLength.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLength.Name = "nudLength";
            this.nudLength.Size = new System.Drawing.Size(70, 20);
            this.nudLength.TabIndex = 4;
            this.nudLength.Value = new decimal(new int[] {
            56,
            0,
            0,
            0});
            // 
            // lbLengthUnit
            // 
            this.lbLengthUnit.AutoSize = true;
            this.lbLengthUnit.Location = new System.Drawing.Point(146, 50);
            this.lbLengthUnit.Name = "lbLengthUnit";
            this.lbLengthUnit.Size = new System.Drawing.Size(24, 13);
            this.lbLengthUnit.TabIndex = 5;
            this.lbLengthUnit.Text = "feet";
            // 
            // FloorPlanInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FloorPlanInfoPanel";
            this.Size = new System.Drawing.Size(400, 170);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
