/*
 * Defines sync direction and result; Plan and UAT alias the two directions, and Preview and
 * Nonproced alias Unknown.
 */
using System;


namespace Quest.Compare.Server.MSSQL.PL.SyncManager
{
	public enum SyncDirection
	{
		FirstToSecond = 0,
		SecondToFirst = 1,
		Plan = FirstToSecond,
		UAT = SecondToFirst
	}

	public enum SyncResult
	{
		Unknown = 0,
		Progress = 1,
		Success = 2,
		Warning = 3,
		Error = 4,
		Preview = Unknown,
		Nonproced = Unknown
	}
}
