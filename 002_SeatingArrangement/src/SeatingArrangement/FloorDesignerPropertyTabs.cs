/*
 * A 200-pixel-wide tab control placed against the designer's top-right corner, holding an Info
 * page with the floor object list and a Properties page with a property grid that fills its page.
 * GetScreenWidth reports the width only while IsEnabled is set, so a disabled panel counts as
 * taking no space.
 */
using System;
using System.Windows.Forms;

namespace SeatingArrangement
{
	/// <summary>
	/// This is basically a property grid + floor object list. made into a tab control
	/// to consume less space.
	/// </summary>
	[Obsolete("only for advanced users")]
	public class FloorDesignerPropertyTabs : TabControl
	{
		int width = 200;
		FloorDesigner parent;
		bool isEnabled = false;
		internal TabPage tpProperties;
		internal TabPage tpInfo;
		internal PropertyGrid propertyGrid;
		internal FloorPlanObjectList fpObjectList;

		public FloorDesignerPropertyTabs( FloorDesigner parent )
		{
			this.parent = parent;
			this.Width = width;
			this.Top = 0;
			// Left comes from the parent's client width at construction, and the Top|Right anchor
			// keeps that right-edge gap as the designer resizes.
			this.Left = parent.ClientSize.Width - this.Width;
			this.Anchor = AnchorStyles.Top|AnchorStyles.Right;

			tpInfo = new TabPage( "Info" );
			fpObjectList = new FloorPlanObjectList( parent );
			tpInfo.Controls.Add( fpObjectList);

			tpProperties = new TabPage( "Properties" );
			propertyGrid = new PropertyGrid();
			propertyGrid.Dock = DockStyle.Fill;
			tpProperties.Controls.Add( propertyGrid );

			this.TabPages.Add( tpInfo );
			this.TabPages.Add( tpProperties );
		}
		public int GetScreenWidth()
		{
			// When enabled this gives 200, and when disabled it gives 0.
			return isEnabled ? Width : 0;
		}
		public bool IsEnabled
		{
			get{ return isEnabled; }
			set{ isEnabled = value; }
		}
	}
}
