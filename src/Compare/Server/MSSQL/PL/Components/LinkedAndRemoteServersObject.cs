/*
 * Builds the browsable tree of linked and remote servers for one SQL Server connection, with one
 * group per server holding an Options subgroup and a set of comparable properties. LoadChilds runs
 * sp_helpserver and a query on master..sysservers, then pairs the two result sets by server id.
 * Option flags come from sysservers bit columns when the server version is 9 or later and a
 * matching row exists; otherwise they come from the status text of sp_helpserver. Server type,
 * provider and location details are added only for servers that have a sysservers row.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel.Design;
using Quest.Compare.Server.MSSQL.PL.Enumerators;


namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// Summary description for LinkedAndRemoteServersObject.
	/// </summary>
	[Serializable]
	public class LinkedAndRemoteServersObject : MasterObjectBase
	{
		/// <summary>
		/// Only the icon, type name and registration type are set here; the child groups are
		/// created later, when LoadChilds runs.
		/// </summary>
		public LinkedAndRemoteServersObject(GroupObject parent, string name)
			: base(parent, name)
		{
			IconType = BrowsableObjectIcons.LinkedServer;

			this.Type = "LinkedServers";
			this.RegistrationType = RegistrationType.LinkedServers;
		}

		protected override void LoadChilds(bool openChilds)
		{
			Settings.Logger.Write("Load linked & remote servers", SeverityLevels.Information);

			// Clearing first keeps a reload free of stale servers, and the silent return below
			// leaves this node empty rather than half-filled.
			ChildObjects.Clear();

			SqlCommand command = this.Server.Connection.CreateCommand();
			command.CommandText = "master..sp_helpserver";
			command.CommandType = CommandType.StoredProcedure;

			SqlDataAdapter da = new SqlDataAdapter(command);
			DataTable dtLinks = new DataTable();
			try
			{
				da.Fill(dtLinks);
			}
			catch (SqlException exc)
			{
				// Only this one error number is swallowed; any other SqlException propagates to
				// the caller after the children have already been cleared.
				if (exc.Number == 15205)
				{
					return; //silently ignore
				}
				throw;
			}

			// A fresh command is needed because the stored procedure command type set above must
			// not carry over to this plain SELECT text.
			command = this.Server.Connection.CreateCommand();
			command.CommandText = @"SELECT * FROM master..sysservers";

			da = new SqlDataAdapter(command);
			DataTable dtServers = new DataTable();
			da.Fill(dtServers);


			// Sorting by name fixes the order in which the server groups are added to
			// ChildObjects.
			dtLinks.DefaultView.Sort = "name";
			// Sorting by srvid lets Find look up the sysservers row that matches each
			// sp_helpserver id. If no row matches, drServer stays null.
			dtServers.DefaultView.Sort = "srvid";

			foreach (DataRowView dr in dtLinks.DefaultView)
			{
				// A -1 result sends this server down the status-text branch below and skips the
				// type, provider and location properties.
				int index = dtServers.DefaultView.Find(dr["id"]);
				DataRowView drServer = null;
				if (index >= 0)
				{
					drServer = dtServers.DefaultView[index];
				}

				string linkedServerName = dr["name"].ToString().Trim();
				GroupObject groupLinkedServer = new GroupObject(this, linkedServerName);
				groupLinkedServer.Type = "LinkedServer";
				groupLinkedServer.Caption = linkedServerName;
				groupLinkedServer.IconType = BrowsableObjectIcons.LinkedServer;
				groupLinkedServer.CanCheck = true;
				groupLinkedServer.IsServerObject = true;


				ChildObjects.Add(groupLinkedServer);

				// Options is a fixed-name child group, so every server group has it even when no
				// option is set.
				GroupObject groupOptions = new GroupObject(groupLinkedServer, "options");
				groupOptions.Caption = "Options";
				groupOptions.IconType = BrowsableObjectIcons.Properties;
				groupLinkedServer.ChildObjects.Add(groupOptions);

				// Both conditions are required: the bit columns are read only for version 9 or
				// later, and without a matching row there is nothing to read. Each set flag
				// becomes one property whose name, caption and value are the same option text.
				if (Server.Version >= 9 && drServer != null)
				{
					if (Convert.ToBoolean(drServer["rpc"]))
						groupOptions.AddChildProperty("rpc", "rpc", "rpc");

					if (Convert.ToBoolean(drServer["pub"]))
						groupOptions.AddChildProperty("pub", "pub", "pub");

					if (Convert.ToBoolean(drServer["sub"]))
						groupOptions.AddChildProperty("sub", "sub", "sub");

					if (Convert.ToBoolean(drServer["dist"]))
						groupOptions.AddChildProperty("dist", "dist", "dist");

					if (Convert.ToBoolean(drServer["dpub"]))
						groupOptions.AddChildProperty("dpub", "dpub", "dpub");

					if (Convert.ToBoolean(drServer["rpcout"]))
						groupOptions.AddChildProperty("rpc out", "rpc out", "rpc out");

					if (Convert.ToBoolean(drServer["dataaccess"]))
						groupOptions.AddChildProperty("data access", "data access", "data access");

					if (Convert.ToBoolean(drServer["collationcompatible"]))
						groupOptions.AddChildProperty("collation compatible", "collation compatible", "collation compatible");

					if (Convert.ToBoolean(drServer["useremotecollation"]))
						groupOptions.AddChildProperty("use remote collation", "use remote collation", "use remote collation");

					if (Convert.ToBoolean(drServer["lazyschemavalidation"]))
						groupOptions.AddChildProperty("lazy schema validation", "lazy schema validation", "lazy schema validation");
				}
				else
				{
					// The fallback splits the status text on commas and semicolons, trims each
					// piece and skips empties, so "rpc,rpc out; data access" yields rpc, rpc out
					// and data access.
					string status = dr["status"].ToString();
					foreach (string item in status.Split(new[] { ',', ';' }))
					{
						string opt = item.Trim();
						if (opt != string.Empty)
						{
							groupOptions.AddChildProperty(opt, opt, opt);
						}
					}
				}

				// Name and NetworkName compare using the server's case sensitivity, and Id is
				// marked as an identifier property rather than a regular one.
				groupLinkedServer.AddChildProperty(linkedServerName, "Name", linkedServerName, null, PropertyType.Regular, Server.CaseSensitive);
				groupLinkedServer.AddChildProperty1("network_name", "NetworkName", dr, null, PropertyType.Regular, Server.CaseSensitive);
				groupLinkedServer.AddChildProperty1("id", "Id", dr, null, PropertyType.Identifier);
				groupLinkedServer.AddChildProperty1("collation_name", "CollationName", dr);
				groupLinkedServer.AddChildProperty1("connect_timeout", "ConnectTimeout", dr);
				groupLinkedServer.AddChildProperty1("query_timeout", "QueryTimeout", dr);

				if (drServer != null)
				{
					uint srvstatus = Convert.ToUInt32(drServer["srvstatus"]);

					// Bit 32 of srvstatus decides the label: srvstatus 33 has the bit set and
					// gives Linked, while srvstatus 1 does not and gives Remote.
					if ((srvstatus & 32) != 0)
					{
						groupLinkedServer.AddChildProperty("server_type", "ServerType", "Linked");
					}
					else
					{
						groupLinkedServer.AddChildProperty("server_type", "ServerType", "Remote");
					}

					groupLinkedServer.AddChildProperty1("srvproduct", "ProductName", drServer);
					groupLinkedServer.AddChildProperty1("providername", "ProviderName", drServer);
					groupLinkedServer.AddChildProperty1("datasource", "DataSource", drServer);
					groupLinkedServer.AddChildProperty1("location", "Location", drServer);
					groupLinkedServer.AddChildProperty1("providerstring", "ProviderString", drServer);

					// SchemaDate is tagged as a create/modify date property, unlike the regular
					// properties around it.
					groupLinkedServer.AddChildProperty1("schemadate", "SchemaDate", drServer, null, PropertyType.CreateModifyDate);


					groupLinkedServer.AddChildProperty1("catalog", "Catalog", drServer);
				}
			}
		}
	}
}
