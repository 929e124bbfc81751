using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace SeatingArrangement
{
    /// <summary>
    /// A group of guests invited together, such as a family, with its contact details, its
    /// primary and social group and one GuestInfo per person. The guest grid binds the public
    /// properties by name, and import and export use the ones marked for it.
    /// </summary>
    public class GuestParty : IContactable
    {
        /// <summary>
        /// A party with no name and no guests. Raising GuestPartyModified with it stands for a
        /// change to the whole list.
        /// </summary>
        public static readonly GuestParty Empty = new GuestParty();

        /// <summary>
        /// Raised when guests are added, removed or rebuilt, and when a guest is seated or
        /// unseated.
        /// </summary>
        public event EventHandler GuestsInfoModified;
        /// <summary>
        /// Raised with the party as sender when one of its guests is seated or unseated.
        /// </summary>
        public event EventHandler NumSeatedGuestsModified;

        #region Data Members

        private string name = "";
        private string primaryGroup = "";
        private string socialGroup = "";
        private AgeGroup ageGroup = AgeGroup.Adults;
        private SeatingPreferences seatingPreferences = SeatingPreferences.None;
        private bool isRsvp = false;
        private ContactInfo contactInfo = new ContactInfo();
        private EventInfo eventInfo = null;
        private List<GuestInfo> guestsInfo = new List<GuestInfo>();

        #endregion

        #region Constructors

        public GuestParty() : this("", 0, 0)
        {
        }

        public GuestParty(string name, int numAdults, int numChildren)
        {
            this.name = name;
            CreateDefaultGuestsInfo(numAdults, numChildren);
        }

        #endregion

        #region Properties

        [Exportable, Importable, ImportRequired, FriendlyName("Group Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Every guest who is not in AgeGroup.Children. Setting a different count rebuilds the
        /// guests as defaults.
        /// </summary>
        [Exportable, Importable, FriendlyName("Adults")]
        public int NumAdults
        {
            get { return NumGuests - NumChildren; }
            set
            {
                if (value != NumAdults)
                    CreateDefaultGuestsInfo(value, NumChildren);
            }
        }

        /// <summary>
        /// The guests in AgeGroup.Children. Setting a different count rebuilds the guests as
        /// defaults.
        /// </summary>
        [Exportable, Importable, FriendlyName("Children")]
        public int NumChildren
        {
            get
            {
                int count = 0;
                foreach (GuestInfo gi in guestsInfo)
                    if (gi.AgeGroup == AgeGroup.Children)
                        count++;
                return count;
            }
            set
            {
                if (value != NumChildren)
                    CreateDefaultGuestsInfo(NumAdults, value);
            }
        }

        /// <summary>
        /// The name of one of the event's primary groups, or "" for none.
        /// </summary>
        [Exportable, Importable, FriendlyName("Primary Group")]
        public string PrimaryGroup
        {
            get { return primaryGroup; }
            set { primaryGroup = value; }
        }

        [Exportable, Importable, FriendlyName("Social Group")]
        public string SocialGroup
        {
            get { return socialGroup; }
            set { socialGroup = value; }
        }

        [Exportable, Importable, FriendlyName("Age Group")]
        public AgeGroup AgeGroup
        {
            get { return ageGroup; }
            set { ageGroup = value; }
        }

        [Exportable, Importable, FriendlyName("RSVP'd")]
        public bool IsRsvp
        {
            get { return isRsvp; }
            set { isRsvp = value; }
        }

        [Exportable, Importable, FriendlyName("Seating Preferences")]
        public SeatingPreferences SeatingPreferences
        {
            get { return seatingPreferences; }
            set { seatingPreferences = value; }
        }

        [Exportable, Importable]
        public string Phone
        {
            get { return contactInfo.Phone1; }
            set { contactInfo.Phone1 = value; }
        }

        [Exportable, Importable]
        public string Fax
        {
            get { return contactInfo.Fax; }
            set { contactInfo.Fax = value; }
        }

        [Exportable, Importable]
        public string Email
        {
            get { return contactInfo.Email; }
            set { contactInfo.Email = value; }
        }

        [Exportable, Importable]
        public string Address
        {
            get { return contactInfo.Address.Address; }
            set { contactInfo.Address.Address = value; }
        }

        [Exportable, Importable]
        public string City
        {
            get { return contactInfo.Address.City; }
            set { contactInfo.Address.City = value; }
        }

        [Exportable, Importable]
        public string State
        {
            get { return contactInfo.Address.State; }
            set { contactInfo.Address.State = value; }
        }

        [Exportable, Importable]
        public string Zip
        {
            get { return contactInfo.Address.Zip; }
            set { contactInfo.Address.Zip = value; }
        }

        [Exportable, Importable]
        public string Country
        {
            get { return contactInfo.Address.Country; }
            set { contactInfo.Address.Country = value; }
        }

        public int NumGuests
        {
            get { return guestsInfo.Count; }
        }

        /// <summary>
        /// True when the party has guests and every one of them that can be seated is seated.
        /// Children count only while the event does not seat them separately.
        /// </summary>
        public bool IsSeated
        {
            get
            {
                return NumGuests > 0
                    && GetNumGuestsSeated(isSeatChildrenSeperately()) == GetSeatableGuestCount();
            }
        }

        public ContactInfo ContactInfo
        {
            get { return contactInfo; }
            set { contactInfo = value; }
        }

        /// <summary>
        /// The event the party belongs to; null until the party is put in an event's list.
        /// </summary>
        public EventInfo EventInfo
        {
            get { return eventInfo; }
            set { eventInfo = value; }
        }

        [Browsable(false)]
        public List<GuestInfo> GuestsInfo
        {
            get { return guestsInfo; }
        }

        #endregion

        #region Methods

        public void Add(GuestInfo gi)
        {
            addGuest(gi);
            onGuestsInfoModified();
        }

        /// <summary>
        /// Removes every guest. Seated guests are unseated first, so no table keeps a guest
        /// that left the party.
        /// </summary>
        public void RemoveAll()
        {
            removeAllGuests();
            onGuestsInfoModified();
        }

        /// <summary>
        /// Replaces the guests with default ones named "Adult 1", "Adult 2", ... and "Child 1",
        /// ..., adults first.
        /// </summary>
        public void CreateDefaultGuestsInfo(int numAdults, int numChildren)
        {
            removeAllGuests();
            for (int i = 0; i < numAdults; i++)
                addGuest(new GuestInfo(this, AgeGroup.Adults, string.Format("Adult {0}", i + 1)));
            for (int i = 0; i < numChildren; i++)
                addGuest(new GuestInfo(this, AgeGroup.Children, string.Format("Child {0}", i + 1)));
            onGuestsInfoModified();
        }

        public bool IsAllGuestInfoDefault()
        {
            foreach (GuestInfo gi in guestsInfo)
                if (!gi.IsDefault)
                    return false;
            return true;
        }

        /// <summary>
        /// Counts the seated guests, leaving out children when they are seated separately.
        /// </summary>
        public int GetNumGuestsSeated(bool seatChildrenSeparately)
        {
            int count = 0;
            foreach (GuestInfo gi in guestsInfo)
            {
                if (seatChildrenSeparately && gi.AgeGroup == AgeGroup.Children)
                    continue;
                if (gi.IsSeated)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Counts the guests a table seats for this party: all of them, or all but the children
        /// when the event seats children separately.
        /// </summary>
        public int GetSeatableGuestCount()
        {
            bool seatChildrenSeparately = isSeatChildrenSeperately();
            int count = 0;
            foreach (GuestInfo gi in guestsInfo)
            {
                if (seatChildrenSeparately && gi.AgeGroup == AgeGroup.Children)
                    continue;
                count++;
            }
            return count;
        }

        /// <summary>
        /// The table of the first seated guest, or null when nobody is seated.
        /// </summary>
        public SeaterFloorObject GetTable()
        {
            foreach (GuestInfo gi in guestsInfo)
            {
                if (gi.IsSeated)
                    return eventInfo.FloorPlanInfo.FloorObjects.GetFloorObjectById(gi.SeatedAtTable) as SeaterFloorObject;
            }
            return null;
        }

        /// <summary>
        /// The name of the party's table, or "" when it has none.
        /// </summary>
        public string GetTableName()
        {
            SeaterFloorObject table = GetTable();
            if (table == null)
                return "";
            return table.Name;
        }

        public Brush GetPrimaryGroupSeatBrush()
        {
            return eventInfo.FindPrimaryGroup(primaryGroup).Brush;
        }

        /// <summary>
        /// The social group, or the age group's name (e.g. "Young Adults") when there is none.
        /// </summary>
        public string GetSocialOrAgeGroup()
        {
            if (socialGroup != "")
                return socialGroup;
            return DataStore.SpaceStringByCase(ageGroup.ToString());
        }

        /// <summary>
        /// Writes the party in the shape DataStore.ReadGuestPartyList reads.
        /// </summary>
        public void WriteXml(XmlWriter xw)
        {
            xw.WriteStartElement("GuestParty");
            DataStore.WriteXmlAttribute(xw, "Name", name);
            DataStore.WriteXmlAttribute(xw, "GroupSize", NumGuests);
            DataStore.WriteXmlAttribute(xw, "AgeGroup", ageGroup.ToString());
            DataStore.WriteXmlElement(xw, "PrimaryGroup", primaryGroup);
            DataStore.WriteXmlElement(xw, "SocialGroup", socialGroup);
            DataStore.WriteXmlElement(xw, "SeatingPreferences", seatingPreferences.ToString());
            DataStore.WriteXmlElement(xw, "IsRsvp", isRsvp);
            contactInfo.WriteXml(xw);
            xw.WriteStartElement("GuestsInfo");
            foreach (GuestInfo gi in guestsInfo)
                gi.WriteXml(xw);
            xw.WriteEndElement();
            xw.WriteEndElement();
        }

        public override string ToString()
        {
            return name;
        }

        #endregion

        #region Private Methods

        private void addGuest(GuestInfo gi)
        {
            gi.GuestParty = this;
            guestsInfo.Add(gi);
            gi.SeatedModified += new EventHandler(gi_SeatedModified);
        }

        private void removeAllGuests()
        {
            foreach (GuestInfo gi in guestsInfo)
            {
                gi.SeatedAtTable = 0;
                gi.SeatedModified -= new EventHandler(gi_SeatedModified);
            }
            guestsInfo.Clear();
        }

        private bool isSeatChildrenSeperately()
        {
            return eventInfo != null && eventInfo.IsSeatChildrenSeperately;
        }

        private void onGuestsInfoModified()
        {
            if (GuestsInfoModified != null)
                GuestsInfoModified(this, EventArgs.Empty);
        }

        private void gi_SeatedModified(object sender, EventArgs e)
        {
            if (NumSeatedGuestsModified != null)
                NumSeatedGuestsModified(this, EventArgs.Empty);
            onGuestsInfoModified();
        }

        #endregion
    }

    /// <summary>
    /// Orders parties by primary group, then social (or age) group, then name.
    /// </summary>
    public class GuestPartySortByGroups : IComparer<GuestParty>
    {
        public int Compare(GuestParty x, GuestParty y)
        {
            int ret = string.Compare(x.PrimaryGroup, y.PrimaryGroup, true);
            if (ret == 0)
                ret = string.Compare(x.GetSocialOrAgeGroup(), y.GetSocialOrAgeGroup(), true);
            if (ret == 0)
                ret = string.Compare(x.Name, y.Name, true);
            return ret;
        }
    }

    /// <summary>
    /// Orders parties by name, ignoring case.
    /// </summary>
    public class GuestPartySortByName : IComparer<GuestParty>
    {
        public int Compare(GuestParty x, GuestParty y)
        {
            return string.Compare(x.Name, y.Name, true);
        }
    }
}
