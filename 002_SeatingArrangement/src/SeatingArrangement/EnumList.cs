/*
 * Builds one list of name/value pairs per enum type T so an enum can be bound to list controls.
 * DisplayMember and ValueMember give the names of the pair properties to show and to return.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;

namespace SeatingArrangement
{
	public static class EnumList<T>
	{
		#region Constructors

		/// <summary>
		/// Runs once per closed type T. If T is not an enum, Enum.GetNames throws, so the first use
		/// fails with a TypeInitializationException.
		/// </summary>
		static EnumList()
		{
			string[] names = Enum.GetNames(typeof(T));
			list = new List<EnumNameValue<T>>(names.Length);
			for (int i = 0; i < names.Length; i++)
			{
				list.Add(new EnumNameValue<T>(names[i]));
			}
		}

		#endregion

		#region Properties

		public static List<EnumNameValue<T>> List
		{
			get
			{
				// Every caller gets this same list instance, so a change made by one caller is
				// seen by all.
				return list;
			}
		}

		public static string DisplayMember
		{
			get
			{
				return "DisplayName";
			}
		}

		public static string ValueMember
		{
			get
			{
				return "Value";
			}
		}

		#endregion

		#region Private Fields

		private static List<EnumNameValue<T>> list;

		#endregion

		public class EnumNameValue<T1>
		{
			#region Constructors


			public EnumNameValue(string name)
			{
				Name = name;
			}

			#endregion

			#region Properties

			public string DisplayName
			{
				get
				{
					return displayName;
				}
			}


			public T1 Value
			{
				get
				{
					return enumValue;
				}
			}


			public string Name
			{
				get
				{
					return realName;
				}
				set
				{
					realName = value;
					displayName = DataStore.SpaceStringByCase(realName);
					enumValue = (T1)Enum.Parse(typeof(T1), realName, true);
				}
			}

			#endregion

			#region Private Fields

			private string realName;
			private string displayName;
			private T1 enumValue;

			#endregion
		}
	}
}
