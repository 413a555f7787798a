/*
 * Shows server version details as property items read from master..xp_msver over the server
 * connection. Open clears the children and calls LoadChilds, which adds one item per result row,
 * sorted by Name, holding that row's Character_Value. Only the windowsversion row gets a
 * formatter, which appends an operating system name. Load failures are logged and kept in HasError
 * and ErrorText.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using DTS;

using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;


namespace Quest.Compare.Server.MSSQL.PL.Components
{
    /// <summary>
    /// Information about version: Windows and SQL Server
    /// </summary>
	[Serializable]
	public class VersionObject : GroupObject
	{
		public VersionObject(GroupObject parent, string name)
			: base(parent, name)
		{
			IconType = BrowsableObjectIcons.Properties;
			Type = "Version";
			IsServerObject = true;
			// The node is a server object that is not a master and takes part in no
			// synchronization.
			IsMasterObject = false;
			SyncType = SyncType.None;
		}

		#region Functions
		/// <summary>
		/// Tests the string for 4.0, 5.0, 5.1 and 5.2 in that order and uses the first match, so a
		/// value containing both 4.0 and 5.1 is named by 4.0. No match, or a value that is not a
		/// string, returns the raw ToString.
		/// </summary>
		private string getWindowsVersinName(object value)
		{
			try
			{
				string ver = string.Empty;
				if (((string)value).IndexOf("4.0") != -1)
					ver = "Windows NT 4.0";
				else if (((string)value).IndexOf("5.0") != -1)
					ver = "Windows 2000";
				else if (((string)value).IndexOf("5.1") != -1)
					ver = "Windows XP";
				else if (((string)value).IndexOf("5.2") != -1)
					ver = "Windows Server 2003";

				if (ver != string.Empty)
				{
					return value.ToString() + " (" + ver + ")";
				}

				return value.ToString();
			}
			catch
			{
				return value.ToString();
			}
		}
		#endregion

		public override void Open(bool OpenChilds)
		{
			try
			{
				base.Open(OpenChilds);

				if (this.ChildObjects != null)
					this.ChildObjects.Clear();

				LoadChilds(OpenChilds);
				HasError = false;
			}
			catch (Exception ex)
			{
				Settings.LoggerWrite(ex.Message, SeverityLevels.Error);
				this.Close();
				HasError = true;
				ErrorText = ex.Message;
			}
		}

		protected virtual void LoadChilds(bool openChilds)
		{
			Settings.Logger.Write("Load version info", SeverityLevels.Information);
			SqlCommand sqlCommand = Server.Connection.CreateCommand();
			sqlCommand.CommandText = "master..xp_msver";
			SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCommand);
			DataTable resultsTable = new DataTable();
			sqlAdapter.Fill(resultsTable);

			ChildObjects.Clear();
			// Sorting the default view makes the children appear in alphabetical order by Name.
			resultsTable.DefaultView.Sort = "Name";
			foreach (DataRowView row in resultsTable.DefaultView)
			{
				GroupItemObject obj;
				switch (row["Name"].ToString().ToLower())
				{
					case ("fileversion"):
					case ("productversion"):
						{
							obj = AddChildProperty(row["Name"].ToString(), row["Name"].ToString(), row["Character_Value"], (PropertyFormatDelegate)null);
							break;
						}
					case ("windowsversion"):
						{
							obj = AddChildProperty(row["Name"].ToString(), row["Name"].ToString(), row["Character_Value"], new PropertyFormatDelegate(getWindowsVersinName));
							break;
						}

					default:
						{
							obj = AddChildProperty(row["Name"].ToString(), row["Name"].ToString(), row["Character_Value"], (PropertyFormatDelegate)null);
							break;
						}
				}
				// Every version item gets this flag, whichever case produced it.
				obj.ErrorIfNotExists = true;
			}
		}
	}
}
