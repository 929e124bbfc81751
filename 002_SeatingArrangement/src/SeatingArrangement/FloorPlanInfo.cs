/*
 * Holds the state of one seating floor plan: its size in pixels, its unit type, an optional
 * background image, the collection of placed floor objects and a table of default styles for each
 * toolbox tool. Each setter that changes a value sets IsModified. The collection's
 * CollectionModified event feeds the same flag, so one boolean tracks unsaved changes across all
 * of it. FloorSizeChanged and BackgroundImageChanged let listeners react to the two visual
 * changes. WriteXml writes the dimensions, the templates, the image as Base64 JPEG and then the
 * objects, in that fixed element order.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing;
using System.Xml;
using System.IO;

namespace SeatingArrangement
{
	public class FloorPlanInfo
	{
		#region Events.
		#region FloorSizeChanged.
		/// <summary>
		/// Raised only by the FloorSize setter, and only when the new size differs from the old
		/// one.
		/// </summary>
		public event System.EventHandler FloorSizeChanged;
		#endregion
		#region BackgroundImageChanged.
		public event System.EventHandler BackgroundImageChanged;
		#endregion
		#endregion
		#region Private members.
		/// <summary>
		/// Stays null until the constructor assigns it through the FloorObjects property, which
		/// also subscribes to its CollectionModified event.
		/// </summary>
		private FloorObjectCollection floorObjects = null;
		private FloorUnitType floorUnitType = FloorUnitType.American;
		private Size floorSize = Size.Empty;
		private bool isModified = false;
		/// <summary>
		/// Maps each tool to the style that new objects from that tool start with; one entry per
		/// tool is added in the constructor.
		/// </summary>
		private Dictionary<ToolBoxTools, FloorObjectStyle> toolboxFloorObjectTemplates;
		private Image backgroundImage = null;
		#endregion
		#region Constructors.
		/// <summary>
		/// A new instance already reports IsModified as true, because assigning FloorObjects goes
		/// through its setter, which replaces the null field and sets the flag.
		/// </summary>
		public FloorPlanInfo (FloorUnitType floorUnitType, int pixelsWidth, int pixelsHeight)
		{
			this.FloorUnitType = floorUnitType;
			floorSize = new Size (pixelsWidth, pixelsHeight);
			// Must run through the property rather than the field so that collection changes reach
			// IsModified.
			FloorObjects = new FloorObjectCollection ();
			this.toolboxFloorObjectTemplates = new Dictionary<ToolBoxTools, FloorObjectStyle> ();

			FloorObjectStyle defbar = new FloorObjectStyle (FloorObjectType.Bar, 
				Color.SteelBlue, Color.Black, 
				FloorObjectPattern.None, Color.White, 
				Color.Transparent, FloorObjectStyle.DefaultFont, 
				FloorObjectStyle.DefaultHilighter, 
				FloorObjectShape.Rectangle, FloorUnitType, new Size (96, 18));
			// Dictionary.Add throws on a duplicate key, so each tool may be added only once here.
			toolboxFloorObjectTemplates.Add (ToolBoxTools.AddBar, defbar);

			FloorObjectStyle defbuffet = new FloorObjectStyle (FloorObjectType.BuffetTable, 
				Color.Crimson, Color.Black, 
				FloorObjectPattern.None, Color.White, 
				Color.Transparent, FloorObjectStyle.DefaultFont, 
				FloorObjectStyle.DefaultHilighter, 
				FloorObjectShape.Rectangle, FloorUnitType, new Size (60, 30));
			toolboxFloorObjectTemplates.Add (ToolBoxTools.AddBuffetTable, defbuffet);

			// Unlike the bar, buffet and text label templates, which take the plan's unit type,
			// this template and the ones after it are fixed to FloorUnitType.American.
			FloorObjectStyle defDanceFloor = new FloorObjectStyle (FloorObjectType.DanceFloor, 
				Color.MistyRose, 
				FloorObjectPattern.LargeCheckerBoard, 
				Color.LightSalmon, Color.Black, 
				FloorObjectShape.Rectangle, FloorUnitType.American, 
				new Size (300, 300));
			toolboxFloorObjectTemplates.Add (
				ToolBoxTools.AddDanceFloor, defDanceFloor);

			FloorObjectStyle defexit = new FloorObjectStyle (FloorObjectType.Exit, 
				Color.Green, 
				Color.Yellow, 
				FloorObjectPattern.None, Color.White, 
				Color.Transparent, FloorObjectStyle.DefaultFont, 
				FloorObjectStyle.DefaultHilighter, 
				FloorObjectShape.Rectangle, FloorUnitType.American, 
				new Size (48, 12));
			toolboxFloorObjectTemplates.Add (ToolBoxTools.AddExit, defexit);

			FloorObjectStyle defStage = new FloorObjectStyle (FloorObjectType.Stage, 
				Color.SandyBrown, 
				FloorObjectPattern.SmallCheckerBoard, 
				Color.GhostWhite, Color.Black, 
				FloorObjectShape.Rectangle, FloorUnitType.American, 
				new Size (360, 240));
			toolboxFloorObjectTemplates.Add (ToolBoxTools.AddStage, defStage);

			FloorObjectStyle defTableOval = new FloorObjectStyle (FloorObjectType.Table, 
				Color.Yellow, Color.Black, 
				FloorObjectShape.Round, FloorUnitType.American, 
				new Size (60, 60));
			defTableOval.Pattern = FloorObjectPattern.DiagonalCross;
			defTableOval.PattColor = Color.GhostWhite;
			toolboxFloorObjectTemplates.Add (ToolBoxTools.AddTableOval, defTableOval);

			FloorObjectStyle defTableRect = new FloorObjectStyle (FloorObjectType.Table, 
				Color.Yellow, Color.Black, 
				FloorObjectShape.Rectangle, FloorUnitType.American, 
				new Size (60, 30));
			defTableRect.Pattern = FloorObjectPattern.DiagonalCross;
			defTableRect.PattColor = Color.GhostWhite;
			toolboxFloorObjectTemplates.Add (ToolBoxTools.AddTableRect, defTableRect);

			FloorObjectStyle defTextLabel = new FloorObjectStyle (FloorObjectType.TextLabel, 
				Color.Transparent, Color.Black, FloorObjectShape.Rectangle, FloorUnitType, 
				new Size (128, 32));
			toolboxFloorObjectTemplates.Add (ToolBoxTools.AddTextLabel, defTextLabel);

			// Built with the parameterless constructor and then given only a type and a size whose
			// width is zero, so every other setting comes from that constructor.
			FloorObjectStyle defWall = new FloorObjectStyle ();
			defWall.FloorObjectType = FloorObjectType.Wall;
			defWall.FloorSize = new Size (0, 240);
			toolboxFloorObjectTemplates.Add (ToolBoxTools.AddWall, defWall);
		}
		#endregion
		#region Public properties.
		public Image BackgroundImage
		{
			get
			{
				return backgroundImage;
			}
			set
			{
				// Compares references, so assigning the same Image object again raises no event.
				if (backgroundImage != value)
				{
					backgroundImage = value;
					// The event is raised before IsModified is set, so a handler that reads
					// IsModified may still see the old value; FloorSize does these two steps in
					// the opposite order.
					if (this.BackgroundImageChanged != null)
						BackgroundImageChanged (this, EventArgs.Empty);
					IsModified = true;
				}
			}
		}
		/// <summary>
		/// Gets or sets a collection of FloorObject-derived objects that compose this floor.
		/// </summary>
		public FloorObjectCollection FloorObjects
		{
			get
			{
				return floorObjects;
			}
			set
			{
				if (floorObjects != value)
				{
					// Unsubscribes from the outgoing collection so that its later changes no
					// longer mark this plan as modified.
					if (floorObjects != null)
						floorObjects.CollectionModified -= 
							new EventHandler (floorObjects_CollectionModified);
					floorObjects = value;
					floorObjects.CollectionModified += 
						new EventHandler (floorObjects_CollectionModified);
					IsModified = true;
				}
			}
		}
		/// <summary>
		/// Gets or sets the size of this floor in pixels.
		/// </summary>
		public Size FloorSize
		{
			get
			{
				return floorSize;
			}
			set
			{
				// Size compares by width and height, so setting an equal size neither marks the
				// plan modified nor raises FloorSizeChanged.
				if (floorSize != value)
				{
					floorSize = value;
					IsModified = true;
					if (FloorSizeChanged != null)
						FloorSizeChanged (this, EventArgs.Empty);
				}
			}
		}
		public FloorUnitType FloorUnitType
		{
			get
			{
				return floorUnitType;
			}
			set
			{
				if (floorUnitType != value)
				{
					floorUnitType = value;
					IsModified = true;
				}
			}
		}
		public bool IsModified
		{
			get
			{
				return isModified;
			}
			// Has no equality check: each assignment stores the value and writes a line to the
			// console, even when the value is unchanged.
			set
			{
				isModified = value;
				Console.WriteLine ("FloorPlanInfo.IsModified = {0}", isModified);
			}
		}
		public Dictionary<ToolBoxTools, FloorObjectStyle> ToolboxFloorObjectTemplates
		{
			get
			{
				return toolboxFloorObjectTemplates;
			}
			// Replaces the whole template table; entries are not merged with the old ones.
			set
			{
				if (toolboxFloorObjectTemplates != value)
				{
					toolboxFloorObjectTemplates = value;
					IsModified = true;
				}
			}
		}
		#endregion
		#region Public methods.
		/// <summary>
		/// Gets the default style for a ToolBoxTool. Every ToolBoxTool must have
		/// a corresponding default style.
		/// </summary>
		internal FloorObjectStyle getDefaultStyle (ToolBoxTools tool)
		{
			FloorObjectStyle foStyle = null;
			// Returns null for a tool that has no entry. TryGetValue already leaves foStyle null
			// in that case, so both branches give the same result.
			if (this.toolboxFloorObjectTemplates.TryGetValue (tool, out foStyle))
				return foStyle;
			else
				return null;
		}
		/// <summary>
		/// Gets a list of SeaterFloorObjects representing all tables, in any shape.
		/// Helper for report generator, where it's a lot simpler to work with this set of objects
		/// and easier to enumerate over this collection more than once or from more than one thread,
		/// etc. than to try to do that with the FloorObjectCollection.
		/// </summary>
		public List<SeaterFloorObject> GetTables ()
		{
			List<SeaterFloorObject> tableList = new List<SeaterFloorObject> ();
			// With no collection assigned, an empty list is returned rather than null.
			if (floorObjects != null)
			{
				// Filters by type first. The as-cast then drops any Table-typed object that is not
				// a SeaterFloorObject, so the list may be shorter than the array. Each call builds
				// a new list.
				FloorObject[] array = floorObjects.GetFloorObjects (FloorObjectType.Table);
				foreach (FloorObject item in array)
				{
					SeaterFloorObject seater = item as SeaterFloorObject;
					if (seater != null)
						tableList.Add (seater);
				}
			}
			return tableList;
		}
		/// <summary>
		/// Sets the size of this floor, in either feet or meters,
		/// depending on type.
		/// </summary>
		public void SetFloorSizeInFeetOrMeters (FloorUnitType type, Size worldSize)
		{
			// The unit type is set first because the conversion below reads the floorUnitType
			// field.
			this.FloorUnitType = type;
			// The converted value is cast to int, which drops any fractional part of the pixel
			// result.
			int pixelsWidth = 
				(int) FloorUnitConverter.ToSmallUnit (floorUnitType, worldSize.Width);
			int pixelsHeight = 
				(int) FloorUnitConverter.ToSmallUnit (floorUnitType, worldSize.Height);
			// Writes the field directly instead of going through FloorSize, so FloorSizeChanged is
			// not raised here; IsModified is set explicitly on the next line instead.
			floorSize = new Size (pixelsWidth, pixelsHeight);
			IsModified = true;
		}
		/// <summary>
		/// Writes one FloorPlan element containing Dimensions, ToolBoxStyleTemplates,
		/// BackgroundImage and FloorObjects, in that order. Unit and tool names are written as enum
		/// names, not as numbers.
		/// </summary>
		public void WriteXml (XmlWriter xw)
		{
			xw.WriteStartElement ("FloorPlan");
			xw.WriteStartElement ("Dimensions");
			DataStore.WriteXmlAttribute (xw, "FloorUnitType", 
				Enum.GetName (typeof (FloorUnitType), this.floorUnitType));
			DataStore.WriteXmlAttribute (xw, "Width", floorSize.Width);
			DataStore.WriteXmlAttribute (xw, "Height", floorSize.Height);
			xw.WriteEndElement ();
			xw.WriteStartElement ("ToolBoxStyleTemplates");
			foreach (KeyValuePair<ToolBoxTools, FloorObjectStyle> pair in 
				toolboxFloorObjectTemplates)
			{
				// Each template is wrapped in its own ToolBoxTemplate element, with the tool name
				// as an attribute and the style's XML as its content.
				xw.WriteStartElement ("ToolBoxTemplate");
				DataStore.WriteXmlAttribute (xw, "ToolBoxTool",
					Enum.GetName (typeof (ToolBoxTools), pair.Key));
				pair.Value.WriteXml (xw);
				xw.WriteEndElement ();
			}
			xw.WriteEndElement ();
			xw.WriteStartElement ("BackgroundImage");
			// With no image, Width and Height are written as 0 and the element gets no text, which
			// marks the image as absent.
			if (this.backgroundImage == null)
			{
				DataStore.WriteXmlAttribute (xw, "Width", 0);
				DataStore.WriteXmlAttribute (xw, "Height", 0);
			}
			else
			{
				DataStore.WriteXmlAttribute (xw, "Width", this.backgroundImage.Width);
				DataStore.WriteXmlAttribute (xw, "Height", this.backgroundImage.Height);
				MemoryStream ms = new MemoryStream ();
				// The image is re-encoded as JPEG no matter what format it was loaded in, then
				// stored as Base64 text inside the element.
				backgroundImage.Save (ms, ImageFormat.Jpeg);
				byte[] imgBytes = ms.ToArray ();
				string base64 = Convert.ToBase64String (imgBytes);
				xw.WriteString (base64);
			}
			xw.WriteEndElement ();
			xw.WriteStartElement ("FloorObjects");
			floorObjects.WriteXml (xw);
			xw.WriteEndElement ();
			xw.WriteEndElement ();
		}
		#endregion
		#region Private event handlers.
		private void floorObjects_CollectionModified (object sender, EventArgs e)
		{
			IsModified = true;
		}
		#endregion
	}
}
