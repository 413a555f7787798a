/*
 * Ranks message severity from Information (0) up to Error (2).
 */
namespace Quest.Compare.Server.MSSQL
{
	public enum SeverityLevels
	{
		Information = 0,
		Warning = 1,
		Error = 2
	}
}
