/*
 * Stores a postal address, with an optional name, as six strings. WriteXml writes it as one
 * Address element through DataStore.WriteXmlElement. ToString formats it as multi-line text.
 * Equals, GetHashCode and the == operator all compare the text from ToString(true), so equality
 * and hashing stay consistent.
 */
using System;

namespace SeatingArrangement {
	/// <summary>
	/// Holds information pertaining to an address.
	/// </summary>
	[Serializable()]
	public class AddressInfo {
		private string name = "";
		private string address = "";
		private string city = "";
		private string state = "";
		private string zip = "";
		private string country = "";

		public AddressInfo(string name, string address, string city, string state, string zip, string country) {
			this.name = name;
			this.address = address;
			this.city = city;
			this.state = state;
			this.zip = zip;
			this.country = country;
		}
		
		public AddressInfo(string address, string city, string state, string zip, string country) : this("", address, city, state, zip, country) { }
		public AddressInfo() {}

		/// <summary>
		/// Emits the six fields as child elements of a single Address element, always in this fixed
		/// order.
		/// </summary>
		public void WriteXml(System.Xml.XmlWriter xw) {
			xw.WriteStartElement("Address");
				DataStore.WriteXmlElement(xw, "Name", name);
				DataStore.WriteXmlElement(xw, "Address", address);
				DataStore.WriteXmlElement(xw, "City", city);
				DataStore.WriteXmlElement(xw, "State", state);
				DataStore.WriteXmlElement(xw, "Zip", zip);
				DataStore.WriteXmlElement(xw, "Country", country);
			xw.WriteEndElement();
		}

		/// <summary>
		/// Example: name "Bob", address "1 Main", city "X", state "Y", zip "1", without country
		/// gives "Bob\r\n1 Main\r\nX, Y 1"; an empty name drops its whole line.
		/// </summary>
		public string ToString(bool doIncludeCountry) {
			if (doIncludeCountry)
				return string.Format("{0}{1}\r\n{2}, {3} {4}\r\n{5}", name == "" ? "" : name + "\r\n", address, city, state, zip, country);
			else
				return string.Format("{0}{1}\r\n{2}, {3} {4}", name == "" ? "" : name + "\r\n", address, city, state, zip);
		}
		
		public override string ToString() { return ToString(false); }

		/// <summary>
		/// Two addresses that differ only in country are unequal, even though the plain ToString()
		/// output hides the difference.
		/// </summary>
		public override bool Equals(object obj) {
			AddressInfo a = obj as AddressInfo;
			if (object.ReferenceEquals(a, null))
				return false;

			// Explicitly include country
			string taken = this.ToString(true);
			string given = a.ToString(true);
			
			return taken.Equals(given);
		}

		/// <summary>
		/// The hash comes from the same text Equals uses, so setters change it; don't modify an
		/// instance while it is a key in a hashed collection.
		/// </summary>
		public override int GetHashCode() {
			// Explicitly include country
			return this.ToString(true).GetHashCode();
		}

		/// <summary>
		/// A null left side equals only a null right side; otherwise Equals decides, returning
		/// false for a null right side.
		/// </summary>
		public static bool operator==(AddressInfo lhs, AddressInfo rhs) {
			if (object.ReferenceEquals(lhs, null))
				return object.ReferenceEquals(rhs, null);

			return lhs.Equals(rhs);
		}

		public static bool operator!=(AddressInfo lhs, AddressInfo rhs) {
			return !(lhs == rhs);
		}

		public string Address { get { return address; } set { address = value; } }
		public string City { get { return city; } set { city = value; } }
		public string Country { get { return country; } set { country = value; } }
		public string Name { get { return name; } set { name = value; } }
		public string State { get { return state; } set { state = value; } }
		public string Zip { get { return zip; } set { zip = value; } }
	}
}
