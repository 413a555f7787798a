/*
 * Builds the credentials branch of a server object tree. LoadChilds reads master.sys.credentials
 * and master.sys.server_principals, then makes one node per credential, sorted by name. Each node
 * gets a "Principals" subgroup listing the server principals whose credential_id matches, plus
 * name, identity and date properties. GetDependences relies on that layout: it matches each entry
 * under "Principals" by name against the server's "Logins" node. TestCreate and TestAlter add
 * password warnings before calling the base checks.
 */
using System;
using System.Collections;
using System.Data;

using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	#region Credentials

	[Serializable()]
	public class CredentialsObject : MasterObjectBase
	{
		#region Constructor & Destructor

		public CredentialsObject(GroupObject parent, string name) : base(parent, name)
		{
			IconType = BrowsableObjectIcons.Credential;
			Type = "Credentials";
			RegistrationType = RegistrationType.Credentials;
			// Version 9 here matches the early return in LoadChilds, so older servers get no
			// credential nodes.
			SupportFromVersion = 9;
		}
		#endregion

		#region Base class membeds

		/// <summary>
		/// Load list of Credentials from server (to GROUP node).
		/// </summary>
		/// <param name="openChilds">
		/// Open all child nodes after load.
		/// </param>
		protected override void LoadChilds(bool openChilds)
		{
			// On servers below version 9 the method returns before clearing, so any existing
			// children are left untouched.
			if (Server.Version < 9)
			{
				return;
			}
			Settings.LoggerWrite("Load credentials", SeverityLevels.Information);
			System.Data.SqlClient.SqlCommand sqlCmd = Server.Connection.CreateCommand();
			sqlCmd.CommandText = "SELECT * FROM master.sys.credentials";
			sqlCmd.CommandType = CommandType.Text;
			System.Data.SqlClient.SqlDataAdapter adapt = new System.Data.SqlClient.SqlDataAdapter(sqlCmd);

			DataTable credentials = new DataTable();
			adapt.Fill(credentials);

			// The adapter keeps a reference to sqlCmd, so changing CommandText before the second
			// Fill makes that Fill run the principals query.
			sqlCmd.CommandText = "SELECT * FROM master.sys.server_principals";
			sqlCmd.CommandType = CommandType.Text;
			DataTable credentialsPrincipals = new DataTable();
			adapt.Fill(credentialsPrincipals);

			// Clearing happens only after both queries have filled, so if a Fill throws, the
			// previous children remain.
			ChildObjects.Clear();

			credentials.DefaultView.Sort = "name";
			foreach (DataRowView rowView in credentials.DefaultView)
			{
				string name = rowView["name"].ToString().Trim();
				int credentialId = Convert.ToInt32(rowView["credential_id"]);
				GroupObject credentialGroupObject = new GroupObject(this, name);
				credentialGroupObject.Type = "Credential";
				credentialGroupObject.Caption = name;
				credentialGroupObject.IconType = BrowsableObjectIcons.Credential;
				credentialGroupObject.CanCheck = true;
				credentialGroupObject.IsServerObject = true;


				ChildObjects.Add(credentialGroupObject);

				GroupObject principalsGroup = new GroupObject(credentialGroupObject, "Principals");
				principalsGroup.IconType = BrowsableObjectIcons.Principal;
				DataView principalsRows = credentialsPrincipals.DefaultView;
				// The filter is reset on every pass, so the shared view holds only this
				// credential's principals; for credentialId 3 it becomes "credential_id = 3". Rows
				// with a null credential_id never match.
				principalsRows.RowFilter = "credential_id = " + credentialId;
				foreach (DataRowView principalRow in principalsRows)
				{					
					string childName = principalRow["name"].ToString();
					string childType = principalRow["type_desc"].ToString();
					
					// The principal name is passed as all three of the first arguments;
					// GetDependences later looks logins up by this name.
					GroupItemObject principal = principalsGroup.AddChildProperty(childName, childName, childName, null);
					principal.IconType = BrowsableObjectIcons.Principal;
					principal.SetProperty("type", childType);
				}
				credentialGroupObject.ChildObjects.Add(principalsGroup);

				// Passes the server's case-sensitivity setting, while the other properties are
				// read straight from the row by column name.
				credentialGroupObject.AddChildProperty("Name", "Name", rowView["name"], null, PropertyType.Regular, Server.CaseSensitive);
				credentialGroupObject.AddChildProperty1("credential_identity", "Identity", rowView);
				credentialGroupObject.AddChildProperty1("create_date", "Create Date", rowView, null, PropertyType.CreateModifyDate);
				credentialGroupObject.AddChildProperty1("modify_date", "Modify Date", rowView, null, PropertyType.CreateModifyDate);
			}
		}
		public override DependenceInfo[] GetDependences(IBrowsableObject child)
		{
			ArrayList deps = new ArrayList();
			// Both lookups go by node name; if either node is missing, the result is an empty
			// array.
			IBrowsableObject principals = child.ChildObjects["Principals"];
			IBrowsableObject logins = Server.ChildObjects["Logins"];
			if (principals != null && logins != null)
			{
				foreach (IBrowsableObject principal in principals.ChildObjects)
				{
					// Principals with no login of the same name are skipped, so each dependence is
					// one principal/login pair and can be ignored.
					IBrowsableObject login = logins.ChildObjects[principal.Name];
					if (login != null)
					{
						DependenceInfo di = new DependenceInfo();
						di.DependenceObject = login;
						di.CanIgnore = true;
						di.Description = String.Format(Settings.GetResString("LoginNotGrantToCredential"), login.Caption);
						deps.Add(di);
					}
				}
			}
			return (DependenceInfo[])deps.ToArray(typeof(DependenceInfo));
		}
		#endregion

		#region TestCreate

		public override void TestCreate(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject newObject, StateList state)
		{
			state.AddStateInfo(ObjectState.Warning, "Credential will be created without a password");
			base.TestCreate(syncList, srcServer, dstServer, newObject, state);
		}
		#endregion

		#region TestAlter

		public override void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, IBrowsableObject newObject, StateList state)
		{
			// Only a change in the identity string raises the warning; the base check runs in both
			// cases.
			string oldIdentity = GetPropertyValue(oldObject, "credential_identity");
			string newIdentity = GetPropertyValue(newObject, "credential_identity");
			if (oldIdentity != newIdentity)
			{
				state.AddStateInfo(ObjectState.Warning, "Credential password will be unchanged");
			}
			base.TestAlter(syncList, srcServer, dstServer, oldObject, newObject, state);
		}
		#endregion
	}
	#endregion
}
