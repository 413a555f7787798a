/*
 * Builds the browsable tree of a server's databases from master..sp_helpdb. Each database becomes
 * a GroupObject with an "options" child group and property items for name, owner, creation date,
 * compatibility level, full-text state and collation. The option values come from parsing each
 * row's status column into a lower-cased key dictionary, and the option set depends on the server
 * version. During an alter test, a warning is added when full-text search would be turned on for a
 * target that lacks it.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	[Serializable]
	public class DatabasesObject : MasterObjectBase
	{
		/// <summary>
		/// Marks this node as the container of databases; LoadChilds fills its children.
		/// </summary>
		public DatabasesObject(GroupObject parent, string name) : base(parent, name)
		{
			IconType = BrowsableObjectIcons.Database;
			Type = "Databases";
			RegistrationType = RegistrationType.Databases;
		}

		protected override void LoadChilds(bool openChilds)
		{
            Settings.LoggerWrite("Load databases", SeverityLevels.Information);

			// Runs sp_helpdb as a stored procedure on the server's connection and fills a table
			// with one row per database.
			SqlCommand Cmd = Server.Connection.CreateCommand();
			Cmd.CommandText = "master..sp_helpdb";
			Cmd.CommandType = CommandType.StoredProcedure;

			SqlDataAdapter Adapter = new SqlDataAdapter(Cmd);
			DataTable Dst = new DataTable();
			Adapter.Fill(Dst);

			// Cleared before adding so that a reload replaces the children instead of appending
			// them again.
			ChildObjects.Clear();

			// Sorting the default view by Name makes the children appear in name order.
			Dst.DefaultView.Sort = "Name";

			foreach(DataRowView Row in Dst.DefaultView)
			{
				// ------------- Database --------------

				string DatabaseName = Row["Name"].ToString().Trim();

				GroupObject DatabaseObj = new GroupObject(this, DatabaseName);
				DatabaseObj.Type = "Database";
				DatabaseObj.Caption = DatabaseName;
				DatabaseObj.IconType = BrowsableObjectIcons.Database;
                // The system databases master, model and msdb, matched in lower case, get CanCheck
                // false; every other database can be checked.
                switch (DatabaseName.ToLower())
				{
					case "master":
					case "model":
					case "msdb":
						DatabaseObj.CanCheck = false;
						break;
					default:
						DatabaseObj.CanCheck = true;
						break;
				}
				DatabaseObj.IsServerObject = true;
				DatabaseObj.SyncType = SyncType.Alter;
				ChildObjects.Add(DatabaseObj);

				// --------------------------------------

				string[] StatArr = Row["status"].ToString().Split(new char[]{',',';'});
				ListDictionary Stat = new ListDictionary();
				for(int i=0; i<StatArr.Length; i++)
				{
					string str = StatArr[i].Trim();
					if (str != string.Empty)
					{
						if (str.IndexOf('=') < 0)
						{
							Stat.Add(str.ToLower(), true);
						}
						else
						{
							string val= str.Substring(str.IndexOf('=')+1).Trim();
							str = str.Substring(0, str.IndexOf('=')).Trim();
							Stat.Add(str.ToLower(), val);
						}
					}
				}

				// ------------- Options --------------

				GroupObject DbOptions = new GroupObject(DatabaseObj, "options");
				DbOptions.Caption = "Options";
				DbOptions.IconType = BrowsableObjectIcons.Properties;
				DatabaseObj.ChildObjects.Add(DbOptions);

				// Version 7 or below gets the smaller option set; 8 and above adds STATUS,
				// UPDATEABILITY, USER_ACCESS, RECOVERY and more ANSI and abort options. A flag
				// absent from Stat reads as null and so shows its off text.
				if (Server.Version <= 7)
				{
					AddOptionProperty(DbOptions, "ANSI_NULL_DEFAULT", Stat["isansinulldefault"], "ON", "OFF");
					AddOptionProperty(DbOptions, "ANSI_NULLS", Stat["isansinullsenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "AUTO_CLOSE", Stat["isautoclose"], "ON", "OFF");
					AddOptionProperty(DbOptions, "AUTO_CREATE_STATISTICS", Stat["isautocreatestatistics"], "ON", "OFF");
					AddOptionProperty(DbOptions, "AUTO_SHRINK", Stat["isautoshrink"], "ON", "OFF");
					AddOptionProperty(DbOptions, "AUTO_UPDATE_STATISTICS", Stat["isautoupdatestatistics"], "ON", "OFF");
					AddOptionProperty(DbOptions, "CURSOR_CLOSE_ON_COMMIT", Stat["isclosecursorsoncommitenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "CURSOR_DEFAULT", Stat["islocalcursorsdefault"], "LOCAL", "GLOBAL");
					AddOptionProperty(DbOptions, "CONCAT_NULL_YIELDS_NULL", Stat["isnullconcat"], "ON", "OFF");
					AddOptionProperty(DbOptions, "QUOTED_IDENTIFIER", Stat["isquotedidentifiersenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "RECURSIVE_TRIGGERS", Stat["isrecursivetriggersenabled"], "ON", "OFF");
				}

				if (Server.Version >= 8)
				{
					// Valued options pass empty on/off texts, so a missing key shows an empty
					// string and a present one shows its text, such as "ONLINE".
					AddOptionProperty(DbOptions, "STATUS", Stat["status"], string.Empty, string.Empty);
					AddOptionProperty(DbOptions, "UPDATEABILITY", Stat["updateability"], string.Empty, string.Empty);
					AddOptionProperty(DbOptions, "USER_ACCESS", Stat["useraccess"], string.Empty, string.Empty);

					AddOptionProperty(DbOptions, "ANSI_NULL_DEFAULT", Stat["isansinulldefault"], "ON", "OFF");
					AddOptionProperty(DbOptions, "ANSI_NULLS", Stat["isansinullsenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "ANSI_PADDING", Stat["isansipaddingenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "ANSI_WARNINGS", Stat["isansiwarningsenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "ARITHABORT", Stat["isarithmeticabortenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "AUTO_CLOSE", Stat["isautoclose"], "ON", "OFF");
					AddOptionProperty(DbOptions, "AUTO_CREATE_STATISTICS", Stat["isautocreatestatistics"], "ON", "OFF");
					AddOptionProperty(DbOptions, "AUTO_SHRINK", Stat["isautoshrink"], "ON", "OFF");
					AddOptionProperty(DbOptions, "AUTO_UPDATE_STATISTICS", Stat["isautoupdatestatistics"], "ON", "OFF");
					AddOptionProperty(DbOptions, "CURSOR_CLOSE_ON_COMMIT", Stat["isclosecursorsoncommitenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "CURSOR_DEFAULT", Stat["islocalcursorsdefault"], "LOCAL", "GLOBAL");
					AddOptionProperty(DbOptions, "CONCAT_NULL_YIELDS_NULL", Stat["isnullconcat"], "ON", "OFF");
					AddOptionProperty(DbOptions, "NUMERIC_ROUNDABORT", Stat["isnumericroundabortenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "QUOTED_IDENTIFIER", Stat["isquotedidentifiersenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "RECURSIVE_TRIGGERS", Stat["isrecursivetriggersenabled"], "ON", "OFF");
					AddOptionProperty(DbOptions, "RECOVERY", Stat["recovery"], string.Empty, string.Empty);
					AddOptionProperty(DbOptions, "TORN_PAGE_DETECTION", Stat["istornpagedetectionenabled"], "ON", "OFF");
				}

				// -------------------------------------

				DatabaseObj.AddChildProperty1("name", "Name", Row, null, PropertyType.Regular, Server.CaseSensitive);
				DatabaseObj.AddChildProperty1("owner", "Owner", Row, null, PropertyType.Creator);
				DatabaseObj.AddChildProperty1("created", "Created", Row, null, PropertyType.CreateModifyDate);
				DatabaseObj.AddChildProperty1("compatibility_level", "Compatibility Level", Row);
			
				// Full-text search shows Enabled whenever the key is present, whatever its value.
				if (Stat["isfulltextenabled"] != null)
					DatabaseObj.AddChildProperty("full_text_search", "Full Text Search", "Enabled");
				else
					DatabaseObj.AddChildProperty("full_text_search", "Full Text Search", "Disabled");

				// Collation is added only when sp_helpdb reported one, and it is flagged
				// ErrorIfNotExists like the options.
				if (Stat["collation"] != null)
				{
					GroupItemObject Obj = DatabaseObj.AddChildProperty("collation", "Collation", Stat["collation"]);
					Obj.ErrorIfNotExists = true;
				}
			}
		}

		/// <summary>
		/// Runs the base checks first. It then adds a warning when the full_text_search texts
		/// differ, the newObject side is Enabled and dstServer reports full-text as not installed.
		/// </summary>
		public override void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, IBrowsableObject newObject, StateList state)
		{
			base.TestAlter (syncList, srcServer, dstServer, oldObject, newObject, state);

			string SrcVal = GetPropertyValue(oldObject, "full_text_search");
			string DstVal = GetPropertyValue(newObject, "full_text_search");

			if (SrcVal != DstVal && DstVal == "Enabled" && !dstServer.IsFulltextInstalled)
			{
				string msg = "Full-Text Search is not installed on target server";
				state.AddStateInfo(ObjectState.Warning, msg);
			}
		}

		/// <summary>
		/// Turns a parsed status value into display text: null gives value_off, a bool picks
		/// value_on or value_off, and anything else uses ToString. For example, true with
		/// "LOCAL"/"GLOBAL" shows LOCAL.
		/// </summary>
		private void AddOptionProperty(GroupObject options, string name, object value, string value_on, string value_off)
		{
			string Value = string.Empty;
			if (value == null)
				Value = value_off;
			else if (value is System.Boolean)
				Value = ((System.Boolean)value) ? value_on : value_off;
			else
				Value = value.ToString();

			GroupItemObject Obj = options.AddChildProperty(name, name, Value);
			Obj.ErrorIfNotExists = true;
		}

	}
}
