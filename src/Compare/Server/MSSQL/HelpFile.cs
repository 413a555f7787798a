/*
 * Opens a topic in a compiled help file under the application's startup folder. The static page
 * fields hold topic paths to pass to ShowHelp, and any failure is logged rather than thrown.
 */
using System;

namespace Quest.Compare.Server.MSSQL
{
	public class HelpFile
	{
		public static readonly string pageIntroduction = "/Server_Compare/Welcome_Server_Compare.htm";   // Introduction
		public static readonly string pageOptions = "/Server_Compare/Options.htm";      // Options
		public static readonly string pageSyncHistory = "/Server_Compare/Synchronization_History.htm";     // SyncHistory

		private string m_PageName = string.Empty;
		private string m_FileName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "CnSServer\\HelpFile\\TS30.chm");
        
        public HelpFile()
		{
		}

		public void ShowHelp(string PageName)
		{
			m_PageName = PageName;

			
			System.Windows.Forms.HelpNavigator navigator = System.Windows.Forms.HelpNavigator.Topic;

			try	
			{
				// A fresh Control is created only to serve as the parent argument that
				// Help.ShowHelp requires.
				System.Windows.Forms.Control c = new System.Windows.Forms.Control();
				System.Windows.Forms.Help.ShowHelp(c, m_FileName, navigator, m_PageName);
			}
			catch (Exception ex)
			{
				Settings.LoggerWrite(ex.Message, SeverityLevels.Error);
			}
		}
	}
}
