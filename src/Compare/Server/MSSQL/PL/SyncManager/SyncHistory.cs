/*
 * Records each synchronization run as three files that share one name: a sync script, a rollback
 * script and a log, kept in fixed folders under the application data root. The name is a
 * description of the form "source - target (yyyy-MM-dd HH.mm.ss)". One constructor builds it from
 * two servers and a time, and the other parses it back, which lets ReadHistory rebuild entries
 * from the file names in the sync folder.
 */
using System;
using System.IO;
using System.Collections;
using Quest.DBAdmin.Common.Sys;

namespace Quest.Compare.Server.MSSQL.PL.SyncManager
{
	public class SyncHistory
	{
		private const string c_scriptExt = ".sql";
		private const string c_logExt = ".txt";
		private static string m_syncFilesPath;
		private static string m_backFilesPath;
		private static string m_logFilesPath;
		/// <summary>
		/// Creates the three folders once per process. If any step fails, all three paths are reset
		/// to empty instead of letting the type initializer throw.
		/// </summary>
		static SyncHistory()
		{
			m_syncFilesPath = string.Empty;
			m_backFilesPath = string.Empty;
			m_logFilesPath = string.Empty;
			try
			{
				m_syncFilesPath = Path.Combine(Settings.ApplicationDataRoot, "SyncScripts");
				Directory.CreateDirectory(m_syncFilesPath);
				m_backFilesPath = Path.Combine(Settings.ApplicationDataRoot, "BackScripts");
				Directory.CreateDirectory(m_backFilesPath);
				m_logFilesPath = Path.Combine(Settings.ApplicationDataRoot, "SyncLogs");
				Directory.CreateDirectory(m_logFilesPath);
			}
			catch
			{
				m_syncFilesPath = string.Empty;
				m_backFilesPath = string.Empty;
				m_logFilesPath = string.Empty;
			}
		}

		string m_description = string.Empty;
		string m_fromServer = string.Empty;
		string m_toServer = string.Empty;
		DateTime m_syncDate = DateTime.MinValue;

		public SyncHistory(string description)
		{
			m_description = description;
			// Splitting "A - B (...)" on spaces gives A, -, B and so on. Fewer than three parts
			// cannot name both servers.
			string[] servers = description.Split(' ');
			if (servers.Length > 2)
			{
				m_fromServer = servers[0];
				m_toServer = servers[2];
			}
			else
			{
				throw new Exception("Invalid description string");
			}
			m_syncDate = DateTime.MinValue;
			try
			{
				string dateString = string.Empty;
				if (description.EndsWith(")"))
				{
					// Scans backwards from just before the closing parenthesis to the nearest '('
					// and takes the text between the two.
					for (int i = description.Length - 2; i >= 0; i--)
					{
						if (description[i] == '(')
						{
							dateString = description.Substring(i + 1, description.Length - i - 2);
							break;
						}
					}
				}
				if (dateString != string.Empty)
				{
					// Expects a date and a time separated by one space, with the date split on '-'
					// and the time on '.', each into three integers. Milliseconds are set to 0.
					string[] datetime = dateString.Split(' ');
					if (datetime.Length == 2)
					{
						string[] date = datetime[0].Split('-');
						string[] time = datetime[1].Split('.');
						if (date.Length == 3 && time.Length == 3)
						{
							m_syncDate = new DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]), 0);
						}
					}
				}
			}
			catch
			{
				// Any parse or range failure becomes this same generic exception, which
				// ReadHistory catches in order to skip the file.
				throw new Exception("Invalid description string");
			}
			// Also rejects descriptions that parsed without error but had no usable date part.
			if (m_syncDate == DateTime.MinValue)
			{
				throw new Exception("Invalid description string");
			}
		}

		public SyncHistory(string fromServer, string toServer, DateTime syncDate)
		{
			// Backslashes, as in named instances, become '$' so the description can be used as a
			// file name.
			m_fromServer = fromServer.Replace('\\', '$');
			m_toServer = toServer.Replace('\\', '$');
			m_syncDate = syncDate;
            // The time uses dots instead of colons and matches what the parsing constructor
            // expects, so a description written here reads back with the same servers and the same
            // second.
            this.m_description = m_fromServer + " - "+ m_toServer + " (" + syncDate.ToString("yyyy-MM-dd HH.mm.ss") + ")";
		}

		public string Description
		{
			get { return m_description; }
		}
		public string FromServer
		{
			get { return m_fromServer; }
		}
		public string ToServer
		{
			get { return m_toServer; }
		}
		public DateTime SyncDate
		{
			get { return m_syncDate; }
		}

		public string SyncFileName
		{
			get { return Path.Combine(m_syncFilesPath, m_description + c_scriptExt); }
		}
		public string BackFileName
		{
			get { return Path.Combine(m_backFilesPath, m_description + c_scriptExt); }
		}
		public string LogFileName
		{
			get { return Path.Combine(m_logFilesPath, m_description + c_logExt); }
		}

		/// <summary>
		/// Files whose names do not parse are skipped silently, and entries keep the order returned
		/// by Directory.GetFiles.
		/// </summary>
		public static SyncHistory[] ReadHistory()
		{
			ArrayList histList = new ArrayList();
			string[] files = Directory.GetFiles(m_syncFilesPath, "*" + c_scriptExt);
			foreach (string file in files)
			{
				string desc = Path.GetFileNameWithoutExtension(file);
				try
				{
					histList.Add(new SyncHistory(desc));
				}
				catch
				{
				}
			}
			return (SyncHistory[])histList.ToArray(typeof(SyncHistory));
		}
		public static void ClearHistory()
		{
			// The folder paths are absolute, so the Combine inside ClearDirectory leaves them
			// unchanged.
			PathHelper.ClearDirectory(m_syncFilesPath);
			PathHelper.ClearDirectory(m_backFilesPath);
			PathHelper.ClearDirectory(m_logFilesPath);
		}
		/// <summary>
		/// Deletes whichever of the three files exist; missing files are not an error.
		/// </summary>
		public void Remove()
		{
			if (File.Exists(SyncFileName))
				File.Delete(SyncFileName);
			if (File.Exists(BackFileName))
				File.Delete(BackFileName);
			if (File.Exists(LogFileName))
				File.Delete(LogFileName);
		}
	}
}
