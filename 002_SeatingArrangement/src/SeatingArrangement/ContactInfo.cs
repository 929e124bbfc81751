/*
 * Holds how to reach a guest party (an address, two phone numbers, a fax number and an email
 * address) and writes it as one ContactInfo XML element, with the address writing itself first and
 * each string then added as a child element through DataStore.WriteXmlElement.
 */
using System;
using System.Xml;

namespace SeatingArrangement
{
    /// <summary>
    /// How to reach a guest party. Every field starts empty rather than null, so it can be shown
    /// and edited straight away.
    /// </summary>
    [Serializable]
    public class ContactInfo
    {
        /// <summary>
        /// WriteXml calls address.WriteXml directly, so Address must not be set to null.
        /// </summary>
        private AddressInfo address = new AddressInfo();
        private string phone1 = "";
        private string phone2 = "";
        private string fax = "";
        private string email = "";

        public ContactInfo()
        {
        }

        public void WriteXml(XmlWriter xw)
        {
            xw.WriteStartElement("ContactInfo");
            address.WriteXml(xw);
            DataStore.WriteXmlElement(xw, "Phone1", phone1);
            DataStore.WriteXmlElement(xw, "Phone2", phone2);
            DataStore.WriteXmlElement(xw, "Fax", fax);
            DataStore.WriteXmlElement(xw, "Email", email);
            xw.WriteEndElement();
        }

        public AddressInfo Address { get { return address; } set { address = value; } }
        public string Phone1 { get { return phone1; } set { phone1 = value; } }
        public string Phone2 { get { return phone2; } set { phone2 = value; } }
        public string Fax { get { return fax; } set { fax = value; } }
        public string Email { get { return email; } set { email = value; } }
    }
}
