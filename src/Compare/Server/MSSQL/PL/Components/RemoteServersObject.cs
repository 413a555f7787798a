/*
 * Lists remote servers by running master..sp_helpserver on this node's server connection. It keeps
 * only rows whose status lacks the "data access" option and adds one checkable server node per
 * row, in name order, with the result columns attached as child properties.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// Удаленные серверы
	/// </summary>
	[Serializable()]
	public class RemoteServersObject : MasterObjectBase
	{
		public RemoteServersObject(GroupObject parent, string name) : base(parent, name)
		{
			IconType = BrowsableObjectIcons.LinkedServer;
			Type = "RemoteServers";
			RegistrationType = Enumerators.RegistrationType.RemoteServers;
		}


		protected override void LoadChilds(bool openChilds)
		{
			Settings.Logger.Write("Load remote servers", SeverityLevels.Information);
			SqlCommand cmd;
			cmd = this.Server.Connection.CreateCommand();
			cmd.CommandText = "master..sp_helpserver";
			cmd.CommandType = CommandType.StoredProcedure;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			DataTable dt = new DataTable();
			// SqlDataAdapter.Fill opens the connection itself if it is closed and closes it again
			// afterwards.
			da.Fill(dt);
			// Cleared here as well as in Open, so a direct call never appends to an old list.
			ChildObjects.Clear();
			dt.DefaultView.Sort = "name";
			// Status is lowered and split on ';' and ',' and then matched exactly, so "rpc,data
			// access" is skipped while "rpc" is kept.
			foreach(DataRowView row in dt.DefaultView)
				if(Array.IndexOf(row["status"].ToString().ToLower().Split(';', ','), "data access")<0)
			{
				// The trimmed name serves as both the node name and its caption.
				string serverName = row["name"].ToString().Trim();
				GroupObject go = new GroupObject(this, serverName);
				go.Type = "RemoteServer";
				go.Caption = serverName;
				go.IconType = BrowsableObjectIcons.LinkedServer;
				go.CanCheck = true;
				go.IsServerObject = true;
				ChildObjects.Add(go);
				// Each call maps a sp_helpserver column of this row to a property name shown under
				// the server node.
				go.AddChildProperty1("name","Name", row, null );
				go.AddChildProperty1("network_name","NetworkName", row, null );
				go.AddChildProperty1("status","Status", row, null );
				go.AddChildProperty1("id","Id", row, null );
				go.AddChildProperty1("collation_name","CollationName", row, null );
				go.AddChildProperty1("connect_timeout","ConnectTimeout", row, null );
				go.AddChildProperty1("query_timeout","QueryTimeout", row, null );
			}
		}

	}
}
