/*
 * Builds the linked-servers node of a SQL Server object tree by calling master..sp_helpserver with
 * @optname set to "data access". Each returned row becomes a checkable child node named after the
 * trimmed server name. The child carries the row's network name, status, id, collation, and
 * connect and query timeouts as child properties.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    [Serializable]
    public class LinkedServersObject : MasterObjectBase
    {

        public LinkedServersObject(GroupObject parent, string name) : base(parent, name)
        {

            IconType = BrowsableObjectIcons.LinkedServer;

            Type = "LinkedServers";
            RegistrationType = RegistrationType.LinkedServers;
        }

        protected override void LoadChilds(bool openChilds)
        {
            Settings.Logger.Write("Load linked servers", SeverityLevels.Information);
            SqlCommand cmd = Server.Connection.CreateCommand();

            cmd.CommandText = "master..sp_helpserver";

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@optname", "data access");

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            // Fill runs before ChildObjects.Clear and is not wrapped in try. If the query throws,
            // the exception leaves LoadChilds and the children loaded earlier stay in place.
            da.Fill(dt);

            ChildObjects.Clear();

            // Sorting the view on name makes the children appear in name order.
            dt.DefaultView.Sort = "name";

            foreach (DataRowView dr in dt.DefaultView)
            {
                // Names are trimmed before being used as node name and caption, so trailing blanks
                // in the name column do not become part of the node name.
                string name = dr["name"].ToString().Trim();
                GroupObject newObj = new GroupObject(this, name);
                newObj.Type = "LinkedServer";
                newObj.Caption = name;
                newObj.IconType = BrowsableObjectIcons.LinkedServer;

                newObj.CanCheck = true;
                /// Is server object ////
                newObj.IsServerObject = true;

                ChildObjects.Add(newObj);

                newObj.AddChildProperty(name, "Name", name, null);
                newObj.AddChildProperty1("network_name", "NetworkName", dr, null);
                newObj.AddChildProperty1("status", "Status", dr, null);
                newObj.AddChildProperty1("id", "Id", dr, null);
                newObj.AddChildProperty1("collation_name", "CollationName", dr, null);
                newObj.AddChildProperty1("connect_timeout", "ConnectTimeout", dr, null);
                newObj.AddChildProperty1("query_timeout", "QueryTimeout", dr, null);
            }
        }
    }
}
