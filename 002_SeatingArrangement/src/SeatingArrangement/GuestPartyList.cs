using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SeatingArrangement
{
	/// <summary>
	/// Keeps an ordered list of guest parties plus a case-insensitive index of social group names,
	/// and raises add, modify, remove and social-group events to redraw the seating chart.
	/// </summary>
	public class GuestPartyList : System.Collections.Generic.IEnumerable<GuestParty>
	{
		#region Data Members

		private GuestPartyAddEventHandler GuestPartyAddedEvent;
		private GuestPartyAddEventHandler GuestPartyModifiedEvent;
		private GuestPartyAddEventHandler GuestPartyRemovedEvent;
		private EventHandler SocialGroupAddedEvent;
		private List<GuestParty> guests = new List<GuestParty> ();
		private SortedList<string, string> distinctSocialGroups = new SortedList<string, string>();
		private EventInfo eventInfo = null;
        /// <summary>
        /// While true, the added and social-group events are held back; EndUpdate raises each once
        /// to cover the whole batch.
        /// </summary>
        private bool isUpdating = false;
		#endregion

		#region Events

		public event GuestPartyAddEventHandler GuestPartyAdded
		{
			add
			{
				GuestPartyAddedEvent += value;
			}
			remove
			{
				GuestPartyAddedEvent -= value;
			}
		}

		public event GuestPartyAddEventHandler GuestPartyModified
		{
			add
			{
				GuestPartyModifiedEvent += value;
			}
			remove
			{
				GuestPartyModifiedEvent -= value;
			}
		}

		public event GuestPartyAddEventHandler GuestPartyRemoved
		{
			add
			{
				GuestPartyRemovedEvent += value;
			}
			remove
			{
				GuestPartyRemovedEvent -= value;
			}
		}

		public event EventHandler SocialGroupAdded
		{
			add
			{
				SocialGroupAddedEvent += value;
			}
			remove
			{
				SocialGroupAddedEvent -= value;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Sets the event information used to limit the number of guests, and associated guests, to seat.
		/// </summary>
		public EventInfo EventInfo
		{
			set
			{
				// Parties already in the list get the value now; AddGuestParty gives it to
				// parties added later.
				eventInfo = value;
				foreach (GuestParty gp in this.guests)
					gp.EventInfo = value;
			}
		}
		/// <summary>
		/// Gets the total count of guests.
		/// </summary>
		public int Count
		{
			get { return guests.Count; }
		}
		/// <summary>
		/// Gets the list of guest parties
		/// </summary>
		public List<GuestParty> GuestParties
		{
			get { return guests; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a new Guest Party to the seating plan.
		/// </summary>
		/// <param name="gp">The GuestParty object to add.</param>
		public void AddGuestParty (GuestParty gp)
		{
             // A party already present is ignored, so its handler is never attached twice and no
             // second added event fires.
             if (guests.Contains(gp)) return;

			this.guests.Add (gp);
			if (eventInfo != null)
				gp.EventInfo = eventInfo;
			// RemoveGuestParty and Clear detach the handler again, so a party that has left the
			// list no longer raises GuestPartyModified from it.
			gp.GuestsInfoModified += new EventHandler (gp_GuestsInfoModified);

            // The key is lower-cased so "Family" and "family" count as one group; the casing of
            // the first party seen is the one kept for display.
            string gpsg = gp.SocialGroup.ToLower();
			if (!this.distinctSocialGroups.ContainsKey(gpsg))
			{
				this.distinctSocialGroups.Add (gpsg, gp.SocialGroup);
				// During an update this event is skipped here and raised once by EndUpdate.
				if (this.SocialGroupAddedEvent != null && !this.isUpdating)
					this.SocialGroupAddedEvent (this, EventArgs.Empty);
			}
			if (this.GuestPartyAddedEvent != null && !this.isUpdating)
			{
				GuestPartyEventArgs gpea = new GuestPartyEventArgs (gp);
				this.GuestPartyAddedEvent (this, gpea);
			}
		}

		/// <summary>
		/// Begins an update on the seating chart. This suspends firing certain events, primarily those that cause the Seating Chart to redraw itself.
		/// </summary>
		public void BeginUpdate()
		{
			this.isUpdating = true;
		}

        /// <summary>
        /// Removes all guests from the list.
        /// </summary>
        public void Clear()
        {
            // The handlers on each party and the social group index go with the parties, so
            // groups seen again are re-added and announced.
            foreach (GuestParty gp in this.guests)
                gp.GuestsInfoModified -= new EventHandler (gp_GuestsInfoModified);
            this.guests.Clear();
            this.distinctSocialGroups.Clear();
        }

		/// <summary>
		/// Counts the total number of adults.
		/// </summary>
		/// <returns>The count of all guests not in <see cref="AgeGroup.Children">Children</see>.</returns>
		public int CountAdults (bool isRsvpOnly)
		{
			return this.countGuests (AgeGroup.ChildrenWithParents | AgeGroup.YoungAdults | AgeGroup.Adults | AgeGroup.Elderly, isRsvpOnly);
		}

		/// <summary>
		/// Counts the total number of children.
		/// </summary>
		/// <returns>The count of all <see cref="AgeGroup.Children">Children</see>.</returns>
		public int CountChildren (bool isRsvpOnly)
		{
			return this.countGuests (AgeGroup.Children, isRsvpOnly);
		}

		/// <summary>
		/// Counts the total number of guests.
		/// </summary>
		/// <returns>The count of all <see cref="AgeGroup">ages</see>.</returns>
		public int CountGuests (bool isRsvpOnly)
		{
			return this.countGuests (AgeGroup.Children | AgeGroup.ChildrenWithParents | AgeGroup.YoungAdults | AgeGroup.Adults | AgeGroup.Elderly, isRsvpOnly);
		}

        /// <summary>
        /// ageGroups is a flag mask, so Adults | Children matches either. With isRsvpOnly false
        /// every guest counts; with true, only guests of parties whose IsRsvp is true.
        /// </summary>
        private int countGuests(AgeGroup ageGroups, bool isRsvpOnly)
        {
            int count = 0;
            foreach (GuestParty gp in this.guests)
            {
                foreach (GuestInfo gi in gp.GuestsInfo)
                {
                    if ((gi.AgeGroup & ageGroups) != 0
                       && (gp.IsRsvp == true || isRsvpOnly == false)
                        )
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Updates the seating chart and fires appropriate events to draw the seating chart.
        /// </summary>
        public void EndUpdate()
		{
			// Calling EndUpdate without BeginUpdate does nothing. After a batch both events fire
			// once, whether or not anything was added.
			if (this.isUpdating)
			{
				this.isUpdating = false;
				if (this.SocialGroupAddedEvent != null)
					this.SocialGroupAddedEvent (this, EventArgs.Empty);
				if (this.GuestPartyAddedEvent != null)
					this.GuestPartyAddedEvent (this, null);
			}
		}

		/// <summary>
		/// Gets a list of the distinct social groups.
		/// </summary>
		public List<string> GetDistinctSocialGroups()
		{
			List<string> list = new List<string> (this.distinctSocialGroups.Count);

			// The SortedList orders by the lower-cased key, so the names come out alphabetically
			// regardless of case.
			foreach (KeyValuePair<string, string> pair in this.distinctSocialGroups)
				list.Add (pair.Value);

			return list;
		}

		/// <summary>
		/// Gets a list of the distinct social groups within each primary group.
		/// </summary>
		public List<string> GetDistinctPrimarySocialGroups()
		{
			List<string> list;
			Dictionary<string, bool> dict = new Dictionary<string, bool>();

			string key;
			foreach (GuestParty gp in this.guests)
			{
				// Each entry reads "primary\social" with a backslash between the two parts. Unlike
				// GetDistinctSocialGroups, this check is case-sensitive and keeps first-seen
				// order.
				key = gp.PrimaryGroup + "\\" + gp.GetSocialOrAgeGroup();
				if (!dict.ContainsKey(key))
					dict.Add(key, true);
			}

			list = new List<string> (dict.Count);
			foreach(string s in dict.Keys)
			{
				list.Add(s);
			}

			return list;
		}

		/// <summary>
		/// Gets a list of GuestParties by primary and social group.
		/// </summary>
		/// <param name="primaryGroup">The primary group of the guests.</param>
		/// <param name="socialGroup">The social group (or age group) of the guests.  If null, all guests with the
		/// primary group name will be returned in the collection.</param>
		/// <returns>A list of guests.</returns>
		public List<GuestParty> GetGuestsByGroup (string primaryGroup, string socialGroup)
		{
			List<GuestParty> gps = new List<GuestParty> ();

			foreach (GuestParty gp in this.guests)
			{
				string sg = gp.GetSocialOrAgeGroup();
                // Both matches ignore case; a null socialGroup accepts every party in the primary
                // group.
                if (String.Compare(gp.PrimaryGroup, primaryGroup, true) == 0)
				{
					if (socialGroup == null || String.Compare (sg, socialGroup, true) == 0)
						gps.Add (gp);
				}
			}

			return gps;
		}

        /// <summary>
        /// Gets a list of GuestParties by primary group.
        /// </summary>
        /// <param name="primaryGroup">The primary group of the guests</param>
        /// <returns>A list of guests.</returns>
        public List<GuestParty> GetGuestsByGroup(string primaryGroup)
        {
            return GetGuestsByGroup(primaryGroup, null);
        }

        private void gp_GuestsInfoModified(object sender, EventArgs e)
		{
            GuestParty gp = sender as GuestParty;
            Console.WriteLine("GP: {0}", gp);
            if (this.GuestPartyModifiedEvent != null)
				this.GuestPartyModifiedEvent (this, new GuestPartyEventArgs (gp));
		}

		/// <summary>
		/// Finds a GuestParty object by name.
		/// </summary>
		/// <param name="guestPartyName">The name of a GuestParty.</param>
		/// <returns>A GuestParty or null.</returns>
		public GuestParty Find (string guestPartyName)
		{
			for (int i = 0; i < this.guests.Count; i++)
			{
                // Ignores case and returns the first match, so a later party with the same name is
                // never found.
                if (string.Compare(this.guests[i].Name, guestPartyName, true) == 0)
				{
					return this.guests[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Removes a guest party from the seating chart.
		/// </summary>
		/// <param name="gp">The GuestParty object to remove.</param>
		public void RemoveGuestParty (GuestParty gp)
		{
			if (this.guests.Contains (gp))
			{
				// Guests are unseated before removal so that no table keeps a seat for a party no
				// longer in the list.
				this.UnseatGuests (gp);
				this.guests.Remove (gp);
				gp.GuestsInfoModified -= new EventHandler (gp_GuestsInfoModified);
				if (this.GuestPartyRemovedEvent != null)
					this.GuestPartyRemovedEvent (this, new GuestPartyEventArgs (gp));
			}
		}

		/// <summary>
		/// Sorts the guest parties by group.
		/// </summary>
		public void SortByGroups()
		{
			this.guests.Sort (new GuestPartySortByGroups());
		}
	
		/// <summary>
		/// Sorts the guest parties by name.
		/// </summary>
		public void SortByName ()
		{
			this.guests.Sort (new GuestPartySortByName());
		}

		/// <summary>
		/// Unseats all guests in the seating chart.
		/// </summary>
		public void UnseatAllGuests ()
		{
			foreach (GuestParty gp in this.guests)
			{
				this.UnseatGuests (gp);
			}

			// One event with GuestParty.Empty covers the whole list instead of one event per
			// party.
			if (this.GuestPartyModifiedEvent != null)
				this.GuestPartyModifiedEvent (this, new GuestPartyEventArgs(GuestParty.Empty));
		}

        /// <summary>
        /// Unseats all guests in the specified party.
        /// </summary>
        /// <param name="gp">The GuestParty to unseat.</param>
		public void UnseatGuests (GuestParty gp)
		{
			foreach (GuestInfo gi in gp.GuestsInfo)
				gi.SeatedAtTable = 0;
		}
		#endregion

		#region IEnumerable<GuestParty> Members

		/// <summary>
		/// Gets a strong-typed enumerator of Guest Parties.
		/// </summary>
		/// <returns><see cref="IEnumerator&lt;GuestParty&gt;"/></returns>
		public IEnumerator<GuestParty> GetEnumerator()
		{
			return this.guests.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Gets a loosely-typed enumerator of Guest Parties.
		/// </summary>
		/// <returns><see cref="System.Collections.IEnumerator">IEnumerator</see></returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.guests.GetEnumerator();
		}

		#endregion
	}

}
