/*
 * Lists user-defined server messages (error numbers above 50000) as a tree: one checkable
 * "Message" node per error number, and under it one "Language" node per language row, holding
 * description, severity, msglangid and, where the server returns it, a Logged flag. LoadChilds
 * builds the tree from master..sysmessages. TestCreate and TestAlter check each language node of
 * an incoming message against the destination server's Configuration.ConfigLanguage node, and
 * record an error state for any name it does not contain.
 */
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
			// Each row is one message in one language; the subquery turns the numeric msglangid
			// into a language alias, taking the lowest langid when several languages share that
			// lcid.
			cmd.CommandText = "SELECT m.*,        (SELECT TOP 1 l.alias         FROM master..syslanguages l         WHERE l.lcid = m.msglangid \tORDER BY l.langid         )as langalias FROM   master..sysmessages m WHERE m.error > 50000 ORDER BY error, langalias ";
			cmd.CommandType = CommandType.Text;
			SqlDataAdapter adapter = new SqlDataAdapter(cmd);
			DataTable table = new DataTable();
			adapter.Fill(table);			
			ChildObjects.Clear();
			// Rows with the same error number must be adjacent, because the loop starts a new
			// message node only when a row's error number differs from the previous row's.
			table.DefaultView.Sort = "error";
			
			GroupObject messageObj = null;
			foreach(DataRowView row in table.DefaultView)
			{
				string err = row["error"].ToString().Trim();
				// Example: rows 50001/us_english, 50001/Deutsch, 50002/us_english give two message
				// nodes, the first with two language children.
				if(messageObj == null || messageObj.Name != err)
				{
					messageObj = new GroupObject(this, err);
					messageObj.Type = "Message";
					messageObj.Caption = err;
					messageObj.IconType = BrowsableObjectIcons.Message;
					messageObj.CanCheck = true;
					messageObj.IsServerObject = true;
					messageObj.ChildObjects.SortNeed = true;
					
					messageObj.SetProperty("error", row["error"]);
					ChildObjects.Add(messageObj);
				}
				
				// The node's name is the language alias, which is the name TestCreate and
				// TestAlter look up in the destination's language list.
				GroupObject languageObj = new GroupObject(messageObj, row["langalias"].ToString());
				languageObj.Type = "Language";
				languageObj.Caption = row["langalias"].ToString();
				languageObj.IconType = BrowsableObjectIcons.Properties;
				messageObj.ChildObjects.Add(languageObj);				
												 
				languageObj.AddChildProperty1("description", "Description", row);
				languageObj.AddChildProperty1("severity", "Severity", row);
				
				if(row.Row.Table.Columns.Contains("dlevel"))
				{
					int dlevel = Convert.ToInt32(row["dlevel"]);
					// Only bit 0x80 counts: a dlevel of 0x80 or 0x81 gives Logged = true, 0x01
					// gives false.
					if((dlevel & 0x80) > 0)
					{
						languageObj.AddChildProperty("with_log", "Logged", true);
					}else{
						languageObj.AddChildProperty("with_log", "Logged", false);
					}
				}
				languageObj.SetProperty("msglangid", row["msglangid"]);					
			}			
		}
		#region IBrowsableObject Members
		public override void TestCreate(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject newObject, StateList state)
		{
			IBrowsableObject languages = dstServer.FindChild("Configuration.ConfigLanguage");
			// If the destination has no ConfigLanguage node, nothing is checked and the state is
			// left unchanged.
			if(languages != null)
			{
				foreach(IBrowsableObject message in newObject.ChildObjects)
				{
					if(languages.ChildObjects[message.Name] == null)
					{
						state.AddStateInfo(ObjectState.Error, "'" + message.Caption + "' is not a valid official language name.");
					}
				}
			}
		}

		public override void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, IBrowsableObject newObject, StateList state)
		{
			IBrowsableObject languages = dstServer.FindChild("Configuration.ConfigLanguage");

			if(languages != null)
			{
				foreach(IBrowsableObject message in newObject.ChildObjects)
				{
					// Languages the old object already had are skipped, so only languages added by
					// the alter are checked.
					if(oldObject.ChildObjects[message.Name] == null && languages.ChildObjects[message.Name] == null)
					{
						state.AddStateInfo(ObjectState.Error, "'" + message.Caption + "' is not a valid official language name.");
					}
				}
			}
		}
		#endregion
	}
}
