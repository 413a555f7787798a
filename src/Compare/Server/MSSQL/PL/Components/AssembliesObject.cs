/*
 * Lists the CLR assemblies registered in the master database on servers of version 9 or later.
 * LoadChilds reads master.sys.assemblies and master.sys.assembly_references into two tables. It
 * then builds one node per assembly in assembly_id order, each with a References folder naming the
 * assemblies it refers to, plus a few descriptive properties.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    /// <summary>
    /// Class presents folder with assemblies;
    /// </summary>
    [Serializable]
    public class AssembliesObject : MasterObjectBase
    {
        /// <summary>
        /// Marks version 9 as the lowest supported server version and sets SyncType.None for this
        /// folder.
        /// </summary>
        public AssembliesObject(GroupObject parent, string name)
            : base(parent, name)
        {
            this.IconType = BrowsableObjectIcons.Properties;
            this.Type = "Assemblies";
            this.SyncType = SyncType.None;
            SupportFromVersion = 9;
        }
        protected override void LoadChilds(bool openChilds)
        {
            
            // On older servers no query runs and the existing child list is left untouched.
            if (Server.Version < 9)
            {
                return;
            }

            Settings.Logger.Write("Load assemblies info", SeverityLevels.Information);
            SqlCommand command = Server.Connection.CreateCommand();
            
            command.CommandText = "SELECT * FROM master.sys.assemblies";
            command.CommandType = CommandType.Text;

            SqlDataAdapter adapter = new SqlDataAdapter(command);

            DataTable assemblies = new DataTable();
            adapter.Fill(assemblies);

            // The assemblies table already holds its rows, so retargeting the shared command
            // affects only this second fill.
            command.CommandText = "SELECT * FROM master.sys.assembly_references";
            command.CommandType = CommandType.Text;

            DataTable refers = new DataTable();
            adapter.Fill(refers);

            ChildObjects.Clear();

            // Nodes are added in id order, and DefaultView.Find below searches on this sort key,
            // so the view must stay sorted by assembly_id.
            assemblies.DefaultView.Sort = "assembly_id";
            foreach (DataRowView assembliesDataRow in assemblies.DefaultView)
            {
                string assemblyName = assembliesDataRow["name"].ToString().Trim();
                int assemblyId = Convert.ToInt32(assembliesDataRow["assembly_id"]);

                GroupObject assmObject = new GroupObject(this, assemblyName);
                assmObject.IconType = BrowsableObjectIcons.Properties;
                assmObject.IsServerObject = true;

                assmObject.CanCheck = false;
                GroupObject references = new GroupObject(assmObject, "References");
                references.IconType = BrowsableObjectIcons.Properties;
                references.ChildObjects.SortNeed = true;
                references.ChildObjects.CaseSensitive = Server.CaseSensitive;
                // Restricts references to the current assembly; for assembly_id 65536 the filter
                // text is "assembly_id=65536".
                DataView reference = new DataView(refers, "assembly_id=" + assemblyId, String.Empty, DataViewRowState.CurrentRows);
                foreach (DataRowView referenceRow in reference)
                {
                    int referencedId = Convert.ToInt32(referenceRow["referenced_assembly_id"]);
                    // Find returns the index of the referenced id in the sorted view, or -1 when
                    // no loaded assembly has that id, in which case the reference is skipped.
                    int indx = assemblies.DefaultView.Find(referencedId);
                    if (indx >= 0)
                    {
                        string referencedName = assemblies.DefaultView[indx]["name"].ToString().Trim();
                        // The referenced assembly's name serves as the item's key, caption and
                        // value.
                        GroupItemObject referenceItem = references.AddChildProperty(referencedName, referencedName, referencedName);
                        referenceItem.IconType = BrowsableObjectIcons.Properties;
                    }
                }

                assmObject.ChildObjects.Add(references);

                assmObject.AddChildProperty1("name", "Name", assembliesDataRow);
                GroupItemObject clrName = assmObject.AddChildProperty1("clr_name", "CLR Name", assembliesDataRow);
                // The text viewer is assigned only when AddChildProperty1 returns an item.
                if(clrName != null)
                    clrName.ViewerType = ViewerType.TextViewer;
                assmObject.AddChildProperty1("permission_set_desc", "Permissions", assembliesDataRow);
                assmObject.AddChildProperty1("is_visible", "Visible", assembliesDataRow);
                assmObject.AddChildProperty1("create_date", "Create Date", assembliesDataRow,null,PropertyType.CreateModifyDate);
                assmObject.AddChildProperty1("modify_date", "Modify Date", assembliesDataRow,null,PropertyType.CreateModifyDate);
                
                // The node joins the folder only after its References folder and properties are
                // complete.
                ChildObjects.Add(assmObject);

            }
        }
    }
}
