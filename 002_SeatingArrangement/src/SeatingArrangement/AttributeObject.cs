/*
 * Declares four attributes that can only be placed on properties. Three carry no data and serve
 * purely as markers, while FriendlyNameAttribute stores a display string given at construction and
 * exposes it read-only.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeatingArrangement {
	[AttributeUsage(AttributeTargets.Property)]
	public class ExportableAttribute : Attribute {
		public ExportableAttribute() {}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class ImportableAttribute : Attribute {
		public ImportableAttribute() {}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class ImportRequiredAttribute : Attribute {
		public ImportRequiredAttribute() {}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class FriendlyNameAttribute : Attribute {
		private	string	friendlyName						= "";
		public
		FriendlyNameAttribute(string friendlyName) {
			this.friendlyName = friendlyName;
		}

		public string
		FriendlyName {
			get {return friendlyName;}
		}
	}
}
