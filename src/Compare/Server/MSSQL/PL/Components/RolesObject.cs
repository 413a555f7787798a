/*
 * Loads the server roles of a SQL Server into the tree: each role gets a Members group listing its
 * members plus Name and Description properties. GetDependences then reports the server logins that
 * match a role's members as dependences of that role.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    [Serializable]
    public class RolesObject : MasterObjectBase
    {
        public RolesObject(GroupObject parent, string name)
            : base(parent, name)
        {
            IconType = BrowsableObjectIcons.Role;
            Type = "Roles";
            RegistrationType = RegistrationType.ServerRoles;
            ChildObjects.CaseSensitive = false;
        }

        protected override void LoadChilds(bool openChilds)
        {
            Settings.Logger.Write("Load roles", SeverityLevels.Information);

            SqlCommand command = Server.Connection.CreateCommand();
            command.CommandText = "master..sp_helpsrvrole";

            SqlDataAdapter adapter = new SqlDataAdapter(command);
            DataTable serverRoles = new DataTable();
            adapter.Fill(serverRoles);

            // The adapter keeps a reference to command, so changing its text makes the second Fill
            // run sp_helpsrvrolemember on the same connection.
            command.CommandText = "master..sp_helpsrvrolemember";

            DataTable members = new DataTable();
            adapter.Fill(members);


            // Cleared only after both queries succeed; an exception from either query leaves this
            // method with the previous children still in place.
            ChildObjects.Clear();

            serverRoles.DefaultView.Sort = "ServerRole";

            foreach (DataRowView drv in serverRoles.DefaultView)
            {
                string roleName = drv["ServerRole"].ToString().Trim();
                GroupObject role = new GroupObject(this, roleName);
                role.Type = "Role";
                // The Description column is used only when the procedure's result has one;
                // otherwise the role name is the caption.
                if(drv.Row.Table.Columns.Contains("Description"))
                    role.Caption = drv["Description"].ToString().Trim();
                else
                    role.Caption = roleName;
                role.IconType = BrowsableObjectIcons.Role;
                role.CanCheck = true;
                role.ErrorIfNotExists = true;
                role.ErrorIfNotExistsText = Settings.GetResString("RoleWasNorFound");
                role.IsServerObject = true;
                role.SyncType = SyncType.Alter;
                
                ChildObjects.Add(role);

                // Members are filtered from the single membership result by role name and sorted
                // by MemberName; a role with no members still gets an empty Members group.
                DataRow[] mems = members.Select("ServerRole='" + roleName + "'", "MemberName");
                GroupObject users = new GroupObject(role, "Members");
                users.Caption = "Members";
                users.IconType = BrowsableObjectIcons.User;
                // Member names follow the server's own case sensitivity when matched.
                users.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
                role.ChildObjects.Add(users);

                foreach(DataRow dr in mems)
                {
                    GroupItemObject member = users.AddChildProperty(dr["MemberName"].ToString(),dr["MemberName"].ToString(),dr["MemberName"]);
                    member.IconType = BrowsableObjectIcons.User;
                }

                role.AddChildProperty("Name","Name",drv["ServerRole"]);
                role.AddChildProperty1("Description", "Description", drv);
            }
        }

        /// <summary>
        /// For each member of the role, finds the server login with the same name and reports it as
        /// an ignorable dependence. Members without a login are skipped, and a missing Members or
        /// Logins group yields an empty array.
        /// </summary>
        public override DependenceInfo[] GetDependences(IBrowsableObject child)
        {
            ArrayList deps = new ArrayList();
            IBrowsableObject childsMembers = child.ChildObjects["Members"];
            IBrowsableObject serverLogins = Server.ChildObjects["Logins"];
            if(childsMembers != null && serverLogins != null)
            {
                foreach(IBrowsableObject member in childsMembers.ChildObjects)
                {
                    IBrowsableObject login = serverLogins.ChildObjects[member.Name];
                    if(login != null)
                    {
                        DependenceInfo info = new DependenceInfo();
                        info.DependenceObject = login;
                        info.CanIgnore = true;
                        info.Description = String.Format(Settings.GetResString("loginWarningText"), login.Caption);
                        deps.Add(info);
                    }
                }
            }
            return (DependenceInfo[])deps.ToArray(typeof(DependenceInfo));
        }
    }
}
