/*
 * Reads SQL Server Agent settings through two system procedures and exposes them as up to three
 * fixed property groups: General, JobSystem and AgentAlertSystem. The first two come from the
 * single row of msdb..sp_get_sqlagent_properties, and the third from the single row of
 * master..sp_MSgetalertinfo. The alert group's AlertFailSafeOperator property is what
 * OperatorsObject.TestDrop reads, and GetDependences ties that property to the matching node under
 * "Operators". The two private formatters decode the notification-method and error-logging
 * bitmasks into names for display.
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
	/// Represents a Sql Server Agent group objects.
	/// </summary>
	[Serializable]
	public class SqlServerAgentObject : MasterObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlServerAgentObject" /> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="name">The name.</param>
		public SqlServerAgentObject(GroupObject parent, string name): base(parent, name)
		{
			IconType = BrowsableObjectIcons.SqlServerAgent;
			Type = "SqlServerAgent";
			RegistrationType = RegistrationType.SqlServerAgent;
			// The child list is marked case-insensitive and as needing no sort; it only ever holds
			// the fixed group names added below.
			ChildObjects.CaseSensitive = false;
			ChildObjects.SortNeed = false;
		}

		/// <summary>
		/// Loads the childs.
		/// </summary>
		/// <param name="openChilds">if set to <c>true</c> [open childs].</param>
		protected override void LoadChilds(bool openChilds)
		{
            Settings.LoggerWrite("Load SQL Server Agent", SeverityLevels.Information);

            SqlCommand cmd = Server.Connection.CreateCommand();
            cmd.CommandText = "msdb..sp_get_sqlagent_properties";
            // Unlike the operator load, both procedures are run with CommandType.StoredProcedure.
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable agentPropertiesTable = new DataTable();
            da.Fill(agentPropertiesTable);

            // A fresh command and adapter are built for the second procedure; the connection is
            // shared.
            cmd = Server.Connection.CreateCommand();
            cmd.CommandText = "master..sp_MSgetalertinfo";
            cmd.CommandType = CommandType.StoredProcedure;
            da = new SqlDataAdapter(cmd);
            DataTable msgetAlertInfo = new DataTable();
            da.Fill(msgetAlertInfo);

            // The list is cleared only after both queries have filled their tables.
            ChildObjects.Clear();
            // General and JobSystem are built only when the properties procedure returns exactly
            // one row; zero or several rows leave both groups out.
            if (agentPropertiesTable.Rows.Count == 1)
            {
                DataRowView dataRow = agentPropertiesTable.DefaultView[0];

                GroupObject generalObject = new GroupObject(this, "General");
                generalObject.Type = "AgentGeneral";
                generalObject.Caption = "General";
                generalObject.IconType = BrowsableObjectIcons.Properties;
                generalObject.CanCheck = true;
                generalObject.IsServerObject = true;
                ChildObjects.Add(generalObject);

                generalObject.AddChildProperty1("auto_start", "Auto start", dataRow, new PropertyFormatDelegate(getBoolString));
                // Startup account, SQL authentication, host login and local host server are added
                // as Information properties.
                generalObject.AddChildProperty1("startup_account", "Service startup account", dataRow, null, PropertyType.Information);
                generalObject.AddChildProperty1("sqlserver_restart", "Auto restart SQL Server", dataRow, new PropertyFormatDelegate(getBoolString));
                generalObject.AddChildProperty1("monitor_autostart", "Auto restart SQL Server Agent", dataRow, new PropertyFormatDelegate(getBoolString));
                generalObject.AddChildProperty1("regular_connections", "Use SQL Server Authentication", dataRow, new PropertyFormatDelegate(getBoolString), PropertyType.Information);
                generalObject.AddChildProperty1("host_login_name", "Host login name", dataRow, null, PropertyType.Information, Server.CaseSensitive);
                // The password column is stored with SetProperty on the group instead of being
                // added as a child property like its neighbours.
                generalObject.SetProperty("host_login_password", dataRow["host_login_password"]);
                generalObject.AddChildProperty1("login_timeout", "Login timeout", dataRow);
                generalObject.AddChildProperty1("local_host_server", "Local host server", dataRow, null, PropertyType.Information);
                generalObject.AddChildProperty1("email_profile", "Email profile", dataRow);
                generalObject.AddChildProperty1("email_save_in_sent_folder", "Save copies of the sent messages in the Sent Items folder", dataRow, new PropertyFormatDelegate(getBoolString));
                // errorlogging_level is a bitmask decoded by getErrlogLevelString, e.g. 3 shows as
                // "3 (Errors, Warnings)".
                generalObject.AddChildProperty1("errorlogging_level", "Error logging level", dataRow, new PropertyFormatDelegate(getErrlogLevelString));
                generalObject.AddChildProperty1("oem_errorlog", "OEM errorlog", dataRow, new PropertyFormatDelegate(getBoolString));
                generalObject.AddChildProperty1("errorlog_file", "Error log file", dataRow);
                generalObject.AddChildProperty1("error_recipient", "Error net send recipient", dataRow);
                generalObject.AddChildProperty1("cpu_poller_enabled", "CPU poller enabled", dataRow, new PropertyFormatDelegate(getBoolString));
                generalObject.AddChildProperty1("idle_cpu_percent", "Idle CPU percent", dataRow);
                generalObject.AddChildProperty1("idle_cpu_duration", "Idle CPU duration", dataRow);

                GroupObject jobSystemObject = new GroupObject(this, "JobSystem");
                jobSystemObject.Type = "AgentJobSystem";
                jobSystemObject.Caption = "Job System";
                jobSystemObject.IconType = BrowsableObjectIcons.Properties;
                jobSystemObject.CanCheck = true;
                jobSystemObject.IsServerObject = true;
                ChildObjects.Add(jobSystemObject);

                jobSystemObject.AddChildProperty1("jobhistory_max_rows", "Maximum job history log size (rows)", dataRow);
                jobSystemObject.AddChildProperty1("jobhistory_max_rows_per_job", "Maximum job history rows per job", dataRow);
                jobSystemObject.AddChildProperty1("job_shutdown_timeout", "Shutdown time-out interval (seconds)", dataRow);
                jobSystemObject.AddChildProperty1("sysadmin_only", "Only users with SysAdmin privileges can execute CmdExec and ActiveScripting job steps", dataRow, new PropertyFormatDelegate(getBoolString));
                jobSystemObject.AddChildProperty1("msx_server_name", "Master SQLServerAgent (MSX) server", dataRow, null, PropertyType.Information);
                // cmdexec_account is stored the same way as host_login_password, through
                // SetProperty rather than as a child property.
                jobSystemObject.SetProperty("cmdexec_account", dataRow["cmdexec_account"]);
            }

            // The alert group depends only on the alert-info row count, so it can appear even when
            // the two groups above were skipped.
            if (msgetAlertInfo.Rows.Count == 1)
            {
                DataRowView dataRow = msgetAlertInfo.DefaultView[0];

                GroupObject alertSystemObject = new GroupObject(this, "AgentAlertSystem");
                alertSystemObject.Type = "AgentAlertSystem";
                alertSystemObject.Caption = "Alert System";
                alertSystemObject.IconType = BrowsableObjectIcons.Properties;
                alertSystemObject.CanCheck = true;
                alertSystemObject.IsServerObject = true;
                ChildObjects.Add(alertSystemObject);

                // The group name "AgentAlertSystem" and this property key together form the path
                // that OperatorsObject.TestDrop looks up; the server's case flag is passed with
                // the value.
                alertSystemObject.AddChildProperty1("AlertFailSafeOperator", "Fail-safe operator", dataRow, null, PropertyType.Regular, Server.CaseSensitive);

                // A NULL notification method is replaced by the literal 0, which
                // getNotificationsString shows as "0". When the column is absent, the value is
                // still read from the row through AddChildProperty1.
                if (dataRow.Row.Table.Columns.Contains("AlertNotificationMethod") && dataRow["AlertNotificationMethod"] == DBNull.Value)
                    alertSystemObject.AddChildProperty("AlertNotificationMethod", "Fail-safe notification", 0, new PropertyFormatDelegate(getNotificationsString));
                else
                    alertSystemObject.AddChildProperty1("AlertNotificationMethod", "Fail-safe notification", dataRow, new PropertyFormatDelegate(getNotificationsString));

                alertSystemObject.AddChildProperty1("AlertForwardingServer", "Forwarding server", dataRow);
                alertSystemObject.AddChildProperty1("AlertForwardingSeverity", "Forwarding severity", dataRow);
                alertSystemObject.AddChildProperty1("AlertForwardAlways", "Forward always", dataRow, new PropertyFormatDelegate(getBoolString));
                alertSystemObject.AddChildProperty1("AlertPagerToTemplate", "Pager To: template", dataRow);
                alertSystemObject.AddChildProperty1("AlertPagerCCTemplate", "Pager CC: template", dataRow);
                alertSystemObject.AddChildProperty1("AlertPagerSubjectTemplate", "Pager Subject template", dataRow);
                alertSystemObject.AddChildProperty1("AlertPagerSendSubjectOnly", "Send subject only", dataRow, new PropertyFormatDelegate(getBoolString));

            }
		}

        /// <summary>
        /// Only the AgentAlertSystem child can have a dependence. When its fail-safe operator name
        /// is set, and an "Operators" node with a child of that name exists, one non-ignorable
        /// dependence on that operator node is returned. Any other child, or a blank name, yields
        /// an empty array.
        /// </summary>
        public override DependenceInfo[] GetDependences(IBrowsableObject child)
        {
            ArrayList dependences = new ArrayList();
            if (child.Type == "AgentAlertSystem")
            {
                string alertFailoverOperator = GetPropertyValue(child, "AlertFailSafeOperator");
                if (alertFailoverOperator != string.Empty)
                {
                    IBrowsableObject operators = Server.ChildObjects["Operators"];
                    if (operators != null)
                    {
                        IBrowsableObject operatorObject = operators.ChildObjects[alertFailoverOperator];
                        if (operatorObject != null)
                        {
                            DependenceInfo dependence = new DependenceInfo();
                            dependence.DependenceObject = operatorObject;
                            dependence.CanIgnore = false;
                            dependence.Description = "Fail-safe operator '" + operatorObject.Caption + "' was not found on targer server.";
                            dependences.Add(dependence);
                        }
                    }
                }
            }
            return (DependenceInfo[])dependences.ToArray(typeof(DependenceInfo));
        }


        /// <summary>
        /// Bits 1, 2 and 4 mean Email, Pager and Netsend. Example: 5 gives "5 (Email, Netsend)",
        /// and 8 gives just "8" because higher bits are ignored.
        /// </summary>
        private string getNotificationsString(object value)
        {
            try
            {
                string str = string.Empty;
                // Convert.ToInt32 accepts any numeric type, unlike the byte unboxing in
                // OperatorsObject.getPagerDaysString; DBNull or non-numeric text throws and is
                // caught below.
                int val = Convert.ToInt32(value);
                if ((val & 1) == 1)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Email";
                }
                if ((val & 2) == 2)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Pager";
                }
                if ((val & 4) == 4)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Netsend";
                }
                if (str != string.Empty)
                    return value.ToString() + " (" + str + ")";
                else
                    return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Bits 1, 2 and 4 mean Errors, Warnings and Information. Example: 7 gives "7 (Errors,
        /// Warnings, Information)", and 0 gives "0".
        /// </summary>
        private string getErrlogLevelString(object value)
        {
            try
            {
                string str = string.Empty;
                int val = Convert.ToInt32(value);
                if ((val & 1) == 1)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Errors";
                }
                if ((val & 2) == 2)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Warnings";
                }
                if ((val & 4) == 4)
                {
                    if (str != string.Empty)
                        str += ", ";
                    str += "Information";
                }
                if (str != string.Empty)
                    return value.ToString() + " (" + str + ")";
                else
                    return value.ToString();
            }
            catch
            {
                // Any value that cannot be converted to an integer is shown as its raw text.
                return value.ToString();
            }
        }
	}
}
