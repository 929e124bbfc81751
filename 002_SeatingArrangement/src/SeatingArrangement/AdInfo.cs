using System;

namespace SeatingArrangement
{
	/// <summary>
	/// This class is used for the data structure of Ads.
	/// </summary>
	public class AdInfo
	{
		#region Vars

		private string title;
		private string text;
		private string url;

        /// <summary>
        /// Defaults span the whole DateTime range, the same bounds the three-argument constructor
        /// passes, so an ad built without dates has an unbounded display period.
        /// </summary>
        private DateTime startTime = DateTime.MinValue;
        private DateTime endTime = DateTime.MaxValue;

		#endregion

		/// <summary>
		/// Constructor with a display period
		/// </summary>
		public AdInfo(string title, string text, string url, DateTime startTime, DateTime endTime)
		{
			this.title = title;
			this.text = text;
			this.url = url;
            // Both times are stored as given; their order is not checked here.
            this.startTime = startTime;
            this.endTime = endTime;
		}

		/// <summary>
		/// Overloaded constructor with no date specification
		/// </summary>
		public AdInfo(string title, string text, string url)
            : this(title, text, url, DateTime.MinValue, DateTime.MaxValue)
		{}

		#region Public Props

		public string Text { get { return text; } set { this.text = value; } }
		public string Title { get { return title; } set { this.title = value; } }
		public string Url { get { return url; } set { this.url = value; } }

        public DateTime StartTime
        {
            get { return startTime; }
            set { this.startTime = value; }
        }
        public DateTime EndTime
        {
            get { return endTime; }
            set { this.endTime = value; }
        }

		#endregion
	}
}
