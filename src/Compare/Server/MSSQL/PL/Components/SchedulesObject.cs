/*
 * Loads a server's SQL Server Agent schedules into a browsable tree and checks planned schedule
 * changes against the jobs that use them. LoadChilds runs the msdb stored procedure
 * sp_help_schedule and turns each result row into a GroupObject child that holds that row's
 * properties. Each child gets a key with a numeric suffix so that schedules sharing a name can
 * coexist. The private formatters are passed as delegates for some of those properties and turn
 * bit flag values into readable text. TestDrop and TestAlter run the base checks first, then use
 * findJobs on the destination server to warn about jobs outside the current synchronization list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	#region SchedulesObject

	/// <summary>
	/// Summary description for SchedulesObject.
	/// </summary>
	[Serializable]
	public class SchedulesObject : MasterObjectBase
	{
		/// <summary>
		/// Sets SupportFromVersion to 9, which matches the version check at the top of LoadChilds.
		/// Children are kept sorted, and the child collection takes its CaseSensitive flag from the
		/// server.
		/// </summary>
		public SchedulesObject(GroupObject parent, string name) : base(parent, name)
		{
			this.IconType			= BrowsableObjectIcons.Schedule;
			this.Type				= "Schedules";
			this.RegistrationType	= RegistrationType.Schedules;
			this.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
			this.ChildObjects.SortNeed = true;
			this.SupportFromVersion = 9;
		}
		#region overridden members

		#region LoadChilds

		protected override void LoadChilds(bool openChilds)
		{
			// Servers below version 9 return here without clearing ChildObjects or touching
			// HasWarnings, so whatever was loaded before stays in place.
			if( this.Server.Version < 9 )
				return;
			Settings.LoggerWrite("Load Schedules", SeverityLevels.Information);
			SqlCommand sqlCommand = this.Server.Connection.CreateCommand();
			sqlCommand.CommandText = "msdb.dbo.sp_help_schedule";
			sqlCommand.CommandType = CommandType.StoredProcedure;

			SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand);
			DataTable resultTable = new DataTable();
			adapter.Fill(resultTable);
			// Children are cleared only after Fill has returned, so a query that throws leaves the
			// previous list intact.
			this.ChildObjects.Clear();
			bool namesUnique = true;
			foreach( DataRowView row in resultTable.DefaultView )
			{
				string name = row["schedule_name"].ToString().Trim();
				// Finds the first free key of the form name:index, starting at 1. For two
				// schedules both named Nightly, the first becomes Nightly:1; the second finds
				// Nightly:1 taken, becomes Nightly:2 and marks the names as not unique.
				int index = 1;
				while( this.ChildObjects[name + ":" + index] != null )
				{
					namesUnique = false;
					index++;
				}
				GroupObject schedule = new GroupObject(this, name + ":" + index);
				schedule.Type = "Schedule";
				// The caption keeps the plain trimmed name while the key carries the suffix, so
				// duplicates appear under the same caption.
				schedule.Caption = name;
				schedule.IconType   = BrowsableObjectIcons.Schedule;
				schedule.IsServerObject = true;
				schedule.CanCheck = true;
				// The schedule name is the only property added with an explicit value and the
				// server's case sensitivity. The others pass the whole row together with a column
				// name, plus an optional formatter delegate for display.
				schedule.AddChildProperty("name", "ScheduleName", row["schedule_name"], null, PropertyType.Regular, this.Server.CaseSensitive);
				schedule.AddChildProperty1("schedule_uid", "ScheduleUID", row, null, PropertyType.Identifier);
				schedule.AddChildProperty1("enabled", "Enabled", row, new PropertyFormatDelegate(getBoolString));
				schedule.AddChildProperty1("freq_type", "FreqType", row, new PropertyFormatDelegate(getFreqTypeString));
				schedule.AddChildProperty1("freq_interval", "FreqInterval", row, null);
				schedule.AddChildProperty1("freq_subday_type", "FreqSubdayType", row, new PropertyFormatDelegate(getFreqSybdayTypeString));
				schedule.AddChildProperty1("freq_subday_interval", "FreqSubdayInterval", row, null);
				schedule.AddChildProperty1("freq_relative_interval", "FreqRelativeInterval", row, new PropertyFormatDelegate(getFreqRelativeIntervalString));
				schedule.AddChildProperty1("freq_recurrence_factor", "FreqRecurrenceFactor", row, null);
				schedule.AddChildProperty1("active_start_date", "ActiveStartDate", row, new PropertyFormatDelegate(getIntDateString));
				schedule.AddChildProperty1("active_start_time", "ActiveStartTime", row, new PropertyFormatDelegate(getIntTimeString));
				schedule.AddChildProperty1("active_end_date", "ActiveEndDate", row, new PropertyFormatDelegate(getIntDateString));
				schedule.AddChildProperty1("active_end_time", "ActiveEndTime", row, new PropertyFormatDelegate(getIntTimeString));
				schedule.AddChildProperty1("date_created", "DateCreated", row, new PropertyFormatDelegate(getDatetimeString), PropertyType.CreateModifyDate);
				// job_count, Name and id are stored with SetProperty rather than as child
				// properties, and schedule_id is converted to an int for id.
				schedule.SetProperty("job_count", row["job_count"]);
				schedule.SetProperty("Name", name);
				schedule.SetProperty("id", Convert.ToInt32(row["schedule_id"]));

				ChildObjects.Add(schedule);
			}
			// HasWarnings is recomputed on every load, so a reload with unique names clears an
			// earlier warning flag. The Warnings list is only ever added to here.
			if( namesUnique )
			{
				HasWarnings = false;
			}
			else
			{
				HasWarnings = true;
				Warnings.Add("The schedule names are not unique. There are some uncertainties during compare or syncronization.");
			}
		}

		#endregion LoadChilds

		#region TestDrop

		/// <summary>
		/// After the base checks, finds every job on the destination server that lists this
		/// schedule under oldObject.Name. It adds one warning for each such job that syncList does
		/// not contain, matching on job type and name.
		/// </summary>
		public override void TestDrop(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, StateList state)
		{
			base.TestDrop (syncList, srcServer, dstServer, oldObject, state);
			GroupObject[] arJobs = this.findJobs(dstServer, oldObject.Name);
			foreach(GroupObject job in arJobs)
			{
				if( ConsolidateObject.FindInArray(syncList, job.Type, job.Name) == null )
				{
					state.AddStateInfo(ObjectState.Warning, string.Format("Schedule will be removed from job '{0}', which is not included in current synchronization.", job.Caption));
				}
			}
		}

		#endregion TestDrop

		#region TestAlter

		/// <summary>
		/// Runs the same job scan as TestDrop, but the warning says the schedule is still used by a
		/// job outside the synchronization.
		/// </summary>
		public override void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, IBrowsableObject oldObject, IBrowsableObject newObject, StateList state)
		{
			base.TestAlter (syncList, srcServer, dstServer, oldObject, newObject, state);
			GroupObject[] arJobs = this.findJobs(dstServer, oldObject.Name);
			foreach(GroupObject job in arJobs)
			{
				if( ConsolidateObject.FindInArray(syncList, job.Type, job.Name) == null )
				{
					state.AddStateInfo(ObjectState.Warning, string.Format("Schedule is being used by job '{0}', which is not included in current synchronization.", job.Caption));
				}
			}
		}

		#endregion TestAlter

		#endregion overridden members

		#region private methods
		/// <summary>
		/// Reads value as a boxed int and appends a label for each set bit, joined by commas. For
		/// example, 4 gives "4 (Daily)" and 12 gives "12 (Daily, Weekly)", while 2 matches no
		/// listed bit and returns just "2". A value that is not a boxed int fails the cast, and the
		/// catch returns its plain ToString.
		/// </summary>
		private string getFreqTypeString(object value)
		{
			try
			{
				string tmpStr = string.Empty;
				if( ((int)value & 0x00000001) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Once";
				}
				if( ((int)value & 0x00000004) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Daily";
				}
				if( ((int)value & 0x00000008 ) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Weekly";
				}
				if( ((int)value & 0x00000010) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Monthly";
				}
				if( ((int)value & 0x00000020) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "MonthlyRelative";
				}
				if( ((int)value & 0x00000040) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Autostart";
				}
				if( ((int)value & 0x00000080) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Idle";
				}
				if( tmpStr != string.Empty ) return value.ToString() + " (" + tmpStr + ")";
                else return value.ToString();
			}
			catch
			{
				return value.ToString();
			}
		}

		/// <summary>
		/// Uses the same flag scheme for bits 1, 2, 4, 8 and 16. For example, 16 gives "16 (Last)"
		/// and 3 gives "3 (First, Second)".
		/// </summary>
		private string getFreqRelativeIntervalString(object value)
		{
			try
			{
				string tmpStr = string.Empty;

				if( ((int)value & 0x00000001) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "First";
				}
				if( ((int)value & 0x00000002) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Second";
				}
				if( ((int)value & 0x00000004) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Third";
				}
				if( ((int)value & 0x00000008) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Fourth";
				}
				if( ((int)value & 0x00000010) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Last";
				}

				if( tmpStr != string.Empty ) return value.ToString() + " (" + tmpStr + ")";
				else return value.ToString();
			}
			catch
			{
				return value.ToString();
			}
		}

		/// <summary>
		/// Uses the same scheme for the subday type. Bit 2 has no label, so 2 returns "2", while 5
		/// returns "5 (At the specified time, Minutes)".
		/// </summary>
		private string getFreqSybdayTypeString(object value)
		{
			try
			{
				string tmpStr = string.Empty;

				if( ((int)value & 0x00000001) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "At the specified time";
				}
				if( ((int)value & 0x00000004) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Minutes";
				}
				if( ((int)value & 0x00000008) != 0 )
				{
					if( tmpStr != string.Empty ) 
						tmpStr += ", ";
					tmpStr += "Hours";
				}
				if( tmpStr != string.Empty ) return value.ToString() + " (" + tmpStr + ")";
				else return value.ToString();
			}
			catch
			{
				return value.ToString();
			}
		}

		/// <summary>
		/// Collects the jobs under the server's Jobs child whose JobSchedules child has an entry
		/// keyed by scheduleName. A missing Jobs node gives an empty array, and jobs without a
		/// JobSchedules node are skipped, so callers can always loop over the result.
		/// </summary>
		private GroupObject[] findJobs(ServerObject server, string scheduleName)
		{
			ArrayList arList = new ArrayList();
			GroupObject jobs = (GroupObject)server.FindChild("Jobs");
			if(jobs==null)
				return new GroupObject[0];
			foreach(GroupObject job in jobs.ChildObjects)
			{
				GroupObject jobSch = (GroupObject)job.FindChild("JobSchedules");
				if(jobSch==null)
					continue;
				if(jobSch.ChildObjects[scheduleName]!=null)
					arList.Add(job);
			}
			return (GroupObject[])arList.ToArray(typeof(GroupObject));
		}
		#endregion private methods
	}
	#endregion SchedulesObject
}
