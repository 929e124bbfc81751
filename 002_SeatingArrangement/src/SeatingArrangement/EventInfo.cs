/*
 * Holds one seating event's details, host contact data, meals, primary groups, floor plan and
 * guest list, along with a case-insensitive table of string defaults such as table sizes and seat
 * counts. Property setters compare against the current value and set IsModified only on a real
 * change, and that setter raises Modified; guest list add, change and remove events feed the same
 * flag. SetDefault raises EventDefaultChanged, which this class handles itself to push a new seat
 * count onto every matching table in the floor plan. WriteXml serializes the state through
 * DataStore helpers and the child objects' own WriteXml methods.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SeatingArrangement 
{
    public class EventInfo
    {
        /// <summary>
        /// Keys into the defaults table. WriteXml also writes each key as an XML element name under
        /// Defaults, so a key must stay a valid element name.
        /// </summary>
        public const string DEFAULT_GROUP_NUMBER_ADULTS = "GroupNumAdults";
        public const string DEFAULT_SEAT_CHILDREN_SEPERATELY = "SeatChildrenSeperately";
        public const string DEFAULT_TABLE_WIDTH = "DefaultTableWidth";
        public const string DEFAULT_TABLE_HEIGHT = "DefaultTableHeight";

        public const string TABLE_RECT_WIDTH = "TableRectWidth";
        public const string TABLE_RECT_HEIGHT = "TableRectHeight";
        public const string TABLE_RECT_SEATS = "TableRectSeats";

        public const string TABLE_OVAL_WIDTH = "TableOvalWidth";
        public const string TABLE_OVAL_HEIGHT = "TableOvalHeight";
        public const string TABLE_OVAL_SEATS = "TableOvalSeats";

        private EventType eventType = EventType.Event;
        private string name = "";
		/// <summary>
		/// A new event starts at 18:00 on 1 January of next year, with replies due by 1 December of
		/// the current year.
		/// </summary>
		private DateTime dateTime = new DateTime(DateTime.Now.Year + 1, 1, 1, 18, 0, 0);
        private DateTime dateRsvpBy = new DateTime(DateTime.Now.Year, 12, 1);
        private string hostName = "";
        private string hostPhone = "";
        private string hostFax = "";
        private string hostEmail = "";
        private AddressInfo hostAddress = new AddressInfo();
        private AddressInfo location = new AddressInfo();
        private List<PrimaryGroup> primaryGroups = new List<PrimaryGroup>();
        private List<MealInfo> meals = new List<MealInfo>();
		/// <summary>
		/// The starting floor is 84 by 56 in American units, stored as whole small units from
		/// ToSmallUnit.
		/// </summary>
		private FloorPlanInfo floorPlanInfo = new FloorPlanInfo(FloorUnitType.American,
			(int)FloorUnitConverter.ToSmallUnit(FloorUnitType.American, 84),
			(int)FloorUnitConverter.ToSmallUnit(FloorUnitType.American, 56));
		private GuestPartyList guests = new GuestPartyList();
        private bool isModified = false;
        /// <summary>
        /// Guid.Empty means no id has been assigned yet; see EventId.
        /// </summary>
        private Guid eventId = Guid.Empty;
        /// <summary>
        /// Keys compare ordinally ignoring case, so "tableovalseats" finds the TABLE_OVAL_SEATS
        /// entry.
        /// </summary>
        private Dictionary<string, string> defaults = 
            new Dictionary<string,string>(StringComparer.OrdinalIgnoreCase);

        public event EventHandler Modified;

        public Guid EventId
        {
            // The id is made on the first read when none is set, so WriteXml's read fixes it at
            // save time; assigning Guid.Empty makes the next read generate a fresh one.
            get 
            {
                if (eventId == Guid.Empty)
                    eventId = Guid.NewGuid();

                return eventId;
            }
            set { eventId = value; }
        }

        public EventInfo(string name)
        {
            this.name = name;

            // Seeded straight through the indexer rather than SetDefault, so no
            // EventDefaultChanged fires and IsModified stays false during construction.
            defaults[DEFAULT_GROUP_NUMBER_ADULTS] = "2";
            defaults[DEFAULT_SEAT_CHILDREN_SEPERATELY] = "false";

            // Oval Tables
            defaults[TABLE_OVAL_SEATS] = "10";
            defaults[TABLE_OVAL_WIDTH] = "60";
            defaults[TABLE_OVAL_HEIGHT] = "60";

            // Rectangular Tables
            defaults[TABLE_RECT_SEATS] = "10";
            defaults[TABLE_RECT_WIDTH] = "72";
            defaults[TABLE_RECT_HEIGHT] = "30";

            EventDefaultChanged +=
                new ValueChangedDelegate(this_EventDefaultChanged);

            // The default guest list is hooked up as the Guests setter does, so guest changes on
            // a new event mark it modified.
            guests.EventInfo = this;
            guests.GuestPartyAdded += new GuestPartyAddEventHandler(guests_CollectionModified);
            guests.GuestPartyModified += new GuestPartyAddEventHandler(guests_CollectionModified);
            guests.GuestPartyRemoved += new GuestPartyAddEventHandler(guests_CollectionModified);
        }

        /// <summary>
        /// Handles this instance's own EventDefaultChanged, raised by SetDefault after the new
        /// value is already stored.
        /// </summary>
        void this_EventDefaultChanged(object sender, ValueChangedEventArgs ea)
        {
            Console.WriteLine("EventInfo >> Name: {0}\tOld: {1}\tNew: {2}",
                ea.Name, ea.OldValue, ea.NewValue);

            FloorObjectShape shape;

            // Only the two seat-count keys affect tables; width, height and all other keys return
            // at once.
            switch (ea.Name)
            {
                case TABLE_OVAL_SEATS:
                    shape = FloorObjectShape.Round;
                    break;
                case TABLE_RECT_SEATS:
                    shape = FloorObjectShape.Rectangle;
                    break;
                default:
                    return;
            }

            // Convert.ToInt32 throws on a non-numeric value such as "ten", and the exception
            // passes back out through SetDefault after the default has already been stored.
            int numSeats = Convert.ToInt32(ea.NewValue);

            // The tables are first copied into a new list, and seat counts are set while walking
            // that copy.
            List<FloorObject> tables = new List<FloorObject>(
                FloorPlanInfo.FloorObjects.GetFloorObjects(FloorObjectType.Table));

            foreach (FloorObject obj in tables) {                
                SeaterFloorObject sobj = obj as SeaterFloorObject;
                if (sobj != null) {
                    // Example: SetDefault(TABLE_RECT_SEATS, "8") gives every Rectangle-shaped
                    // seater table 8 seats; round tables and objects that are not
                    // SeaterFloorObject are left alone.
                    if (sobj.Shape == shape) {
                        sobj.NumSeats = numSeats;
                    }
                }
            }
        }

        /// <summary>
        /// A parameterless event is named "My Event" and gets the same seeded defaults.
        /// </summary>
        public EventInfo() : this("My Event")
        {
        }

        public void WriteXml(XmlWriter xw)
        {
            xw.WriteStartElement("Event");
            // Reading EventId here assigns a Guid if the event never had one.
            DataStore.WriteXmlElement(xw, "GUID", EventId.ToString());
            DataStore.WriteXmlElement(xw, "Name", name);
            DataStore.WriteXmlElement(xw, "EventType", eventType.ToString());
            DataStore.WriteXmlElement(xw, "DateTime", dateTime);
            DataStore.WriteXmlElement(xw, "RsvpBy", dateRsvpBy);
            location.WriteXml(xw);

            xw.WriteStartElement("Defaults");
            foreach (KeyValuePair<string, string> kvp in defaults)
            {
                DataStore.WriteXmlElement(xw, kvp.Key, kvp.Value);
            }
            xw.WriteEndElement();

            xw.WriteStartElement("PrimaryGroups");

            foreach (PrimaryGroup grpInfo in primaryGroups)
            {
                // Groups with an empty name are not written.
                if (grpInfo.Name != "")
                {
                    grpInfo.WriteXml(xw);
                }
            }

            xw.WriteEndElement();

            // This closes the Event element, so Host, Meals, the floor plan and Guests follow it
            // as sibling elements.
            xw.WriteEndElement();

            xw.WriteStartElement("Host");

            DataStore.WriteXmlElement(xw, "Name", hostName);
            DataStore.WriteXmlElement(xw, "Phone", hostPhone);
            DataStore.WriteXmlElement(xw, "Fax", hostFax);
            DataStore.WriteXmlElement(xw, "Email", hostEmail);
            hostAddress.WriteXml(xw);
            xw.WriteEndElement();

            xw.WriteStartElement("Meals");

            foreach (MealInfo meal in meals)
            {
                // Only each meal's name and description are written.
                xw.WriteStartElement("Meal");
                DataStore.WriteXmlElement(xw, "Name", meal.Name);
                DataStore.WriteXmlElement(xw, "Description", meal.Description);
                xw.WriteEndElement();
            }

            xw.WriteEndElement();

            floorPlanInfo.WriteXml(xw);

			xw.WriteStartElement("Guests");

			foreach (GuestParty party in guests)
			{
				party.WriteXml(xw);
			}

			xw.WriteEndElement();
        }

        public EventInfo Clone()
        {
            EventInfo that = new EventInfo();

            // Defaults, event type, RSVP date, primary groups and id are not carried over, so the
            // clone keeps its constructor values and gets its own Guid on first read. Each setter
            // here marks the clone modified when the value differs from its constructor value.
            that.DateTime = this.DateTime;
            that.FloorPlanInfo = this.FloorPlanInfo;
			// The Guests setter points the list's EventInfo at the clone and hooks the clone's
			// handler to the list.
			that.Guests = this.Guests;
			that.HostAddress = this.HostAddress;
            that.HostEmail = this.HostEmail;
            that.HostName = this.HostName;
            that.HostPhone = this.HostPhone;
			that.HostFax = this.HostFax;
            that.Location = this.Location;
            that.Meals = this.Meals;
            that.Name = this.Name;

            return that;
        }

        public void ClearDefaults()
        {
            // Raises no event and leaves IsModified alone; afterwards GetDefault returns null,
            // GetDefaultInt -1, IsSeatChildrenSeperately false, and WriteXml writes an empty
            // Defaults element.
            defaults.Clear();
        }

        public string GetDefault(string name)
        {
            // Stays null when the key is absent.
            string ret = null;
            defaults.TryGetValue(name, out ret);
            
            return ret;
        }

        public int GetDefaultInt(string name)
        {
            int ret;            
            string value = GetDefault(name);

            // -1 flags a missing or non-integer value: "72" gives 72, while "abc" or a missing key
            // (null) gives -1.
            if (!int.TryParse(value, out ret))
                ret = -1;

            return ret;
        }

        public FloorObjectStyle GetDefaultFloorObjectStyle(ToolBoxTools tool)
        {
            // With no default style for the tool, null is returned without touching sizes.
            FloorObjectStyle style = floorPlanInfo.getDefaultStyle(tool);
            if (style == null)
                return null;

            // Oval tables take the oval width and height defaults, 60 by 60 as seeded; a missing
            // key yields -1 for that dimension. Other tools keep the style's size as it came from
            // the floor plan.
            switch (tool)
            {
                case ToolBoxTools.AddTableOval:
                    style.FloorSize = new System.Drawing.Size(GetDefaultInt(TABLE_OVAL_WIDTH), GetDefaultInt(TABLE_OVAL_HEIGHT));
                    break;
                case ToolBoxTools.AddTableRect:
                    style.FloorSize = new System.Drawing.Size(GetDefaultInt(TABLE_RECT_WIDTH), GetDefaultInt(TABLE_RECT_HEIGHT));
                    break;
            }

            return style;
        }

        public MealInfo GetMeal(string mealName)
        {
            MealInfo ret = null;

            // Names match ignoring case; the loop keeps scanning, so the last match wins, and null
            // comes back when none match.
            foreach (MealInfo mealInfo in meals)
            {
                if (String.Compare(mealName, mealInfo.Name, true) == 0)
                    ret = mealInfo;
            }

            return ret;
        }

        public override string ToString()
        {
            return name;
        }

        public PrimaryGroup FindPrimaryGroup(string name)
        {
            // Matching is case-sensitive and the first match wins; with no match,
            // PrimaryGroup.Empty is returned instead of null.
            foreach (PrimaryGroup pg in primaryGroups)
                if (pg.Name == name)
                    return pg;

            return PrimaryGroup.Empty;
        }

        public void SetDefault(string name, string value)
        {
            string oldValue = GetDefault(name);

            // Strings compare by value; a missing key reads as null, so any non-null value counts
            // as a change, and setting null on a missing key does nothing. Defaults changes do not
            // set IsModified.
            if (value != oldValue)
            {
                defaults[name] = value;
                ValueChangedEventArgs ea = new ValueChangedEventArgs(name, oldValue, value);
                // For a new key the listener receives null as the old value.
                if (EventDefaultChanged != null)
                    EventDefaultChanged(this, ea);
            }
        }

        #region Public Properties

        public DateTime DateTime
        {
            get { return dateTime; }

            set 
            {
                // Setters in this region follow one rule: store and flag IsModified only when the
                // value differs, so assigning the same value raises no Modified.
                if (dateTime != value)
                {
                    dateTime = value;
                    IsModified = true;
                }
            }
        }


        public DateTime DateRsvpBy
        {
            get { return dateRsvpBy; }

            set
            {
                // Compares through the getter, which reads the same field.
                if (DateRsvpBy != value)
                {
                    dateRsvpBy = value;
                    IsModified = true;
                }
            }
        }

        public EventType EventType
        {
            get { return eventType; }

            set
            {
                if (eventType != value)
                {
                    eventType = value;
                    IsModified = true;
                }
            }
        }

        public FloorPlanInfo FloorPlanInfo
        {
            get { return floorPlanInfo; }

            set 
            {
                if (floorPlanInfo != value)
                {
                    floorPlanInfo = value;
                    IsModified = true;
                }
            }
        }

        public event ValueChangedDelegate EventDefaultChanged;

        public GuestPartyList Guests
        {
            get { return guests; }
            set
            {
                // The replacement list is pointed at this event and its add, change and remove
                // events are routed to guests_CollectionModified.
                if (guests != value)
                {
                    guests = value;
                    guests.EventInfo = this;
                    guests.GuestPartyAdded += new GuestPartyAddEventHandler(guests_CollectionModified);
                    guests.GuestPartyModified += new GuestPartyAddEventHandler(guests_CollectionModified);
                    guests.GuestPartyRemoved += new GuestPartyAddEventHandler(guests_CollectionModified);
                    IsModified = true;
                }
            }
        }

        public bool HasGuests
        {
            // True once at least one guest party is in the list.
            get { return guests.Count > 0; }
        }


        /// <summary>
        /// Any guest party add, change or removal marks the whole event modified.
        /// </summary>
        private void guests_CollectionModified(object source, GuestPartyEventArgs ea)
        {

            IsModified = true;
        }

        public string HostName
        {
            get { return hostName; }
            set 
            {
                if (hostName != value)
                {
                    hostName = value;
                    IsModified = true;
                }
            }
        }

        public string HostPhone
        {
            get { return hostPhone; }

            set
            {
                if (HostPhone != value)
                {
                    hostPhone = value;
                    IsModified = true;
                }
            }
        }

        public string HostFax
        {
            get { return hostFax; }

            set
            {
                if (hostFax != value)
                {
                    hostFax = value;
                    IsModified = true;
                }
            }
        }

        public string HostEmail
        {
            get { return hostEmail; }

            set
            {
                if (HostEmail != value)
                {
                    hostEmail = value;
                    IsModified = true;
                }
            }
        }

        public AddressInfo HostAddress
        {
            get { return hostAddress; }

            set
            {
                if (hostAddress != value)
                {
                    hostAddress = value;
                    IsModified = true;
                }
            }
        }

        public bool IsModified
        {
            get { return isModified; }

            set 
            { 
                // Every assignment is logged to the console, but Modified fires only when the flag
                // becomes true; clearing it is silent.
                isModified = value;
                Console.WriteLine("EventInfo.IsModified = {0}",
                    isModified);

                if (isModified && Modified != null)
                {
                    Modified(this, EventArgs.Empty);
                }
            }
        }


		public bool IsSeatChildrenSeperately
		{
			get
			{
                string sChildren = null;
                bool ret = false;

                // A missing key leaves sChildren null, bool.Parse then throws and the catch yields
                // false; bool.Parse ignores case, so "True" and "true" both give true, and any
                // other text falls back to false.
                try {
                    defaults.TryGetValue(DEFAULT_SEAT_CHILDREN_SEPERATELY, out sChildren);
                    ret = bool.Parse(sChildren);
                } catch {
                    ret = false;
                }
                return ret;
			}
		}


        public AddressInfo Location
        {
            get { return location; }

            set
            {
                if (location != value)
                {
                    location = value;
                    IsModified = true;
                }
            }
        }

        public List<MealInfo> Meals
        {
            get { return meals; }

            set
            {
                // The list is replaced and flagged only when DataStore.IsListEqual reports that
                // the lists differ.
                if (!DataStore.IsListEqual<MealInfo>(meals, value))
                {
                    meals = value;
                    IsModified = true;
                }
            }
        }

        public string Name
        {
            get { return name; }

            set
            {
                if (name != value)
                {
                    name = value;
                    IsModified = true;
                }
            }
        }

        public List<PrimaryGroup> PrimaryGroups
        {
            get { return primaryGroups; }

            set
            {
                if (!DataStore.IsListEqual<string>(primaryGroups, value))
                {
                    primaryGroups = value;
                    IsModified = true;
                }
            }
        }

        public event EventHandler EventInfoChanged;

        /// <summary>
        /// No setter here calls this; callers raise EventInfoChanged explicitly, and it is separate
        /// from Modified.
        /// </summary>
        public void OnEventInfoChanged()
        {
            if (EventInfoChanged != null)
                EventInfoChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
