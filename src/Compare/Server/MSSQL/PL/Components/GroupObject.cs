/*
 * Builds browsable tree nodes that group named property items, and provides helpers that turn raw
 * values into display text. Every AddChildProperty overload funnels into the six-argument form,
 * which wraps the data in a PropertyValue and appends a GroupItemObject to ChildObjects. The
 * AddChildProperty1 family does the same from one column of a DataRowView. GetProperty asks the
 * base first and, for server objects, falls back to a master GroupObject. The protected get*String
 * helpers return a fallback string instead of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;



namespace Quest.Compare.Server.MSSQL.PL.Components
{
	[Serializable]
	public class GroupObject : BrowsableObjectBase
	{
		public GroupObject(GroupObject parent, string name)
			: base(parent, name)
		{
			HasChildObjects = true;
			CanCheck = false;
			Type = "Group";
			PropertyType = PropertyType.NonProperty;
		}

		public GroupItemObject AddChildProperty(string name, string caption, object itemData)
		{
			return this.AddChildProperty(name, caption, itemData, null, PropertyType.Regular, false);
		}

		public GroupItemObject AddChildProperty(string name, string caption, object itemData, PropertyFormatDelegate formatter)
		{
			return this.AddChildProperty(name, caption, itemData, formatter, PropertyType.Regular, false);
		}

		public GroupItemObject AddChildProperty(string name, string caption, object itemData, PropertyFormatDelegate formatter, PropertyType propType)
		{
			return this.AddChildProperty(name, caption, itemData, formatter, propType, false);
		}

		public GroupItemObject AddChildProperty(string name, string caption, object itemData, PropertyFormatDelegate formatter, PropertyType propType, bool caseSensitive)
		{
			GroupItemObject ctrl = new GroupItemObject(this, name.Trim());
			ctrl.Caption = caption.Trim();
			ctrl.PropertyType = propType;

			// Data that is already a PropertyValue is kept as is, so the formatter argument is
			// ignored for it, but its CaseSensitive flag is still overwritten below.
			if (itemData is PropertyValue)
			{
				ctrl.ItemData = itemData;
			}
			else
			{
				ctrl.ItemData = new PropertyValue(itemData, formatter);
			}

			(ctrl.ItemData as PropertyValue).CaseSensitive = caseSensitive;
			ChildObjects.Add(ctrl);

			return ctrl;
		}


		public GroupItemObject AddChildProperty1(string name, string caption, DataRowView row)
		{
			return this.AddChildProperty1(name, caption, row, null, PropertyType.Regular, false);
		}

		public GroupItemObject AddChildProperty1(string name, string caption, DataRowView row, PropertyFormatDelegate formatter)
		{
			return this.AddChildProperty1(name, caption, row, formatter, PropertyType.Regular, false);
		}

		public GroupItemObject AddChildProperty1(string name, string caption, DataRowView row, PropertyFormatDelegate formatter, PropertyType propType)
		{
			return this.AddChildProperty1(name, caption, row, formatter, propType, false);
		}

		public GroupItemObject AddChildProperty1(string name, string caption, DataRowView row, PropertyFormatDelegate formatter, PropertyType propType, bool caseSensitive)
		{
			// A missing column yields null and adds nothing, so callers must check the result. The
			// lookup uses the untrimmed name, while the child gets the trimmed one.
			if (row.Row.Table.Columns[name] == null)
			{
				return null;
			}

			GroupItemObject ctrl = new GroupItemObject(this, name.Trim());
			ctrl.Caption = caption.Trim();
			ctrl.PropertyType = propType;
			ctrl.ItemData = new PropertyValue(row[name], formatter);

			(ctrl.ItemData as PropertyValue).CaseSensitive = caseSensitive;

			// Only items built from a data row get this flag; the AddChildProperty family leaves
			// it at its default.
			ctrl.ErrorIfNotExists = true;
			ChildObjects.Add(ctrl);
			return ctrl;
		}

		public override object GetProperty(string propertyName)
		{
			object value = base.GetProperty(propertyName);
			// The master fallback runs only when the base has no value. Because the base
			// GetProperty(child, name) returns null, the result stays null unless the master's
			// type overrides it.
			if (value == null && IsServerObject && MasterObject is GroupObject)
			{
				value = (MasterObject as GroupObject).GetProperty(this, propertyName);
			}
			return value;
		}

		public virtual object GetProperty(GroupObject child, string propertyName)
		{
			return null;
		}

		/// <summary>
		/// Prefers the ItemData of the child named name. With no such child, or no data on it, asks
		/// owner.GetProperty instead, and a null there becomes an empty string.
		/// </summary>
		public string GetPropertyValue(IBrowsableObject owner, string name)
		{
			IBrowsableObject ctrl = owner.FindChild(name);
			if (ctrl == null || ctrl.ItemData == null)
			{
				object obj = owner.GetProperty(name);
				if (obj == null)
				{
					return string.Empty;
				}
				return obj.ToString();
			}
			return ctrl.ItemData.ToString();
		}

		protected string getBoolString(object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return "Unknown";
			}
			else if (value is bool)
			{
				return ((bool)value).ToString();
			}
			else if (value is byte)
			{
				// Any nonzero byte counts as true, so (byte)2 gives "True". Other integer types go
				// through Convert.ToBoolean with the same nonzero rule, and anything else, strings
				// included, gives "Unknown".
				return ((((byte)value) != 0) ? true : false).ToString();
			}
			else if (value is short || value is int || value is long || value is ushort || value is uint || value is ulong)
			{
				return Convert.ToBoolean(value).ToString();
			}
			return "Unknown";
		}

		protected string getDatetimeString(object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return "Unknown";
			}
			else if (value is DateTime)
			{
				return ((DateTime)value).ToString();
			}
			return "Unknown";
		}

		protected string getIntDateString(object value)
		{
			try
			{
				string str = string.Empty;
				// The cast throws for anything that is not a boxed int, and the catch turns that
				// into the raw ToString. Zero skips parsing and returns "0" alone. Otherwise the
				// digits are read as four for year, two for month and the rest for day; an
				// impossible date also lands in the catch.
				if ((int)value != 0)
				{
					string date = value.ToString();
					int year = int.Parse(date.Substring(0, 4));
					int month = int.Parse(date.Substring(4, 2));
					int day = int.Parse(date.Substring(6));
					str = new DateTime(year, month, day).ToShortDateString();
				}

				if (str != string.Empty)
				{
					return value.ToString() + " (" + str + ")";
				}
				return value.ToString();
			}
			catch
			{
				return value.ToString();
			}
		}

		protected string getIntTimeString(object value)
		{
			try
			{
				string str = string.Empty;
				if ((int)value != 0)
				{
					string time = value.ToString();
					// Left-padding to six digits lets values without leading zeros parse as
					// hhmmss. For example, 93015 becomes "093015", which gives 9:30:15 and the
					// output "93015 (" plus the long time text and ")".
					while (time.Length < 6)
					{
						time = '0' + time;
					}
					int hour = int.Parse(time.Substring(0, 2));
					int minute = int.Parse(time.Substring(2, 2));
					int second = int.Parse(time.Substring(4));
					// The fixed date part only carries the time. An hour above 23, or a minute or
					// second above 59, throws and falls back to the raw value.
					str = new DateTime(2000, 1, 1, hour, minute, second, 0).ToLongTimeString();
				}

				if (str != string.Empty)
				{
					return value.ToString() + " (" + str + ")";
				}
				return value.ToString();
			}
			catch
			{
				return value.ToString();
			}
		}
	}
}
