using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.SyncManager
{
	/// <summary>
	/// The log of one synchronization run. Its text is a start entry, one entry per executed
	/// object and a stop entry; each entry begins with a header line ("#START date",
	/// "#EXEC type|result|group|caption", "#STOP date") followed by its message lines.
	/// </summary>
	public class SyncLog
	{
		private const string StartHeader = "#START ";
		private const string ExecHeader = "#EXEC ";
		private const string StopHeader = "#STOP ";
		private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

		private string m_startMessage = string.Empty;
		private string m_stopMessage = string.Empty;
		private SyncLogRecord[] m_records = new SyncLogRecord[0];

		/// <summary>
		/// One executed object of the run.
		/// </summary>
		public class SyncLogRecord
		{
			private SyncType m_syncType;
			private SyncResult m_syncResult;
			private string m_group;
			private string m_caption;
			private string m_message;

			public SyncLogRecord(SyncType syncType, SyncResult syncResult, string group, string caption, string message)
			{
				m_syncType = syncType;
				m_syncResult = syncResult;
				m_group = group;
				m_caption = caption;
				m_message = message;
			}

			public SyncType SyncType { get { return m_syncType; } }
			public SyncResult SyncResult { get { return m_syncResult; } }
			public string Group { get { return m_group; } }
			public string Caption { get { return m_caption; } }
			public string Message { get { return m_message; } }
		}

		public SyncLogRecord[] Records
		{
			get { return m_records; }
		}

		/// <summary>
		/// Start time and the text given at the start (the two servers).
		/// </summary>
		public string StartMessage
		{
			get { return m_startMessage; }
		}

		/// <summary>
		/// Stop time and the text given at the stop (an error, or a cancel).
		/// </summary>
		public string StopMessage
		{
			get { return m_stopMessage; }
		}

		public static string GetMessageStart(DateTime started, string text)
		{
			return StartHeader + started.ToString(DateFormat, CultureInfo.InvariantCulture) + Environment.NewLine + text;
		}

		public static string GetMessageStop(DateTime stopped, string text)
		{
			return StopHeader + stopped.ToString(DateFormat, CultureInfo.InvariantCulture) + Environment.NewLine + text;
		}

		public static string GetMessageExec(SyncType type, SyncResult result, ConsolidateObject obj, string text)
		{
			string group = obj.MasterObject != null ? obj.MasterObject.Caption : obj.Type;
			return ExecHeader + type + "|" + result + "|" + oneLine(group) + "|" + oneLine(obj.Caption) + Environment.NewLine + text;
		}

		/// <summary>
		/// Reads a log written from these messages.
		/// </summary>
		public static SyncLog OpenLog(string path)
		{
			SyncLog log = new SyncLog();
			ArrayList records = new ArrayList();
			string header = null;
			StringBuilder body = new StringBuilder();
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.StartsWith(StartHeader) || line.StartsWith(ExecHeader) || line.StartsWith(StopHeader))
				{
					log.addEntry(header, body.ToString(), records);
					header = line;
					body.Length = 0;
				}
				else if (header != null)
					body.Append(line).Append(Environment.NewLine);
			}
			log.addEntry(header, body.ToString(), records);
			log.m_records = (SyncLogRecord[])records.ToArray(typeof(SyncLogRecord));
			return log;
		}

		private void addEntry(string header, string body, ArrayList records)
		{
			if (header == null)
				return;
			if (header.StartsWith(StartHeader))
				m_startMessage = header.Substring(StartHeader.Length) + Environment.NewLine + body;
			else if (header.StartsWith(StopHeader))
				m_stopMessage = header.Substring(StopHeader.Length) + Environment.NewLine + body;
			else
			{
				string[] parts = header.Substring(ExecHeader.Length).Split(new char[] { '|' }, 4);
				if (parts.Length < 4)
					throw new FormatException("Wrong log entry: " + header);
				records.Add(new SyncLogRecord((SyncType)Enum.Parse(typeof(SyncType), parts[0]),
					(SyncResult)Enum.Parse(typeof(SyncResult), parts[1]), parts[2], parts[3], body.TrimEnd()));
			}
		}

		private static string oneLine(string text)
		{
			return text == null ? string.Empty : text.Replace("\r", " ").Replace("\n", " ").Replace("|", "/");
		}
	}
}
