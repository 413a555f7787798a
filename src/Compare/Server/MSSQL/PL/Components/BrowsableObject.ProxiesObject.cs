/*
 * Builds the browse-tree branch of SQL Server Agent proxies for a server at version 9 or later.
 * LoadChilds runs five queries against msdb and master, then clears earlier children. For each
 * proxy row, in name order, it builds a proxy node with a subsystems group, a principals group,
 * and description, credential and enabled properties. Subsystem and credential names are resolved
 * by Find on DataViews sorted by their id columns. GetDependences links a proxy's credential
 * property to the node with that name under the server's Credentials group.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Quest.DBAdmin.Common;

using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	[Serializable]
	public class ProxiesObject: MasterObjectBase
	{
		public ProxiesObject(GroupObject parent, string name) : base(parent, name)
		{
			IconType = BrowsableObjectIcons.Proxy;
			Type = "Proxies";
			RegistrationType = RegistrationType.Proxies;
			ChildObjects.CaseSensitive = Server.CaseSensitive;
			ChildObjects.SortNeed = true;
			// Matches the early return in LoadChilds when Server.Version is below 9.
			SupportFromVersion = 9;
		}

		#region interface methods
		protected override void LoadChilds(bool openChilds)
		{
			// проверяем версию
			if (Server.Version < 9) return;

			Settings.LoggerWrite("Load Proxies", SeverityLevels.Information);

			SqlCommand sqlCmd = Server.Connection.CreateCommand();
			sqlCmd.CommandText = "msdb.dbo.sp_help_proxy";
			sqlCmd.CommandType = CommandType.Text;

			// One adapter serves every query because it holds sqlCmd as its select command, so
			// changing CommandText before each Fill runs the new text.
			SqlDataAdapter adapter = new SqlDataAdapter(sqlCmd);
			DataTable proxyTable = new DataTable();
			adapter.Fill(proxyTable);
			// загружаем таблицы
			sqlCmd.CommandText = "msdb.dbo.sp_enum_sqlagent_subsystems";
			sqlCmd.CommandType = CommandType.Text;
			DataTable subsystemsTable = new DataTable();
			adapter.Fill(subsystemsTable);
			// This sort is required: addSubsystem calls DefaultView.Find, which searches on the
			// view's sort key and throws when no sort is set.
			subsystemsTable.DefaultView.Sort = "subsystem_id";
			
			sqlCmd.CommandText = "SELECT * FROM msdb.dbo.sysproxysubsystem";
			sqlCmd.CommandType = CommandType.Text;
			DataTable proxysubsystemTable = new DataTable();
			adapter.Fill(proxysubsystemTable);
			// список кредитов
			sqlCmd.CommandText = "SELECT * FROM master.sys.credentials";
			sqlCmd.CommandType = CommandType.Text;
			DataTable credentialTable = new DataTable();
			adapter.Fill(credentialTable);
			// Sorted for the same reason: getCredentialName uses Find on this view.
			credentialTable.DefaultView.Sort = "credential_id";
			// пользователи
			sqlCmd.CommandText = @"SELECT p.proxy_id, l.name, l.type_desc as type FROM   msdb.dbo.sysproxylogin p 
INNER JOIN        master.sys.server_principals l ON (p.sid = l.sid) 
WHERE  p.flags in (0,1)
UNION
SELECT p.proxy_id, l.name, l.type_desc as type FROM   msdb.dbo.sysproxylogin p 
INNER JOIN        msdb.sys.database_principals l ON (p.sid = l.sid) 
WHERE p.flags in (2)";
			sqlCmd.CommandType = CommandType.Text;
			DataTable loginTable = new DataTable();
			// The union pairs flags 0 and 1 with server principals and flag 2 with msdb database
			// principals. It yields proxy_id, name and type columns for the Principals group
			// below.
			adapter.Fill(loginTable);
			// отрицаме загрузку предидущих объектов
			ChildObjects.Clear();
			// сортируем по имени
			proxyTable.DefaultView.Sort = "name";
			// Enumerating the name-sorted DefaultView adds the proxies in name order.
			foreach (DataRowView drv in proxyTable.DefaultView)
			{
				string proxyName = drv["name"].ToString().Trim();
				int proxyId = Convert.ToInt32(drv["proxy_id"]);
				// создаем объект прокси
				GroupObject proxy = new GroupObject(this, proxyName);
				proxy.Type = "Proxy";
				proxy.Caption = proxyName;
				proxy.IconType = BrowsableObjectIcons.Proxy;
				proxy.IsServerObject = true;
				proxy.CanCheck = true;
				// создаем подчиненный контейнер подсистем
				GroupObject subSystemsGroup = new GroupObject(proxy, "Sybsystems");
				subSystemsGroup.IconType = BrowsableObjectIcons.Properties;
				subSystemsGroup.ChildObjects.CaseSensitive = false;
				subSystemsGroup.ChildObjects.SortNeed = true;
				// The row filter keeps only this proxy's sysproxysubsystem rows; for example,
				// proxyId 3 gives "proxy_id=3". Ids that are not among the enumerated subsystems
				// are skipped by addSubsystem.
				DataView dv = new DataView(proxysubsystemTable, "proxy_id=" + proxyId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView subsystemRow in dv)
				{
					int subsystemsId = Convert.ToInt32(subsystemRow["subsystem_id"]);
					addSubsystem(subSystemsGroup, subsystemsTable.DefaultView, subsystemsId);
				}
				proxy.ChildObjects.Add(subSystemsGroup);
				// создаем подчиненный контейнер принципалов				
				GroupObject logins = new GroupObject(proxy, "Principals");
				logins.IconType = BrowsableObjectIcons.Principal;
				logins.ChildObjects.CaseSensitive = false;
				logins.ChildObjects.SortNeed = true;
				dv = new DataView(loginTable, "proxy_id=" + proxyId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView principalRow in dv)
				{
					string loginname = principalRow["name"].ToString();
					// создаем объект свойство
					GroupItemObject property = logins.AddChildProperty(loginname, loginname, loginname);
					property.IconType = BrowsableObjectIcons.Principal;
					property.SetProperty("Type", principalRow["type"].ToString());
				}
				proxy.ChildObjects.Add(logins);
				// создаем свойства
				proxy.AddChildProperty1("description", "Description", drv);
				// A NULL credential_id falls back to 0, which is then looked up like any other id.
				int credentialId = 0;
				if (!drv.Row.IsNull("credential_id"))
					credentialId = Convert.ToInt32(drv["credential_id"]);
				proxy.AddChildProperty("credential", "Credential", getCredentialName(credentialTable.DefaultView, credentialId));
				proxy.AddChildProperty1("enabled", "Enabled", drv, new PropertyFormatDelegate(getBoolString));
				// привязываем прокси
				ChildObjects.Add(proxy);
			}
		}
		
		/// <summary>
		/// Returns at most one dependence: the not-ignorable Credentials node whose key equals this
		/// proxy's credential property. An empty credential, a missing Credentials group or a
		/// missing credential node gives an empty array.
		/// </summary>
		public override DependenceInfo[] GetDependences(Quest.Compare.Server.MSSQL.PL.Interfaces.IBrowsableObject child)
		{
			System.Collections.ArrayList dependences = new System.Collections.ArrayList();
			// получаем свойства субъекта-обработчика
			
			string credential = GetPropertyValue(child, "credential");
			// получаем кредит с раздела экземпляра сервера
			IBrowsableObject credentials = Server.ChildObjects["Credentials"];
			if (credentials != null && credential != String.Empty)
			{
				// проверяем есть ли такая кред на сервере-2
				IBrowsableObject credentialObj = credentials.ChildObjects[credential];
				if (credentialObj != null)
				{
					// объект найден создаем описание для зависимости
					DependenceInfo depInfo = new DependenceInfo();
					depInfo.DependenceObject = credentialObj;
					depInfo.CanIgnore = false;
					depInfo.Description = string.Format("Credential '{0}' was not found on target server", credential);
					dependences.Add(depInfo);
				}
			}
			// возвращаем нужные зависимости
			return (DependenceInfo[])dependences.ToArray(typeof(DependenceInfo));
		}
		#endregion
		
		#region private methods
		/// <summary>
		/// Finds the id in a view sorted by credential_id and returns its name column, or an empty
		/// string if the id is absent.
		/// </summary>
		private string getCredentialName(DataView view, int id)
		{
			int position = view.Find(id);
			if (position < 0) return String.Empty;
			return view[position]["name"].ToString();
		}
		
		/// <summary>
		/// Finds the id in a view sorted by subsystem_id and adds a property keyed by the subsystem
		/// column, with the description as the other two arguments. Unknown ids add nothing.
		/// </summary>
		private void addSubsystem(GroupObject parent, DataView view, int subsystem_id)
		{
			int position = view.Find(subsystem_id);
			if (position < 0) return;
			// создаем свойство
			string name = view[position]["subsystem"].ToString();
			string desc = view[position]["description"].ToString();
			// добавляем свойство
			parent.AddChildProperty(name, desc, desc);
		}
		#endregion
	}
}
