/*
 * Builds a browsable tree of Notification Services metadata read over a SQL Server connection, for
 * servers of version 9 or later. LoadChilds checks that msdb.NS90.NSInstances exists and turns
 * each instance row into a group. It passes a bracket-quoted database.schema prefix to helpers
 * that each run SELECT * against NS tables and attach groups and properties. addApplications
 * repeats this for every application's own database, inside a per-application try/catch. Child
 * tables are loaded whole and split per parent with DataView filters. Event and subscription
 * classes are added before rules, which look them up by ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using System.Collections.Specialized;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// Serializable node for a server's Notification Services; its children are built by
	/// LoadChilds, not by the constructor.
	/// </summary>
	[System.Serializable]
	public class NotifServicesObject : MasterObjectBase
	{
		/// <summary>
		/// Only sets display and registration metadata; no database access happens here.
		/// </summary>
		public NotifServicesObject(GroupObject parent, string name) : base(parent, name)
		{
			IconType = BrowsableObjectIcons.NotificationService;

			Type = "NotifServices";
			RegistrationType = RegistrationType.NotificationServices;
			// Same threshold that LoadChilds tests against Server.Version before it touches msdb.
			SupportFromVersion = 9;
		}

		#region Loading childs

		/// <summary>
		/// Rebuilds the instance list from scratch; the openChilds flag is not read. Each instance
		/// row yields a group with Version, Applications, Subscribers, DeliveryChannels and
		/// Protocols children, added in that call order, followed by its three name properties.
		/// Exceptions from the instance-level helpers are not caught here; they propagate to the
		/// caller, and groups already added stay in ChildObjects.
		/// </summary>
		protected override void LoadChilds(bool openChilds)
		{
			// Below version 9 the method returns before Clear, so any existing children are kept
			// as they were.
			if(Server.Version < 9)
				return;

			Settings.LoggerWrite("Load Notification Services", SeverityLevels.Information);

			// Clearing before the query means a reload does not duplicate instance groups.
			ChildObjects.Clear();

			SqlCommand command = Server.Connection.CreateCommand();

			// object_id yields SQL NULL when the table does not exist, and ExecuteScalar reports
			// that as DBNull.Value.
			command.CommandText = "SELECT object_id(N'msdb.NS90.NSInstances')";
			command.CommandType = CommandType.Text;

			// ExecuteScalar needs an open connection, so Server.Connection must already be open
			// here. On DBNull the node is left with no children, because Clear has already run.
			if (command.ExecuteScalar() == System.DBNull.Value)
			{
				return;
			}

			command.CommandText = "SELECT * FROM msdb.NS90.NSInstances";
			command.CommandType = CommandType.Text;

			SqlDataAdapter da = new SqlDataAdapter(command);
			DataTable dt = new DataTable();
			da.Fill(dt);
			
			// Sorting the default view makes instances arrive ordered by InstanceName.
			dt.DefaultView.Sort = "InstanceName";
			foreach (DataRowView row in dt.DefaultView)
			{
				// The name is trimmed before it becomes the group name and caption.
				string instanceName = row["InstanceName"].ToString().Trim();
				GroupObject instance = new GroupObject(this, instanceName);
				instance.Type = "NotifService";
				instance.Caption = instanceName;
				instance.IconType = BrowsableObjectIcons.NotificationService;
				instance.CanCheck = false;
				instance.IsServerObject = true;
				ChildObjects.Add(instance);

				// Builds the prefix each helper appends a table name to. For example, DatabaseName
				// MyNS and SchemaName Inst give [MyNS].[Inst], so queries read
				// [MyNS].[Inst].NSVersionInfo and so on.
				string database = string.Format("{0}.{1}", quoteName(row["DatabaseName"].ToString()), quoteName(row["SchemaName"].ToString()));

				// Each helper runs its own queries on the shared Server.Connection and attaches
				// one child group to the instance.
				addVersionInfo(instance, database);
				addApplications(instance, database);
				addSubscribers(instance, database);
				addChannels(instance, database);
				addProtocols(instance, database);

				instance.AddChildProperty1("InstanceName", "InstanceName", row);
				instance.AddChildProperty1("DatabaseName", "DatabaseName", row);
				instance.AddChildProperty1("SchemaName", "SchemaName", row);
			}
		}

		/// <summary>
		/// Wraps a name as a bracketed identifier, doubling any closing bracket so it stays inside
		/// the brackets: a]b becomes [a]]b]. A null name throws on Replace.
		/// </summary>
		static string quoteName(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted DataView RowFilter literal: O'Neil becomes
		/// O''Neil, giving a filter such as SubscriberId='O''Neil'.
		/// </summary>
		static string escapeFilterValue(string value)
		{
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Reads only the row with the highest VersionId. If the table is empty, the Version group
		/// is still added, with no properties.
		/// </summary>
		void addVersionInfo(GroupObject parent, string database)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT TOP 1 * FROM " + database + ".NSVersionInfo ORDER BY VersionId desc";

			command.CommandType = CommandType.Text;

			DataTable versionInfo = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(versionInfo);

			GroupObject versionInformation = new GroupObject(parent, "Version");
			versionInformation.IconType = BrowsableObjectIcons.Properties;

			// The break turns at most one row into properties.
			foreach (DataRowView row in versionInfo.DefaultView)
			{
				versionInformation.AddChildProperty1("UpdateStarted", "UpdateStarted", row, null, PropertyType.CreateModifyDate);
				versionInformation.AddChildProperty1("UpdateFinished", "UpdateFinished", row, null, PropertyType.CreateModifyDate);
				versionInformation.AddChildProperty1("UpdateUserId", "UpdateUserId", row, null, PropertyType.Creator);
				versionInformation.AddChildProperty1("UpdateDescription", "UpdateDescription", row, null, PropertyType.Information);
				versionInformation.AddChildProperty1("NSEdition", "NSEdition", row, null, PropertyType.Version);
				// The four-part versions are assembled by getVersion from separate columns instead
				// of being read from a single column.
				versionInformation.AddChildProperty("NSVersion", "NSVersion", getVersion(row, "NSVersion"), null, PropertyType.Version);
				versionInformation.AddChildProperty("ConfigVersion", "ConfigVersion", getVersion(row, "ConfigVersion"), null, PropertyType.Version);
				versionInformation.AddChildProperty("AdfVersion", "AdfVersion", getVersion(row, "AdfVersion"), null, PropertyType.Version);
				versionInformation.AddChildProperty("NSFileVersion", "NSFileVersion", getVersion(row, "NSFileVersion"), null, PropertyType.Version);
				break;
			}

			parent.ChildObjects.Add(versionInformation);
		}

		/// <summary>
		/// Joins the Major, Minor, Build and Revision columns of a base name with dots; NSVersion
		/// with 1, 2, 3 and 4 gives 1.2.3.4. Any failure, such as a missing column or a DBNull that
		/// Convert.ToInt32 rejects, returns an empty string instead of throwing.
		/// </summary>
		string getVersion(DataRowView row, string baseName)
		{
			try
			{
				int major = Convert.ToInt32(row[baseName + "Major"]);
				int minor = Convert.ToInt32(row[baseName + "Minor"]);
				int build = Convert.ToInt32(row[baseName + "Build"]);
				int revision = Convert.ToInt32(row[baseName + "Revision"]);
				return major.ToString() + '.' + minor.ToString() + '.' + build.ToString() + '.' + revision.ToString();
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Maps each ActivationState code to its Description text from the given database's
		/// NSActivationStates table. addApplications builds the map once per application and passes
		/// it to the generator, distributor and provider builders.
		/// </summary>
		ListDictionary getActivationStates(string database)
		{
			ListDictionary states = new ListDictionary();
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSActivationStates";
			command.CommandType = CommandType.Text;

			DataTable dt = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(dt);

			foreach (DataRow row in dt.Rows)
			{
				// Keys are boxed ints, and the indexer overwrites, so a repeated code keeps the
				// last description read.
				states[Convert.ToInt32(row["ActivationState"])] = row["Description"].ToString();
			}
			return states;
		}

		/// <summary>
		/// Pairs the code with its description when the map holds it. An unknown code yields a
		/// value carrying only the number.
		/// </summary>
		PropertyValue getActivationState(int state, ListDictionary states)
		{
			// ListDictionary compares keys with Equals, so a freshly boxed int matches a key
			// stored from another boxing of the same value.
			if (states.Contains(state))
			{
				return new PropertyValue(state, states[state].ToString());
			}
			return new PropertyValue(state);
		}

		/// <summary>
		/// Same pattern as getActivationStates, keyed by RuleType from NSRuleTypes; used only by
		/// addRules.
		/// </summary>
		ListDictionary getRuleTypes(string database)
		{
			ListDictionary types = new ListDictionary();
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSRuleTypes";
			command.CommandType = CommandType.Text;

			DataTable dt = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(dt);

			foreach (DataRow row in dt.Rows)
			{
				types[Convert.ToInt32(row["RuleType"])] = row["Description"].ToString();
			}
			return types;
		}

		/// <summary>
		/// Like getActivationState: the description when the code is in the map, the bare code
		/// otherwise.
		/// </summary>
		PropertyValue getRuleType(int type, ListDictionary types)
		{
			if (types.Contains(type))
			{
				return new PropertyValue(type, types[type].ToString());
			}
			return new PropertyValue(type);
		}

		#region Applications

		/// <summary>
		/// Creates one group per row of NSApplicationNames, sorted by name, then fills it from the
		/// application's own database.schema. All work for one application runs in a try block. If
		/// any query or conversion throws, that application's children are cleared and it is
		/// flagged with the exception message. It is still added, and the loop moves on to the next
		/// application.
		/// </summary>
		void addApplications(GroupObject parent, string database)
		{
			GroupObject applications = new GroupObject(parent, "Applications");
			applications.IconType = BrowsableObjectIcons.Application;
			applications.ChildObjects.SortNeed = true;
			applications.ChildObjects.CaseSensitive = Server.CaseSensitive;

			// This command and adapter are reused below. The adapter was built over this same
			// command object, so changing CommandText before each Fill makes the adapter run the
			// new query.
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSApplicationNames";
			command.CommandType = CommandType.Text;

			SqlDataAdapter da = new SqlDataAdapter(command);
			DataTable dt = new DataTable();
			da.Fill(dt);

			dt.DefaultView.Sort = "ApplicationName";
			foreach (DataRowView row in dt.DefaultView)
			{
				string appName = row["ApplicationName"].ToString();
				GroupObject app = new GroupObject(applications, appName);
				app.IconType = BrowsableObjectIcons.Application;
				app.Caption = appName;

				try
				{
					// The application's tables live in their own database and schema, which can
					// differ from the instance's. A separate prefix is therefore built from this
					// row, with the values trimmed before quoting.
					string appDatabase = string.Format("{0}.{1}", quoteName(row["DatabaseName"].ToString().Trim()), quoteName(row["SchemaName"].ToString().Trim()));
					// Loaded first because the generator, distributor and provider builders below
					// each take this code-to-description map.
					ListDictionary activationStates = getActivationStates(appDatabase);

					addVersionInfo(app, appDatabase);
					// Event and subscription classes must be added before addRules. addRules finds
					// them among app's children by stored ID to show class names, so reversing the
					// order leaves rules with bare IDs.
					addEventClasses(app, appDatabase);
					addSubscriptionClasses(app, appDatabase);
					addNotificationClasses(app, appDatabase);
					addRules(app, appDatabase);
					addGenerators(app, appDatabase, activationStates);
					addDistributors(app, appDatabase, activationStates);
					addProviders(app, appDatabase, activationStates);

					// Reuses the outer command and da; Fill runs the new text because both share
					// the command object.
					command.CommandText = "SELECT * FROM " + appDatabase + ".NSApplicationConfig";
					command.CommandType = CommandType.Text;

					DataTable cfgValues = new DataTable();
					da.Fill(cfgValues);

					GroupObject cfg = new GroupObject(app, "ApplicationExecutionSettings");
					cfg.IconType = BrowsableObjectIcons.Properties;

					#region Vacuum Schedules

					command.CommandText = "SELECT * FROM " + appDatabase + ".NSVacuumSchedule";
					command.CommandType = CommandType.Text;

					DataTable vacuumSchedules = new DataTable();
					da.Fill(vacuumSchedules);

					GroupObject vacuum = new GroupObject(cfg, "Vacuum");
					vacuum.IconType = BrowsableObjectIcons.Properties;

					GroupObject schedules = new GroupObject(vacuum, "VacuumSchedule");
					schedules.IconType = BrowsableObjectIcons.Schedule;

					// Each schedule group is keyed by its numeric ID. For example,
					// VacuumScheduleId 3 gives the name 3 and the caption Schedule #3.
					foreach (DataRowView scheduleRow in vacuumSchedules.DefaultView)
					{
						int scheduleId = Convert.ToInt32(scheduleRow["VacuumScheduleId"]);

						GroupObject schedule = new GroupObject(schedules, scheduleId.ToString());
						schedule.Caption = "Schedule #" + scheduleId.ToString();
						schedules.IconType = BrowsableObjectIcons.Schedule;

						schedule.AddChildProperty1("StartTime", "StartTime", scheduleRow);
						// The two name arguments differ here (Interval, Duration), while
						// everywhere else in the file they match.
						schedule.AddChildProperty1("Interval", "Duration", scheduleRow);

						schedules.ChildObjects.Add(schedule);
					}
					vacuum.ChildObjects.Add(schedules);

					cfg.ChildObjects.Add(vacuum);

					#endregion

					#region Another Parameters

					// NSApplicationConfig is filtered to this application's row by name, with
					// quotes escaped for the filter syntax. Only the first match is used because
					// of the break below. If no row matches, the Vacuum and settings groups are
					// added without these properties.
					DataView view = new DataView(cfgValues, "ApplicationName='" + escapeFilterValue(appName) + "'", string.Empty, DataViewRowState.CurrentRows);
					foreach (DataRowView cfgRow in view)
					{
						// RetentionAge is attached to the Vacuum group; the remaining settings go
						// on the ApplicationExecutionSettings group.
						vacuum.AddChildProperty1("RetentionAge", "RetentionAge", cfgRow);

						cfg.AddChildProperty1("BaseDirectoryPath", "BaseDirectoryPath", cfgRow);
						cfg.AddChildProperty1("ApplicationDefinitionFilePath", "ApplicationDefinitionFilePath", cfgRow);
						cfg.AddChildProperty1("QuantumDuration", "QuantumDuration", cfgRow);
						cfg.AddChildProperty1("ChronicleQuantumLimit", "ChronicleQuantumLimit", cfgRow);
						cfg.AddChildProperty1("SubscriptionQuantumLimit", "SubscriptionQuantumLimit", cfgRow);
						// Flag columns are passed through getBoolString as their format delegate.
						cfg.AddChildProperty1("ProcessEventsInOrder", "ProcessEventsInOrder", cfgRow, new PropertyFormatDelegate(getBoolString));
						cfg.AddChildProperty1("PerformanceQueryInterval", "PerformanceQueryInterval", cfgRow);
						cfg.AddChildProperty1("EventThrottle", "EventThrottle", cfgRow);
						cfg.AddChildProperty1("SubscriptionThrottle", "SubscriptionThrottle", cfgRow);
						cfg.AddChildProperty1("NotificationThrottle", "NotificationThrottle", cfgRow);
						cfg.AddChildProperty1("LogBeforeDeliveryAttempts", "LogBeforeDeliveryAttempts", cfgRow, new PropertyFormatDelegate(getBoolString));
						cfg.AddChildProperty1("LogStatusInfo", "LogStatusInfo", cfgRow, new PropertyFormatDelegate(getBoolString));
						cfg.AddChildProperty1("LogNotificationText", "LogNotificationText", cfgRow, new PropertyFormatDelegate(getBoolString));
						break;
					}

					app.ChildObjects.Add(cfg);

					#endregion

					// These row properties are added last, so an exception earlier in the try
					// skips them.
					app.AddChildProperty1("ApplicationName", "ApplicationName", row);
					app.AddChildProperty1("DatabaseName", "DatabaseName", row);
					app.AddChildProperty1("SchemaName", "SchemaName", row);
					app.AddChildProperty1("ApplicationEnabled", "ApplicationEnabled", row, new PropertyFormatDelegate(getBoolString));
					app.AddChildProperty1("ResolutionRequired", "ResolutionRequired", row, new PropertyFormatDelegate(getBoolString));
				}
				catch (System.Exception er)
				{
					// Clearing drops whatever partial children were attached before the failure,
					// leaving only the error state on the application.
					app.ChildObjects.Clear();
					app.HasError = true;
					app.ErrorText = er.Message;
				}
				// Sits outside the try so that failed applications still appear in the list, with
				// their error text.
				applications.ChildObjects.Add(app);
			}

			parent.ChildObjects.Add(applications);
		}

		/// <summary>
		/// Lists NSGenerators rows sorted by GeneratorName, one group each. Each group gets its
		/// settings and its activation state, described through the shared map.
		/// </summary>
		void addGenerators(GroupObject parent, string database, ListDictionary activationStates)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSGenerators";
			command.CommandType = CommandType.Text;

			DataTable dt = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(dt);

			GroupObject generators = new GroupObject(parent, "Generators");
			generators.IconType = BrowsableObjectIcons.Properties;
			generators.ChildObjects.SortNeed = true;
			generators.ChildObjects.CaseSensitive = Server.CaseSensitive;

			dt.DefaultView.Sort = "GeneratorName";
			foreach (DataRowView row in dt.DefaultView)
			{
				string genName = row["GeneratorName"].ToString();
				GroupObject gen = new GroupObject(generators, genName);
				gen.IconType = BrowsableObjectIcons.Properties;
				gen.AddChildProperty1("GeneratorName", "GeneratorName", row);
				gen.AddChildProperty1("SystemName", "SystemName", row);
				gen.AddChildProperty1("ThreadPoolSize", "ThreadPoolSize", row, null);
				gen.AddChildProperty1("PreviousFiringTime", "PreviousFiringTime", row, null, PropertyType.Activity);
				// Convert.ToInt32 throws on a DBNull ActivationState. Because this runs inside
				// addApplications' try, that marks the whole application as errored.
				gen.AddChildProperty("ActivationState", "ActivationState", getActivationState(Convert.ToInt32(row["ActivationState"]), activationStates), null, PropertyType.Activity);
				generators.ChildObjects.Add(gen);
			}
			parent.ChildObjects.Add(generators);
		}

		/// <summary>
		/// Same shape as addGenerators, for NSDistributors, with QuantumDuration in place of
		/// PreviousFiringTime.
		/// </summary>
		void addDistributors(GroupObject parent, string database, ListDictionary activationStates)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSDistributors";
			command.CommandType = CommandType.Text;

			DataTable dt = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(dt);

			GroupObject distributors = new GroupObject(parent, "Distributors");
			distributors.IconType = BrowsableObjectIcons.Properties;
			distributors.ChildObjects.SortNeed = true;
			distributors.ChildObjects.CaseSensitive = Server.CaseSensitive;

			dt.DefaultView.Sort = "DistributorName";
			foreach (DataRowView row in dt.DefaultView)
			{
				string distName = row["DistributorName"].ToString();
				GroupObject dist = new GroupObject(distributors, distName);
				dist.IconType = BrowsableObjectIcons.Properties;
				dist.AddChildProperty1("DistributorName", "DistributorName", row);
				dist.AddChildProperty1("SystemName", "SystemName", row);
				dist.AddChildProperty1("ThreadPoolSize", "ThreadPoolSize", row, null);
				dist.AddChildProperty1("QuantumDuration", "QuantumDuration", row, null);
				dist.AddChildProperty("ActivationState", "ActivationState", getActivationState(Convert.ToInt32(row["ActivationState"]), activationStates), null, PropertyType.Activity);
				distributors.ChildObjects.Add(dist);
			}
			parent.ChildObjects.Add(distributors);
		}

		/// <summary>
		/// Loads all providers and all provider arguments with two queries, then splits the
		/// arguments per provider in memory.
		/// </summary>
		void addProviders(GroupObject parent, string database, ListDictionary activationStates)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSProviders";
			command.CommandType = CommandType.Text;

			DataTable dt = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(dt);

			// Reuses the same command and adapter; the second Fill runs the arguments query.
			command.CommandText = "SELECT * FROM " + database + ".NSProviderArguments";
			command.CommandType = CommandType.Text;

			DataTable arguments = new DataTable();
			da.Fill(arguments);

			GroupObject providers = new GroupObject(parent, "Providers");
			providers.IconType = BrowsableObjectIcons.Properties;
			providers.ChildObjects.SortNeed = true;
			providers.ChildObjects.CaseSensitive = Server.CaseSensitive;

			dt.DefaultView.Sort = "ProviderName";
			foreach (DataRowView row in dt.DefaultView)
			{
				string providerName = row["ProviderName"].ToString();
				GroupObject pro = new GroupObject(providers, providerName);
				pro.IconType = BrowsableObjectIcons.Properties;
				int providerId = Convert.ToInt32(row["ProviderId"]);

				#region Arguments

				GroupObject args = new GroupObject(pro, "Arguments");
				args.IconType = BrowsableObjectIcons.Properties;
				// A numeric filter needs no quoting: ProviderId 5 gives the filter ProviderId=5.
				// Each matching argument becomes a property named after its ArgumentName under the
				// Arguments subgroup.
				DataView view = new DataView(arguments, "ProviderId=" + providerId, string.Empty, DataViewRowState.CurrentRows);
				foreach (DataRowView argRow in view)
				{
					string argName = argRow["ArgumentName"].ToString();
					string argValue = argRow["ArgumentValue"].ToString();

					args.AddChildProperty(argName, argName, argValue);
				}
				pro.ChildObjects.Add(args);

				#endregion

				pro.AddChildProperty1("ProviderName", "ProviderName", row);
				pro.AddChildProperty1("SystemName", "SystemName", row);
				pro.AddChildProperty1("ProviderClassName", "ProviderClassName", row);
				pro.AddChildProperty1("AssemblyName", "AssemblyName", row);
				pro.AddChildProperty1("StartTime", "StartTime", row);
				pro.AddChildProperty1("Interval", "Interval", row);
				pro.AddChildProperty1("Timeout", "Timeout", row);

				pro.AddChildProperty("ActivationState", "ActivationState", getActivationState(Convert.ToInt32(row["ActivationState"]), activationStates), null, PropertyType.Activity);
				providers.ChildObjects.Add(pro);
			}
			parent.ChildObjects.Add(providers);
		}

		#region Subscribers

		/// <summary>
		/// Builds one group per subscriber, named by SubscriberId, with a Devices subgroup and its
		/// Enabled, Created and Updated properties. Devices come from a single NSSubscriberDevices
		/// query that is filtered per subscriber.
		/// </summary>
		void addSubscribers(GroupObject parent, string database)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSSubscribers";
			command.CommandType = CommandType.Text;

			DataTable subscribers = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(subscribers);

			command.CommandText = "SELECT * FROM " + database + ".NSSubscriberDevices";
			command.CommandType = CommandType.Text;

			DataTable devices = new DataTable();
			da.Fill(devices);

			GroupObject subscr = new GroupObject(parent, "Subscribers");
			subscr.IconType = BrowsableObjectIcons.Subscriber;
			subscr.ChildObjects.SortNeed = true;
			subscr.ChildObjects.CaseSensitive = Server.CaseSensitive;

			subscribers.DefaultView.Sort = "SubscriberId";
			foreach (DataRowView row in subscribers.DefaultView)
			{
				// The ID is used as text, so the filter below quotes it and escapes any single
				// quotes.
				string subscrId = row["SubscriberId"].ToString();
				GroupObject subscriber = new GroupObject(subscr, subscrId);
				subscriber.IconType = BrowsableObjectIcons.Subscriber;

				#region Subscriber devices

				GroupObject subDevices = new GroupObject(subscriber, "Devices");
				subDevices.IconType = BrowsableObjectIcons.Properties;
				subDevices.ChildObjects.SortNeed = true;
				subDevices.ChildObjects.CaseSensitive = Server.CaseSensitive;

				// For example, subscriber ab'c gives the filter SubscriberId='ab''c'.
				DataView view = new DataView(devices, "SubscriberId='" + escapeFilterValue(subscrId) + "'", string.Empty, DataViewRowState.CurrentRows);
				foreach (DataRowView subRow in view)
				{
					string deviceName = subRow["DeviceName"].ToString();
					GroupObject subDevice = new GroupObject(subDevices, deviceName);
					subDevice.IconType = BrowsableObjectIcons.Properties;

					subDevice.AddChildProperty1("DeviceName", "DeviceName", subRow);
					subDevice.AddChildProperty1("DeviceTypeName", "DeviceTypeName", subRow);
					subDevice.AddChildProperty1("DeviceAddress", "DeviceAddress", subRow);
					subDevice.AddChildProperty1("DeliveryChannelName", "DeliveryChannelName", subRow);

					subDevices.ChildObjects.Add(subDevice);
				}
				subscriber.ChildObjects.Add(subDevices);

				#endregion

				subscriber.AddChildProperty1("Enabled", "Enabled", row, new PropertyFormatDelegate(getBoolString));
				subscriber.AddChildProperty1("Created", "Created", row, null, PropertyType.CreateModifyDate);
				subscriber.AddChildProperty1("Updated", "Updated", row, null, PropertyType.CreateModifyDate);
				subscr.ChildObjects.Add(subscriber);
			}

			parent.ChildObjects.Add(subscr);
		}
		#endregion

		#region Delivery channels

		/// <summary>
		/// Lists delivery channels sorted by name. Their arguments are attached directly to each
		/// channel as properties, not under an Arguments subgroup as they are for providers.
		/// </summary>
		void addChannels(GroupObject parent, string database)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSDeliveryChannels";
			command.CommandType = CommandType.Text;

			DataTable dt = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(dt);

			command.CommandText = "SELECT * FROM " + database + ".NSDeliveryChannelArguments";
			command.CommandType = CommandType.Text;

			DataTable args = new DataTable();
			da.Fill(args);

			GroupObject channels = new GroupObject(parent, "DeliveryChannels");
			channels.Caption = "Delivery Channels";
			channels.IconType = BrowsableObjectIcons.Properties;
			channels.ChildObjects.SortNeed = true;
			channels.ChildObjects.CaseSensitive = Server.CaseSensitive;

			dt.DefaultView.Sort = "DeliveryChannelName";
			foreach (DataRowView row in dt.DefaultView)
			{
				string chName = row["DeliveryChannelName"].ToString();
				GroupObject channel = new GroupObject(channels, chName);
				channel.IconType = BrowsableObjectIcons.Properties;

				channel.AddChildProperty1("DeliveryChannelName", "DeliveryChannelName", row);
				channel.AddChildProperty1("ProtocolName", "ProtocolName", row);

				#region Deliver channel arguments

				// Filter on the quoted, escaped channel name: Mail'Out gives
				// DeliveryChannelName='Mail''Out'.
				DataView view = new DataView(args, "DeliveryChannelName='" + escapeFilterValue(chName) + "'", string.Empty, DataViewRowState.CurrentRows);
				foreach (DataRowView argRow in view)
				{
					string argName = argRow["ArgumentName"].ToString();
					string argValue = argRow["ArgumentValue"].ToString();

					channel.AddChildProperty(argName, argName, argValue);
				}
				#endregion

				channels.ChildObjects.Add(channel);
			}

			parent.ChildObjects.Add(channels);
		}
		#endregion

		#region Protocols

		/// <summary>
		/// Lists NSProtocols rows sorted by ProtocolName, with their class and assembly names as
		/// properties.
		/// </summary>
		void addProtocols(GroupObject parent, string database)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSProtocols";
			command.CommandType = CommandType.Text;

			DataTable dt = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(dt);

			GroupObject protocols = new GroupObject(parent, "Protocols");
			protocols.IconType = BrowsableObjectIcons.Properties;
			protocols.ChildObjects.SortNeed = true;
			protocols.ChildObjects.CaseSensitive = Server.CaseSensitive;

			dt.DefaultView.Sort = "ProtocolName";
			foreach (DataRowView row in dt.DefaultView)
			{
				string pName = row["ProtocolName"].ToString();
				GroupObject protocol = new GroupObject(protocols, pName);
				protocol.IconType = BrowsableObjectIcons.Properties;

				protocol.AddChildProperty1("ProtocolName", "ProtocolName", row);
				protocol.AddChildProperty1("ClassName", "ClassName", row);
				protocol.AddChildProperty1("AssemblyName", "AssemblyName", row);

				protocols.ChildObjects.Add(protocol);
			}

			parent.ChildObjects.Add(protocols);
		}

		#endregion

		#region Event Classes

		/// <summary>
		/// Loads five tables once: classes, fields, class SQL statements, chronicles and chronicle
		/// statements. Each nested level is then picked out with DataView filters on the parent ID,
		/// so the number of queries does not grow with the number of classes.
		/// </summary>
		void addEventClasses(GroupObject parent, string database)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSEventClasses";
			command.CommandType = CommandType.Text;
			DataTable eventClasses = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(eventClasses);

			command.CommandText = "SELECT * FROM " + database + ".NSEventFields";
			command.CommandType = CommandType.Text;
			DataTable eventFields = new DataTable();
			da.Fill(eventFields);

			command.CommandText = "SELECT * FROM " + database + ".NSEventClassSqlStatements";
			command.CommandType = CommandType.Text;
			DataTable eventStates = new DataTable();
			da.Fill(eventStates);

			command.CommandText = "SELECT * FROM " + database + ".NSEventChronicles";
			command.CommandType = CommandType.Text;
			DataTable eventChronicles = new DataTable();
			da.Fill(eventChronicles);

			command.CommandText = "SELECT * FROM " + database + ".NSEventChronicleSqlStatements";
			command.CommandType = CommandType.Text;
			DataTable eventChronicleStates = new DataTable();
			da.Fill(eventChronicleStates);

			GroupObject classes = new GroupObject(parent, "EventClasses");
			classes.IconType = BrowsableObjectIcons.Properties;
			classes.ChildObjects.SortNeed = true;
			classes.ChildObjects.CaseSensitive = Server.CaseSensitive;

			// No sort is set on this view, so rows arrive in table order.
			foreach (DataRowView row in eventClasses.DefaultView)
			{
				string className = row["EventClassName"].ToString();
				int eventClassId = Convert.ToInt32(row["EventClassId"]);
				GroupObject evClass = new GroupObject(classes, className);
				evClass.IconType = BrowsableObjectIcons.Properties;
				// The stored ID is what getEventClassName later matches rule rows against.
				evClass.SetProperty("ID", eventClassId);

				#region Event schemas

				GroupObject schema = new GroupObject(evClass, "Schema");
				schema.IconType = BrowsableObjectIcons.Properties;
				schema.ChildObjects.SortNeed = true;
				schema.ChildObjects.CaseSensitive = Server.CaseSensitive;

				DataView view = new DataView(eventFields, "EventClassId=" + eventClassId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView filedRow in view)
				{
					string fName = filedRow["FieldName"].ToString();
					GroupObject fld = new GroupObject(schema, fName);
					fld.IconType = BrowsableObjectIcons.Properties;

					fld.AddChildProperty1("FieldName", "FieldName", filedRow);
					fld.AddChildProperty1("FieldType", "FieldType", filedRow);
					fld.AddChildProperty1("FieldTypeMods", "FieldTypeMods", filedRow);

					schema.ChildObjects.Add(fld);
				}
				evClass.ChildObjects.Add(schema);
				#endregion

				#region Event states
				// Class-level SQL statements go under IndexSqlSchema in table order, each shown
				// with the SQL viewer.
				GroupObject states = new GroupObject(evClass, "IndexSqlSchema");
				states.IconType = BrowsableObjectIcons.Properties;

				DataView stateView = new DataView(eventStates, "EventClassId=" + eventClassId, string.Empty, DataViewRowState.CurrentRows);
				foreach (DataRowView stateRow in stateView)
				{
					int statementId = Convert.ToInt32(stateRow["SqlStatementId"]);
					// Key and caption both come from the statement ID: 2 gives SqlStatement2 and
					// SqlStatement #2.
					var item = states.AddChildProperty("SqlStatement" + statementId, "SqlStatement #" + statementId, stateRow["SqlStatement"].ToString());
					item.ViewerType = ViewerType.SqlViewer;
				}
				evClass.ChildObjects.Add(states);
				#endregion
				GroupObject chronicles = new GroupObject(evClass, "Chronicles");
				chronicles.IconType = BrowsableObjectIcons.Properties;
				chronicles.ChildObjects.SortNeed = true;
				chronicles.ChildObjects.CaseSensitive = Server.CaseSensitive;

				#region Event Chronicles
				DataView chronicleView = new DataView(eventChronicles, "EventClassId=" + eventClassId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView chronicleRow in chronicleView)
				{
					string chName = chronicleRow["ChronicleName"].ToString();
					int eventChronicleId = Convert.ToInt32(chronicleRow["EventChronicleId"]);
					GroupObject chronicle = new GroupObject(chronicles, chName);
					chronicle.IconType = BrowsableObjectIcons.Properties;

					#region Chronicle Statements
					// Unlike the class-level statements, chronicle statements are sorted by
					// SqlStatementId.
					DataView chronicleStateView = new DataView(eventChronicleStates, "EventChronicleId=" + eventChronicleId, "SqlStatementId", DataViewRowState.CurrentRows);
					foreach (DataRowView chronicleStateRow in chronicleStateView)
					{
						int statementId = Convert.ToInt32(chronicleStateRow["SqlStatementId"]);
						var item = chronicle.AddChildProperty("SqlStatement" + statementId, "SqlStatement #" + statementId, chronicleStateRow["SqlStatement"].ToString());
						item.ViewerType = ViewerType.SqlViewer;
					}
					#endregion

					chronicles.ChildObjects.Add(chronicle);
				}
				evClass.ChildObjects.Add(chronicles);
				#endregion

				evClass.AddChildProperty1("EventClassName", "EventClassName", row);
				evClass.AddChildProperty1("FileGroup", "FileGroup", row);
				classes.ChildObjects.Add(evClass);
			}

			parent.ChildObjects.Add(classes);
		}

		#endregion

		#region Subscription Classes

		/// <summary>
		/// Mirror of addEventClasses over the NSSubscription tables. The stored ID is what
		/// getSubscriptionClassName matches rule rows against.
		/// </summary>
		void addSubscriptionClasses(GroupObject parent, string database)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSSubscriptionClasses";
			command.CommandType = CommandType.Text;
			DataTable subscriptionClasses = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(subscriptionClasses);

			command.CommandText = "SELECT * FROM " + database + ".NSSubscriptionFields";
			command.CommandType = CommandType.Text;
			DataTable subscriptionFields = new DataTable();
			da.Fill(subscriptionFields);

			command.CommandText = "SELECT * FROM " + database + ".NSSubscriptionClassSqlStatements";
			command.CommandType = CommandType.Text;
			DataTable subscriptionStates = new DataTable();
			da.Fill(subscriptionStates);

			command.CommandText = "SELECT * FROM " + database + ".NSSubscriptionChronicles";
			command.CommandType = CommandType.Text;
			DataTable subscriptionChronicles = new DataTable();
			da.Fill(subscriptionChronicles);

			command.CommandText = "SELECT * FROM " + database + ".NSSubscriptionChronicleSqlStatements";
			command.CommandType = CommandType.Text;
			DataTable subscriptionChronicleStates = new DataTable();
			da.Fill(subscriptionChronicleStates);

			GroupObject classes = new GroupObject(parent, "SubscriptionClasses");
			classes.IconType = BrowsableObjectIcons.Properties;
			classes.ChildObjects.SortNeed = true;
			classes.ChildObjects.CaseSensitive = Server.CaseSensitive;

			foreach (DataRowView row in subscriptionClasses.DefaultView)
			{
				string className = row["SubscriptionClassName"].ToString();
				int subscriptionClassId = Convert.ToInt32(row["SubscriptionClassId"]);
				GroupObject subsClass = new GroupObject(classes, className);
				subsClass.IconType = BrowsableObjectIcons.Properties;
				subsClass.SetProperty("ID", subscriptionClassId);

				#region Subscription schemas

				GroupObject schema = new GroupObject(subsClass, "Schema");
				schema.IconType = BrowsableObjectIcons.Properties;
				schema.ChildObjects.SortNeed = true;
				schema.ChildObjects.CaseSensitive = Server.CaseSensitive;

				DataView view = new DataView(subscriptionFields, "SubscriptionClassId=" + subscriptionClassId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView filedRow in view)
				{
					string fName = filedRow["FieldName"].ToString();
					GroupObject fld = new GroupObject(schema, fName);
					fld.IconType = BrowsableObjectIcons.Properties;

					fld.AddChildProperty1("FieldName", "FieldName", filedRow);
					fld.AddChildProperty1("FieldType", "FieldType", filedRow);
					fld.AddChildProperty1("FieldTypeMods", "FieldTypeMods", filedRow);

					schema.ChildObjects.Add(fld);
				}
				subsClass.ChildObjects.Add(schema);
				#endregion

				#region Subscription states
				GroupObject states = new GroupObject(subsClass, "IndexSqlSchema");
				states.IconType = BrowsableObjectIcons.Properties;

				DataView stateView = new DataView(subscriptionStates, "SubscriptionClassId=" + subscriptionClassId, string.Empty, DataViewRowState.CurrentRows);
				foreach (DataRowView stateRow in stateView)
				{
					int statementId = Convert.ToInt32(stateRow["SqlStatementId"]);
					var item = states.AddChildProperty("SqlStatement" + statementId, "SqlStatement #" + statementId, stateRow["SqlStatement"].ToString());
					item.ViewerType = ViewerType.SqlViewer;
				}
				subsClass.ChildObjects.Add(states);
				#endregion
				GroupObject chronicles = new GroupObject(subsClass, "Chronicles");
				chronicles.IconType = BrowsableObjectIcons.Properties;
				chronicles.ChildObjects.SortNeed = true;
				chronicles.ChildObjects.CaseSensitive = Server.CaseSensitive;

				#region Subscription Chronicles
				DataView chronicleView = new DataView(subscriptionChronicles, "SubscriptionClassId=" + subscriptionClassId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView chronicleRow in chronicleView)
				{
					string chName = chronicleRow["ChronicleName"].ToString();
					int subscriptionChronicleId = Convert.ToInt32(chronicleRow["SubscriptionChronicleId"]);
					GroupObject chronicle = new GroupObject(chronicles, chName);
					chronicle.IconType = BrowsableObjectIcons.Properties;

					#region Chronicle Statements
					// Sorted by SqlStatementId, as for event chronicles.
					DataView chronicleStateView = new DataView(subscriptionChronicleStates, "SubscriptionChronicleId=" + subscriptionChronicleId, "SqlStatementId", DataViewRowState.CurrentRows);
					foreach (DataRowView chronicleStateRow in chronicleStateView)
					{
						int statementId = Convert.ToInt32(chronicleStateRow["SqlStatementId"]);
						var item = chronicle.AddChildProperty("SqlStatement" + statementId, "SqlStatement #" + statementId, chronicleStateRow["SqlStatement"].ToString());
						item.ViewerType = ViewerType.SqlViewer;
					}
					#endregion

					chronicles.ChildObjects.Add(chronicle);
				}
				subsClass.ChildObjects.Add(chronicles);
				#endregion

				subsClass.AddChildProperty1("SubscriptionClassName", "SubscriptionClassName", row);
				subsClass.AddChildProperty1("FileGroup", "FileGroup", row);
				classes.ChildObjects.Add(subsClass);
			}

			parent.ChildObjects.Add(classes);
		}

		#endregion

		#region Rules

		/// <summary>
		/// Builds one group per NSRules row. RuleType is resolved through NSRuleTypes, and Action
		/// is shown with the SQL viewer. The optional event and subscription class IDs are shown as
		/// class names when they can be found among parent's already-built children.
		/// </summary>
		void addRules(GroupObject parent, string database)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSRules";
			command.CommandType = CommandType.Text;

			DataTable rulesTable = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(rulesTable);
			
			ListDictionary rulesType = getRuleTypes(database);

			GroupObject rules = new GroupObject(parent, "Rules");
			rules.IconType = BrowsableObjectIcons.Properties;
			rules.ChildObjects.SortNeed = true;
			rules.ChildObjects.CaseSensitive = Server.CaseSensitive;

			foreach (DataRowView row in rulesTable.DefaultView)
			{
				string ruleName = row["RuleName"].ToString();
				GroupObject rule = new GroupObject(rules, ruleName);
				rule.IconType = BrowsableObjectIcons.Properties;

				rule.AddChildProperty1("RuleName", "RuleName", row);
				// getRuleType keeps the numeric code and adds the description when NSRuleTypes
				// lists it.
				rule.AddChildProperty("RuleType", "RuleType", getRuleType(Convert.ToInt32(row["RuleType"]), rulesType));
				rule.AddChildProperty1("Action", "Action", row).ViewerType = ViewerType.SqlViewer;
				rule.AddChildProperty1("ActionTimeout", "ActionTimeout", row);
				// A NULL EventClassId is passed through as DBNull, since Convert.ToInt32 would
				// throw on it.
				if (row.Row.IsNull("EventClassId"))
				{
					rule.AddChildProperty("EventClassId", "EventClass", System.DBNull.Value);
				}
				else
				{
					rule.AddChildProperty("EventClassId", "EventClass", getEventClassName(parent, Convert.ToInt32(row["EventClassId"])));
				}
				// The same NULL handling applies to SubscriptionClassId.
				if (row.Row.IsNull("SubscriptionClassId"))
				{
					rule.AddChildProperty("SubscriptionClassId", "SubscriptionClass", System.DBNull.Value);
				}
				else
				{
					rule.AddChildProperty("SubscriptionClassId", "SubscriptionClass", getSubscriptionClassName(parent, Convert.ToInt32(row["SubscriptionClassId"])));
				}
				rule.AddChildProperty1("InputTypeName", "InputTypeName", row);
				rule.AddChildProperty1("InputTypeSchema", "InputTypeSchema", row);
				rule.AddChildProperty1("SqlUserName", "SqlUserName", row);
				rule.AddChildProperty1("SqlLoginName", "SqlLoginName", row);

				rules.ChildObjects.Add(rule);
			}

			parent.ChildObjects.Add(rules);
		}

		/// <summary>
		/// Searches app's EventClasses group for the child whose stored ID equals eventId and
		/// returns the ID paired with that group's caption. A missing group, no match, or any
		/// exception inside the search all fall back to a value holding only the ID.
		/// </summary>
		PropertyValue getEventClassName(GroupObject app, int eventId)
		{
			try
			{
				var eventClasses = app.FindChild("EventClasses");
				if (eventClasses != null)
				{
					foreach (GroupObject evClass in eventClasses.ChildObjects)
					{
						if (evClass.GetProperty("Id") != null)
						{
							int evId = Convert.ToInt32(evClass.GetProperty("ID"));
							if (evId == eventId)
							{
								return new PropertyValue(eventId, evClass.Caption);
							}
						}
					}
				}
			}
			catch
			{ }
			return new PropertyValue(eventId);
		}

		/// <summary>
		/// Same search as getEventClassName, over the SubscriptionClasses group, with the same
		/// fallback to the bare ID.
		/// </summary>
		PropertyValue getSubscriptionClassName(GroupObject app, int subscrId)
		{
			try
			{
				var subscrClasses = app.FindChild("SubscriptionClasses");
				if (subscrClasses != null)
				{
					foreach (GroupObject subscrClass in subscrClasses.ChildObjects)
					{
						if (subscrClass.GetProperty("Id") != null)
						{
							int classId = Convert.ToInt32(subscrClass.GetProperty("ID"));
							if (classId == subscrId)
							{
								return new PropertyValue(subscrId, subscrClass.Caption);
							}
						}
					}
				}
			}
			catch
			{ }
			return new PropertyValue(subscrId);
		}

		#endregion

		#region Notification classes

		/// <summary>
		/// Loads eight tables up front, then builds each notification class in turn. Each class
		/// gets a Schema group holding Fields and ComputedFields, ContentFormatters with their
		/// Arguments, Protocols with their Fields and RetrySchedules, and finally the class's own
		/// properties.
		/// </summary>
		void addNotificationClasses(GroupObject parent, string database)
		{
			SqlCommand command = Server.Connection.CreateCommand();

			command.CommandText = "SELECT * FROM " + database + ".NSNotificationClasses";
			command.CommandType = CommandType.Text;

			DataTable notificationClasses = new DataTable();
			SqlDataAdapter da = new SqlDataAdapter(command);
			da.Fill(notificationClasses);

			command.CommandText = "SELECT * FROM " + database + ".NSNotificationFields";
			command.CommandType = CommandType.Text;

			DataTable notificationFields = new DataTable();
			da.Fill(notificationFields);

			command.CommandText = "SELECT * FROM " + database + ".NSComputedFields";
			command.CommandType = CommandType.Text;

			DataTable computedFields = new DataTable();
			da.Fill(computedFields);

			command.CommandText = "SELECT * FROM " + database + ".NSContentFormatters";
			command.CommandType = CommandType.Text;

			DataTable contentFormatters = new DataTable();
			da.Fill(contentFormatters);

			command.CommandText = "SELECT * FROM " + database + ".NSContentFormatterArguments";
			command.CommandType = CommandType.Text;

			DataTable formatterArguments = new DataTable();
			da.Fill(formatterArguments);

			command.CommandText = "SELECT * FROM " + database + ".NSNotificationClassProtocols";
			command.CommandType = CommandType.Text;

			DataTable protocols = new DataTable();
			da.Fill(protocols);

			command.CommandText = "SELECT * FROM " + database + ".NSProtocolFields";
			command.CommandType = CommandType.Text;

			DataTable protocolFields = new DataTable();
			da.Fill(protocolFields);

			command.CommandText = "SELECT * FROM " + database + ".NSProtocolRetrySchedules";
			command.CommandType = CommandType.Text;

			DataTable protocolSchedules = new DataTable();
			da.Fill(protocolSchedules);
			
			GroupObject classes = new GroupObject(parent, "NotificationClasses");
			classes.IconType = BrowsableObjectIcons.Properties;
			classes.ChildObjects.SortNeed = true;
			classes.ChildObjects.CaseSensitive = Server.CaseSensitive;

			foreach (DataRowView row in notificationClasses.DefaultView)
			{
				string className = row["NotificationClassName"].ToString();
				int notificationClassId = Convert.ToInt32(row["NotificationClassId"]);
				GroupObject notifClass = new GroupObject(classes, className);
				notifClass.IconType = BrowsableObjectIcons.Properties;
				notifClass.SetProperty("ID", notificationClassId);

				#region Event schemas

				GroupObject schema = new GroupObject(notifClass, "Schema");
				schema.IconType = BrowsableObjectIcons.Properties;

				#region Notification fields
				// The fields and fieldsView variables are reassigned later for computed fields,
				// protocol fields and retry schedules. Each reassignment starts a new group or
				// view.
				GroupObject fields = new GroupObject(schema, "Fields");
				fields.IconType = BrowsableObjectIcons.Properties;
				fields.ChildObjects.SortNeed = true;
				fields.ChildObjects.CaseSensitive = Server.CaseSensitive;

				DataView fieldsView = new DataView(notificationFields, "NotificationClassId=" + notificationClassId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView fieldRow in fieldsView)
				{
					string fieldName = fieldRow["FieldName"].ToString();
					GroupObject field = new GroupObject(schema, fieldName);
					field.IconType = BrowsableObjectIcons.Properties;

					field.AddChildProperty1("FieldName", "FieldName", fieldRow);
					field.AddChildProperty1("FieldType", "FieldType", fieldRow);
					field.AddChildProperty1("FieldDigestGrouping", "FieldDigestGrouping", fieldRow, new PropertyFormatDelegate(getBoolString));

					fields.ChildObjects.Add(field);
				}
				schema.ChildObjects.Add(fields);
				#endregion
				#region Computed fields
				// Computed fields get their own subgroup next to Fields and are filtered by the
				// same NotificationClassId.
				fields = new GroupObject(schema, "ComputedFields");
				fields.IconType = BrowsableObjectIcons.Properties;
				fields.ChildObjects.SortNeed = true;
				fields.ChildObjects.CaseSensitive = Server.CaseSensitive;

				fieldsView = new DataView(computedFields, "NotificationClassId=" + notificationClassId, "", DataViewRowState.CurrentRows);

				foreach (DataRowView cRow in fieldsView)
				{
					string fieldName = cRow["FieldName"].ToString();
					GroupObject field = new GroupObject(schema, fieldName);
					field.IconType = BrowsableObjectIcons.Properties;

					field.AddChildProperty1("FieldName", "FieldName", cRow);
					field.AddChildProperty1("SqlExpression", "SqlExpression", cRow);
					field.AddChildProperty1("FieldDigestGrouping", "FieldDigestGrouping", cRow, new PropertyFormatDelegate(getBoolString));

					fields.ChildObjects.Add(field);
				}
				schema.ChildObjects.Add(fields);

				#endregion

				notifClass.ChildObjects.Add(schema);
				#endregion

				#region Content Formatters
				GroupObject formatters = new GroupObject(notifClass, "ContentFormatters");
				formatters.IconType = BrowsableObjectIcons.Properties;
				formatters.ChildObjects.SortNeed = true;
				formatters.ChildObjects.CaseSensitive = Server.CaseSensitive;

				DataView formattersView = new DataView(contentFormatters, "NotificationClassId=" + notificationClassId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView formatterRow in formattersView)
				{
					string formatterClassName = formatterRow["ClassName"].ToString();
					// Formatter arguments are matched by this ID, for example with the filter
					// ContentFormatterId=4.
					int contentFormatterId = Convert.ToInt32(formatterRow["ContentFormatterId"]);
					GroupObject formatter = new GroupObject(formatters, formatterClassName);
					formatter.IconType = BrowsableObjectIcons.Properties;

					GroupObject args = new GroupObject(formatter, "Arguments");
					args.IconType = BrowsableObjectIcons.Properties;
					DataView view = new DataView(formatterArguments, "ContentFormatterId=" + contentFormatterId, "", DataViewRowState.CurrentRows);
					foreach (DataRowView argRow in view)
					{
						string argName = argRow["ArgumentName"].ToString();
						string argValue = argRow["ArgumentValue"].ToString();

						args.AddChildProperty(argName, argName, argValue);
					}
					formatter.ChildObjects.Add(args);

					formatter.AddChildProperty1("ClassName", "ClassName", formatterRow);
					formatter.AddChildProperty1("AssemblyName", "AssemblyName", formatterRow);
					formatters.ChildObjects.Add(formatter);
				}
				notifClass.ChildObjects.Add(formatters);
				#endregion
				#region Protocols
				GroupObject protos = new GroupObject(notifClass, "Protocols");
				protos.IconType = BrowsableObjectIcons.Properties;
				protos.ChildObjects.SortNeed = true;
				protos.ChildObjects.CaseSensitive = Server.CaseSensitive;

				DataView protoView = new DataView(protocols, "NotificationClassId=" + notificationClassId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView protoRow in protoView)
				{
					string protoName = protoRow["NotificationClassProtocolName"].ToString();
					// Protocol fields and retry schedules both filter on this
					// NotificationClassProtocolId.
					int protocolId = Convert.ToInt32(protoRow["NotificationClassProtocolId"]);
					GroupObject proto = new GroupObject(protos, protoName);
					proto.IconType = BrowsableObjectIcons.Properties;

					#region Fields
					fields = new GroupObject(proto, "Fields");
					fields.IconType = BrowsableObjectIcons.Properties;
					fields.ChildObjects.SortNeed = true;
					fields.ChildObjects.CaseSensitive = Server.CaseSensitive;
					fieldsView = new DataView(protocolFields, "NotificationClassProtocolId=" + protocolId, "", DataViewRowState.CurrentRows);
					foreach (DataRowView fieldRow in fieldsView)
					{
						string fieldName = fieldRow["FieldName"].ToString();
						GroupObject field = new GroupObject(fields, fieldName);
						field.IconType = BrowsableObjectIcons.Properties;
						field.AddChildProperty1("FieldName", "FieldName", fieldRow);
						field.AddChildProperty1("SqlExpression", "SqlExpression", fieldRow);
						field.AddChildProperty1("FieldReference", "FieldReference", fieldRow);

						fields.ChildObjects.Add(field);
					}
					proto.ChildObjects.Add(fields);

					#endregion
					#region Schedules
					GroupObject schedules = new GroupObject(proto, "RetrySchedules");
					schedules.IconType = BrowsableObjectIcons.Schedule;

					fieldsView = new DataView(protocolSchedules, "NotificationClassProtocolId=" + protocolId, "", DataViewRowState.CurrentRows);
					foreach (DataRowView scheduleRow in fieldsView)
					{
						int scheduleId = Convert.ToInt32(scheduleRow["ProtocolRetryScheduleId"]);

						// Unlike vacuum schedules, retry schedule names carry a prefix: ID 2 gives
						// the name Schedule2 and the caption Schedule #2.
						GroupObject schedule = new GroupObject(schedules, "Schedule" + scheduleId);
						schedule.Caption = "Schedule #" + scheduleId;
						schedule.IconType = BrowsableObjectIcons.Schedule;
						schedule.AddChildProperty1("IntervalOrdinal", "IntervalOrdinal", scheduleRow);
						schedule.AddChildProperty1("Interval", "Interval", scheduleRow);
						schedules.ChildObjects.Add(schedule);
					}
					proto.ChildObjects.Add(schedules);

					#endregion

					proto.AddChildProperty1("NotificationClassProtocolName", "NotificationClassProtocolName", protoRow);
					proto.AddChildProperty1("FailureEventLogInterval", "FailureEventLogInterval", protoRow);
					proto.AddChildProperty1("FailuresBeforeEventLog", "FailuresBeforeEventLog", protoRow);
					proto.AddChildProperty1("FailuresBeforeAbort", "FailuresBeforeAbort", protoRow);
					proto.AddChildProperty1("MulticastRecipientLimit", "MulticastRecipientLimit", protoRow);
					proto.AddChildProperty1("WorkItemTimeout", "WorkItemTimeout", protoRow);

					protos.ChildObjects.Add(proto);
				}
				notifClass.ChildObjects.Add(protos);
				#endregion

				notifClass.AddChildProperty1("NotificationClassName", "NotificationClassName", row);
				notifClass.AddChildProperty1("FileGroup", "FileGroup", row);
				// The delivery flags are formatted through getBoolString, as the other boolean
				// columns are.
				notifClass.AddChildProperty1("DigestDelivery", "DigestDelivery", row, new PropertyFormatDelegate(getBoolString));
				notifClass.AddChildProperty1("MulticastDelivery", "MulticastDelivery", row, new PropertyFormatDelegate(getBoolString));
				notifClass.AddChildProperty1("ExpirationAge", "ExpirationAge", row);
				notifClass.AddChildProperty1("NotificationBatchSize", "NotificationBatchSize", row);
				classes.ChildObjects.Add(notifClass);
			}
			parent.ChildObjects.Add(classes);
		}

		#endregion
		#endregion

		#endregion
	}
}
