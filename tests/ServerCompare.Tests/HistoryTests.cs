using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.PL.SyncManager;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.Dialogs;
using Xunit;

namespace ServerCompare.Tests
{
	public class HistoryTests
	{
		/// <summary>
		/// Waits for the script viewer started on the file (through notepad.exe or SqlWb.exe on PATH) and ends it;
		/// returns the viewer's arguments, or null when none started.
		/// </summary>
		public static string EndViewer(string file)
		{
			for (DateTime until = DateTime.Now.AddSeconds(20); DateTime.Now < until; Thread.Sleep(200))
				foreach (string dir in Directory.GetDirectories("/proc"))
				{
					int pid;
					string[] args;
					try
					{
						args = File.ReadAllText(dir + "/cmdline").Split('\0');
					}
					catch (IOException)
					{
						continue;
					}
					int viewer = Array.FindIndex(args, a => a.EndsWith("ScriptViewer.exe"));
					if (viewer < 0 || Array.IndexOf(args, file) < 0 || !int.TryParse(Path.GetFileName(dir), out pid))
						continue;
					Process.GetProcessById(pid).Kill();
					return string.Join(" ", args, viewer + 1, args.Length - viewer - 2);
				}
			return null;
		}

		[Fact]
		public void HistoryListsARunWithItsScriptsAndLog()
		{
			// A run's files as a synchronization leaves them; its source name marks it among the user's runs.
			string source = "src" + Guid.NewGuid().ToString("N").Substring(0, 12);
			DateTime started = new DateTime(2010, 5, 3, 14, 7, 9);
			SyncHistory run = new SyncHistory(source, "TARGET\\SQL1", started);
			File.WriteAllText(run.SyncFileName, "CREATE LOGIN [app] WITH PASSWORD = N'x'");
			File.WriteAllText(run.BackFileName, "DROP LOGIN [app]");
			File.WriteAllText(run.LogFileName, SyncLog.GetMessageStart(started, source + " -> TARGET\\SQL1") + Environment.NewLine +
				"#EXEC Create|Success|Logins|app" + Environment.NewLine + "Command(s) completed successfully." + Environment.NewLine +
				SyncLog.GetMessageStop(started.AddSeconds(2), string.Empty));

			List<string> seen = new List<string>();
			Func<Form, bool> answer = null;
			try
			{
				using (MainForm form = new MainForm())
				using (Dialogs dialogs = new Dialogs(dialog => answer != null && answer(dialog)))
				{
					ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
					answer = dialog =>
					{
						if (dialog is SyncLogDialog)
						{
							foreach (TreeListNode node in SnapshotTests.Child<TreeList>(dialog, "m_tree").Nodes)
							{
								SyncLog.SyncLogRecord record = (SyncLog.SyncLogRecord)node.Tag;
								seen.Add(record.SyncType + " " + record.Group + " " + record.Caption + ": " + record.Message);
							}
							// Closed from a later tick, until it is gone: a close that comes while the dialog is still being shown is lost.
							System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
							closer.Tick += delegate { if (dialog.Visible) dialog.Close(); else closer.Dispose(); };
							closer.Start();
							return true;
						}
						if (!(dialog is HistoryDialog))
							return false;
						// Answered from the dialog's own loop, where it is ready for input and can open the log.
						dialog.BeginInvoke((MethodInvoker)delegate
						{
							TreeList runs = SnapshotTests.Child<TreeList>(dialog, "m_tree");
							foreach (TreeListNode node in runs.Nodes)
								if (((SyncHistory)node.Tag).FromServer == source)
								{
									runs.FocusedNode = node;
									seen.Add(string.Format("{0:s} {1} {2}", node.GetValue(runs.Columns[0]), node.GetValue(runs.Columns[1]), node.GetValue(runs.Columns[2])));
								}
							foreach (string button in new string[] { "m_btnSyncScript", "m_btnBackScript", "m_btnSyncLog" })
								if (SnapshotTests.Child<Button>(dialog, button).Enabled)
									seen.Add(button);
							SnapshotTests.Child<Button>(dialog, "m_btnSyncScript").PerformClick();
							SnapshotTests.Child<Button>(dialog, "m_btnBackScript").PerformClick();
							SnapshotTests.Child<Button>(dialog, "m_btnSyncLog").PerformClick();
							dialog.Close();
						});
						return true;
					};
					control.ShowHistory();
				}
				// View Script and View Undo Script each open the viewer on the run's file.
				seen.Add(EndViewer(run.SyncFileName));
				seen.Add(EndViewer(run.BackFileName));
			}
			finally
			{
				run.Remove();
			}
			Assert.Equal(new string[] {
				"2010-05-03T14:07:09 " + source + " TARGET$SQL1",
				"m_btnSyncScript", "m_btnBackScript", "m_btnSyncLog",
				"Create Logins app: Command(s) completed successfully.", run.SyncFileName, run.BackFileName }, seen);
		}
	}
}
