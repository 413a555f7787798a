/*
 * Shows the result of master..sp_server_info as a flat list of properties, one per returned
 * attribute, ordered by attribute_id. Open clears the children and reloads them. Any failure is
 * logged, the node is closed and marked with HasError and the exception message instead of being
 * rethrown.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
namespace Quest.Compare.Server.MSSQL.PL.Components
{
	[Serializable]
	public class SrvInfoObject : GroupObject
	{
		public SrvInfoObject(GroupObject parent, string name) : base(parent, name)
		{
			this.IconType = BrowsableObjectIcons.Properties;
			this.Type = "ServerInfo";
			this.IsServerObject = true;
			this.IsMasterObject = false;
			this.SyncType = SyncType.None;		
		}

		public override void Open(bool OpenChilds)
		{
			try
			{
				base.Open(OpenChilds);
				if(this.ChildObjects != null) ChildObjects.Clear();
				LoadChilds(OpenChilds);
				// HasError is cleared only after a load that completes without an exception.
				HasError = false;
			}
			catch(Exception ex)
			{
				Settings.LoggerWrite(ex.Message, SeverityLevels.Error);
				Close();
				this.HasError = true;
				this.ErrorText = ex.Message;

			}
		}
		protected virtual void LoadChilds(bool openChilds)
		{
			Settings.Logger.Write("Load server info", SeverityLevels.Information);
			SqlCommand cmd = this.Server.Connection.CreateCommand();
			cmd.CommandText = "master..sp_server_info";
			SqlDataAdapter adapter = new SqlDataAdapter(cmd);
			DataTable table = new DataTable();
			adapter.Fill(table);			
			ChildObjects.Clear();
			table.DefaultView.Sort = "attribute_id";



			foreach(DataRowView row in table.DefaultView)
			{
				// The attribute name is used as both the property name and its caption, and
				// attribute_value is the value.
				GroupItemObject obj = this.AddChildProperty(row["attribute_name"].ToString(), row["attribute_name"].ToString(), row["attribute_value"], null);
				switch(obj.Name.ToLower())
				{
					// dbms_ver is the only attribute given the text viewer.
					case "dbms_ver" :
						obj.ViewerType = Quest.Compare.Server.MSSQL.PL.Enumerators.ViewerType.TextViewer;
						break;
				}


				obj.ErrorIfNotExists = true;
			}
		}

		
	}
}
