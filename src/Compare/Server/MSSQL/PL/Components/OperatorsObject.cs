/*
 * Reads the SQL Server Agent operators from msdb and turns each result row into a checkable
 * "Operator" child node carrying that row's columns as properties. LoadChilds rebuilds the child
 * list from scratch on each call. GetDependences makes an operator depend on its category node
 * under "Categories.Operators". TestDrop blocks dropping the destination's fail-safe operator,
 * which it reads from the property path that SqlServerAgentObject builds. getPagerDaysString turns
 * the pager-days bitmask into day names for display.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// Represents a Operators group objects.
	/// </summary>
	[Serializable]
	public class OperatorsObject : MasterObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OperatorsObject" /> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="name">The name.</param>
		public OperatorsObject(GroupObject parent, string name): base(parent, name)
		{
			IconType = BrowsableObjectIcons.Operator;
			Type = "Operators";
			RegistrationType = RegistrationType.Operators;
		}

		/// <summary>
		/// Loads the childs.
		/// </summary>
		/// <param name="openChilds">if set to <c>true</c> [open childs].</param>
		protected override void LoadChilds(bool openChilds)
		{
            // CommandType stays at Text; a batch that consists only of a procedure name runs that
            // procedure, so sp_help_operator executes without an EXEC keyword.
            Settings.Logger.Write("Load operators", SeverityLevels.Information);
            SqlCommand cmd = Server.Connection.CreateCommand();
            cmd.CommandText = "msdb..sp_help_operator";
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable operators = new DataTable();
            da.Fill(operators);

            // Cleared before refilling, so a repeated load replaces the operators rather than
            // appending duplicates.
            ChildObjects.Clear();
            // Iterating the sorted DefaultView instead of Rows adds the children in name order.
            operators.DefaultView.Sort = "Name";
            foreach (DataRowView dataRow in operators.DefaultView)
            {
                // The trimmed name is used for the node name and caption; the "name" property
                // below still takes the untrimmed cell value.
                string name = dataRow["Name"].ToString().Trim();
                GroupObject operatorObject = new GroupObject(this, name);
                operatorObject.Type = "Operator";
                operatorObject.Caption = name;
                operatorObject.IconType = BrowsableObjectIcons.Operator;
                operatorObject.CanCheck = true;
                operatorObject.IsServerObject = true;
                ChildObjects.Add(operatorObject);

                // The server's case-sensitivity flag goes with the name so that name comparisons
                // follow the source server.
                operatorObject.AddChildProperty("name", "Name", dataRow["name"], null, PropertyType.Regular, Server.CaseSensitive);
                // Only "id" is tagged as an identifier; the other columns are added with the
                // default property type.
                operatorObject.AddChildProperty1("id", "ID", dataRow, null, PropertyType.Identifier);
                operatorObject.AddChildProperty1("enabled", "Enabled", dataRow, new PropertyFormatDelegate(getBoolString));
                operatorObject.AddChildProperty1("email_address", "EmailAddress", dataRow, null);
                operatorObject.AddChildProperty1("pager_address", "PagerAddress", dataRow, null);
                // The six pager start and end times share one time formatter; pager_days uses the
                // bitmask decoder defined below.
                operatorObject.AddChildProperty1("weekday_pager_start_time", "WeekdayPagerStartTime", dataRow, new PropertyFormatDelegate(getIntTimeString));
                operatorObject.AddChildProperty1("weekday_pager_end_time", "WeekdayPagerEndTime", dataRow, new PropertyFormatDelegate(getIntTimeString));
                operatorObject.AddChildProperty1("saturday_pager_start_time", "SaturdayPagerStartTime", dataRow, new PropertyFormatDelegate(getIntTimeString));
                operatorObject.AddChildProperty1("saturday_pager_end_time", "SaturdayPagerEndTime", dataRow, new PropertyFormatDelegate(getIntTimeString));
                operatorObject.AddChildProperty1("sunday_pager_start_time", "SundayPagerStartTime", dataRow, new PropertyFormatDelegate(getIntTimeString));
                operatorObject.AddChildProperty1("sunday_pager_end_time", "SundayPagerEndTime", dataRow, new PropertyFormatDelegate(getIntTimeString));
                operatorObject.AddChildProperty1("pager_days", "PagerDays", dataRow, new PropertyFormatDelegate(getPagerDaysString));
                operatorObject.AddChildProperty1("netsend_address", "NetsendAddress", dataRow, null);
                operatorObject.AddChildProperty1("category_name", "CategoryName", dataRow, null);
            }
		}

        /// <summary>
        /// Returns at most one dependence. It exists only when the "Categories.Operators" node
        /// exists, the child's category_name is not empty, and a category node of that name is
        /// found. The dependence cannot be ignored, so the category must exist on the target.
        /// Example: an operator in category "Ops" yields one entry pointing at the "Ops" node. With
        /// no category the method returns an empty array, not null.
        /// </summary>
        public override DependenceInfo[] GetDependences(IBrowsableObject child)
        {
            ArrayList dependences = new ArrayList();
            IBrowsableObject categories = Server.FindChild("Categories.Operators");
            if (categories != null)
            {
                string oCategory = GetPropertyValue(child, "category_name");
                if (oCategory != string.Empty)
                {
                    IBrowsableObject category = categories.ChildObjects[oCategory];
                    if (category != null)
                    {
                        DependenceInfo dependence = new DependenceInfo();
                        dependence.DependenceObject = category;
                        dependence.CanIgnore = false;
                        dependence.Description = "Category '" + category.Caption + "' was not found on targer server.";
                        dependences.Add(dependence);
                    }
                }
            }
            return (DependenceInfo[])dependences.ToArray(typeof(DependenceInfo));
        }



        /// <summary>
        /// Tests the drop.
        /// </summary>
        /// <param name="syncList">The sync list.</param>
        /// <param name="srcServer">The source server.</param>
        /// <param name="dstServer">The destinaton server.</param>
        /// <param name="oldObject">The old object.</param>
        /// <param name="state">The state.</param>
        public override void TestDrop(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, StateList state)
        {
            base.TestDrop(syncList, srcServer, dstServer, oldObject, state);

            // When the alert-system settings are in the same sync list, the fail-safe check is
            // skipped entirely.
            ConsolidateObject alertSystem = ConsolidateObject.FindInArray(syncList, "AgentAlertSystem", "AgentAlertSystem");
            if (alertSystem == null)
            {
                // The path resolves SqlServerAgent, then its AgentAlertSystem group, then the
                // AlertFailSafeOperator property that SqlServerAgentObject.LoadChilds creates.
                string operatorName = GetPropertyValue(dstServer, "SqlServerAgent.AgentAlertSystem.AlertFailSafeOperator");
                // && binds tighter than ||, so the name is compared exactly on a case-sensitive
                // destination and by lower-cased text otherwise.
                if (dstServer.CaseSensitive && operatorName == oldObject.Name ||
                    !dstServer.CaseSensitive && operatorName.ToLower() == oldObject.Name.ToLower())
                {
                    string desc = "This is the fail-safe operator. You must make another operator the fail-safe operator before it can be dropped.";
                    // Recorded as an Error state rather than thrown, so the remaining drop tests
                    // still run.
                    state.AddStateInfo(ObjectState.Error, desc);
                }
            }
        }

        /// <summary>
        /// Bits 1 through 64 stand for Sunday through Saturday. Example: 62 (2+4+8+16+32) gives "62
        /// (Monday, Tuesday, Wednesday, Thursday, Friday)", and 0 gives just "0".
        /// </summary>
        private string getPagerDaysString(object value)
        {
            try
            {
                string str = string.Empty;
                // (byte)value is an unboxing cast, so it succeeds only for a boxed byte; an int,
                // DBNull or any other boxed type throws and is caught below.
                if (((byte)value & 1) == 1)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Sunday";
                }
                if (((byte)value & 2) == 2)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Monday";
                }
                if (((byte)value & 4) == 4)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Tuesday";
                }
                if (((byte)value & 8) == 8)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Wednesday";
                }
                if (((byte)value & 16) == 16)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Thursday";
                }
                if (((byte)value & 32) == 32)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Friday";
                }
                if (((byte)value & 64) == 64)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Saturday";
                }
                // The bare number is returned when no day bit is set, including when only bits
                // above 64 are set.
                if (str != string.Empty)
                    return value.ToString() + " (" + str + ")";
                else
                    return value.ToString();
            }
            catch
            {
                // Any failure in decoding falls back to the raw value's text.
                return value.ToString();
            }
        }
	}
}
