namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// SeverityLevels enumeration - used for 
	/// reporting the level of the information
	/// </summary>
	public enum SeverityLevels
	{
		  Information,
		  Warning,
		  Error
	}
}
