/*
 * Builds and checks the tree of server jobs used when comparing and synchronizing servers.
 * LoadChilds queries msdb stored procedures for every job, then for each job its steps and
 * schedules. From those rows it builds a GroupObject per job, with JobSteps and JobSchedules
 * subgroups and one child property per column; the private formatter methods turn numeric codes
 * into readable text. At the end of each job's pass, properties holding a step id or schedule id
 * are rewritten to also show the name, using lookup tables filled earlier in the same pass.
 * GetDependences reads this tree back to list the operators, databases, proxies, categories and
 * schedules a job refers to, and the Test methods add warnings or errors before a job is created,
 * altered or dropped.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    /// <summary>
    /// Container node whose children are the individual jobs built by LoadChilds; its overrides
    /// judge dependencies and create, alter and drop checks for those job children.
    /// </summary>
    [Serializable]	
    public class JobsObject:MasterObjectBase
    {
        /// <summary>
        /// Only sets display and registration metadata; no database work happens here, since
        /// children are loaded later by LoadChilds.
        /// </summary>
        public JobsObject(GroupObject parent,string name):base(parent,name)
        {
            IconType = BrowsableObjectIcons.Job;
            Type = "Jobs";
            RegistrationType = RegistrationType.Jobs;	
        }
        /// <summary>
        /// Rebuilds ChildObjects from the live server: one job query, an optional proxy query, then
        /// per job one step query and one schedule query, so a server with N jobs costs 2N+1 or
        /// 2N+2 round trips.
        /// </summary>
        protected override void LoadChilds(bool openChilds)
        {
            Settings.LoggerWrite("Load jobs", SeverityLevels.Information);
            // sp_help_job returns one row per job; its job_id column later feeds the per-job step
            // and schedule queries.
            SqlCommand sqlCommand = Server.Connection.CreateCommand();
            sqlCommand.CommandText = "msdb..sp_help_job";
            sqlCommand.CommandType = CommandType.StoredProcedure;
            // The adapter's select command is this same sqlCommand object, which is why changing
            // CommandText below lets the adapter run the proxy procedure without a new adapter.
            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
            DataTable dataTable = new DataTable();
            sqlDataAdapter.Fill(dataTable);

            DataTable proxyTable = null;
            // The proxy list is only read from version 9 on; otherwise proxyTable stays null, and
            // the step loop touches it only under the same version test.
            if (Server.Version >= 9)
            {
                sqlCommand.CommandText = "msdb.dbo.sp_help_proxy";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                proxyTable = new DataTable();
                sqlDataAdapter.Fill(proxyTable);
                // DataView.Find needs the view sorted on the searched column, so sorting by
                // proxy_id here is what lets getProxyName look proxies up by id.
                proxyTable.DefaultView.Sort = "proxy_id";
            }

            // Clearing happens after the job and proxy queries have filled their tables, so if
            // either Fill throws, the previously loaded children are left in place.
            ChildObjects.Clear();
            // Jobs are added in name order because iteration goes through the sorted DefaultView
            // rather than the raw rows.
            dataTable.DefaultView.Sort = "name";
            foreach (DataRowView row in dataTable.DefaultView)
            {
                // Per-job lookups: steps maps step id to step name, schedules maps schedule_id to
                // schedule name, startSteps gathers properties that hold a step id, and
                // nextRunSchedules gathers the property that holds a schedule id; all are consumed
                // at the end of this iteration.
                ListDictionary steps = new ListDictionary();
                ListDictionary schedules = new ListDictionary();
                ArrayList startSteps = new ArrayList();
                ArrayList nextRunSchedules = new ArrayList();
                // The trimmed name becomes the job's key and caption, so trailing spaces in the
                // server's name never reach the tree key.
                string name = row["name"].ToString().Trim();
                GroupObject job = new GroupObject(this, name);
                job.Type = "Job";
                job.Caption = name;
                job.IconType = BrowsableObjectIcons.Job;
                job.CanCheck = true;
                job.IsServerObject = true;
                ChildObjects.Add(job);
                //===== jobsteps =====
                sqlCommand = Server.Connection.CreateCommand();
                // A fresh command is created for each job so that @job_id is added once; reusing
                // the earlier command would add a second parameter with the same name on the next
                // job.
                sqlCommand.CommandText = "msdb..sp_help_jobstep";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@job_id", row["job_id"]);
                sqlDataAdapter = new SqlDataAdapter(sqlCommand);
                DataTable stepTable = new DataTable();
                sqlDataAdapter.Fill(stepTable);

                // The subgroup key "JobSteps" is the name GetDependences looks up on each job.
                GroupObject jobstepgroup = new GroupObject(job, "JobSteps");
                jobstepgroup.Caption = "JobSteps";
                jobstepgroup.IconType = BrowsableObjectIcons.Step;
                // The subgroup's child lookup follows the server's case sensitivity, so key
                // matching behaves like the server's own name comparisons.
                jobstepgroup.ChildObjects.CaseSensitive = Server.CaseSensitive;
                job.ChildObjects.Add(jobstepgroup);

                // Steps are walked in ascending step_id order, so the tree lists them in
                // execution-number order.
                stepTable.DefaultView.Sort = "step_id";
                foreach (DataRowView stepRow in stepTable.DefaultView)
                {
                    string stepName = stepRow["step_name"].ToString();
                    int stepId = Convert.ToInt32(stepRow["step_id"]);
                    // Steps are keyed by number rather than name, for example step 3 gets key
                    // "step3" and caption "3", so two jobs match steps by position in the job even
                    // when step names differ.
                    GroupObject step = new GroupObject(jobstepgroup, "step" + stepId);
                    step.Caption = stepId.ToString();
                    step.IconType = BrowsableObjectIcons.Step;
                    jobstepgroup.ChildObjects.Add(step);

                    // Remembered so that the on-success, on-fail and start step properties can
                    // later show the target step's name next to its id.
                    steps[stepId] = stepName;
                    step.ItemData = new PropertyValue(stepName);

                    step.AddChildProperty1("step_name", "StepName", stepRow, null, PropertyType.Regular, Server.CaseSensitive);
                    step.AddChildProperty1("step_id", "StepID", stepRow, null, PropertyType.Identifier);
                    step.AddChildProperty1("subsystem", "Subsystem", stepRow, null);
                    // The Command property is switched to the SQL viewer only when a property
                    // object was actually returned.
                    GroupItemObject commandObject = step.AddChildProperty1("command", "Command", stepRow, null);
                    if (commandObject != null)
                    {
                        commandObject.ViewerType = ViewerType.SqlViewer;
                    }
                    step.AddChildProperty1("flags", "Flags", stepRow, null);
                    step.AddChildProperty1("cmdexec_success_code", "CmdExecSuccessCode", stepRow, null);
                    step.AddChildProperty1("on_success_action", "OnSuccessAction", stepRow, getStepActionString);
                    // The on-success and on-fail step ids are collected so the loop at the end of
                    // the job can rewrite them as "id (name)".
                    startSteps.Add(step.AddChildProperty1("on_success_step_id", "OnSuccessStep", stepRow, null));
                    step.AddChildProperty1("on_fail_action", "OnFailAction", stepRow, getStepActionString);
                    startSteps.Add(step.AddChildProperty1("on_fail_step_id", "OnFailStep", stepRow, null));
                    step.AddChildProperty1("server", "Server", stepRow, null);
                    step.AddChildProperty1("database_name", "DatabaseName", stepRow, null, PropertyType.Regular, Server.CaseSensitive);
                    step.AddChildProperty1("database_user_name", "DatabaseUserName", stepRow, null, PropertyType.Regular, Server.CaseSensitive);
                    step.AddChildProperty1("retry_attempts", "RetryAttempts", stepRow, null);
                    step.AddChildProperty1("retry_interval", "RetryInterval", stepRow, null);
                    step.AddChildProperty1("os_run_priority", "OSRunPriority", stepRow, null);
                    // Last-run data is tagged PropertyType.Activity, and date and time columns go
                    // through getIntDateString and getIntTimeString.
                    step.AddChildProperty1("last_run_outcome", "LastRunOutcome", stepRow, getOutcomeString, PropertyType.Activity);
                    step.AddChildProperty1("last_run_duration", "LastRunDuration", stepRow, null, PropertyType.Activity);
                    step.AddChildProperty1("last_run_retries", "LastRunRetries", stepRow, null, PropertyType.Activity);
                    step.AddChildProperty1("last_run_date", "LastRunDate", stepRow, getIntDateString, PropertyType.Activity);
                    step.AddChildProperty1("last_run_time", "LastRunTime", stepRow, getIntTimeString, PropertyType.Activity);
                    step.AddChildProperty1("output_file_name", "OutputFileNname", stepRow, null);
                    if (Server.Version >= 9)
                    {
                        // A null proxy_id is kept as 0, which getProxyName turns into an empty
                        // string.
                        int proxy_id = 0;
                        if (!stepRow.Row.IsNull("proxy_id"))
                        {
                            proxy_id = Convert.ToInt32(stepRow["proxy_id"]);
                        }
                        // The Proxy property holds the proxy's name resolved from proxyTable, not
                        // its id; GetDependences later looks that name up among the server's
                        // Proxies children.
                        commandObject = step.AddChildProperty("proxy_name", "Proxy", getProxyName(proxyTable.DefaultView, proxy_id));
                        // The variable commandObject is reused here for the proxy property, which
                        // is marked to apply from version 9 on and flagged with ErrorIfNotExists.
                        commandObject.SupportFromVersion = 9;
                        commandObject.ErrorIfNotExists = true;
                    }
                }

                //===== jobschedules =====
                sqlCommand = Server.Connection.CreateCommand();
                // As with the steps, a new command per job keeps @job_id from being added twice.
                sqlCommand.CommandText = "msdb..sp_help_jobschedule";
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@job_id", row["job_id"]);
                sqlDataAdapter = new SqlDataAdapter(sqlCommand);
                DataTable scheduleTable = new DataTable();
                sqlDataAdapter.Fill(scheduleTable);

                // The "JobSchedules" key is what GetDependences and all three Test methods fetch
                // with FindChild.
                GroupObject jobschedgroup = new GroupObject(job, "JobSchedules");
                jobschedgroup.Caption = "JobSchedules";
                jobschedgroup.IconType = BrowsableObjectIcons.Schedule;
                jobschedgroup.ChildObjects.CaseSensitive = Server.CaseSensitive;
                job.ChildObjects.Add(jobschedgroup);


                // Schedule rows are not sorted, so the server's row order decides which of two
                // equally named schedules receives the suffix ":1".
                foreach (DataRowView schedRow in scheduleTable.DefaultView)
                {
                    string scheduleName = schedRow["schedule_name"].ToString();
                    // Finds the first unused suffix: two schedules both named "Nightly" become
                    // keys "Nightly:1" and "Nightly:2", while the caption of each stays "Nightly".
                    // The loop ends at the first key for which the indexer yields null.
                    int scheduleOrder = 1;
                    while (true)
                    {
                        if (jobschedgroup.ChildObjects[scheduleName + ":" + scheduleOrder] == null)
                        {
                            break;
                        }
                        scheduleOrder++;
                    }
                    GroupObject schedule = new GroupObject(jobschedgroup, scheduleName + ":" + scheduleOrder);
                    schedule.Caption = scheduleName;
                    schedule.IconType = BrowsableObjectIcons.Schedule;
                    jobschedgroup.ChildObjects.Add(schedule);

                    // The raw schedule_id value is the key, and the next-run lookup at the end of
                    // the job reads it back with the raw next_run_schedule_id value.
                    schedules[schedRow["schedule_id"]] = scheduleName;
                    // The integer id stored here is what GetDependences compares against the "id"
                    // of the server's own schedules.
                    schedule.SetProperty("id", Convert.ToInt32(schedRow["schedule_id"]));
                    schedule.SetProperty("name", scheduleName);

                    // Every schedule property in this block is marked SupportToVersion 8, while
                    // the id and name set through SetProperty above carry no such mark.
                    GroupItemObject scheduleProp = schedule.AddChildProperty("name", "ScheduleName", schedRow["schedule_name"], null, PropertyType.Regular, Server.CaseSensitive);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("schedule_id", "ScheduleID", schedRow, null, PropertyType.Identifier);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("enabled", "Enabled", schedRow, getBoolString);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("freq_type", "FreqType", schedRow, getFreqTypeString);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("freq_interval", "FreqInterval", schedRow, null);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("freq_subday_type", "FreqSubdayType", schedRow, getFreqSybdayTypeString);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("freq_subday_interval", "FreqSubdayInterval", schedRow, null);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("freq_relative_interval", "FreqRelativeInterval", schedRow, getFreqRelativeIntervalString);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("freq_recurrence_factor", "FreqRecurrenceFactor", schedRow, null);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("active_start_date", "ActiveStartDate", schedRow, getIntDateString);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("active_start_time", "ActiveStartTime", schedRow, getIntTimeString);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("active_end_date", "ActiveEndDate", schedRow, getIntDateString);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("active_end_time", "ActiveEndTime", schedRow, getIntTimeString);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("date_created", "DateCreated", schedRow, getDatetimeString, PropertyType.CreateModifyDate);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("schedule_description", "Description", schedRow, null);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("next_run_date", "NextRunDate", schedRow, getIntDateString, PropertyType.Activity);
                    scheduleProp.SupportToVersion = 8;
                    scheduleProp = schedule.AddChildProperty1("next_run_time", "NextRunTime", schedRow, getIntTimeString, PropertyType.Activity);
                    scheduleProp.SupportToVersion = 8;

                }
                // Job-level properties are added after the step and schedule subgroups, so in the
                // tree they follow those two groups.
                job.AddChildProperty("Name", "Name", row["name"], null, PropertyType.Regular, Server.CaseSensitive);
                job.AddChildProperty1("job_id", "JobID", row, null, PropertyType.Identifier);
                job.AddChildProperty1("originating_server", "OriginatingServer", row, null, PropertyType.Creator);
                job.AddChildProperty1("enabled", "Enabled", row, getBoolString);
                job.AddChildProperty1("description", "Description", row, null);
                // The start step id joins startSteps so it is rewritten with the step name like
                // the on-success and on-fail targets.
                startSteps.Add(job.AddChildProperty1("start_step_id", "StartStep", row, null));
                job.AddChildProperty1("category", "CategoryName", row, null);
                job.AddChildProperty1("owner", "Owner", row, null, PropertyType.Creator, Server.CaseSensitive);
                job.AddChildProperty1("notify_level_eventlog", "EventlogLevel", row, getNotifyLevelName);
                job.AddChildProperty1("notify_level_email", "EmailLevel", row, getNotifyLevelName);
                job.AddChildProperty1("notify_level_netsend", "NetsendLevel", row, getNotifyLevelName);
                job.AddChildProperty1("notify_level_page", "PageLevel", row, getNotifyLevelName);

                // An operator column reading "(unknown)" in any letter case is stored as DBNull
                // without a case-sensitivity flag; any other text keeps the name and follows the
                // server's case rule.
                string operatorName = row["notify_email_operator"].ToString();
                if (operatorName.ToLower() == "(unknown)")
                {
                    job.AddChildProperty("notify_email_operator", "EmailOperator", DBNull.Value, null);
                }
                else
                {
                    job.AddChildProperty("notify_email_operator", "EmailOperator", operatorName, null, PropertyType.Regular, Server.CaseSensitive);
                }

                operatorName = row["notify_netsend_operator"].ToString();
                if (operatorName.ToLower() == "(unknown)")
                {
                    job.AddChildProperty("notify_netsend_operator", "NetsendOperator", DBNull.Value, null);
                }
                else
                {
                    job.AddChildProperty("notify_netsend_operator", "NetsendOperator", operatorName, null, PropertyType.Regular, Server.CaseSensitive);
                }

                operatorName = row["notify_page_operator"].ToString();
                if (operatorName.ToLower() == "(unknown)")
                {
                    job.AddChildProperty("notify_page_operator", "PageOperator", DBNull.Value, null);
                }
                else
                {
                    job.AddChildProperty("notify_page_operator", "PageOperator", operatorName, null, PropertyType.Regular, Server.CaseSensitive);
                }

                job.AddChildProperty1("delete_level", "DeleteLevel", row, getNotifyLevelName);
                job.AddChildProperty1("date_created", "DateCreated", row, getDatetimeString, PropertyType.CreateModifyDate);
                job.AddChildProperty1("date_modified", "DateModified", row, getDatetimeString, PropertyType.CreateModifyDate);
                job.AddChildProperty1("version_number", "VersionNumber", row, null, PropertyType.Version);
                job.AddChildProperty1("last_run_date", "LastRunDate", row, getIntDateString, PropertyType.Activity);
                job.AddChildProperty1("last_run_time", "LastRunTime", row, getIntTimeString, PropertyType.Activity);
                job.AddChildProperty1("last_run_outcome", "LastRunOutcome", row, getOutcomeString, PropertyType.Activity);
                job.AddChildProperty1("next_run_date", "NextRunDate", row, getIntDateString, PropertyType.Activity);
                job.AddChildProperty1("next_run_time", "NextRunTime", row, getIntTimeString, PropertyType.Activity);
                // The schedule id is kept once as an identifier here; the next line builds a
                // second property from the same raw id, which is replaced by the schedule name
                // below.
                job.AddChildProperty1("next_run_schedule_id", "NextRunScheduleID", row, null, PropertyType.Identifier | PropertyType.Activity);
                nextRunSchedules.Add(job.AddChildProperty("next_run_schedule_name", "NextRunScheduleName", row["next_run_schedule_id"], null, PropertyType.Activity, Server.CaseSensitive));
                job.AddChildProperty1("Type", "Type", row, getTypeString);

                // Runs only after all steps and the start step are loaded, because it needs the
                // full steps map. For example, if step 3 is named "Backup", a value of 3 becomes
                // PropertyValue(3, "3 (Backup)"); a value with no matching step becomes
                // PropertyValue(id, "id").
                foreach (GroupItemObject stepProp in startSteps)
                {
                    // The raw stored value is converted to int, so the lookup key is a boxed int
                    // that matches the int keys added to steps.
                    int stepId = Convert.ToInt32((stepProp.ItemData as PropertyValue).Value);
                    string stepValue;
                    // ListDictionary returns null for a key it does not hold, which selects the
                    // plain-number branch.
                    if (steps[stepId] != null)
                    {
                        stepValue = stepId.ToString() + " (" + steps[stepId].ToString() + ")";
                    }
                    else
                    {
                        stepValue = stepId.ToString();
                    }
                    stepProp.ItemData = new PropertyValue(stepId, stepValue);
                }

                // Replaces the raw next_run_schedule_id with the schedule name from this job's
                // schedules map. When no schedule of this job has that id, the map returns null
                // and the new PropertyValue wraps null.
                foreach (GroupItemObject nextRunProp in nextRunSchedules)
                {
                    nextRunProp.ItemData = new PropertyValue(schedules[(nextRunProp.ItemData as PropertyValue).Value]);
                }
            }
        }


        /// <summary>
        /// Collects, for one job node, the objects on this server that the job refers to:
        /// operators, databases of T-SQL steps, proxies, the job category and, from version 9 on,
        /// shared schedules. Only references that resolve to an existing node produce an entry.
        /// </summary>
        public override DependenceInfo[] GetDependences(IBrowsableObject child)
        {
            ArrayList dependences = new ArrayList();
            // Operators are looked up on this object's own server; if that group is missing, all
            // three operator checks are skipped.
            IBrowsableObject operators = Server.ChildObjects["Operators"];
            string value;
            if (operators != null)
            {

                // An empty property value means no operator is set, and no lookup is made.
                value = GetPropertyValue(child, "notify_email_operator");
                if (value != string.Empty)
                {
                    IBrowsableObject op = operators.ChildObjects[value];
                    if (op != null)
                    {
                        DependenceInfo dependence = new DependenceInfo();
                        dependence.DependenceObject = op;
                        // Operator, database and category references are marked CanIgnore false;
                        // proxies and schedules below are marked true.
                        dependence.CanIgnore = false;
                        dependence.Description = "Notify email operator '" + op.Caption + "' was not found on targer server.";
                        dependences.Add(dependence);
                    }
                }

                value = GetPropertyValue(child, "notify_page_operator");
                if (value != string.Empty)
                {
                    IBrowsableObject op = operators.ChildObjects[value];
                    if (op != null)
                    {
                        DependenceInfo dependence = new DependenceInfo();
                        dependence.DependenceObject = op;
                        dependence.CanIgnore = false;
                        dependence.Description = "Notify page operator '" + op.Caption + "' was not found on targer server.";
                        dependences.Add(dependence);
                    }
                }

                value = GetPropertyValue(child, "notify_netsend_operator");
                if (value != string.Empty)
                {
                    IBrowsableObject op = operators.ChildObjects[value];
                    if (op != null)
                    {
                        DependenceInfo dependence = new DependenceInfo();
                        dependence.DependenceObject = op;
                        dependence.CanIgnore = false;
                        dependence.Description = "Notify netsend operator '" + op.Caption + "' was not found on targer server.";
                        dependences.Add(dependence);
                    }
                }
            }
            // Database and proxy checks read each step node under the job's JobSteps subgroup.
            IBrowsableObject steps = child.ChildObjects["JobSteps"];
            if (steps != null)
            {
                IBrowsableObject databases = Server.ChildObjects["Databases"];
                if (databases != null)
                {
                    foreach (IBrowsableObject step in steps.ChildObjects)
                    {
                        value = GetPropertyValue(step, "subsystem");
                        // Only steps whose subsystem is "tsql" in any letter case have their
                        // database_name checked; other subsystems add no database dependency.
                        if (value.ToLower() == "tsql")
                        {
                            value = GetPropertyValue(step, "database_name");
                            if (value != string.Empty)
                            {
                                // The lookup key is the database_name text as stored on the step,
                                // so a match depends on the Databases collection's own name
                                // comparison.
                                IBrowsableObject database = databases.ChildObjects[value];
                                if (database != null)
                                {
                                    DependenceInfo dependence = new DependenceInfo();
                                    dependence.DependenceObject = database;
                                    dependence.CanIgnore = false;
                                    dependence.Description = "Database '" + database.Caption + "' (step " + step.Caption +
                                                             ") was not found on targer server.";
                                    dependences.Add(dependence);
                                }
                            }
                        }
                    }
                }

                // A second pass over the same steps looks for proxy names, which LoadChilds filled
                // only from version 9 on.
                IBrowsableObject proxies = Server.ChildObjects["Proxies"];
                if (proxies != null)
                {
                    foreach (IBrowsableObject step in steps.ChildObjects)
                    {
                        value = GetPropertyValue(step, "proxy_name");
                        if (value != string.Empty)
                        {
                            IBrowsableObject proxy = proxies.ChildObjects[value];
                            if (proxy != null)
                            {
                                DependenceInfo dependence = new DependenceInfo();
                                dependence.DependenceObject = proxy;
                                dependence.CanIgnore = true;
                                dependence.Description = "Proxy '" + proxy.Caption + "' (step " + step.Caption +
                                                         ") was not found on targer server.";
                                dependences.Add(dependence);
                            }
                        }
                    }
                }
            }

            // Categories are reached by the dotted path "Categories.Jobs" rather than a single
            // child key.
            IBrowsableObject categories = Server.FindChild("Categories.Jobs");
            if (categories != null)
            {
                value = GetPropertyValue(child, "category");
                if (value != string.Empty)
                {
                    IBrowsableObject category = categories.ChildObjects[value];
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

            // From version 9 on, schedules exist on the server on their own, so each job schedule
            // is matched to a server schedule by id.
            if (Server.Version >= 9)
            {
                GroupObject schedules = (GroupObject) Server.FindChild("Schedules");
                GroupObject jobSchedules = (GroupObject) child.FindChild("JobSchedules");
                if (schedules != null && jobSchedules != null)
                {
                    foreach (GroupObject jobSchedule in jobSchedules.ChildObjects)
                    {
                        // The search is linear over every server schedule for each job schedule;
                        // the first one with the same id wins.
                        int id = Convert.ToInt32(jobSchedule.GetProperty("id"));
                        GroupObject schedule = null;
                        foreach (GroupObject serverSchedule in schedules.ChildObjects)
                        {
                            if (Convert.ToInt32(serverSchedule.GetProperty("id")) == id)
                            {
                                schedule = serverSchedule;
                                break;
                            }
                        }
                        if (schedule != null)
                        {
                            DependenceInfo dependence = new DependenceInfo();
                            dependence.DependenceObject = schedule;
                            // Schedule dependencies can be ignored, unlike the operator, database
                            // and category ones.
                            dependence.CanIgnore = true;
                            dependence.Description = "Schedule '" + schedule.Caption + "' was not found on target server.";
                            dependences.Add(dependence);
                        }
                    }

                }
            }
            // The ArrayList is turned into a typed array; when nothing was found, the result is an
            // empty array.
            return (DependenceInfo[]) dependences.ToArray(typeof (DependenceInfo));
        }

        /// <summary>
        /// Runs the base checks first, then adds job-specific warnings to state before a job is
        /// created on the destination.
        /// </summary>
        public override void TestCreate(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject newObject, StateList state)
        {
            base.TestCreate(syncList, srcServer, dstServer, newObject, state);

            string value = GetPropertyValue(newObject, "Type");
            // "2" is the value getTypeString labels Multiserver job; such a job is reported as
            // being created as a local one.
            if (value == "2")
            {
                string warningMessage = "Job will be created as Local job";
                state.AddStateInfo(ObjectState.Warning, warningMessage);
            }
            // Only when copying from a source below version 9 to a destination at 9 or above, and
            // the job has at least one schedule, is a schedule-change warning added.
            if(dstServer.Version >= 9 && srcServer.Version < 9)
            {
                GroupObject schedules=(GroupObject)newObject.FindChild("JobSchedules");
                if(schedules!=null && schedules.ChildObjects.Count>0)
                {
                    state.AddStateInfo(ObjectState.Warning, "Schedules will be changed.");
                }
            }
        }

        /// <summary>
        /// Checks an alteration from oldObject to newObject, adding job-specific warnings after the
        /// base checks.
        /// </summary>
        public override void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, IBrowsableObject newObject, StateList state)
        {
            base.TestAlter(syncList, srcServer, dstServer, oldObject, newObject, state);

            string oldValue = GetPropertyValue(oldObject, "Type");
            string value = GetPropertyValue(newObject, "Type");
            if (oldValue != value)
            {
                // Warns on every type change except old "1" to new "0". Trace: old "1", new "0"
                // makes both tests false and gives no warning, while old "0", new "1" makes the
                // first test true and warns.
                if (value != "0" || oldValue != "1")
                {
                    string warningMessage = "Job type will not be changed";
                    state.AddStateInfo(ObjectState.Warning, warningMessage);
                }
            }
            if(dstServer.Version >= 9 && srcServer.Version < 9)
            {
                GroupObject schedules=(GroupObject)newObject.FindChild("JobSchedules");
                GroupObject oldSchedules=(GroupObject)oldObject.FindChild("JobSchedules");
                // The schedule warning is raised when either the old or the new job has schedules,
                // under the same source-below-9, destination-9-plus rule as TestCreate.
                if((oldSchedules!=null && oldSchedules.ChildObjects.Count>0) ||
                    (schedules!=null && schedules.ChildObjects.Count>0))
                {
                    state.AddStateInfo(ObjectState.Warning, "Schedules will be changed.");
                }
            }
        }

        /// <summary>
        /// Adds checks before dropping a job from the destination: an error for multiserver jobs
        /// and warnings for alerts and schedules.
        /// </summary>
        public override void TestDrop(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, StateList state)
        {
            base.TestDrop(syncList, srcServer, dstServer, oldObject, state);

            string value = GetPropertyValue(oldObject, "Type");
            // A job whose Type is "2" gets an Error state rather than a warning.
            if (value == "2")
            {
                string errorMessage = "Only SQLServerAgent can delete a non-local job";
                state.AddStateInfo(ObjectState.Error, errorMessage);
            }

            // Alerts are read from the destination server, since those are the ones that would
            // still point to the dropped job.
            IBrowsableObject alerts = dstServer.FindChild("Alerts");
            if (alerts != null)
            {
                foreach (IBrowsableObject alert in alerts.ChildObjects)
                {
                    string jobName = GetPropertyValue(alert, "job_name");
                    // Because && binds tighter than ||, this reads as (case-sensitive and exact
                    // match) or (case-insensitive and lowercase match), so the comparison follows
                    // the destination's case rule.
                    if (dstServer.CaseSensitive && jobName == oldObject.Name ||
                        !dstServer.CaseSensitive && jobName.ToLower() == oldObject.Name.ToLower())
                    {
                        // An alert that is itself in syncList under type "Alert" with the same
                        // name gives no warning; only alerts left outside the sync are reported.
                        if (ConsolidateObject.FindInArray(syncList, "Alert", alert.Name) == null)
                        {
                            state.AddStateInfo(ObjectState.Warning, "The alert '" + alert.Caption + "' refers to this job.");
                        }
                    }
                }
            }

            // Same version rule as in TestCreate, applied to the schedules of the job being
            // dropped.
            if(dstServer.Version >= 9 && srcServer.Version < 9)
            {
                GroupObject oldSchedules=(GroupObject)oldObject.FindChild("JobSchedules");
                if(oldSchedules!=null && oldSchedules.ChildObjects.Count>0)
                {
                    state.AddStateInfo(ObjectState.Warning, "Schedules will be changed.");
                }
            }
        }

        /// <summary>
        /// Maps a proxy id to its name through a view sorted on proxy_id; 0 and an unknown id both
        /// give an empty string.
        /// </summary>
        private string getProxyName(DataView view, int proxy_id)
        {
            if (proxy_id == 0)
            {
                return string.Empty;
            }
            // DataView.Find returns the row index, or -1 when no row has that key.
            int index = view.Find(proxy_id);
            if (index >= 0)
            {
                return view[index]["name"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Formats a notify or delete level code as "code (text)": 2 gives "2 (When the job
        /// fails)", while 7 gives just "7".
        /// </summary>
        private string getNotifyLevelName(object value)
        {
            try
            {
                string levelName=string.Empty;
                // The unboxing cast needs a value boxed as int; any other boxed type, or DBNull,
                // throws and the catch returns value.ToString().
                switch ((int)value)
                {
                    case 0:
                        levelName="Never";
                        break;
                    case 1:
                        levelName="When a job succeeds";
                        break;
                    case 2:
                        levelName="When the job fails";
                        break;
                    case 3:
                        levelName="Whenever the job completes";
                        break;
                }
                if(levelName!=string.Empty)
                {
                    return value+" ("+levelName+")";
                }
                return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Formats a run outcome code; 1 gives "1 (Succeeded)", and 4, which has no case, gives
        /// just "4".
        /// </summary>
        private string getOutcomeString(object value)
        {
            try
            {
                string outcomeValue=string.Empty;
                switch ((int)value)
                {
                    case 0:
                        outcomeValue="Failed";
                        break;
                    case 1:
                        outcomeValue="Succeeded";
                        break;
                    case 2:
                        outcomeValue="Rerty";
                        break;
                    case 3:
                        outcomeValue="Canceled";
                        break;
                    case 5:
                        outcomeValue="Unknown";
                        break;
                }
                if(outcomeValue!=string.Empty)
                {
                    return value+" ("+outcomeValue+")";
                }
                return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Formats the job type code; 1 gives "1 (Local job)". The Test methods compare the same
        /// column against "2" and "1".
        /// </summary>
        private string getTypeString(object value)
        {
            try
            {
                string typeValue=string.Empty;
                switch ((int)value)
                {
                    case 0:
                        typeValue="Job has no target servers";
                        break;
                    case 1:
                        typeValue="Local job";
                        break;
                    case 2:
                        typeValue="Multiserver job";
                        break;
                }
                if(typeValue!=string.Empty)
                {
                    return value+" ("+typeValue+")";
                }
                return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Formats a step action code; 4 gives "4 (Go to step)". The cast here is to byte, so a
        /// value boxed as any other type ends in the catch and returns its plain text.
        /// </summary>
        private string getStepActionString(object value)
        {
            try
            {
                string actionName=string.Empty;
                switch((byte)value)
                {
                    case 1:
                        actionName="Quit the job reporting success";
                        break;
                    case 2:
                        actionName="Quit the job reporting failure";
                        break;
                    case 3:
                        actionName="Go to the next step";
                        break;
                    case 4:
                        actionName="Go to step";
                        break;
                }
                if(actionName!=string.Empty)
                {
                    return value+" ("+actionName+")";
                }
                return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Treats freq_type as bit flags and lists every set bit's name joined by ", ". For
        /// example, 12 (0x4 | 0x8) gives "12 (Daily, Weekly)", and 2, whose bit is not tested,
        /// gives just "2".
        /// </summary>
        private string getFreqTypeString(object value)
        {
            try
            {
                string freqTypeNames=string.Empty;
                if((((int)value)&0x1)!=0)
                {
                    if(freqTypeNames!=string.Empty)
                    {
                        freqTypeNames+=", ";
                    }
                    freqTypeNames+="Once";
                }
                if((((int)value)&0x4)!=0)
                {
                    if(freqTypeNames!=string.Empty)
                    {
                        freqTypeNames+=", ";
                    }
                    freqTypeNames+="Daily";
                }
                if((((int)value)&0x8)!=0)
                {
                    if(freqTypeNames!=string.Empty)
                    {
                        freqTypeNames+=", ";
                    }
                    freqTypeNames+="Weekly";
                }
                if((((int)value)&0x10)!=0)
                {
                    if(freqTypeNames!=string.Empty)
                    {
                        freqTypeNames+=", ";
                    }
                    freqTypeNames+="Monthly";
                }
                if((((int)value)&0x20)!=0)
                {
                    if(freqTypeNames!=string.Empty)
                    {
                        freqTypeNames+=", ";
                    }
                    freqTypeNames+="MonthlyRelative";
                }
                if((((int)value)&0x40)!=0)
                {
                    if(freqTypeNames!=string.Empty)
                    {
                        freqTypeNames+=", ";
                    }
                    freqTypeNames+="Autostart";
                }
                if((((int)value)&0x80)!=0)
                {
                    if(freqTypeNames!=string.Empty)
                    {
                        freqTypeNames+=", ";
                    }
                    freqTypeNames+="Idle";
                }
                // Without any recognized bit, only the number is returned, with no empty
                // parentheses.
                if(freqTypeNames!=string.Empty)
                {
                    return value+" ("+freqTypeNames+")";
                }
                return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Same bit-flag scheme for the relative interval: 16 gives "16 (Last)", and 17 (0x1 |
        /// 0x10) gives "17 (First, Last)".
        /// </summary>
        private string getFreqRelativeIntervalString(object value)
        {
            try
            {
                string intervalNames=string.Empty;
                if((((int)value)&0x1)!=0)
                {
                    if(intervalNames!=string.Empty)
                    {
                        intervalNames+=", ";
                    }
                    intervalNames+="First";
                }
                if((((int)value)&0x2)!=0)
                {
                    if(intervalNames!=string.Empty)
                    {
                        intervalNames+=", ";
                    }
                    intervalNames+="Second";
                }
                if((((int)value)&0x4)!=0)
                {
                    if(intervalNames!=string.Empty)
                    {
                        intervalNames+=", ";
                    }
                    intervalNames+="Third";
                }
                if((((int)value)&0x8)!=0)
                {
                    if(intervalNames!=string.Empty)
                    {
                        intervalNames+=", ";
                    }
                    intervalNames+="Fourth";
                }
                if((((int)value)&0x10)!=0)
                {
                    if(intervalNames!=string.Empty)
                    {
                        intervalNames+=", ";
                    }
                    intervalNames+="Last";
                }
                if(intervalNames!=string.Empty)
                {
                    return value+" ("+intervalNames+")";
                }
                return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Same bit-flag scheme for the subday type, testing bits 0x1, 0x4 and 0x8. For example, 4
        /// gives "4 (Minutes)", and 2 gives just "2".
        /// </summary>
        private string getFreqSybdayTypeString(object value)
        {
            try
            {
                string subdayTypeNames=string.Empty;
                if((((int)value)&0x1)!=0)
                {
                    if(subdayTypeNames!=string.Empty)
                    {
                        subdayTypeNames+=", ";
                    }
                    subdayTypeNames+="At the specified time";
                }
                if((((int)value)&0x4)!=0)
                {
                    if(subdayTypeNames!=string.Empty)
                    {
                        subdayTypeNames+=", ";
                    }
                    subdayTypeNames+="Minutes";
                }
                if((((int)value)&0x8)!=0)
                {
                    if(subdayTypeNames!=string.Empty)
                    {
                        subdayTypeNames+=", ";
                    }
                    subdayTypeNames+="Hours";
                }
                if(subdayTypeNames!=string.Empty)
                {
                    return value+" ("+subdayTypeNames+")";
                }
                return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
        }
    }
}
