/*
 * Builds the tree of server logins for one server and checks login changes before synchronisation.
 * LoadChilds reads the login list, the server role membership and, where it can, the password
 * table. It then creates one child group per login holding its roles, default database and
 * language, state flags and hidden sid and password values, and replaceLangNames rewrites each
 * login's language item. TestCreate, TestAlter and TestDrop call the base checks first and add
 * warnings or errors to the StateList. The first two do this through validateLogin; TestDrop scans
 * the destination server's databases, jobs and packages for objects the login owns.
 */
namespace Quest.Compare.Server.MSSQL.PL.Components
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using Quest.Compare.Server.MSSQL.PL.Enumerators;
	using Quest.Compare.Server.MSSQL.PL.Interfaces;
	using Quest.Compare.Server.MSSQL.PL.SyncManager;

	/// <summary>
	/// LoginsObject class
	/// </summary>
	[Serializable]
	public class LoginsObject : MasterObjectBase
	{
		public LoginsObject(GroupObject parent, string name)
			: base(parent, name)
		{
			this.IconType = BrowsableObjectIcons.User;
			this.Type = "Logins";
			this.RegistrationType = RegistrationType.Logins;
		}

		/// <summary>
		/// Every call clears ChildObjects and rebuilds them from fresh queries, so reloading does
		/// not duplicate logins. The openChilds argument is not read here.
		/// </summary>
		protected override void LoadChilds(bool openChilds)
		{
			Settings.Logger.Write("Load logins", SeverityLevels.Information);
			SqlCommand cmd = this.Server.Connection.CreateCommand();

			cmd.CommandText = "SELECT * FROM master.dbo.syslogins";
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			DataTable dtLogins = new DataTable();
			da.Fill(dtLogins);

			// The adapter keeps a reference to cmd, so changing CommandText before each Fill makes
			// the same adapter run the next query.
			cmd.CommandText = "master.dbo.sp_helpsrvrolemember";
			DataTable dtSecurity = new DataTable();
			// Matching the table's case sensitivity to the server's makes the per-login RowFilter
			// below compare member names the way the server does.
			dtSecurity.CaseSensitive = this.Server.CaseSensitive;
			da.Fill(dtSecurity);

			// The loop walks DefaultView, so logins are added in this sort order.
			dtLogins.DefaultView.Sort = "LoginName";

			DataTable dtPasswords;

			// The password table is optional: if either query fails, dtPasswords is set to null.
			// The disabled, policy, expiration and password values are then left out instead of
			// aborting the whole load.
			try
			{
				if (this.Server.Version < 9)
				{
					cmd.CommandText = "SELECT * FROM master.dbo.sysxlogins";
					dtPasswords = new DataTable();
					da.Fill(dtPasswords);
					// DataView.Find searches on the sort column, so sorting by name here is what
					// makes the later Find(name) lookups work; the else branch does the same.
					dtPasswords.DefaultView.Sort = "name";
				}
				else
				{
					cmd.CommandText = "SELECT * FROM master.sys.sql_logins";
					dtPasswords = new DataTable();
					da.Fill(dtPasswords);
					dtPasswords.DefaultView.Sort = "name";
				}
			}
			catch
			{
				dtPasswords = null;
			}

			this.ChildObjects.Clear();

			GroupObject login;
			DataView dv;
			GroupItemObject gi;
			string val;
			GroupObject member;
			foreach (DataRowView dr in dtLogins.DefaultView)
			{
				// The trimmed name is the key for the role filter and the password lookup below,
				// as well as the child's name and caption.
				string name = dr["name"].ToString().Trim();
					login = new GroupObject(this, name);
					login.Type = "Login";
					login.Caption = name;
					login.IconType = BrowsableObjectIcons.User;
					login.CanCheck = true;
					login.IsServerObject = true;

					this.ChildObjects.Add(login);

					member = new GroupObject(login, "MemberOf");
					member.IconType = BrowsableObjectIcons.Role;
					dv = dtSecurity.DefaultView;
					// Doubling single quotes keeps the filter expression valid: a login a'b gives
					// MemberName = 'a''b'.
					dv.RowFilter = "MemberName = '" + name.Replace("'", "''") + "'";
					foreach (DataRowView drRole in dv)
					{
						val = drRole["ServerRole"].ToString();
						// Each role becomes an item whose name, caption and value are all the role
						// name.
						gi = member.AddChildProperty(val, val, val);
						gi.IconType = BrowsableObjectIcons.Role;
					}
					login.ChildObjects.Add(member);

					login.AddChildProperty("Name", "Name", name, null, PropertyType.Regular, this.Server.CaseSensitive);

					// default db
					if (dr.Row.IsNull("dbname"))
					{
						// A null default database is recorded as master rather than left empty;
						// the language below falls back to us_english the same way.
						login.AddChildProperty("dbname", "Database", "master", null, PropertyType.Regular, this.Server.CaseSensitive);
					}
					else
					{
						login.AddChildProperty1("dbname", "Database", dr, null, PropertyType.Regular, this.Server.CaseSensitive);
					}

					// default lang
					if (dr.Row.IsNull("language"))
					{
						login.AddChildProperty("language", "Language", "us_english", null, PropertyType.Regular, this.Server.CaseSensitive);
					}
					else
					{
						login.AddChildProperty1("language", "Language", dr, null, PropertyType.Regular, this.Server.CaseSensitive);
					}

					// The connect permission and the disabled and policy flags are added only for
					// server version 9 and above.
					if (this.Server.Version >= 9)
					{
						login.AddChildProperty1("denylogin", "Permission to connect to database engine", dr, new PropertyFormatDelegate(this.getGrantString));
						// The index is -1 both when the password table failed to load and when the
						// login has no row in it, and then the three flags are skipped.
						int index = dtPasswords != null ? dtPasswords.DefaultView.Find(name) : -1;
						if (index >= 0)
						{
							login.AddChildProperty1("is_disabled", "Disabled", dtPasswords.DefaultView[index], new PropertyFormatDelegate(this.getBoolString));
							login.AddChildProperty1("is_policy_checked", "Enforce password policy", dtPasswords.DefaultView[index], new PropertyFormatDelegate(this.getBoolString));
							login.AddChildProperty1("is_expiration_checked", "Enforce password expiration", dtPasswords.DefaultView[index], new PropertyFormatDelegate(this.getBoolString));
						}
					}

					// A backslash in the name sets is_login to false; TestCreate uses the same
					// backslash test to decide whether to check the password.
					if (name.IndexOf('\\') >= 0)
					{
						login.SetProperty("is_login", false);
					}
					else
					{
						login.SetProperty("is_login", true);
					}

					login.SetProperty("sid", dr["sid"]);
					// Password starts as null and is overwritten only when a matching row is
					// found, so readers see null when no password data is available.
					login.SetProperty("Password", null);
					if (dtPasswords != null)
					{
						int index = dtPasswords.DefaultView.Find(name);
						if (index >= 0)
						{
							// Version 8 and below read the Password column of the older table;
							// newer versions read password_hash.
							if (this.Server.Version <= 8)
							{
								login.SetProperty("Password", dtPasswords.DefaultView[index]["Password"]);
							}
							else
							{
								login.SetProperty("Password", dtPasswords.DefaultView[index]["password_hash"]);
							}
						}
					}
			}

			// Must run after the loop because it iterates the login children just created.
			replaceLangNames();
		}

		public override void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer,
			IBrowsableObject oldObject, IBrowsableObject newObject, StateList state)
		{
			base.TestAlter(syncList, srcServer, dstServer, oldObject, newObject, state);
			// Altering passes allowDefaults false, so a missing default database or language is an
			// error rather than a warning.
			this.validateLogin(newObject, dstServer, state, false);
		}

		public override void TestCreate(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer,
			IBrowsableObject newObject, StateList state)
		{
			base.TestCreate(syncList, srcServer, dstServer, newObject, state);
			this.validateLogin(newObject, dstServer, state, true);
			// Only names without a backslash get the password check. A null or DBNull password
			// gives a Warning when the source server version is above 8 and an Inform otherwise.
			if (newObject.Name.IndexOf('\\') < 0)
			{
				object password = newObject.GetProperty("Password");
				if (password == null || password == DBNull.Value)
				{
					if (srcServer.Version > 8)
					{
						state.AddStateInfo(ObjectState.Warning, "Login will be created without a password");
					}
					else
					{
						state.AddStateInfo(ObjectState.Inform, "Login does not have a password");
					}
				}
			}
		}

		/// <summary>
		/// Each database, job and package on the destination whose owner equals the login name adds
		/// one Error, so a login owning two databases gets two errors. When the server is not case
		/// sensitive both names are lowercased before comparing. A missing Databases, Jobs or
		/// local_packages node skips that scan.
		/// </summary>
		public override void TestDrop(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer,
			IBrowsableObject oldObject, StateList state)
		{
			base.TestDrop(syncList, srcServer, dstServer, oldObject, state);

			IBrowsableObject databases = dstServer.FindChild("Databases");
			if (databases != null)
			{
				foreach (IBrowsableObject database in databases.ChildObjects)
				{
					string owner = GetPropertyValue(database, "owner");
					if ((dstServer.CaseSensitive && owner == oldObject.Name) ||
						(!dstServer.CaseSensitive && owner.ToLower() == oldObject.Name.ToLower()))
					{
						state.AddStateInfo(ObjectState.Error, "Cannot drop login '" + oldObject.Name +
							"' becouse it own database '" + database.Name + "'");
					}
				}
			}

			IBrowsableObject jobs = dstServer.FindChild("Jobs");
			if (jobs != null)
			{
				foreach (IBrowsableObject job in jobs.ChildObjects)
				{
					string owner = GetPropertyValue(job, "owner");
					if ((dstServer.CaseSensitive && owner == oldObject.Name) ||
						(!dstServer.CaseSensitive && owner.ToLower() == oldObject.Name.ToLower()))
					{
						state.AddStateInfo(ObjectState.Error, "Cannot drop login '" + oldObject.Name +
							"' becouse it own job '" + job.Name + "'");
					}
				}
			}

			IBrowsableObject packages = dstServer.FindChild("local_packages");
			if (packages != null)
			{
				foreach (IBrowsableObject package in packages.ChildObjects)
				{
					string owner = GetPropertyValue(package, "owner");
					if ((dstServer.CaseSensitive && owner == oldObject.Name) ||
						(!dstServer.CaseSensitive && owner.ToLower() == oldObject.Name.ToLower()))
					{
						state.AddStateInfo(ObjectState.Error, "Cannot drop login '" + oldObject.Name +
							"' becouse it own package '" + package.Name + "'");
					}
				}
			}
		}

		/// <summary>
		/// Formats the denylogin value: false or zero maps to Grant, true or any non-zero integer
		/// to Deny, and null, DBNull or any other type to Unknown. For example, a byte 1 gives Deny
		/// and an int 0 gives Grant.
		/// </summary>
		protected string getGrantString(object value)
		{
			if (value == null || value == DBNull.Value)
				return "Unknown";
			if (value is bool)
				if (!(bool)value)
					return "Grant";
				else
					return "Deny";
			if (value is byte)
				if ((byte)value == 0)
					return "Grant";
				else
					return "Deny";
			if (value is short || value is int || value is long ||
				value is ushort || value is uint || value is ulong)
				if (!Convert.ToBoolean(value))
					return "Grant";
				else
					return "Deny";
			return "Unknown";
		}

		/// <summary>
		/// For each login child, replaces the DefLangName item's data with the browse name of a
		/// matching language under Configuration.ConfigLanguage. An exception for one login is
		/// logged and the loop moves on to the next.
		/// </summary>
		private void replaceLangNames()
		{
			foreach (IBrowsableObject child in this.ChildObjects)
			{
				try
				{
					IBrowsableObject loginLang = child.FindChild("DefLangName");
					string langName = this.GetPropertyValue(child, "DefLangName");
					int langId = 0;
					// An empty language name falls back to the server's 'default language' run
					// value, read as a language id. If that item is missing or not a
					// PropertyValue, langId stays 0.
					if (langName == string.Empty)
					{
						IBrowsableObject runValues = this.Server.FindChild("Configuration.RunValues");
						if (runValues != null)
						{
							IBrowsableObject defaultLangItem = runValues.ChildObjects["default language"];
							if (defaultLangItem != null)
							{
								// Sometimes the data is not of type PropertyValue.
								if (defaultLangItem.ItemData is PropertyValue)
								{
									langId = Convert.ToInt32((defaultLangItem.ItemData as PropertyValue).Value);
								}
							}
						}
					}
					IBrowsableObject langs = this.Server.FindChild("Configuration.ConfigLanguage");
					if (langs != null)
					{
						foreach (IBrowsableObject lang in langs.ChildObjects)
						{
							bool langFound = false;
							// With langId 0 the match is by the langname property or the browse
							// name, and both tests need a non-empty value. So when langName is
							// empty and no default id was found, nothing matches and the item is
							// left unchanged.
							if (langId == 0)
							{
								object langValue = lang.GetProperty("langname");
								string lanObjName = string.Empty;
								if (langValue != null) lanObjName = langValue.ToString();
								string lanBrwName = lang.Name;
								if ((lanObjName != string.Empty && lanObjName == langName) ||
									(lanBrwName != string.Empty && lanBrwName == langName))
									langFound = true;
							}
							else
							{
								object langValue = lang.GetProperty("langid");
								int lanObjId = 0;
								if (langValue != null) lanObjId = Convert.ToInt32(langValue);
								if (lanObjId == langId) langFound = true;
							}
							if (langFound)
							{
								// The first matching language wins; break stops the search there.
								loginLang.ItemData = new PropertyValue(lang.Name);
								break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					Settings.LoggerWrite(ex.Message, SeverityLevels.Error);
				}
			}
		}

		/// <summary>
		/// allowDefaults picks the severity: true (create) gives a Warning saying the default will
		/// be replaced, and false (alter) gives an Error. Empty names, and the master database or
		/// the us_english language compared case-insensitively, skip the check. A target without
		/// the Databases or Configuration.ConfigLanguage node also skips that check.
		/// </summary>
		private void validateLogin(IBrowsableObject login, ServerObject server, StateList state, bool allowDefaults)
		{
			string databaseName = this.GetPropertyValue(login, "DefDbName");
			if (databaseName != string.Empty && databaseName.ToLower() != "master")
			{
				IBrowsableObject databases = server.ChildObjects["Databases"];
				if ((databases != null) && (databases.ChildObjects[databaseName] == null))
				{
					if (allowDefaults)
					{
						state.AddStateInfo(ObjectState.Warning, "Default database '" + databaseName + "' was not found on target server. Default database will be set to 'master'.");
					}
					else
					{
						state.AddStateInfo(ObjectState.Error, "Default database '" + databaseName + "' was not found on target server");
					}
				}
			}

			string langName = this.GetPropertyValue(login, "DefLangName");
			if ((langName != string.Empty) && langName.ToLower() != "us_english")
			{
				IBrowsableObject langs = server.FindChild("Configuration.ConfigLanguage");
				if (langs != null)
				{
					bool langFound = false;
					foreach (IBrowsableObject lang in langs.ChildObjects)
					{
						object langValue = lang.GetProperty("langname");
						string lanObjName = string.Empty;
						if (langValue != null) lanObjName = langValue.ToString();
						string lanBrwName = lang.Name;
						if ((lanObjName != string.Empty && lanObjName == langName) ||
							(lanBrwName != string.Empty && lanBrwName == langName))
						{
							langFound = true;
							break;
						}
					}
					if (!langFound)
					{
						if (allowDefaults)
						{
							state.AddStateInfo(ObjectState.Warning, "Default language '" + langName + "' was not found on target server. Default language will be set to 'us_english'.");
						}
						else
						{
							state.AddStateInfo(ObjectState.Error, "Default language '" + langName + "' was not found on target server");
						}
					}
				}
			}
		}
	}
}
