/*
 * Carries the state of one synchronize wizard run: the comparison root, the direction, the
 * options, the ordered list of objects to sync and their results. The sync and rollback scripts
 * are rebuilt from those objects on every read of the property. WriteHistory saves both scripts,
 * and the message log once the run has executed, under a SyncHistory name built from the two
 * servers and the current time.
 */
using System;
using System.IO;
using System.Drawing.Text;
using System.Text;
using System.Collections;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.SyncManager;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.DBAdmin.Common.Sys;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	public class SyncronizeParams
	{
		private ConsolidateObject m_root;
		private SyncDirection m_direction;
		private SyncOptions m_syncOptions;

		private SyncResult m_syncResult;
		private SyncResult m_backResult;
		private SyncHistory m_syncHist;

		private ArrayList m_syncObjects = new ArrayList();
		private ArrayList m_backObjects = new ArrayList();
		private bool m_executed;
		private SyncronizeObject m_activeObject;

		public SyncronizeParams(ConsolidateObject root)
		{
			m_root = root;
		}

		public ConsolidateObject Root { get { return m_root; } }
		public SyncDirection Direction { get { return m_direction; } set { m_direction = value; } }
		public ArrayList SyncObjects { get { return m_syncObjects; } }
		public ArrayList BackObjects { get { return m_backObjects; } }

		public SyncOptions SyncOptions { get { return m_syncOptions; } set { m_syncOptions = value; } }
		/// <summary>
		/// Rebuilt on every read, with a fresh timestamp in the header. Objects are emitted in list
		/// order; objects with SyncType None and empty scripts add nothing, and each script is
		/// followed by a GO batch separator.
		/// </summary>
		public string SyncScript
		{
			get
			{
				StringBuilder mainScript = new StringBuilder();
				mainScript.Append("/*" + Environment.NewLine);
				mainScript.Append("Script created by Quest Server Compare at " + DateTime.Now.ToString() + Environment.NewLine);
				mainScript.Append("Please use rollback script to undo changes" + Environment.NewLine);
				mainScript.Append("*/" + Environment.NewLine);
				mainScript.Append(SyncManager.GetStartScript(SyncOptions));
				mainScript.Append(Environment.NewLine);
				foreach (SyncronizeObject syncObject in SyncObjects)
				{
					if (syncObject.SyncType == SyncType.None)
						continue;
					{
						if (syncObject.SyncScript != string.Empty)
						{
							mainScript.Append(syncObject.SyncScript);
							mainScript.Append("GO" + Environment.NewLine + Environment.NewLine);
						}
					}
				}
				mainScript.Append(Environment.NewLine);
				mainScript.Append(SyncManager.GetStopScript(SyncOptions));
				FileCache.Clear();
				return mainScript.ToString();
			}
		}
		public string BackScript
		{
			get
			{
				StringBuilder backScript = new StringBuilder();
				backScript.Append("/*" + Environment.NewLine);
				backScript.Append("Script created by Quest Server Compare at " + DateTime.Now.ToString() + Environment.NewLine);
				backScript.Append("Please use this script to rollback changes" + Environment.NewLine);
				backScript.Append("*/" + Environment.NewLine);
				backScript.Append(SyncManager.GetStartScript(SyncOptions));
				backScript.Append(Environment.NewLine);
				// Walks the list backwards, so changes are undone in reverse order of the sync
				// script. Before execution every object's rollback is emitted, even an empty one,
				// which still adds a GO. After execution only objects with a known result and a
				// non-empty rollback are included.
				for (int i = SyncObjects.Count - 1; i >= 0; i--)
				{
					SyncronizeObject syncObject = (SyncronizeObject)SyncObjects[i];
					if ((!Executed) || ((syncObject.SyncResult != SyncResult.Unknown) && (syncObject.BackScript != string.Empty)))
					{
						backScript.Append(syncObject.BackScript);
						backScript.Append("GO" + Environment.NewLine + Environment.NewLine);
					}
				}
				backScript.Append(Environment.NewLine);
				backScript.Append(SyncManager.GetStopScript(SyncOptions));
				FileCache.Clear();
				return backScript.ToString();
			}
		}

		private StringBuilder m_messages = new StringBuilder();

		public StringBuilder Messages { get { return m_messages; } }

		/// <summary>
		/// The target server is the second object when syncing first to second, and otherwise the
		/// first; BackServer returns the opposite side.
		/// </summary>
		public ServerObject SyncServer
		{
			get
			{
				if (Direction == SyncDirection.FirstToSecond)
					return (ServerObject)Root.SecondObject;
				else
					return (ServerObject)Root.FirstObject;
			}
		}
		public ServerObject BackServer
		{
			get 
			{
				if (Direction == SyncDirection.FirstToSecond)
					return (ServerObject)Root.FirstObject;
				else
					return (ServerObject)Root.SecondObject;
			}
		}
		public SyncResult SyncResult { get { return m_syncResult; } set { m_syncResult = value; } }
		public SyncResult BackResult { get { return m_backResult; } set { m_backResult = value; } }
		public SyncHistory SyncHistory { get { return m_syncHist; } }

		public bool Executed { get { return m_executed; } set { m_executed = value; } }
		public SyncronizeObject ActiveObject { get { return m_activeObject; } set { m_activeObject = value; } }

		/// <summary>
		/// Names the history from source to target with the current time, so two writes for the
		/// same pair within one second share file names, and File.CreateText overwrites the earlier
		/// files. Both scripts are regenerated here, so their header times are those of the write.
		/// </summary>
		public void WriteHistory()
		{
			m_syncHist = new SyncHistory(BackServer.ServerName, SyncServer.ServerName, DateTime.Now);
			StreamWriter sw = File.CreateText(m_syncHist.SyncFileName);
			try
			{
				sw.Write(SyncScript);
			}
			finally
			{
				sw.Close();
			}
			sw = File.CreateText(m_syncHist.BackFileName);
			try
			{
				sw.Write(BackScript);
			}
			finally
			{
				sw.Close();
			}
			// The log is written only after execution, so an unexecuted run leaves no log file;
			// Remove checks for each file before deleting it.
			if (Executed)
			{
				sw = File.CreateText(m_syncHist.LogFileName);
				try
				{
					sw.Write(Messages);
				}
				finally
				{
					sw.Close();
				}
			}

		}
	}
}
