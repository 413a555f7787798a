using System;
using Quest.Compare.Server.MSSQL.UI.Licence;

namespace Quest.Compare.Server.MSSQL
{
	/// <summary>
	/// Trial state of the installed licence, as the licence checker reads it.
	/// </summary>
	public class VersionInfo
	{
		private string m_pluginName;

		public VersionInfo(string pluginName)
		{
			m_pluginName = pluginName;
		}

		public bool IsTrial
		{
			get { return LicenseChecker.GetVersionName(m_pluginName) == "Trial Version"; }
		}

		/// <summary>
		/// Length of the trial period in days.
		/// </summary>
		public int TrialDays
		{
			get
			{
				uint days;
				return new LicenseChecker(m_pluginName).GetDaysCount(out days) ? (int)days : 0;
			}
		}

		public int LeftDays
		{
			get { return LicenseChecker.GetNumberOfDaysLeftStatic(m_pluginName); }
		}
	}
}
