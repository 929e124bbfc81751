/*
 * MeasureInputBox is a control that edits one integer length as a large-unit part and a small-unit
 * part, using the divisor for the chosen unit type. The total is large*div+small. Setting Value
 * splits the total back into the two text boxes. Reading Value first re-parses the boxes, so a
 * read can raise ValueChanged. Losing focus in either box triggers the same recalculation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class MeasureInputBox : UserControl
	{
		private FloorUnitType floorUnitType;
		/// <summary>
		/// Number of small units per large unit, taken from FloorUnitConverter for the unit type.
		/// </summary>
		private int div;
		private int total;
		private int valSmall;
		private int valLarge;

		private TextBoxInteger tbLarge;
		private TextBoxInteger tbSmall;
		private System.Windows.Forms.Label lbLarge;
		private System.Windows.Forms.Label lbSmall;

		public event System.EventHandler ValueChanged;
		private System.ComponentModel.Container components = null;

		public MeasureInputBox(FloorUnitType floorUnitType)
		{
			InitializeComponent();
			this.floorUnitType = floorUnitType;
			div = FloorUnitConverter.GetDiv(floorUnitType);

			// American units use foot and inch marks in narrow labels, and every other unit type
			// uses m and cm.
			if(floorUnitType==FloorUnitType.American)
			{
				lbLarge.Text = "'";
				lbSmall.Text = "''";

				lbLarge.Width = 6;
				lbSmall.Width = 8;

				lbLarge.TextAlign = ContentAlignment.TopLeft;
				lbSmall.TextAlign = ContentAlignment.TopLeft;
			}
			else
			{
				lbLarge.Text = "m";
				lbSmall.Text = "cm";

				lbLarge.TextAlign = ContentAlignment.BottomLeft;
				lbSmall.TextAlign = ContentAlignment.BottomLeft;
			}

			tbLarge.LostFocus +=new EventHandler(tbLarge_LostFocus);
			tbSmall.LostFocus +=new EventHandler(tbSmall_LostFocus);
			tbLarge.KeyPressed +=new KeyPressedEventHandler(tbLarge_KeyPressed);
		}

		public MeasureInputBox() : this(FloorUnitType.American)
		{
		}

		public void Recalc()
		{
			int wasTotal = this.total;
			try
			{
				int l=0;
				int s=0;

				if(this.tbLarge.Text.Trim()!="")
					l = Convert.ToInt32(this.tbLarge.Text.Trim());

				if(this.tbSmall.Text.Trim()!="")
					s = Convert.ToInt32(this.tbSmall.Text.Trim());

				// The small part is not limited to div, so the setter normalises it: with div 12,
				// entries 1 and 15 give 27, shown again as 2 and 3.
				this.Value = l*div+s;

			}
			catch
			{
				// On bad text, the last good total is written back, so the boxes are restored to
				// their previous values.
				this.Value = this.total;
			}
			
			// The event fires only when the total actually changes.
			if(this.total != wasTotal)
				this.OnValueChanged();
		}

		public int Value
		{
			get
			{
				this.Recalc();

				return total;
			}
			set
			{
				this.total = value;
				// Integer division truncates toward zero, so with div 12 a total of -13 splits
				// into -1 and -1.
				this.valLarge = total/div;
				this.valSmall = total-valLarge*div;
				
				this.tbLarge.Text = Convert.ToString(this.valLarge);
				this.tbSmall.Text = Convert.ToString(this.valSmall);
			}
		}
		public FloorUnitType FloorUnitType
		{
			get
			{
				return floorUnitType;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.tbLarge = new SeatingArrangement.TextBoxInteger(5);
			this.tbSmall = new SeatingArrangement.TextBoxInteger(6);
			this.lbLarge = new System.Windows.Forms.Label();
			this.lbSmall = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tbLarge
			// 
			this.tbLarge.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbLarge.Name = "tbLarge";
			this.tbLarge.Size = new System.Drawing.Size(25, 20);
			this.tbLarge.TabIndex = 0;
			this.tbLarge.Text = "";
			// 
			// tbSmall
			// 
			this.tbSmall.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbSmall.Name = "tbSmall";
			this.tbSmall.Size = new System.Drawing.Size(32, 20);
			this.tbSmall.TabIndex = 1;
			this.tbSmall.Text = "";
			// 
			// lbLarge
			// 
			this.lbLarge.Dock = System.Windows.Forms.DockStyle.Left;
			this.lbLarge.Name = "lbLarge";
			this.lbLarge.Size = new System.Drawing.Size(12, 18);
			this.lbLarge.TabIndex = 2;
			// 
			// lbSmall
			// 
			this.lbSmall.Dock = System.Windows.Forms.DockStyle.Left;
			this.lbSmall.Name = "lbSmall";
			this.lbSmall.Size = new System.Drawing.Size(20, 18);
			this.lbSmall.TabIndex = 3;
			// 
			// MeasureInputBox
			// 
			this.Controls.Add(this.lbSmall);
			this.Controls.Add(this.tbSmall);
			this.Controls.Add(this.lbLarge);
			this.Controls.Add(this.tbLarge);
			this.Name = "MeasureInputBox";
			this.Size = new System.Drawing.Size(80, 20);
			this.ResumeLayout(false);
		}

		private void tbLarge_LostFocus(object sender, EventArgs e)
		{
			this.Recalc();
		}

		private void tbSmall_LostFocus(object sender, EventArgs e)
		{
			this.Recalc();
		}

		private void tbLarge_KeyPressed(object o, KeyPressEventArgs e)
		{
			// Typing an apostrophe or a period in the large box moves focus to the small box.
			if(e.KeyChar=='\'' || e.KeyChar=='.')
				this.tbSmall.Focus();
		}

		public void OnValueChanged()
		{
			if(this.ValueChanged!=null)
				this.ValueChanged(this, System.EventArgs.Empty);
		}

	}
}
