using System;
using System.Data.SqlClient;
using System.Data;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	[Serializable]
	public class MessagesObject : MasterObjectBase
	{
		public MessagesObject(GroupObject parent, string name) : base(parent, name)
		{
			this.IconType = BrowsableObjectIcons.Message;
			this.Type = "Messages";
			this.RegistrationType = RegistrationType.Messages;
			this.ChildObjects.CaseSensitive = false;
			this.ChildObjects.SortNeed = true;
		}
		
		protected override void LoadChilds(bool openChilds)
		{
			Settings.LoggerWrite("Load messages", SeverityLevels.Information);
			SqlCommand cmd = this.Server.Connection.CreateCommand();
			// Only error numbers above 50000 are loaded. Each message's language alias is taken
			// from the first matching syslanguages row by langid, because several languages can
			// share an lcid.
			cmd.CommandText = "SELECT m.*,        (SELECT TOP 1 l.alias         FROM master..syslanguages l         WHERE l.lcid = m.msglangid \tORDER BY l.langid         )as langalias FROM   master..sysmessages m WHERE m.error > 50000 ORDER BY error, langalias ";
			cmd.CommandType = CommandType.Text;
			SqlDataAdapter adapter = new SqlDataAdapter(cmd);
			DataTable table = new DataTable();
			adapter.Fill(table);			
			ChildObjects.Clear();
			table.DefaultView.Sort = "error";
			
			GroupObject obj1 = null;
			foreach(DataRowView row in table.DefaultView)
			{
				string err = row["error"].ToString().Trim();
				// Rows are sorted by error, so a new group starts only when the error number
				// changes. All language rows for one error end up under a single group.
				if(obj1 == null || obj1.Name != err)
				{
					obj1 = new GroupObject(this, err);
					obj1.Type = "Message";
					obj1.Caption = err;
					obj1.IconType = BrowsableObjectIcons.Message;
					obj1.CanCheck = true;
					obj1.IsServerObject = true;
					obj1.ChildObjects.SortNeed = true;
					
					obj1.SetProperty("error", row["error"]);
					ChildObjects.Add(obj1);
				}
				
				GroupObject obj2 = new GroupObject(obj1, row["langalias"].ToString());
				obj2.Type = "Language";
				obj2.Caption = row["langalias"].ToString();
				obj2.IconType = BrowsableObjectIcons.Properties;
				obj1.ChildObjects.Add(obj2);				
												 
				obj2.AddChildProperty1("description", "Description", row);
				obj2.AddChildProperty1("severity", "Severity", row);
				
				// The dlevel column is read only if the query returned it. The 0x80 bit is shown
				// as the Logged property.
				if(row.Row.Table.Columns.Contains("dlevel"))
				{
					int dlevel = Convert.ToInt32(row["dlevel"]);
					if((dlevel & 0x80) > 0)
					{
						obj2.AddChildProperty("with_log", "Logged", true);
					}else{
						obj2.AddChildProperty("with_log", "Logged", false);
					}
				}
				obj2.SetProperty("msglangid", row["msglangid"]);					
			}			
		}
		#region IBrowsableObject Members
		/// <summary>
		/// For a new message, every language child must exist on the destination server's language
		/// list. Each missing language adds an error to the state.
		/// </summary>
		public override void TestCreate(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject newObject, StateList state)
		{
			IBrowsableObject obj = dstServer.FindChild("Configuration.ConfigLanguage");
			if(obj != null)
			{
				foreach(IBrowsableObject message in newObject.ChildObjects)
				{
					if(obj.ChildObjects[message.Name] == null)
					{
						state.AddStateInfo(ObjectState.Error, "'" + message.Caption + "' is not a valid official language name.");
					}
				}
			}
		}

		/// <summary>
		/// A language that already exists in the old object is accepted. Only languages that are
		/// new and unknown on the destination are reported.
		/// </summary>
		public override void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, IBrowsableObject newObject, StateList state)
		{
			IBrowsableObject obj = dstServer.FindChild("Configuration.ConfigLanguage");

			if(obj != null)
			{
				foreach(IBrowsableObject message in newObject.ChildObjects)
				{
					if(oldObject.ChildObjects[message.Name] == null && obj.ChildObjects[message.Name] == null)
					{
						state.AddStateInfo(ObjectState.Error, "'" + message.Caption + "' is not a valid official language name.");
					}
				}
			}
		}
		#endregion
	}
}
