/*
 * Builds a browsable tree of SQL Server Agent alerts read from msdb, and reports what each alert
 * depends on. LoadChilds fills one table from sp_help_alert. For every alert row, in name order,
 * it then creates an alert node holding an "Operators" subfolder filled from sp_help_notification,
 * followed by property items taken from the row. GetDependences later reads those nodes and
 * properties back and looks up the named operators, database, message, job and category in other
 * folders of the same server. The two private formatters turn raw numeric codes into readable text
 * for property display.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// Folder with the server's alerts and the operators they notify.
	/// </summary>
	[Serializable]
    public class AlertsObject : MasterObjectBase
    {

        /// <summary>
        /// Only sets the folder's icon, type label and registration kind; no alert nodes exist
        /// until LoadChilds runs.
        /// </summary>
        public AlertsObject(GroupObject parent, string name) : base(parent, name)
    	{
            this.IconType = BrowsableObjectIcons.Alert;
    		this.Type = "Alerts";
    		this.RegistrationType = RegistrationType.Alerts;
    	}

        protected override void LoadChilds(bool openChilds)
        {
            Settings.LoggerWrite("Load alerts", SeverityLevels.Information);

            // One command and one adapter serve both procedures; the alert list is read completely
            // into a table before the loop changes the command text and parameters.
            SqlCommand command = Server.Connection.CreateCommand();
            
			command.CommandText = "msdb..sp_help_alert";
			command.CommandType = CommandType.StoredProcedure;

			SqlDataAdapter adapter = new SqlDataAdapter(command);
    
			DataTable alarts = new DataTable();

			adapter.Fill(alarts);
    
            // Clearing happens after the fill, so if the alert query throws, the previous children
            // stay in place.
            ChildObjects.Clear();

			// Sorting the default view by Name makes alerts appear in alphabetical order.
			alarts.DefaultView.Sort = "Name";
			foreach (DataRowView r in alarts.DefaultView)
			{
				string name = r["Name"].ToString().Trim();
				// Each alert node gets the Operators folder as its first child and its property
				// items after it.
				GroupObject alert = new GroupObject(this, name);

				alert.Type = "Alert";
				alert.Caption = name;
                alert.IconType = BrowsableObjectIcons.Alert;
                alert.CanCheck = true;
                alert.IsServerObject = true;

                ChildObjects.Add(alert);

                GroupObject notifications = new GroupObject(alert, "Operators");
                notifications.Caption = "Operators To Notify";
                notifications.IconType = BrowsableObjectIcons.Operator;
				// Operator names in this folder follow the server's case-sensitivity setting.
				notifications.ChildObjects.CaseSensitive = this.Server.CaseSensitive;

				alert.ChildObjects.Add(notifications);
				
				// A failure here marks only this alert's Operators folder as erroneous; the alert
				// and its properties are still built.
				try
				{
					command.CommandText = "msdb..sp_help_notification";
					command.CommandType = CommandType.StoredProcedure;
				    // Parameters left from the previous alert are removed first, otherwise
				    // AddWithValue would add the same names to the command again.
				    command.Parameters.Clear();
					command.Parameters.AddWithValue("@object_type", "OPERATORS");
					command.Parameters.AddWithValue("@name", alert.Name);
					command.Parameters.AddWithValue("@enum_type", "ACTUAL");
                    // 7 is 1|2|4, the same three method bits packed below, so operators notified
                    // by any method are returned.
                    command.Parameters.AddWithValue("@notification_method", 7);
                    
                    DataTable operators = new DataTable();
					adapter.Fill(operators);

					operators.DefaultView.Sort = "operator_name";

					foreach(DataRowView o in operators.DefaultView)
					{
						GroupObject opr = new GroupObject(notifications, o["operator_name"].ToString());
						opr.Caption = opr.Name;
                        opr.IconType = BrowsableObjectIcons.Operator;
						notifications.ChildObjects.Add(opr);

					    opr.AddChildProperty1("use_email", "Use Email", o, getBoolString);
					    opr.AddChildProperty1("use_pager", "Use Pager", o, getBoolString);
					    opr.AddChildProperty1("use_netsend", "Use Netsend", o, getBoolString);

						// Packs the three flags into one mask with email 1, pager 2 and net send
						// 4; for example, an operator using email and net send gets 1|4 = 5.
						UInt32 notification = 0;
						if(Convert.ToBoolean(o["use_email"]))
							notification |= 1;

						if(Convert.ToBoolean(o["use_pager"]))
							notification |= 2;

						if(Convert.ToBoolean(o["use_netsend"]))
							notification |= 4;

						opr.SetProperty("notification_method", notification);
					}
				}
				catch(Exception ex)
				{
                    // The error is recorded on the folder instead of being rethrown, so loading
                    // continues with the next alert.
                    notifications.HasError = true;
					notifications.ErrorText = ex.Message;
				}

                // Name, database name and job name use the server's case sensitivity; the
                // PropertyType argument tags each value as Regular, Identifier, Creator, Activity,
                // CreateModifyDate or Information.
                alert.AddChildProperty1("name", "Name", r, null, PropertyType.Regular, Server.CaseSensitive);
				alert.AddChildProperty1("id", "ID", r, null, PropertyType.Identifier);
				alert.AddChildProperty1("enabled", "Enabled", r, getBoolString);
				alert.AddChildProperty1("event_source", "EventSource", r, null, PropertyType.Creator);
				alert.AddChildProperty1("event_category_id", "EventCategoryID", r, null, PropertyType.Identifier);
				alert.AddChildProperty1("event_id", "EventID", r, null, PropertyType.Identifier);
				alert.AddChildProperty1("message_id", "MessageID", r, null);
				alert.AddChildProperty1("severity", "Severity", r, null);
				alert.AddChildProperty1("delay_between_responses", "DelayBetweenResponses", r, null);
				// Each date and time pair is kept as two separate properties, each shown through
				// its own formatter.
				alert.AddChildProperty1("last_occurrence_date", "LastOccurrenceDate", r, getIntDateString, PropertyType.Activity);
				alert.AddChildProperty1("last_occurrence_time", "LastOccurrenceTime", r, getIntTimeString, PropertyType.Activity);
				alert.AddChildProperty1("last_response_date", "LastResponseDate", r, getIntDateString, PropertyType.Activity);
				alert.AddChildProperty1("last_response_time", "LastResponseTime", r, getIntTimeString, PropertyType.Activity);
				alert.AddChildProperty1("notification_message", "NotificationMessage", r, null);
				alert.AddChildProperty1("include_event_description", "IncludeEventDescription", r, getNotificationsString);
				alert.AddChildProperty1("database_name", "DatabaseName", r, null, PropertyType.Regular, Server.CaseSensitive);
				alert.AddChildProperty1("event_description_keyword", "EventDescriptionKeyword", r, null);
				alert.AddChildProperty1("occurrence_count", "OccurrenceCount", r, null, PropertyType.Activity);
				alert.AddChildProperty1("count_reset_date", "CountResetDate", r, getIntDateString, PropertyType.CreateModifyDate);
				alert.AddChildProperty1("count_reset_time", "CountResetTime", r, getIntTimeString, PropertyType.CreateModifyDate);
				alert.AddChildProperty1("job_id", "JobID", r, null, PropertyType.Identifier);
				alert.AddChildProperty1("job_name", "JobName", r, null, PropertyType.Regular, Server.CaseSensitive);
				alert.AddChildProperty1("has_notification", "HasNotification", r, getNotificationsString);
				alert.AddChildProperty1("Flags", "Flags", r, null);
				alert.AddChildProperty1("performance_condition", "PerformanceCondition", r, null);
				alert.AddChildProperty1("category_name", "CategoryName", r, null);
				alert.AddChildProperty1("type", "Type", r, getTypeString, PropertyType.Information);
			}
        }

        /// <summary>
        /// Operators that exist in the server's Operators folder are added with CanIgnore true; a
        /// database, user message, job or alert category named by the alert is added with CanIgnore
        /// false. A reference becomes a dependence only when its folder and target are present in
        /// the loaded server tree; otherwise it is skipped silently.
        /// </summary>
        public override DependenceInfo[] GetDependences(IBrowsableObject child)
		{
			System.Collections.ArrayList dependences = new System.Collections.ArrayList();
			IBrowsableObject alertOperators = child.ChildObjects["Operators"];
			IBrowsableObject serverOperators = this.Server.ChildObjects["Operators"];
			if((alertOperators != null)&&(serverOperators != null))
			{
				foreach(IBrowsableObject o in alertOperators.ChildObjects)
				{
					IBrowsableObject operatorObject = serverOperators.ChildObjects[o.Name];
					if(operatorObject != null)
					{
						DependenceInfo dep = new DependenceInfo();
						dep.DependenceObject = operatorObject;
						dep.CanIgnore = true;
						dep.Description = string.Format(Settings.GetResString("OperatorWarningDescription"), operatorObject.Caption);
						dependences.Add(dep);
					}
				}
			}

            // An empty value means the alert names no database, so no lookup is made.
            string databaseName = GetPropertyValue(child, "database_name");
			if(databaseName != string.Empty)
			{
				IBrowsableObject dbf = this.Server.ChildObjects["Databases"];
				if(dbf != null)
				{
					IBrowsableObject db = dbf.ChildObjects[databaseName];
					if(db != null)
					{
						DependenceInfo dep = new DependenceInfo();
						dep.DependenceObject = db;
						dep.CanIgnore = false;
						dep.Description = string.Format(Settings.GetResString("DbwasNotFound"), db.Caption);
						dependences.Add(dep);
					}
				}
			}

			string mi = GetPropertyValue(child, "message_id");
			if(mi != string.Empty)
			{
				// Only ids above 50000, SQL Server's user-defined message range, are looked up,
				// keyed by the id text; 50001 is checked, 14 is not.
				if(int.Parse(mi) > 50000)
				{
					IBrowsableObject umsf = this.Server.ChildObjects["Messages"];
					if(umsf != null)
					{
						IBrowsableObject umd = umsf.ChildObjects[mi];
						if(umd != null)
						{
							DependenceInfo dep = new DependenceInfo();
							dep.DependenceObject = umd;
							dep.CanIgnore = false;
							dep.Description = string.Format(Settings.GetResString("UDMWasNotFound"), umd.Caption);
							dependences.Add(dep);
						}
					}
				}
			}
            
            string jobname = GetPropertyValue(child, "job_name");
			if(jobname != string.Empty)
			{
				IBrowsableObject jbf = this.Server.ChildObjects["Jobs"];
				if(jbf != null)
				{
					IBrowsableObject jb = jbf.ChildObjects[jobname];
					if(jb != null)
					{
						DependenceInfo dep = new DependenceInfo();
						dep.DependenceObject = jb;
						dep.CanIgnore = false;
						dep.Description = string.Format(Settings.GetResString("JobWasNotFound"), jb.Caption);
						dependences.Add(dep);
					}
				}
			}

            // The alert category folder is reached through the dotted path Categories.Alerts
            // rather than a direct child name.
            IBrowsableObject acf = this.Server.FindChild("Categories.Alerts");
			if(acf != null)
			{
                string categoryname = GetPropertyValue(child, "category_name");
				if(categoryname != string.Empty)
				{
					IBrowsableObject ac = acf.ChildObjects[categoryname];
					if(ac != null)
					{
						DependenceInfo dep = new DependenceInfo();
						dep.DependenceObject = ac;
						dep.CanIgnore = false;
						dep.Description = string.Format(Settings.GetResString("CategoryWasNotFound"), ac.Caption);
						dependences.Add(dep);
					}
				}
			}

			// Returns an empty array when nothing matched.
			return (DependenceInfo[])dependences.ToArray(typeof(DependenceInfo));
		}

		/// <summary>
		/// Turns a method mask into text, e.g. 5 becomes "5 (Email, Netsend)"; 0 or a value with
		/// none of the three bits yields the plain value text, as does any conversion failure
		/// through the catch.
		/// </summary>
		private string getNotificationsString(object value)
		{
		    try
		    {
		        string s = string.Empty;

		        int i = Convert.ToInt32(value);
		        if ((i & 1) != 0)
		        {
		            // The emptiness check puts a comma only between names, never before the first.
		            if (s != string.Empty)
		                s += ", ";

		            s += "Email";
		        }

		        if ((i & 2) != 0)
		        {
		            if (s != string.Empty)
		                s += ", ";

		            s += "Pager";
		        }

		        if ((i & 4) != 0)
		        {
		            if (s != string.Empty)
		                s += ", ";

		            s += "Netsend";
		        }

		        if (s != string.Empty)
		            return value.ToString() + " (" + s + ")";

		        return value.ToString();
		    }
		    catch
		    {
		        return value.ToString();
		    }
		}

		/// <summary>
		/// Maps alert type codes to descriptions, e.g. 2 becomes "2 (SQL Server performance
		/// alert)". The direct (int) cast succeeds only on a boxed int; any other type throws, and
		/// the catch returns the raw text, as happens for codes outside 1 to 3.
		/// </summary>
		private string getTypeString(object value)
		{
		    try
		    {
		        string s = string.Empty;

		        switch ((int) value)
		        {
		            case 1: s = "SQL Server event alert";
		                break;
		            case 2: s = "SQL Server performance alert";
		                break;
		            case 3: s = "Non SQL Server event alert";
		                break;
		        }

		        if (s != string.Empty)
		            return value.ToString() + " (" + s + ")";

		        return value.ToString();
		    }
		    catch
		    {
		        return value.ToString();
		    }
		}
	}
}
