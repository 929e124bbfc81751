/*
 * Holds one guest's name, age group, party, comments and table number, and uses IsDefault to track
 * whether the name, age group, comments or table have been set away from their starting values.
 * The Name, AgeGroup and Comments setters clear IsDefault only on a real change. SeatedAtTable
 * raises SeatedModified when the table number changes. WriteXml emits these fields as a Guest
 * element through the DataStore helpers.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
	[Serializable]
	public class GuestInfo
	{
		public event EventHandler SeatedModified;

		string name = "";
		AgeGroup ageGroup = AgeGroup.Adults;
		GuestParty guestParty;
		string comments = "";
		/// <summary>
		/// A value of 0 means not seated, and IsSeated tests for exactly this.
		/// </summary>
		int seatedAtTable = 0;
		bool isDefault = true;

		public GuestInfo (GuestParty guestParty, AgeGroup ageGroup, string name)
		{
			this.guestParty = guestParty;
			this.ageGroup = ageGroup;
			this.name = name;
		}
		public GuestInfo() : this( null, AgeGroup.Adults, "" )
		{
		}
		public Brush GetPrimaryGroupSeatBrush()
		{ 
			// A guest with no party is drawn with red. Otherwise the party's brush is used.
			if( guestParty == null ) 
				return Brushes.Red;
			return guestParty.GetPrimaryGroupSeatBrush();
		}
		public override string ToString()
		{
			return Name;
		}

		public void WriteXml( XmlWriter xw )
		{
			xw.WriteStartElement( "Guest" );
			// This writes the raw field rather than the Name property, so an empty name stays
			// empty in the XML instead of becoming the age group text.
			DataStore.WriteXmlAttribute( xw, "Name", name);
			DataStore.WriteXmlAttribute( xw, "IsDefault", isDefault);
			DataStore.WriteXmlElement( xw, "AgeGroup", Enum.GetName(typeof(AgeGroup), ageGroup) );
			DataStore.WriteXmlElement( xw, "Comments", comments );
			DataStore.WriteXmlElement( xw, "SeatedAtTable", seatedAtTable);
			xw.WriteEndElement();

		}

		public AgeGroup AgeGroup
		{
			get{ return ageGroup; }
			set
			{
				if( ageGroup != value )
				{
					IsDefault = false;
					ageGroup = value;
				}
			}
		}
		public string Comments
		{
			get{ return comments; }
			set
			{
				if( comments != value )
				{
					IsDefault = false;
					comments = value;
				}
			}
		}

		public GuestParty GuestParty
		{
			get{ return guestParty; }
			set{ guestParty = value; }
		}

		public bool IsDefault
		{
			get{ return isDefault; }
			set{ isDefault = value; }
		}
		public bool IsSeated
		{
			get{ return seatedAtTable != 0; }
		}

		public string Name
		{
			get
			{
				if( name != "" ) 
					return name;
				// An unnamed adult displays as "Adults", the enum value's name.
				return string.Format( "{0}", AgeGroup );
			}
			set
			{
				if( name != value )
				{
					IsDefault = false;
					name = value;
				}
			}
		}

		public int SeatedAtTable
		{
			get{ return seatedAtTable; }
			set
			{
				// Any nonzero table clears IsDefault, even when it equals the current value, while
				// setting 0 leaves IsDefault as it is. The event fires only on an actual change:
				// 0→3 raises it, 3→3 does not.
				if( value != 0 ) IsDefault = false;
				if( value != seatedAtTable )
				{
					seatedAtTable = value;
					if( SeatedModified != null )
						SeatedModified( this, EventArgs.Empty );
				}
			}
		}
	}
}
