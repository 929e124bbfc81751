/*
 * Holds the drawing style of a floor object: its colors, hatch pattern, font, highlight pen,
 * shape, unit type and two separate sizes. It keeps ready-made brushes in step with the colors.
 * Setting BackColor, PattColor or Pattern rebuilds the fill brush and raises StyleChanged, while
 * ForeColor and LabelColor rebuild only their own brushes and raise no event. The shorter
 * constructors all chain to the eleven-argument one, which creates every brush. Styles compare by
 * value, can be cloned, and write themselves to XML as child elements of whatever element the
 * caller has open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;

namespace SeatingArrangement
{
	public class FloorObjectStyle : ICloneable 
	{
		public event EventHandler StyleChanged;

		// pens/brushes
		public static Pen		DefaultPen				= new Pen(Color.Black, 1f);
		/// <summary>
		/// These static pen and font instances are handed to many styles by reference, so mutating
		/// one, rather than replacing it, shows up in every style that holds it.
		/// </summary>
		public static Pen		DefaultHilighter		= new Pen(Color.Red, 2f);
		public static Font		DefaultFont				= new Font("Arial", 8.0f);
		public static Brush		DefaultBrushForeColor	=	Brushes.Black;

		// floorObject drawing style
		FloorObjectType		floorObjectType					=
				FloorObjectType.Generic;
		Color				backColor						=
				Color.LightBlue;
		Color				pattColor						=
				Color.GhostWhite;
		Color				foreColor						=	Color.Black;
		Color				labelColor						=
				Color.WhiteSmoke;
		Font				font							=
				DefaultFont;
		FloorObjectPattern		pattern						=
				FloorObjectPattern.None;
		Pen					hilighter						=
				DefaultHilighter;
		Brush				brush							=
				Brushes.LightBlue;
		Brush				brushLabelBackground			=
				Brushes.WhiteSmoke;
		Brush				brushForeColor					=
				DefaultBrushForeColor;

		// knockedoffobject drawing style
		FloorObjectShape	shape							=
				FloorObjectShape.Rectangle;
		FloorUnitType		floorUnitType					=
				FloorUnitType.American;
		/// <summary>
		/// size backs Width and Height and is only set by SetFloorSize and Clone, while floorSize
		/// is set by the constructors and the FloorSize property; the two never feed each other.
		/// </summary>
		Size				size							=
				Size.Empty;

		// floor style
		Size floorSize										=
				Size.Empty;

		public
		FloorObjectStyle()
			: base()
		{}

		public
		FloorObjectStyle(FloorObjectType floorObjectType,
			Color backColor, Color foreColor,
			FloorObjectPattern pattern, Color pattColor,
			Color labelColor,
			Font font, Pen hilighter,
			FloorObjectShape shape,
			FloorUnitType floorUnitType, Size floorSize )
		{
			this.floorObjectType = floorObjectType;

			this.pattern = pattern;
			this.backColor = backColor;
			this.pattColor = pattColor;
			// ForeColor and LabelColor go through their setters so that brushForeColor and
			// brushLabelBackground get created. resetBrush needs pattern, pattColor and backColor
			// already assigned, so they must be set first; its StyleChanged call reaches no one
			// yet, since nothing can have subscribed.
			ForeColor = foreColor;
			this.font = font;
			this.hilighter = hilighter;
			LabelColor = labelColor;
			resetBrush();

			this.shape = shape;
			this.floorUnitType = floorUnitType;
			FloorSize = floorSize;
		}

		/// <summary>
		/// Uses the default label color, font and highlight pen; the size argument is forwarded
		/// into the floorSize slot, so Width and Height stay zero until SetFloorSize is called.
		/// </summary>
		public
		FloorObjectStyle(FloorObjectType floorObjectType,
			Color backColor, Color foreColor,
			FloorObjectShape shape, FloorUnitType floorUnitType,  
			Size size )
			: this(floorObjectType,
				 backColor, foreColor,
				 FloorObjectPattern.None, Color.White,
				 Color.WhiteSmoke,
				 DefaultFont, DefaultHilighter,
				 shape, floorUnitType, size)
		{}

		public
		FloorObjectStyle(Color backColor)
			: this(FloorObjectType.Generic,
				backColor, Color.Black,
				FloorObjectPattern.None, Color.GhostWhite,
				Color.WhiteSmoke,
				DefaultFont, DefaultHilighter,
				FloorObjectShape.Rectangle,
				FloorUnitType.American,
				Size.Empty
				)
		{}

		/// <summary>
		/// Stores s in size, which Width and Height report, together with the unit type; FloorSize
		/// is left as it was and no event is raised.
		/// </summary>
		public void
		SetFloorSize(FloorUnitType unitType, Size s)
		{
			floorUnitType = unitType;
			size = s;
		}

		public
		FloorObjectStyle(FloorObjectType floorObjectType,
			Color backColor,
			FloorObjectPattern pattern, Color pattColor,
			Color foreColor,
			FloorObjectShape shape,
			FloorUnitType floorUnitType, Size size )
			: this(floorObjectType,
				 backColor, foreColor,
				 pattern, pattColor, Color.WhiteSmoke,
				 DefaultFont, DefaultHilighter, shape, floorUnitType, size)
		{}

		/// <summary>
		/// Writes only child elements, so the caller must have started the enclosing element.
		/// Colors are stored by Color.Name, which is a known-color name such as LightBlue or, for
		/// unnamed colors, a hex ARGB string; enums are stored by member name. The Size element
		/// takes FloorSize, not the size behind Width and Height.
		/// </summary>
		public void
		WriteXml(XmlWriter xw) {
			// style
			DataStore.WriteXmlElement(xw, "BackColor", backColor.Name);
			DataStore.WriteXmlElement(xw, "ForeColor", foreColor.Name);
			DataStore.WriteXmlElement(xw, "PattColor", pattColor.Name);
			DataStore.WriteXmlElement(
					xw, "Pattern",
					Enum.GetName(typeof(FloorObjectPattern), pattern)
					);
			DataStore.WriteXmlElement(xw, "LabelColor", labelColor.Name);
			DataStore.WriteXmlElement(
					xw, "Type",
					Enum.GetName(typeof(FloorObjectType), FloorObjectType)
					 );
			DataStore.WriteXmlElement(
				xw, "Shape",
				Enum.GetName(typeof(FloorObjectShape), shape)
				 );
			// style font
			xw.WriteStartElement("Font");
				DataStore.WriteXmlAttribute(xw, "Family",
					font.FontFamily.Name);
				DataStore.WriteXmlAttribute(xw, "SizeEm",
					font.Size);
				DataStore.WriteXmlAttribute(xw, "Style",
					font.Style.ToString());
			xw.WriteEndElement();
			// style size
			xw.WriteStartElement("Size");
				DataStore.WriteXmlAttribute(xw, "Width",
					FloorSize.Width);
				DataStore.WriteXmlAttribute(xw, "Height",
					FloorSize.Height);
			xw.WriteEndElement();
		}

		public FloorObjectType
		FloorObjectType {
			get {return floorObjectType;}
			set {floorObjectType = value;}
		}

		public Color
		BackColor {
			get {return backColor;}
			set {
				backColor = value;
				resetBrush();
			}
		}

		public Color
		PattColor {
			get {return pattColor;}
			set {
				pattColor = value;
				resetBrush();
			}
		}

		public Color
		ForeColor {
			get {return foreColor;}
			set {
				foreColor = value;
				brushForeColor = new SolidBrush(foreColor);
			}
		}

		public Color
		LabelColor {
			get {return labelColor;}
			set {
				labelColor = value;
				// The label background keeps the color at alpha 153 of 255, about 60% opaque.
				// Transparent is kept fully transparent; otherwise FromArgb would turn it into a
				// translucent white.
				brushLabelBackground = new SolidBrush(
					value != Color.Transparent
					? Color.FromArgb(153, value) // labelColor
					: Color.Transparent
					);
			}
		}

		public Font
		Font {
			get {return font;}
			// Unlike the color setters, this neither rebuilds a brush nor raises StyleChanged.
			set {font = value;}
		}

		public FloorObjectPattern
		Pattern {
			get {return pattern;}
			set {
				pattern = value;
				resetBrush();
			}
		}

		[Browsable(false)]
		public Brush
		Brush {
			get {return brush;}
		}

		[Browsable(false)]
		public Brush
		BrushLabelBackground {
			get {return brushLabelBackground;}
		}

		public Brush
		BrushForeColor {
			get {return brushForeColor;}
		}

		public Pen
		Hilighter {
			get {return hilighter;}
		}

		public FloorUnitType
		FloorUnitType {
			get {return floorUnitType;}
			set {floorUnitType = value;}
		}

		public Size
		FloorSize {
			get {return floorSize;}
			set {floorSize = value;}
		}

		public int
		Width {
			get {return size.Width;}
		}

		public int
		Height {
			get {return size.Height;}
		}

		public FloorObjectShape
		Shape {
			get {return shape;}
			set {shape = value;}
		}

		private void
		resetBrush() {
			// With no pattern the fill is solid backColor. Otherwise the pattern's numeric value
			// is reinterpreted as a HatchStyle, so its non-None members have to line up with
			// HatchStyle values, and the hatch is drawn in pattColor over a backColor ground.
			if (pattern == FloorObjectPattern.None)
				brush = new SolidBrush(backColor);
			else {
				HatchStyle selectedHatchStyle =
					(HatchStyle) pattern;
				brush = new HatchBrush(
					selectedHatchStyle,
					pattColor,
					backColor
					);
			}
			OnStyleChanged();
		}

		public void
		OnStyleChanged() {
			if ( StyleChanged != null )
				StyleChanged(this, EventArgs.Empty);
		}

		public override string
		ToString() {
			return string.Format(
				"Pattern: {0}\tBack: {1}\tPatt: {2}\tFore: {3}",
				pattern, backColor, pattColor,
				foreColor
				);
		}

		public override int
		GetHashCode() {
			// Sums the hashes of exactly the fields Equals compares, leaving out floorSize and the
			// highlight pen in both, so equal styles hash alike; the int additions wrap silently
			// on overflow.
			int hashCode = 0;
			hashCode += backColor.GetHashCode();
			hashCode += pattColor.GetHashCode();
			hashCode += foreColor.GetHashCode();
			hashCode += labelColor.GetHashCode();
			hashCode += font.GetHashCode();
			hashCode += pattern.GetHashCode();
			hashCode += shape.GetHashCode();
			hashCode += floorUnitType.GetHashCode();
			hashCode += size.GetHashCode();
			hashCode += floorObjectType.GetHashCode();
			return hashCode;
		}
		
		public override bool
		Equals(object obj) {
			// Casting to object makes the null test a plain reference check instead of calling the
			// overloaded == below, which would call Equals again.
			FloorObjectStyle fos = obj as FloorObjectStyle;
			if ( fos == (object) null )
				return false;

			if (
				backColor == fos.backColor
				&&
				pattColor == fos.pattColor
				&&
				foreColor == fos.foreColor
				&&
				pattern == fos.pattern
				&&
				labelColor == fos.labelColor
				&&
				font == fos.font
				&&
				shape == fos.shape
				&&
				floorUnitType == fos.floorUnitType
				&&
				size == fos.size
				&&
				floorObjectType == fos.floorObjectType

				)
				return true;

			return false;
		}

		public static bool
		operator == (FloorObjectStyle lhs, FloorObjectStyle rhs) {
			// Both operands are viewed as object so the null tests don't recurse into this
			// operator. Two nulls are equal, exactly one null is unequal, and otherwise Equals
			// decides.
			object lhsObj = lhs;
			object rhsObj = rhs;
			if ( lhsObj == null || rhsObj == null )
				if ( lhsObj == null && rhsObj == null )
					return true;
				else
					return false;
			return lhs.Equals(rhs);
		}

		public static bool
		operator != (FloorObjectStyle lhs, FloorObjectStyle rhs) {
			object lhsObj = lhs;
			object rhsObj = rhs;
			if ( lhsObj == null || rhsObj == null )
				if ( lhsObj == null && rhsObj == null )
					return false;
				else
					return true;
			return !lhs.Equals(rhs);
		}

		public object
		Clone() {
			// Fonts and the hilighter pen are shared with the copy, not duplicated. The constructor
			// takes floorSize, so the size field is copied after it.
			FloorObjectStyle fos =
			new FloorObjectStyle(
				this.FloorObjectType,
				backColor,
				foreColor,
				pattern,
				pattColor,
				this.labelColor,
				font,
				hilighter,
				shape,
				floorUnitType,
				floorSize
				);
			fos.size = size;
			return fos;
		}
	} // FloorObjectStyle
}
