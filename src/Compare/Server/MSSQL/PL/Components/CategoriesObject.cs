/*
 * Builds the Categories node of a SQL Server object tree. It lists the operator, job and alert
 * categories stored in msdb and checks whether dropping one would leave objects that still point
 * at it. LoadChilds creates three fixed group nodes and fills each from its own call of
 * msdb..sp_help_category with a different @class. Each returned category becomes a checkable child
 * with Create and Drop sync types and with name, type and class properties. TestDrop uses the
 * group the old category sat under to pick the matching top-level node of the destination server,
 * then warns about each dependent object that is not itself in the sync list. getCategoryType
 * turns the numeric category_type column into a label.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    [Serializable]
    public class CategoriesObject : MasterObjectBase
    {
        public CategoriesObject(GroupObject parent, string name) : base(parent, name)
        {

            IconType = BrowsableObjectIcons.Category;

            Type = "Categories";
            RegistrationType = RegistrationType.Categories;

            // This node only holds the three fixed groups built by LoadChilds, so name matching on
            // them ignores case and sorting is off. Each group's own children, set up in
            // LoadChilds, follow the server's case sensitivity and are sorted.
            ChildObjects.CaseSensitive = false;
            ChildObjects.SortNeed = false;
        }

        protected override void LoadChilds(bool openChilds)
        {
            Settings.LoggerWrite("Load categories", SeverityLevels.Information);

            GroupObject category;

            // One command and one adapter serve all three queries. The adapter keeps cmd as its
            // select command, so changing CommandText and parameters before each Fill is enough to
            // run the next query.
            SqlCommand cmd = Server.Connection.CreateCommand();
            SqlDataAdapter da = new SqlDataAdapter(cmd);

            // Clearing first makes a reload replace the earlier groups instead of adding a second
            // set beside them.
            ChildObjects.Clear();

            /// Operators ///

            category = new GroupObject(this, "Operators");
            // The group is added to ChildObjects before its query runs. If the query throws, the
            // group still appears, marked with HasError and the exception message, and the next
            // group is still loaded.
            category.Type = "Operators";
            category.Caption = "Categories of Operators";
            category.IconType = BrowsableObjectIcons.Operator;
            category.CanCheck = true;
            category.ChildObjects.CaseSensitive = Server.CaseSensitive;
            category.ChildObjects.SortNeed = true;
            ChildObjects.Add(category);

            try
            {
                cmd.CommandText = "msdb..sp_help_category";
                // Parameters.Clear is required because the command is shared. Without it, the
                // @class value from the previous group would remain and a second @class parameter
                // would be added.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@class", "OPERATOR");
                cmd.CommandType = CommandType.StoredProcedure;

                DataTable dt = new DataTable();
                da.Fill(dt);

                // Rows are read through the DefaultView sorted on the name column, so children are
                // added in name order.
                dt.DefaultView.Sort = "name";

                foreach (DataRowView dr in dt.DefaultView)
                {
                    // Only categories whose category_id is 100 or more become child nodes; rows
                    // with lower ids are skipped.
                    if (Convert.ToInt32(dr["category_id"]) >= 100)
                    {
                        string name = dr["name"].ToString() ;
                        GroupObject newObj = new GroupObject(category, name);
                        newObj.Type = "Category";
                        newObj.Caption = name;
                        newObj.IconType = BrowsableObjectIcons.Category;
                        newObj.CanCheck = true;
                        /// Is server object ////
                        newObj.IsServerObject = true;
                        newObj.SyncType = SyncType.Create | SyncType.Drop;
                        category.ChildObjects.Add(newObj);
                        // The name property is read from the row and the type property comes from
                        // getCategoryType. The class property records which @class value the
                        // category was listed under, here OPERATOR.
                        newObj.AddChildProperty1("name", "Name", dr);
                        newObj.AddChildProperty("type", "Type", getCategoryType(dr["category_type"]));
                        newObj.SetProperty("class", "OPERATOR");
                    }
                }
            }
            catch (Exception ex)
            {
                category.HasError = true;
                category.ErrorText = ex.Message;
            }

            /// Jobs ///

            category = new GroupObject(this, "Jobs");
            category.Type = "Jobs";
            category.Caption = "Categories of Jobs";
            category.IconType = BrowsableObjectIcons.Job;
            category.CanCheck = true;
            category.ChildObjects.CaseSensitive = Server.CaseSensitive;
            category.ChildObjects.SortNeed = true;
            ChildObjects.Add(category);

            try
            {
                cmd.CommandText = "msdb..sp_help_category";
                cmd.Parameters.Clear();
                // Same steps as the operator group with @class set to JOB, and each child's class
                // property set to JOB to match.
                cmd.Parameters.AddWithValue("@class", "JOB");
                cmd.CommandType = CommandType.StoredProcedure;

                DataTable dt = new DataTable();
                da.Fill(dt);

                dt.DefaultView.Sort = "name";

                foreach (DataRowView dr in dt.DefaultView)
                {
                    if (Convert.ToInt32(dr["category_id"]) >= 100)
                    {
                        string name = dr["name"].ToString();
                        GroupObject newObj = new GroupObject(category, name);
                        newObj.Type = "Category";
                        newObj.Caption = name;
                        newObj.IconType = BrowsableObjectIcons.Category;
                        newObj.CanCheck = true;
                        /// Is server object ////
                        newObj.IsServerObject = true;
                        newObj.SyncType = SyncType.Create | SyncType.Drop;
                        category.ChildObjects.Add(newObj);
                        newObj.AddChildProperty1("name", "Name", dr);
                        newObj.AddChildProperty("type", "Type", getCategoryType(dr["category_type"]));
                        newObj.SetProperty("class", "JOB");
                    }
                }
            }
            catch (Exception ex)
            {
                category.HasError = true;
                category.ErrorText = ex.Message;
            }

            /// Alerts ///

            category = new GroupObject(this, "Alerts");
            category.Type = "Alerts";
            category.Caption = "Categories of Alerts";
            category.IconType = BrowsableObjectIcons.Alert;
            category.CanCheck = true;
            category.ChildObjects.CaseSensitive = Server.CaseSensitive;
            category.ChildObjects.SortNeed = true;
            ChildObjects.Add(category);

            try
            {

                cmd.CommandText = "msdb..sp_help_category";
                cmd.Parameters.Clear();
                // Same steps again with @class set to ALERT, and each child's class property set
                // to ALERT.
                cmd.Parameters.AddWithValue("@class", "ALERT");
                cmd.CommandType = CommandType.StoredProcedure;

                DataTable dt = new DataTable();
                da.Fill(dt);

                dt.DefaultView.Sort = "name";

                foreach (DataRowView dr in dt.DefaultView)
                {
                    if (Convert.ToInt32(dr["category_id"]) >= 100)
                    {
                        string name = dr["name"].ToString();
                        GroupObject newObj = new GroupObject(category, name);
                        newObj.Type = "Category";
                        newObj.Caption = name;
                        newObj.IconType = BrowsableObjectIcons.Category;
                        newObj.CanCheck = true;
                        /// Is server object ////
                        newObj.IsServerObject = true;
                        newObj.SyncType = SyncType.Create | SyncType.Drop;
                        category.ChildObjects.Add(newObj);
                        newObj.AddChildProperty1("name", "Name", dr);
                        newObj.AddChildProperty("type", "Type", getCategoryType(dr["category_type"]));
                        newObj.SetProperty("class", "ALERT");
                    }
                }
            }
            catch (Exception ex)
            {
                category.HasError = true;
                category.ErrorText = ex.Message;
            }

        }

        /// <summary>
        /// Runs the base drop test first, then only adds Warning entries to state. The branch is
        /// picked by oldObject.Parent.Type, which LoadChilds set to Jobs, Operators or Alerts, so
        /// at most one block runs. Dependents are looked up on dstServer. For example, dropping job
        /// category Nightly while job Backup on the destination has category Nightly and Backup is
        /// not in syncList adds "This category is used by job 'Backup'".
        /// </summary>
        public override void TestDrop(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, StateList state)
        {
            base.TestDrop(syncList, srcServer, dstServer, oldObject, state);

            if (oldObject.Parent.Type == "Jobs")
            {
                // If the destination has no Jobs node, FindChild gives null and no dependents are
                // checked.
                IBrowsableObject parent = dstServer.FindChild("Jobs");
                if (parent != null)
                {
                    foreach (IBrowsableObject job in parent.ChildObjects)
                    {
                        // Jobs keep their category in the property "category". A job that syncList
                        // already holds, matched by type and name, is skipped.
                        if (this.GetPropertyValue(job, "category") == oldObject.Name && ConsolidateObject.FindInArray(syncList, job.Type, job.Name) == null)
                        {
                            state.AddStateInfo(ObjectState.Warning, "This category is used by job '" + job.Name + "'"); 
                        }
                    }
                }
            }

            if (oldObject.Parent.Type == "Operators")
            {
                IBrowsableObject parent = dstServer.FindChild("Operators");
                if (parent != null)
                {
                    foreach (IBrowsableObject operatorObject in parent.ChildObjects)
                    {
                        // Operators keep their category in "category_name" rather than "category",
                        // unlike jobs.
                        if (this.GetPropertyValue(operatorObject, "category_name") == oldObject.Name && ConsolidateObject.FindInArray(syncList, operatorObject.Type, operatorObject.Name) == null)
                        {
                            state.AddStateInfo(ObjectState.Warning, "This category is used by operator '" + operatorObject.Name + "'"); 
                        }
                    }
                }
            }

            if (oldObject.Parent.Type == "Alerts")
            {
                IBrowsableObject parent = dstServer.FindChild("Alerts");
                if (parent != null)
                {
                    foreach (IBrowsableObject alert in parent.ChildObjects)
                    {
                        // Alerts also use "category_name"; alerts already in syncList are skipped
                        // as above.
                        if (this.GetPropertyValue(alert, "category_name") == oldObject.Name && ConsolidateObject.FindInArray(syncList, alert.Type, alert.Name) == null)
                        {
                            state.AddStateInfo(ObjectState.Warning, "This category is used by alert '" + alert.Name + "'"); 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps 1 to LOCAL, 2 to MULTI-SERVER and 3 to NONE, and returns any other integer as its
        /// text, e.g. 5 gives "5". If the value cannot be converted to an int, Convert throws and
        /// the catch returns value.ToString() instead.
        /// </summary>
        private string getCategoryType(object value)
        {
            try
            {
                string cType = string.Empty;
                switch (Convert.ToInt32(value))
                {
                    case 1: cType = "LOCAL"; break;
                    case 2: cType = "MULTI-SERVER"; break;
                    case 3: cType = "NONE"; break;
                    default: cType = value.ToString(); break;
                }
                return cType;
            }
            catch
            {
                return value.ToString();
            }
        }
    }
}
